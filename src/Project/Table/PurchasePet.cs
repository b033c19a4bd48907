/*
 * SQLite table mapping that records a pet id and a required level per row under an
 * auto-incremented Id.
 */
using SQLite4Unity3d;

namespace Project.Table
{
	public class PurchasePet
	{
		#region プロパティ
		[PrimaryKey, Unique, NotNull, AutoIncrement]
		public int Id { get; set; }

		public int Pet_Id { get; set; }

		[NotNull]
		public int Level { get; set; }
		#endregion
	}
}
