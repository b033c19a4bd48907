/*
 * Pre-battle screen view. A StartPresenter drives the stage level, gold, item panel, upgrade
 * toggles, ad alerts and guide popup through the public methods, and actions on those panels go
 * back to the presenter. Init must run first, because it creates the presenter and hooks the start
 * button. Pressing start raises onStart and then hides the start panel.
 */
using System;

using UnityEngine;

using Project.Presenter;
using Project.UI;

namespace Project.View
{
    public class StartView : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before the start button is pressed, since it is invoked without a null
        /// check.
        /// </summary>
        public Action onStart;

        [SerializeField]
        private GoldViewer goldViewer;

        [SerializeField]
        private StartPanel startPanel;

        [SerializeField]
        private ItemPanel itemPanel;

        [SerializeField]
        private UpgradeToggleGroup upgradeToggleGroup;

        [SerializeField]
        private GuidePopup guidePopup;

        [SerializeField]
        private AdAlertPopup adAlertPopup;

        StartPresenter presenter;

        public void Init()
        {
            presenter = new StartPresenter();
            presenter.SetView(this);

            startPanel.onStartButtonDown = () =>
            {
                onStart.Invoke();

                startPanel.gameObject.SetActive(false);
            };
        }

        public void SetStageLevel(int level)
        {
            startPanel.SetStageLevel(level);
        }

        public void SetGold(int gold)
        {
            goldViewer.SetGold(gold);
        }

        public void SetStartPanelStartButtonInteractable(bool interactable)
        {
            startPanel.SetStartButtonInteractable(interactable);
        }

        public void SetItemPanelAdButtonVisible(bool visible)
        {
            itemPanel.SetAdButtonVisible(visible);
            // Assigning with = replaces any earlier handler, so calling this again does not add a
            // second one.
            itemPanel.onAdButtonClick = () =>
            {
                presenter.PurchaseItemByAd();
            };
        }

        public void SetItemPanelUseButtonVisible(bool visible)
        {
            itemPanel.SetUseButtonVisible(visible);
            // Like the ad button, the use button's handler is replaced on each call instead of
            // stacked.
            itemPanel.onUseButtonClick = () =>
            {
                presenter.UseItem();
            };
        }

        public void SetItemPanelVisible(bool visible)
        {
            itemPanel.gameObject.SetActive(visible);
        }

        public void ShowAdLoadingAlertPopup()
        {
            // Both alert variants set onDown to only hide the popup, so a tap dismisses whichever
            // message is showing.
            adAlertPopup.onDown = () =>
            {
                adAlertPopup.SetVisible(false);
            };

            adAlertPopup.SetAdIsLoadingMessage();
            adAlertPopup.SetVisible(true);
        }

        public void ShowAdFailedToDisplayAlertPopup()
        {
            adAlertPopup.onDown = () =>
            {
                adAlertPopup.SetVisible(false);
            };

            adAlertPopup.SetAdFailedToDisplay();
            adAlertPopup.SetVisible(true);
        }

        public void HideAdAlertPopup()
        {
            // Hides the alert and leaves its onDown handler as it was.
            adAlertPopup.SetVisible(false);
        }

        public void SetUpgradeVisible(int index, bool visible)
        {
            // index is passed through unchecked to the toggle group.
            upgradeToggleGroup.SetUpdateVisible(index, visible);
        }

        public void UnlockUpgradeToggles()
        {
            upgradeToggleGroup.Unlock();
        }

        public void ShowGuidePopup()
        {
            guidePopup.gameObject.SetActive(true);

            // Finishing the guide tells the presenter to turn it off; this method itself never
            // hides the popup.
            guidePopup.onComplete = () =>
            {
                presenter.TurnOffGuide();
            };
        }
    }
}
