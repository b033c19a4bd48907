/*
 * Option screen view. It wires the option button and the popup's callbacks to an OptionPresenter,
 * and the presenter sets the toggles back through the SetXToggleIsOn methods. Opening the popup
 * stops the battle, and closing it resumes play.
 */
using UnityEngine;
using UnityEngine.UI;

using Project.Presenter;
using Project.UI;

namespace Project.View
{
    public class OptionView : MonoBehaviour
    {
        [SerializeField]
        private Button optionButton;

        [SerializeField]
        private OptionPopup optionPopup;

        [SerializeField]
        private HeroDirectionPad dpad;

        OptionPresenter presenter;

        public void Init()
        {
            presenter = new OptionPresenter();
            presenter.SetView(this);

            // The popup starts hidden; only the option button shows it.
            optionPopup.gameObject.SetActive(false);

            optionButton.onClick.AddListener(() =>
            {
                optionPopup.gameObject.SetActive(true);

                presenter.SendOpenOptionPopupEvent();
                presenter.StopBattle();
            });

            optionPopup.onCloseButtonClick = () =>
            {
                optionPopup.gameObject.SetActive(false);

                presenter.PlayBattle();
            };

            optionPopup.onVibrationToggleValueChanged = (isOn) =>
            {
                presenter.SetVibratorIsOn(isOn);
            };

            optionPopup.onSoundToggleValueChanged = (isOn) =>
            {
                presenter.SetSoundIsOn(isOn);
            };

            // The pad's visibility follows the toggle at once, besides being stored through the
            // presenter.
            optionPopup.onDPadToggleValueChanged = (isOn) =>
            {
                presenter.SetDPadIsOn(isOn);
                dpad.SetShow(isOn);
            };

            // Retry goes straight to the presenter; this handler leaves the popup open.
            optionPopup.onRetryButtonClick = () =>
            {
                presenter.Retry();
            };
        }

        public void SetVibrationToggleIsOn(bool isOn)
        {
            optionPopup.SetVibrationToggleIsOn(isOn);
        }

        public void SetSoundToggleIsOn(bool isOn)
        {
            optionPopup.SetSoundToggleIsOn(isOn);
        }

        /// <summary>
        /// This setter also shows or hides the pad, so a saved setting pushed here and a hand
        /// toggle leave the pad in the same state.
        /// </summary>
        public void SetDPadToggleIsOn(bool isOn)
        {
            optionPopup.SetDPadToggleIsOn(isOn);
            dpad.SetShow(isOn);
        }
    }
}
