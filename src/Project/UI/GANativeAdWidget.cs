/*
 * Fills a native ad layout with the ad's icon, main image, headline, body, ad choices logo and
 * call-to-action text, and shows or hides the layout. SetNativeAd fits the main texture inside the
 * layout box recorded on its first call and keeps the texture's aspect ratio. Getters hand the
 * bound elements to callers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Project.UI
{
    public class GANativeAdWidget : MonoBehaviour
    {
        // Image UI elements used as containers for Native Ad images
        [SerializeField]
        private RawImage iconImage;

        [SerializeField]
        private RawImage mainImage;

        // Text UI elements used as containers for Native Ad texts
        [SerializeField]
        private Text headlineText;

        [SerializeField]
        private Text bodyText;

        [SerializeField]
        private RawImage adChoicesLogoImage;

        // Button UI element used to display Native Ad CTA text
        [SerializeField]
        private Text callToActionText;

        [SerializeField]
        private Button callToActionButton;

        public Action onCallToActionButtonClick;

        /// <summary>
        /// Layout size of the main image, recorded once. Zero means it has not been captured yet,
        /// and later ads are scaled against this size rather than the size left by the previous ad.
        /// </summary>
        private Vector2 baseMainImageSize;

        public RawImage GetIconImage()
        {
            return iconImage;
        }

        public RawImage GetMainImage()
        {
            return mainImage;
        }

        public Text GetHeadlineText()
        {
            return headlineText;
        }

        public Text GetBodyText()
        {
            return bodyText;
        }

        public RawImage GetAdChoicesLogoImage()
        {
            return adChoicesLogoImage;
        }

        public Button GetCallToActionButton()
        {
            return callToActionButton;
        }

        public void SetNativeAd(Texture2D icon, Texture2D main, string headline, string body,
            Texture2D adChoicesLogo, string callToAction)
        {
            // UI.RawImage allows us to keep the original 
            // aspect ratio of Native Ad image assets 
            iconImage.texture = icon;

            mainImage.texture = main;
            // This runs before sizeDelta is overwritten below, so only the first call sees the
            // authored size. A layout size of zero would be read again on every call.
            if (baseMainImageSize == Vector2.zero)
            {
                baseMainImageSize = mainImage.rectTransform.sizeDelta;
            }
            // The smaller ratio is chosen so the whole texture fits the box. For example, a
            // 300x200 box and a 600x300 texture give 0.5 and 0.667, so a scale of 0.5 shows the
            // texture at 300x150.
            var xScale = baseMainImageSize.x / main.width;
            var yScale = baseMainImageSize.y / main.height;
            if (xScale < yScale)
            {
                mainImage.rectTransform.localScale = Vector3.one * xScale;
            }
            else
            {
                mainImage.rectTransform.localScale = Vector3.one * yScale;
            }
            // Sizing the image to the texture's pixel size and then scaling it uniformly keeps the
            // texture's aspect ratio.
            mainImage.rectTransform.sizeDelta = new Vector2(main.width, main.height);

            // Native Ad Headline and Body Text as normal Unity Text elements
            headlineText.text = headline;
            bodyText.text = body;

            // Ad Choices logo image asset
            adChoicesLogoImage.texture = adChoicesLogo;

            // Native Ad Call to Action text as an indication of an action on the Native Ad UI element
            callToActionText.text = callToAction;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            callToActionButton.onClick.AddListener(() => { });
        }
    }
}
