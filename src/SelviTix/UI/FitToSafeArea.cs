/*
 * Resizes the attached UI element to the screen's safe area at startup, only on Android or iOS and
 * only when the matching inspector flag is set. The element is centred, and its size becomes the
 * safe area's pixel size scaled into canvas units.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace SelviTix.UI
{
    public class FitToSafeArea : MonoBehaviour
    {
        [SerializeField] private bool android;
        [SerializeField] private bool ios;

        public Rect SafeRect { get { return Screen.safeArea; } }

        private void Start()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (android)
                    Fit();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if(ios)
                    Fit();
            }
        }

        private void Fit ()
        {
            var rtm = GetComponent<RectTransform>();
            // Centring the anchors and pivot makes sizeDelta the full size of the rect and keeps
            // the rect centred on its parent.
            rtm.anchorMax = rtm.anchorMin = rtm.pivot = Vector2.one * 0.5f;
            // This stays 0 for other orientations, such as AutoRotation, and then the element is
            // sized to zero.
            float ratio = 0;

            if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                // The ratio converts screen pixels to canvas units. A canvas height of 1080 on a
                // 2160-pixel screen gives 0.5, so a 2000-pixel safe area becomes 1000 units.
                ratio = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.y / Screen.height;
            }
            else if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                ratio = GetComponentInParent<Canvas>().GetComponent<RectTransform>().sizeDelta.x / Screen.width;
            }

            rtm.sizeDelta = SafeRect.size * ratio;
        }
    }
}
