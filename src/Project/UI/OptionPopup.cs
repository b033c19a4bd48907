/*
 * Settings popup that forwards its controls to public callbacks: the close, restore and retry
 * buttons go to Action fields, and the vibration, sound and D-pad toggles go to Action<bool>
 * fields. The SetXToggleIsOn methods set a toggle's state through OptionToggle.IsOn, which does
 * not raise onValueChanged, so applying saved settings fires no callbacks. The terms button calls
 * SDK.Instance.OpenProtocol.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class OptionPopup : MonoBehaviour
    {
        public System.Action onCloseButtonClick;
        public System.Action<bool> onVibrationToggleValueChanged;
        public System.Action<bool> onSoundToggleValueChanged;
        public System.Action<bool> onDPadToggleValueChanged;
        public System.Action onRestoreButtonClick;
        public System.Action onRetryButtonClick;

        [SerializeField]
        private Button closeButton;
        [SerializeField]
        private OptionToggle vibrationToggle;
        [SerializeField]
        private OptionToggle soundToggle;
        [SerializeField]
        private OptionToggle dPadToggle;
        [SerializeField]
        private Button restoreButton;
        [SerializeField]
        private Button retryButton;
        [SerializeField]
        private Button tosButton;

        private void Awake()
        {
            // None of these callbacks is null-checked, so each one must be assigned before its
            // control is used.
            closeButton.onClick.AddListener(() =>
            {
                onCloseButtonClick.Invoke();
            });

            // Assigned with =, so any handler set earlier on the toggle is replaced and only this
            // forwarding handler remains.
            vibrationToggle.onValueChanged = (isOn) =>
            {
                onVibrationToggleValueChanged.Invoke(isOn);
            };

            soundToggle.onValueChanged = (isOn) =>
            {
                onSoundToggleValueChanged.Invoke(isOn);
            };

            dPadToggle.onValueChanged = (isOn) =>
            {
                onDPadToggleValueChanged.Invoke(isOn);
            };

            restoreButton.onClick.AddListener(() =>
            {
                onRestoreButtonClick.Invoke();
            });

            retryButton.onClick.AddListener(() =>
            {
                onRetryButtonClick.Invoke();
            });

            tosButton.onClick.AddListener(TOSOnClick);
        }

        private void TOSOnClick()
        {
            SDK.Instance.OpenProtocol();
        }

        public void SetRestoreButtonVisible(bool visible)
        {
            restoreButton.gameObject.SetActive(false);
        }

        public void SetVibrationToggleIsOn(bool isOn)
        {
            vibrationToggle.IsOn(isOn);
        }

        public void SetSoundToggleIsOn(bool isOn)
        {
            soundToggle.IsOn(isOn);
        }

        public void SetDPadToggleIsOn(bool isOn)
        {
            dPadToggle.IsOn(isOn);
        }
    }
}
