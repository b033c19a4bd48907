/*
 * Upgrade panel view for a pet with three buttons (ad, gold and install app), whose clicks Awake
 * forwards to the public Action fields. The setters hide the ad and gold controls when the amount
 * or cost is not positive. Showing the ad button also logs an ad impression analytics event. The
 * Action fields must be assigned before a click, because the listeners invoke them without a null
 * check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Project.View
{
    /// <summary>
    /// 펫 강화 버튼
    /// </summary>
    public class PetUpgradeButton : MonoBehaviour
    {
        // Event
        public Action onClickAdButton;
        public Action onClickGoldButton;
        public Action onClickInstallButton;

        [SerializeField] Button adButton;
        [SerializeField] Text adCostText;

        [SerializeField] Button goldButton;
        [SerializeField] Text goldCostText;

        [SerializeField] Button installButton;
        [SerializeField] Image installIconImage;
        [SerializeField] Text installNameText;

        public void SetAdCost(int count, int amount)
        {
            // SetAdCost(1, 3) shows "1/3". An amount of zero or less hides the button and logs
            // nothing, and each call with a positive amount logs another impression.
            this.adCostText.gameObject.SetActive(0 < amount);
            this.adButton.gameObject.SetActive(0 < amount);
            if (0 < amount)
            {
                var content = "Pet";
                GarvotroAnalyticsManager.DesignEvent
                (
                    GarvotroLogType.GarvotroSdk,
                    "Ad",
                    "impression",
                    content,
                    false,
                    ""
                );
            }
            this.adCostText.text = $"{count}/{amount}";
        }

        public void SetGoldCost(int gold)
        {
            // A cost of zero or less hides the gold button and its text, but the text is still
            // updated.
            this.goldButton.gameObject.SetActive(0 < gold);
            this.goldCostText.gameObject.SetActive(0 < gold);
            this.goldCostText.text = $"{gold}";
        }

        public void SetInstallButtonVisible(bool visible)
        {
            this.installButton.gameObject.SetActive(visible);
        }

        public void SetInstallAppIcon(Sprite sprite)
        {
            if (sprite == null)
            {
                // A null sprite makes the image fully transparent and leaves the old sprite
                // assigned.
                this.installIconImage.color = new Color(0, 0, 0, 0);
            }
            else
            {
                this.installIconImage.color = Color.white;
                this.installIconImage.sprite = sprite;
            }
        }

        public void SetInstallAppName(string name)
        {
            this.installNameText.text = name;
        }

        private void Awake()
        {
            this.adButton.onClick.AddListener(() => this.onClickAdButton());
            this.goldButton.onClick.AddListener(() => this.onClickGoldButton());
            this.installButton.onClick.AddListener(() => this.onClickInstallButton());
        }
    }
}
