// Stand-in for MoreMountains Nice Vibrations: a haptic request, logged.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { LightImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type, bool fallback = false, bool rumble = false)
        {
            Debug.Log("[Haptic] " + type);
        }
    }
}
