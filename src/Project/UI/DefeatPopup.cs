/*
 * Defeat popup with a countdown. Awake wires the continue and retry buttons to public callbacks
 * and logs two analytics design events. StartTimer runs a coroutine that drains a fill image over
 * six seconds, shows the retry button after the first half second, and fires onComplete when the
 * fill reaches zero. CloseContinue empties the fill and hides the continue button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class DefeatPopup : MonoBehaviour
    {
        public System.Action onComplete;
        public System.Action onContinueButtonClick;
        public System.Action onRetryButtonClick;

        [SerializeField]
        private Image timerFillImage;
        [SerializeField]
        private Button continueButton;
        [SerializeField]
        private Button retryButton;

        private void Awake()
        {
            continueButton.onClick.AddListener(() =>
            {
                // The callbacks are invoked without a null check, so the owner must assign them
                // before either button can be clicked.
                onContinueButtonClick.Invoke();
            });
            retryButton.onClick.AddListener(() =>
            {
                onRetryButtonClick.Invoke();
            });


            // Both events are logged in Awake, so each popup instance logs them once, on its first
            // activation.
            var levelName = string.Format("{0}", Model.Level.GetCurrentStageLevel());
            GarvotroAnalyticsManager.DesignEvent(GarvotroLogType.GarvotroSdk, "Basic", "fail", levelName, false);
            var eventID = "Revive";
            GarvotroAnalyticsManager.DesignEvent(GarvotroLogType.GarvotroSdk, "Ad", "impression", eventID, false);
        }

        public void StartTimer()
        {
            StartCoroutine(TimerRoutine());
        }

        public void CloseContinue()
        {
            timerFillImage.fillAmount = 0f;
            continueButton.gameObject.SetActive(false);
        }

        private IEnumerator TimerRoutine()
        {
            retryButton.gameObject.SetActive(false);
            float totalTime = 6f;
            float time = totalTime;
            // maxTime is 5.5, so the first loop covers only the first 0.5 s. During it the fill
            // goes from 1.0 down to 5.5/6 ≈ 0.917 and the retry button stays hidden.
            float maxTime = totalTime - 0.5f;

            while (maxTime < time)
            {

                // Clamping to maxTime ends the first loop at exactly 5.5 even after a long frame,
                // so the second phase starts from a known value.
                time = Mathf.Max(time - Time.deltaTime, maxTime);
                timerFillImage.fillAmount = time / totalTime;

                yield return null;
            }

            retryButton.gameObject.SetActive(true);

            while (0f < time)
            {
                // Clamping at zero leaves the fill at exactly 0 before onComplete runs.
                time = Mathf.Max(time - Time.deltaTime, 0f);
                timerFillImage.fillAmount = time / totalTime;

                yield return null;
            }


            onComplete.Invoke();
        }
    }
}
