/*
 * Draws a skill power bar whose fill follows a power from 0 to 1. A blinking marker sits at the
 * fill edge until the bar is full, and a blinking full indicator appears once the power equals
 * exactly 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Project.UI
{
    public class HeroSkillPowerProgress : MonoBehaviour
    {
        [SerializeField]
        private Image fillImage;

        [SerializeField]
        private Image lightImage;

        [SerializeField]
        private Image fullImage;

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public void SetPower(float power)
        {
            float rate = power;

            fillImage.fillAmount = rate;

            var barWidth = fillImage.rectTransform.rect.width;
            // The marker is offset from the bar's center. For example, a width of 200 and a rate
            // of 0.25 give -100 + 50 = -50.
            var lightX = -(barWidth * .5f) + (barWidth * rate);
            lightImage.rectTransform.anchoredPosition = new Vector2(lightX, 0f);
            lightImage.gameObject.SetActive(rate < 1f);

            // The check uses exact equality, so a power just below 1 keeps the marker visible and
            // the flash hidden.
            fullImage.gameObject.SetActive(rate == 1f);
        }

        private void Awake()
        {
            fillImage.fillAmount = 0f;

            var c = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            fullImage.DOColor(c, 0.3f).SetLoops(-1, LoopType.Yoyo);
            fullImage.gameObject.SetActive(false);

            var lightColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            lightImage.DOColor(lightColor, 0.1f).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
