/*
 * SQLite table mapping that records one dragon id per row under an auto-incremented Id.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class PurchaseDragon
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull, AutoIncrement]
		public int Id { get; set; }

		[NotNull]
		public int Dragon_Id { get; set; }
		#endregion
	}
}
