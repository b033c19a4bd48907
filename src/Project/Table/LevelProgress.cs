/*
 * SQLite table mapping with an Id key and a Stage column that starts at 1 on a new instance.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class LevelProgress
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull]
		public int Id { get; set; }

		[NotNull]
		public int Stage { get; set; } = 1;
		#endregion
	}
}
