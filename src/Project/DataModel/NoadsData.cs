/*
 * Persists whether the no-ads purchase was made, as a PlayerPrefs integer where 1 means true. The
 * flag reads false until it is set.
 */
using UnityEngine;

namespace Project.DataModel
{
    public class NoadsData
    {
        private static string noadsPurchasedKey = "noads_purchased";

        public static bool GetNoadsPurchased()
        {
            return PlayerPrefs.GetInt(noadsPurchasedKey, 0) == 1;
        }

        public static void SetNoadsPurchased(bool purchased)
        {
            PlayerPrefs.SetInt(noadsPurchasedKey, purchased ? 1 : 0);
        }
    }
}
