/*
 * SQLite table mapping for one hero row: a dragon id, a breath id and three level columns. Each
 * level column starts at 1 on a newly created instance.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class Hero
	{
		#region プロパティ
		[PrimaryKey]
		public int Id { get; set; }

		[NotNull]
		public int Dragon_Id { get; set; }
		[NotNull]
		public int Breath_Id { get; set; }

		[NotNull]
		public int Weapon_Level { get; set; } = 1;
		[NotNull]
		public int Breath_Duration_Level { get; set; } = 1;
		[NotNull]
		public int Breath_Cooldown_Level { get; set; } = 1;
		#endregion
	}
}
