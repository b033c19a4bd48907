/*
 * SQLite table mapping that records one breath id per row under an auto-incremented Id.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class PurchaseBreath
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull, AutoIncrement]
		public int Id { get; set; }

		[NotNull]
		public int Breath_Id { get; set; }
		#endregion
	}
}
