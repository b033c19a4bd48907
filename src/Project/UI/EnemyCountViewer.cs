/*
 * Shows progress as the share of enemies gone. With count 3 of amount 12 the fill is 0.75 and the
 * text reads "75%"; the percentage is truncated by the int cast, not rounded.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class EnemyCountViewer : MonoBehaviour
    {
        [SerializeField]
        private Image fillImage;
        [SerializeField]
        private Text countText;


        public void SetCount(int count, int amount)
        {
            float fillAmount = 1f - ((float)count) / amount;
            fillImage.fillAmount = fillAmount;
            int percent = (int)(fillAmount * 100);
            countText.text = string.Format("{0}%", percent);
        }
    }
}
