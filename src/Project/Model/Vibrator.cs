/*
 * Vibration on/off flag stored in OptionData; Vibrate plays a light-impact haptic through
 * NiceVibrations only while the flag is on.
 */
using MoreMountains.NiceVibrations;
using Project.DataModel;

namespace Project.Model
{
    public class Vibrator
    {
        public static bool isOn
        {
            get => OptionData.GetVibrationIsOn();
            set => OptionData.SetVibrationIsOn(value);
        }

        public static void Vibrate()
        {
            if (!isOn) return;
            MMVibrationManager.Haptic(HapticTypes.LightImpact, false, true);
        }
    }
}
