/*
 * Drives the options popup. StopBattle pauses the game with a time scale of 0 and syncs the
 * vibration, sound and D-pad toggles from their static flags. Toggle changes are written back to
 * those flags, and PlayBattle or Retry restores the time scale to 1.
 */
using Project.Model;
using Project.View;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Project.Presenter {
    public class OptionPresenter {
        private OptionView view;

        public void SetView(OptionView view) {
            this.view = view;
            view.SetDPadToggleIsOn(DPad.isOn);
        }

        public void SendOpenOptionPopupEvent() {
            Analytics.Instance.Option_Touch_Count();
        }

        public void StopBattle() {
            Time.timeScale = 0;
            view.SetVibrationToggleIsOn(Vibrator.isOn);
            view.SetSoundToggleIsOn(SoundSystem.isOn);
            view.SetDPadToggleIsOn(DPad.isOn);
        }

        public void PlayBattle() {
            Time.timeScale = 1;
        }

        public void SetVibratorIsOn(bool isOn) {
            Vibrator.isOn = isOn;
        }

        public void SetSoundIsOn(bool isOn) {
            SoundSystem.isOn = isOn;
        }

        public void SetDPadIsOn(bool isOn)
        {
            DPad.isOn = isOn;
        }

        public void Retry() {
            // The time scale is reset before the GamePlay scene loads because it is a global
            // setting that survives scene loads, and StopBattle left it at 0.
            Time.timeScale = 1;
            SceneManager.LoadScene("GamePlay");
        }
    }
}
