/*
 * Runs the magic tab of the upgrade screen with the same structure as the dragon tab, but keyed on
 * breath ids. Init unlocks the buttons for purchased magics, marks the breath in use, refreshes
 * the gold and the marks, and shows the dragon in use playing that breath. Selecting a magic
 * previews its breath. An owned magic becomes the one in use, and an unowned one gets gold, ad and
 * stage buy buttons for each positive cost. Every successful purchase calls Init again to rebuild
 * the tab.
 */
using UI = Project.UI;
using Project.Model;
using UnityEngine;
using Joypac;

namespace Project.Presenter {
    public class UpgradeMagicPresenter : MonoBehaviour {
        [SerializeField]
        private UI.GoldViewer goldViewer;

        [SerializeField]
        private UI.UpgradeToggleGroup upgradeToggleGroup;

        [SerializeField]
        private UI.UpgradeHeroViewer heroViewer;

        [SerializeField]
        private UI.UpgradeSelectionButtonGroup upgradeSelectionButtonGroup;

        [SerializeField]
        private UI.UpgradeBuyButtonGroup upgradeBuyButtonGroup;

        public void Init(HeroUpgrader heroUpgrader) {
            SetSelectionButtonGroup(heroUpgrader);
            UpdateView(heroUpgrader);

            // The viewer is set after the buttons and marks, so the preview matches the stored
            // dragon and breath in use.
            heroViewer.SetDragon(heroUpgrader.UseDragonId);
            heroViewer.PlayBreath(heroUpgrader.UseBreathId);
        }

        public void SetVisible(bool visible) {
            upgradeSelectionButtonGroup.gameObject.SetActive(visible);
            heroViewer.SetVisible(visible);
            if (visible) {
                heroViewer.SetPosition(0f);
                // This tab uses position 0 and half scale, not the dragon tab's 1 and 1. Hiding
                // the tab also stops the breath so it does not keep playing while the tab is
                // hidden.
                heroViewer.SetScale(0.5f);
            }
            else {
                heroViewer.StopBreath();
            }
        }

        private void UpdateView(HeroUpgrader heroUpgrader) {
            goldViewer.SetGold(heroUpgrader.GetGold());

            void OnGoldChanged() {
                goldViewer.SetGold(heroUpgrader.GetGold());
                upgradeToggleGroup.SetUpdateVisible(1, heroUpgrader.HasUpgradeableSkills());
                upgradeToggleGroup.SetUpdateVisible(2, heroUpgrader.HasUpgradeableDragons());
                upgradeToggleGroup.SetUpdateVisible(3, heroUpgrader.HasUpgradablePets());
                // Tab 4's mark is forced off here, while tabs 1 to 3 show whether they have
                // something upgradeable.
                upgradeToggleGroup.SetUpdateVisible(4, false);

                // Marks are reset before re-marking, so a magic that can no longer be upgraded
                // loses its mark. If ids 1 and 3 are upgradeable, only buttons 1 and 3 end up
                // marked.
                upgradeSelectionButtonGroup.SetUpgradeVisibleAll(false);
                var magicUpgradeableIds = heroUpgrader.GetMagicUpgradeableIds();
                foreach (var id in magicUpgradeableIds) {
                    upgradeSelectionButtonGroup.SetUpdateVisible(id, true);
                }
            }

            OnGoldChanged();
            // This assignment replaces any onGoldChanged handler set earlier, such as the dragon
            // or pet tab's, so gold changes now refresh this tab.
            heroUpgrader.onGoldChanged = (gold) => OnGoldChanged();
        }

        private void SetSelectionButtonGroup(HeroUpgrader heroUpgrader) {
            upgradeSelectionButtonGroup.UnlockButtons(heroUpgrader.GetPurchaseMagicIds().ToArray());

            if (heroUpgrader.HasMagicAll()) {
                upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                upgradeSelectionButtonGroup.SelectButton(heroUpgrader.UseBreathId);
                upgradeSelectionButtonGroup.CheckButton(heroUpgrader.UseBreathId);
                // When every magic is owned, any selection becomes the magic in use with no
                // ownership check.
                upgradeSelectionButtonGroup.onSelect = (index) => {
                    upgradeSelectionButtonGroup.SelectButton(index);
                    heroViewer.PlayBreath(index);
                    heroUpgrader.UseMagic(index);
                    upgradeSelectionButtonGroup.CheckButton(index);
                };
            }
            else {
                upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                upgradeSelectionButtonGroup.SelectButton(heroUpgrader.UseBreathId);
                upgradeSelectionButtonGroup.CheckButton(heroUpgrader.UseBreathId);
                // Otherwise every selection previews its breath, but only an owned magic becomes
                // the one in use.
                upgradeSelectionButtonGroup.onSelect = (index) => {
                    upgradeSelectionButtonGroup.SelectButton(index);
                    heroViewer.PlayBreath(index);

                    if (heroUpgrader.HasMagic(index)) {
                        heroUpgrader.UseMagic(index);
                        upgradeSelectionButtonGroup.CheckButton(index);
                        upgradeBuyButtonGroup.SetButtonVisibleAll(false);
                    }
                    else {
                        upgradeBuyButtonGroup.SetButtonVisibleAll(false);

                        // onClickButton is cleared before the three buy-button methods add their
                        // handlers with +=, which drops the handlers of a previously selected
                        // magic.
                        upgradeBuyButtonGroup.onClickButton = null;
                        SetGoldBuyButton(heroUpgrader, index);
                        SetAdBuyButton(heroUpgrader, index);
                        SetStageBuyButton(heroUpgrader, index);
                    }
                };
            }
        }

        private void SetGoldBuyButton(HeroUpgrader heroUpgrader, int id) {
            // Cost kinds 0, 1 and 2 are gold, ad and stage. Each button appears only for a
            // positive cost, since SetButtonVisibleAll(false) hid them all first.
            var cost = heroUpgrader.GetMagicCost(id, 0);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Gold, true);
                upgradeBuyButtonGroup.SetGoldCost(cost);
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Gold) {
                        // The captured cost is passed, and only a successful purchase rebuilds the
                        // tab through Init.
                        if (heroUpgrader.PurchaseMagicByGold(id, cost)) {
                            Init(heroUpgrader);
                        }
                    }
                };
            }
        }

        private void SetAdBuyButton(HeroUpgrader heroUpgrader, int id) {
            var cost = heroUpgrader.GetMagicCost(id, 1);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Ad, true);
                var placementId = "Ultimates";
                // The impression event is logged when the ad option is set up for a selection, not
                // when it is clicked.
                JoypacAnalyticsManager.DesignEvent(JoypacLogType.JoypacSdk, "Ad", "impression", placementId);

                upgradeBuyButtonGroup.SetAdCost(heroUpgrader.GetMagicAdCount(id), heroUpgrader.GetMagicCost(id, 1));
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Ad) {
                        // The callback is assigned just before PurchaseMagicByAd so that it refers
                        // to this id. A false result refreshes the ad counter and the view without
                        // a full Init.
                        heroUpgrader.onPurchaseMagicByAd =
                            (result) => {
                                if (result) {
                                    Init(heroUpgrader);
                                }
                                else {
                                    upgradeBuyButtonGroup.SetAdCost(heroUpgrader.GetMagicAdCount(id), heroUpgrader.GetMagicCost(id, 1));
                                    UpdateView(heroUpgrader);
                                }
                            };
                        heroUpgrader.PurchaseMagicByAd(id);
                    }
                };
            }
        }

        private void SetStageBuyButton(HeroUpgrader heroUpgrader, int id) {
            var cost = heroUpgrader.GetMagicCost(id, 2);
            if (0 < cost) {
                upgradeBuyButtonGroup.SetButtonVisible(UI.UpgradeBuyButtonGroup.ButtonType.Stage, true);
                upgradeBuyButtonGroup.SetStageCost(heroUpgrader.GetCurrentStageLevel(), heroUpgrader.GetMagicCost(id, 2));
                upgradeBuyButtonGroup.onClickButton += (buttonType) => {
                    if (buttonType == UI.UpgradeBuyButtonGroup.ButtonType.Stage) {
                        // A successful stage purchase rebuilds the tab; otherwise nothing changes
                        // here.
                        if (heroUpgrader.PurchaseMagicByStage(id)) {
                            Init(heroUpgrader);
                        }
                    }
                };
            }
        }
    }
}
