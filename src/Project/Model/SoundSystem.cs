/*
 * Sound on/off flag stored in OptionData; setting it also mutes or unmutes all audio through the
 * global AudioListener volume.
 */
using Project.DataModel;
using UnityEngine;

namespace Project.Model
{
    public class SoundSystem
    {
        public static bool isOn
        {
            get => OptionData.GetSoundIsOn();
            set
            {
                AudioListener.volume = value ? 1 : 0;
                OptionData.SetSoundIsOn(value);
            }
        }
    }
}
