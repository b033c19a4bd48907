/*
 * Button-based on/off switch that shows one of two state objects. A click flips the state and
 * reports the new value through onValueChanged, while IsOn sets the state without reporting it.
 * Awake shows the off state, matching isOn's default of false.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class OptionToggle : MonoBehaviour
    {

        public System.Action<bool> onValueChanged;

        [SerializeField]
        private Button button;
        [SerializeField]
        private GameObject offState;
        [SerializeField]
        private GameObject onState;

        private bool isOn;

        private void Awake()
        {
            offState.SetActive(true);
            onState.SetActive(false);

            button.onClick.AddListener(() =>
            {
                // The state is flipped before the callback, so listeners receive the new value.
                IsOn(!isOn);
                onValueChanged?.Invoke(isOn);
            });
        }

        public void IsOn(bool value)
        {
            offState.SetActive(!value);
            onState.SetActive(value);
            isOn = value;
        }
    }
}
