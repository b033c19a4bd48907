/*
 * Tracks a consumable item count in Database, capped by Chart, with a static Useable flag. UseItem
 * spends one item and raises the flag, and UnuseItem clears it.
 */
using Project.DataModel;
using UnityEngine;

namespace Project.Model
{
    public class ItemStore
    {
        public static bool Useable { get; private set; }

        public static int GetItemMaxAmount()
        {
            return Chart.GetItemMaxAmount();
        }
        public static int GetItemCount()
        {
            int count = Database.GetItemCount();
            // A stored -1 means no count was saved yet, so the chart's base amount is used.
            if (count == -1)
            {
                count = Chart.GetItemBaseAmount();
            }
            return count;
        }
        public static void AddItems()
        {
            Database.SetItemCount(Chart.GetItemMaxAmount());
        }

        public static void UseItem()
        {
            Database.SetItemCount(Mathf.Max(ItemStore.GetItemCount() - 1, 0));
            ItemStore.Useable = true;
        }

        public static void UnuseItem()
        {
            ItemStore.Useable = false;
        }
    }
}
