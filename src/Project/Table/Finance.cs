/*
 * SQLite table mapping that keeps a required Gold amount under an integer primary key Id.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class Finance
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull]
		public int Id { get; set; }

		[NotNull]
		public int Gold { get; set; }
		#endregion
	}
}
