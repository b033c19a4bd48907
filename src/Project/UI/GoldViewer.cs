/*
 * Gold counter that animates coins flying into it. AddGold spawns or reuses a pooled coin image at
 * a screen position and tweens it to this viewer, tracking the coins in flight in addGoldCount and
 * their value in addGold. When a coin lands, both totals drop, the image goes back to the pool and
 * onGoldReached fires, followed by onGoldReachCompleted after the last coin. ReGold displays a
 * total minus the gold still in flight, so the caller can pass the final total before the coins
 * arrive.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class GoldViewer : MonoBehaviour
    {
        public System.Action onGoldReached;
        public System.Action onGoldReachCompleted;

        [SerializeField]
        private Text goldText;
        [SerializeField]
        private Image goldImage;

        private RectTransform rectTransform;
        /// <summary>
        /// Pool of inactive coin images. Reuse takes index 0, and finished coins are appended to
        /// the end.
        /// </summary>
        private List<Image> goldImages = new List<Image>();

        private int addGoldCount;
        private float scaleWithCanvas;
        private int addGold;
    
        private void Awake()
        {
            // Ratio of canvas height to screen height, used to turn screen pixels into canvas
            // units.
            scaleWithCanvas = CalculateScaleWithCanvas();
            rectTransform = GetComponent<RectTransform>();
        }

        public bool HasAddGold()
        {
            return 0 < addGoldCount;
        }

        public void SetGold(int gold)
        {
            goldText.text = gold.ToString();
        }

        public void AddGold(int gold, Vector3 position)
        {
            // With five coins already in flight, the gold is added straight to the displayed text
            // with no animation, and it is not counted in addGold.
            if (5 <= addGoldCount)
            {
                SetGold(int.Parse(goldText.text) + gold);
                return;
            }

            addGoldCount += 1;
            addGold += gold;

            Image newGoldImage = null;

            if (goldImages.Count == 0)
            {
                newGoldImage = Instantiate(goldImage, transform, false);
            }
            else
            {
                newGoldImage = goldImages[0];
                newGoldImage.gameObject.SetActive(true);
                goldImages.RemoveAt(0);
            }

            // Scales the screen point into canvas units, then offsets it by half the canvas and by
            // this viewer's local position, so the coin starts under that point in the viewer's
            // space.
            Vector2 halfCanvasSize = new Vector2(Screen.width, Screen.height) * scaleWithCanvas * 0.5f;
            Vector2 screenPosition = (Vector2)position * scaleWithCanvas - ((Vector2)rectTransform.localPosition + halfCanvasSize);
            newGoldImage.rectTransform.localPosition = screenPosition;
            newGoldImage.rectTransform.localScale = Vector3.one * 0.2f;

            var sequence = DOTween.Sequence();
            float duration = 1f;
            sequence.Join(newGoldImage.rectTransform.DOAnchorPos(rectTransform.anchoredPosition, duration).SetEase(Ease.InBounce));
            sequence.Join(newGoldImage.rectTransform.DOScale(Vector3.one * 0.5f, duration));
            sequence.OnComplete(() =>
            {
                // Removes this coin's share so that HasAddGold and ReGold count only coins still
                // moving.
                addGoldCount -= 1;
                addGold -= gold;
                newGoldImage.gameObject.SetActive(false);

                goldImages.Add(newGoldImage);

                // onGoldReached is invoked without a null check, so it must be assigned before any
                // coin lands.
                onGoldReached.Invoke();

                if (addGoldCount == 0)
                {
                    onGoldReachCompleted?.Invoke();
                }
            });
            sequence.Play();
        }

        public void ReGold(int gold)
        {
            SetGold(gold - addGold);
        }

        private float CalculateScaleWithCanvas()
        {
            return GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.y / Screen.height;
        }
    }
}
