/*
 * Runs the dragon tab of the upgrade screen. Init unlocks the selection buttons for purchased
 * dragons, marks the dragon in use and installs an onSelect handler, then refreshes the gold and
 * the upgrade marks. Selecting an owned dragon makes it the one in use. Selecting an unowned one
 * rebuilds the buy buttons for gold, ad and stage, and each appears only when its cost is
 * positive. A successful purchase calls Init again, so the whole tab is rebuilt from the
 * upgrader's current state.
 */
using UI = Project.UI;
using Project.Model;
using UnityEngine;

namespace Project.Presenter {
    public class UpgradeDragonPresenter : MonoBehaviour {
        [SerializeField]
        private UI.GoldViewer goldViewer;

        [SerializeField]
        private UI.UpgradeToggleGroup upgradeToggleGroup;

        [SerializeField]
        private UI.UpgradeHeroViewer heroViewer;

        // 여기서 하드코딩해서 버튼 순서 바꾸지 말 것.
        [SerializeField]
        private UI.UpgradeSelectionButtonGroup upgradeSelectionButtonGroup;

        [SerializeField]
        private UI.UpgradeBuyButtonGroup upgradeBuyButtonGroup;

        /// <summary>
        /// Selection buttons are set up first. UpdateView then assigns heroUpgrader.onGoldChanged,
        /// replacing any handler that another tab set earlier.
        /// </summary>
        public void Init(HeroUpgrader heroUpgrader) {
            SetSelectionButtonGroup(heroUpgrader);
            UpdateView(heroUpgrader);
        }

        public void SetVisible(bool visible) {
            upgradeSelectionButtonGroup.gameObject.SetActive(visible);
            heroViewer.SetVisible(visible);
            if (visible) {
                // This tab shows the hero viewer at position 1 and scale 1; the magic tab uses 0
                // and 0.5.
                heroViewer.SetPosition(1f);
                heroViewer.SetScale(1f);
            }
        }

        private void UpdateView(HeroUpgrader heroUpgrader) {
            goldViewer.SetGold(heroUpgrader.GetGold());

            // The local function is used for the first draw and for every later gold change, so
            // the gold, the tab marks and the per-dragon marks stay in step.
            void OnGoldChanged() {
                goldViewer.SetGold(heroUpgrader.GetGold());
                upgradeToggleGroup.SetUpdateVisible(1, heroUpgrader.HasUpgradeableSkills());
                // Tab 2's mark is forced off here, while the pet and magic presenters force off
                // tabs 3 and 4 instead.
                upgradeToggleGroup.SetUpdateVisible(2, false);
                upgradeToggleGroup.SetUpdateVisible(3, heroUpgrader.HasUpgradablePets());
                upgradeToggleGroup.SetUpdateVisible(4, heroUpgrader.HasUpgradeableMagics());

                // All marks are cleared before re-marking, so a dragon that is no longer
                // upgradeable loses its mark.
                upgradeSelectionButtonGroup.SetUpgradeVisibleAll(false);
                var dragonUpgradeableIds = heroUpgrader.GetDragonUpgradeableIds();
                foreach (var id in dragonUpgradeableIds) {
                    upgradeSelectionButtonGroup.SetUpdateVisible(id, true);
                }
            }

            OnGoldChanged();
            // The gold value passed in is ignored; OnGoldChanged reads it again from the upgrader.
            heroUpgrader.onGoldChanged = (gold) => OnGoldChanged();
        }

        private void SetSelectionButtonGroup(HeroUpgrader heroUpgrader) {
            // Only purchased dragon ids are unlocked; the list is turned into an array for the
            // button group.
            upgradeSelectionButtonGroup.UnlockButtons(heroUpgrader.GetPurchaseDragonIds().ToArray());

            if (heroUpgrader.HasDragonAll()) {
                upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                upgradeSelectionButtonGroup.SelectButton(heroUpgrader.UseDragonId);
                upgradeSelectionButtonGroup.CheckButton(heroUpgrader.UseDragonId);
                // Each Init assigns onSelect rather than adding to it, so only one selection
                // handler is live at a time.
                upgradeSelectionButtonGroup.onSelect = (index) => {
                    upgradeSelectionButtonGroup.SelectButton(index);
                    heroViewer.SetDragon(index);

                    if (heroUpgrader.HasDragon(index)) {
                        heroUpgrader.UseDragon(index);
                        upgradeSelectionButtonGroup.CheckButton(index);
                        upgradeBuyButtonGroup.SetButtonVisibleAll(false);
                    }
                };
            }
            else {
                upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                upgradeSelectionButtonGroup.SelectButton(heroUpgrader.UseDragonId);
                upgradeSelectionButtonGroup.CheckButton(heroUpgrader.UseDragonId);
                upgradeSelectionButtonGroup.onSelect = (index) => {
                    upgradeSelectionButtonGroup.SelectButton(index);
                    heroViewer.SetDragon(index);

                    if (heroUpgrader.HasDragon(index)) {
                        heroUpgrader.UseDragon(index);
                        upgradeSelectionButtonGroup.CheckButton(index);
                        upgradeBuyButtonGroup.SetButtonVisibleAll(false);
                    }
                    else {
                        upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                        // onClickButton is cleared before the three buy-button methods add their
                        // handlers with +=. This drops the handlers of a previously selected
                        // dragon, so each button type triggers one handler.
                        upgradeBuyButtonGroup.onClickButton = null;
                        SetGoldBuyButton(heroUpgrader, index);
                        SetAdBuyButton(heroUpgrader, index);
                        SetStageBuyButton(heroUpgrader, index);
                    }
                };
            }
        }

        private void SetGoldBuyButton(HeroUpgrader heroUpgrader, int id) {
            // Cost kind 0 is gold, 1 is ad and 2 is stage, and an option appears only for a
            // positive cost because all buttons were hidden first. For example, costs of 500, 0
            // and 12 show only the gold and stage buttons.
            var cost = heroUpgrader.GetDragonCost(id, 0);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Gold, true);
                upgradeBuyButtonGroup.SetGoldCost(cost);
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Gold) {
                        // The cost captured when the button was set up is the one passed. Only a
                        // successful purchase rebuilds the tab through Init; an unsuccessful one
                        // changes nothing here.
                        if (heroUpgrader.PurchaseDragonByGold(id, cost)) {
                            Init(heroUpgrader);
                        }
                    }
                };
            }
        }

        private void SetAdBuyButton(HeroUpgrader heroUpgrader, int id) {
            var cost = heroUpgrader.GetDragonCost(id, 1);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Ad, true);
                var placementId = "Dragon";
                // The impression event is logged each time the ad option is set up for a
                // selection, not when it is clicked.
                JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk, "Ad", "impression", placementId);

                upgradeBuyButtonGroup.SetAdCost(heroUpgrader.GetDragonAdCount(id), heroUpgrader.GetDragonCost(id, 1));
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Ad) {
                        // The result callback is assigned just before PurchaseDragonByAd so that
                        // it refers to this dragon id. A false result only refreshes the ad
                        // counter and the view, without a full Init.
                        heroUpgrader.onPurchaseDragonByAd =
                            (result) => {
                                if (result) {
                                    Init(heroUpgrader);
                                }
                                else {
                                    upgradeBuyButtonGroup.SetAdCost(heroUpgrader.GetDragonAdCount(id), heroUpgrader.GetDragonCost(id, 1));
                                    UpdateView(heroUpgrader);
                                }
                            };
                        heroUpgrader.PurchaseDragonByAd(id);
                    }
                };
            }
        }

        private void SetStageBuyButton(HeroUpgrader heroUpgrader, int id) {
            var cost = heroUpgrader.GetDragonCost(id, 2);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Stage, true);
                // The current stage level is passed together with the stage cost for this dragon.
                upgradeBuyButtonGroup.SetStageCost(heroUpgrader.GetCurrentStageLevel(), heroUpgrader.GetDragonCost(id, 2));
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Stage) {
                        // Unlike the gold purchase, no cost is passed; PurchaseDragonByStage is
                        // given only the id.
                        if (heroUpgrader.PurchaseDragonByStage(id)) {
                            Init(heroUpgrader);
                        }
                    }
                };
            }
        }
    }
}
