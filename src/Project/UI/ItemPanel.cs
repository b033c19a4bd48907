/*
 * Item panel with an ad button and a use button. Both start hidden and pulse between full scale
 * and 0.7 scale indefinitely. Clicks go to onAdButtonClick and onUseButtonClick, and showing the
 * ad button logs an ad impression event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class ItemPanel : MonoBehaviour
    {
        public System.Action onAdButtonClick;
        public System.Action onUseButtonClick;

        [SerializeField]
        private Button adButton;
        [SerializeField]
        private Button useButton;

        private void Awake()
        {
            adButton.onClick.AddListener(() =>
            {
                // Invoked without a null check; both click callbacks must be assigned before the
                // buttons are shown.
                onAdButtonClick.Invoke();
            });

            useButton.onClick.AddListener(() =>
            {
                onUseButtonClick.Invoke();
            });

            // SetLoops(-1, Yoyo) repeats the 0.5 s scale tween back and forth indefinitely.
            adButton.transform.DOScale(0.7f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            useButton.transform.DOScale(0.7f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            SetAdButtonVisible(false);
            SetUseButtonVisible(false);
        }

        public void SetAdButtonVisible(bool visible)
        {
            adButton.gameObject.SetActive(visible);

            // The impression is logged on every call with true, including repeated calls while the
            // button is already visible.
            if (visible == true)
            {
                var eventID = "CloneDragon";
                GarvotroAnalyticsManager.DesignEvent(GarvotroLogType.GarvotroSdk, "Ad", "impression", eventID, false);
            }
        }

        public void SetUseButtonVisible(bool visible)
        {
            useButton.gameObject.SetActive(visible);
        }
    }
}
