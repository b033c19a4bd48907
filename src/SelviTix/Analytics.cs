/*
 * Static logging hooks for two analytics providers, where each event method only writes the given
 * string to the Unity console, tagged with the provider name.
 */
using UnityEngine;

namespace SelviTix
{
    public class Analytics
    {
        public static void Init () {}
        public static void TenjinConnect () {}
        
        public static void FirebaseLogEvent (string log)
        {
            Debug.Log ($"Firebase Analytics :: log={log}");
        }

        public static void TenjinLogEvent (string log)
        {
            Debug.Log ($"Tenjin Analytics :: log={log}");
        }
    }
}
