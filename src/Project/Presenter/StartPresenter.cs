/*
 * Sets up the start screen before a battle. SetView finds the scene's HeroController and shows the
 * stage level. It then either applies a usable item at once, or shows the use button or the ad
 * button depending on the item count. From Guide.MinStageLevel on, it unlocks the upgrade toggles
 * and either shows the guide popup or marks the tabs that have upgrades; TurnOffGuide goes on to
 * that marking after the guide. An ad purchase adds items and applies one, which spawns a clone
 * dragon.
 */
using UnityEngine;

using Project.Model;
using Project.View;

using UnityEngine.Events;
using Joypac;

namespace Project.Presenter {
    public class StartPresenter {
        private StartView view;
        private HeroController heroController;

        public void SetView(StartView view) {
            this.view = view;

            // This lookup must come before the UseItem call just below, which dereferences
            // heroController.
            heroController = Object.FindObjectOfType<HeroController>();
            this.view.SetStageLevel(Level.GetCurrentStageLevel());

            if (ItemStore.Useable) {
                UseItem();
            }
            else {
                if(ItemStore.GetItemCount() == 0)
                {
                    view.SetItemPanelUseButtonVisible(false);
                    view.SetItemPanelAdButtonVisible(true);
                }
                else if (0 < ItemStore.GetItemCount()) {
                    view.SetItemPanelAdButtonVisible(false);
                    view.SetItemPanelUseButtonVisible(true);
                }
            }
            if (Guide.MinStageLevel <= Level.GetCurrentStageLevel()) {
                view.UnlockUpgradeToggles();
                if (Guide.IsOn) {
                    view.ShowGuidePopup();
                }
                else {
                    DisplayUpgradeVisibles();
                }
            }
        }

        public void PurchaseItemByAd() {
            // The start button stays disabled while the rewarded ad runs and is enabled again on
            // both the reward callback and the other callback.
            view.SetStartPanelStartButtonInteractable(false);

            var placementId = "CloneDragon";
            JPRewardAd.Instance.ShowRV(placementId,
                () => {
                    ItemStore.AddItems();
                    UseItem();
                    view.SetStartPanelStartButtonInteractable(true);
                },
                () => { view.SetStartPanelStartButtonInteractable(true); },
                true);
        }

        public void UseItem() {
            ItemStore.UseItem();

            heroController.SpawnCloneDragon();
            view.SetItemPanelVisible(false);
        }

        public void TurnOffGuide() {
            view.SetGold(FinanceHelper.Instance.GetGold());
            // Guide.TurnOff is called only from stage 16 on; at earlier stages this method just
            // refreshes the gold and the upgrade marks.
            if( 16 <= Level.GetCurrentStageLevel())
            {
                Guide.TurnOff();
            }
            DisplayUpgradeVisibles();
        }

        private void DisplayUpgradeVisibles() {
            var upgrader = new HeroUpgrader();
            // Each tab unlocks at its own stage: tab 1 from stage 3, tab 2 from 7, tab 3 from 10
            // and tab 4 from 16. At stage 8, for example, only tabs 1 and 2 are updated.
            if (3 <= Level.GetCurrentStageLevel()) {
                view.SetUpgradeVisible(1, upgrader.HasUpgradeableSkills());
            }

            // 6스테이지 클리어 후 드래곤 버튼 해금.
            if ( 7 <= Level.GetCurrentStageLevel() ) {
                view.SetUpgradeVisible(2, upgrader.HasUpgradeableDragons());
            }
            if ( 10 <= Level.GetCurrentStageLevel()) {
                // 10스테이지 클리어 후 펫
                view.SetUpgradeVisible(3, upgrader.HasUpgradablePets());
            }
            if ( 16 <= Level.GetCurrentStageLevel() ) {
                // 16스테이지 클리어 후 마법
                view.SetUpgradeVisible(4, upgrader.HasUpgradeableMagics());
            }
        }
    }
}
