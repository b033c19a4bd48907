/*
 * Animates a circle image with endless rotation and alpha pulse tweens. It reports a press through
 * the onDown callback, whether the press comes from the UI or from the space key while the object
 * is active.
 */
using System;
using UnityEngine;
using Project.UI;
using UnityEngine.UI;
using DG.Tweening;

namespace Project.UI
{
    public class BreathButton : MonoBehaviour
    {
        [SerializeField]
        private Image circleImage;

        public Action onDown;

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public void OnDown()
        {
            onDown();
        }

        private void Awake()
        {
            // Incremental loops add 90 degrees every half second, so the circle makes a full turn
            // every two seconds.
            circleImage.transform.DOLocalRotate(new Vector3(0f, 0f, 90f), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

            var c = circleImage.color;
            c.a = 0.5f;
            // Yoyo fades the alpha to half and back, each leg taking half a second.
            circleImage.DOColor(c, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (this.gameObject.activeSelf)
                {
                    onDown();
                }
            }
        }

    }
}
