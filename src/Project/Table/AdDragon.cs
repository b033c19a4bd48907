/*
 * SQLite table mapping that keeps a required Count under an integer primary key Id.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class AdDragon
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull]
		public int Id { get; set; }

		[NotNull]
		public int Count { get; set; }
		#endregion
	}
}
