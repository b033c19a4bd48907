/*
 * Stores the player's option toggles in PlayerPrefs, as the integer 1 for on and 0 for off. Each
 * getter compares the stored value with 1, and each setter writes only its own key. Vibration and
 * sound read as on until they are turned off, while the D-pad reads as off until it is turned on.
 */
using UnityEngine;

namespace Project.DataModel
{
    public class OptionData
    {
        private static string noadsKey = "option_noads";
        private static string vibrationIsOnKey = "option_vibration_ison";
        private static string soundIsOnKey = "option_sound_ison";
        private static string dpadIsOnKey = "option_dpad_ison";

        public static bool GetVibrationIsOn()
        {
            return PlayerPrefs.GetInt(vibrationIsOnKey, 1) == 1;
        }

        public static void SetVibrationIsOn(bool isOn)
        {
            PlayerPrefs.SetInt(vibrationIsOnKey, isOn ? 1 : 0);
        }

        public static bool GetSoundIsOn()
        {
            return PlayerPrefs.GetInt(soundIsOnKey, 1) == 1;
        }

        public static void SetSoundIsOn(bool isOn)
        {
            PlayerPrefs.SetInt(soundIsOnKey, isOn ? 1 : 0);
        }

        public static bool GetDPadIsOn()
        {
            // The default is 0, so the D-pad stays off on a fresh install, unlike vibration and
            // sound.
            return PlayerPrefs.GetInt(dpadIsOnKey, 0) == 1;
        }

        public static void SetDPadIsOn(bool isOn)
        {
            PlayerPrefs.SetInt(dpadIsOnKey, isOn ? 1 : 0);
        }
    }
}
