/*
 * Drives the skill upgrade screen from a HeroUpgrader model: it fills three SkillUpgradeWidget
 * instances (weapon, breath duration, breath cooldown) with level, cost and an upgrade handler,
 * and keeps the gold display and tab badges in step. Init shows the hero's dragon, then runs the
 * three setters and UpdateView. Each widget handler spends gold or watches an ad through the model
 * and, on success, calls UpdateView, which rebuilds all three widgets so their handlers capture
 * the new next level. UpdateView also replaces the model's onGoldChanged callback, so later gold
 * changes update the screen without a full rebuild.
 */
using UnityEngine;

namespace Project.Presenter {
    public class UpgradeSkillPresenter : MonoBehaviour {
        [SerializeField]
        Project.UI.GoldViewer goldViewer;

        [SerializeField]
        Project.UI.UpgradeToggleGroup upgradeToggleGroup;
        
        [SerializeField]
        Project.UI.UpgradeHeroViewer heroViewer;
        
        [SerializeField]
        Project.UI.UpgradePetViewer petViewer;

        [SerializeField]
        Project.UI.SkillUpgradeWidget weaponUpgradeWidget;
        
        [SerializeField]
        Project.UI.SkillUpgradeWidget breathDurationUpgradeWidget;
        
        [SerializeField]
        Project.UI.SkillUpgradeWidget breathCooldownUpgradeWidget;

        public void Init (Project.Model.HeroUpgrader heroUpgrader) {
            heroViewer.SetDragon(heroUpgrader.UseDragonId);
            
            SetWeaponUpgrade(heroUpgrader);
            SetBreathDurationUpgrade(heroUpgrader);
            SetBreathCooldownUpgrade (heroUpgrader);
            UpdateView (heroUpgrader);
        }

        /// <summary>
        /// Shows or hides the three widgets and the hero viewer together; position and scale are
        /// reset to 1 only when showing, and left as they are when hiding.
        /// </summary>
        public void SetVisible(bool visible) {
            weaponUpgradeWidget.gameObject.SetActive(visible);
            breathDurationUpgradeWidget.gameObject.SetActive(visible);
            breathCooldownUpgradeWidget.gameObject.SetActive(visible);
            heroViewer.SetVisible(visible);
            
            if(visible) {
                heroViewer.SetPosition(1);
                heroViewer.SetScale(1);
            }
        }

        void UpdateView (Project.Model.HeroUpgrader heroUpgrader) {
            SetWeaponUpgrade(heroUpgrader);
            SetBreathDurationUpgrade(heroUpgrader);
            SetBreathCooldownUpgrade (heroUpgrader);
            goldViewer.SetGold (heroUpgrader.GetGold ());
            heroViewer.gameObject.SetActive(true);
            petViewer.gameObject.SetActive(false);

            // Tab badges by index: tab 1 never shows one, while tabs 2, 3 and 4 show one when the
            // model reports an upgradeable dragon, pet or magic.
            upgradeToggleGroup.SetUpdateVisible(1, false);
            upgradeToggleGroup.SetUpdateVisible(2, heroUpgrader.HasUpgradeableDragons());
            upgradeToggleGroup.SetUpdateVisible(3, heroUpgrader.HasUpgradablePets());
            upgradeToggleGroup.SetUpdateVisible(4, heroUpgrader.HasUpgradeableMagics());
            
            weaponUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeWeapon());
            breathDurationUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeBreathDuration());
            breathCooldownUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeBreathCooldown());
            
            // Plain assignment replaces any earlier handler, so repeated UpdateView calls keep
            // just one callback. On a gold change only the gold, the tab 2 badge and the three
            // widgets' upgrade markers are refreshed; tabs 3 and 4 keep their last state until the
            // next UpdateView.
            heroUpgrader.onGoldChanged = gold => {
                goldViewer.SetGold(gold);
                upgradeToggleGroup.SetUpdateVisible(2, heroUpgrader.HasUpgradeableDragons());

                weaponUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeWeapon());
                breathDurationUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeBreathDuration());
                breathCooldownUpgradeWidget.SetUpgradeVisible(heroUpgrader.HasGoldToUpgradeBreathCooldown());
            };
        }

        /// <summary>
        /// Cost, cost type and handler are set only below the maximum level; at the maximum just
        /// the level display is refreshed. For weapon level 3 of 10, nextLevel is 4 and the cost
        /// and cost type are read for level 4.
        /// </summary>
        void SetWeaponUpgrade (Project.Model.HeroUpgrader heroUpgrader) {
            var widget = weaponUpgradeWidget;
            if (heroUpgrader.GetWeaponLevel () < heroUpgrader.GetWeaponMaxLevel ()) {
                int nextLevel = heroUpgrader.GetWeaponLevel () + 1;
                int cost = heroUpgrader.GetWeaponUpgradeCost (nextLevel);
                widget.SetCost (heroUpgrader.GetGold (), cost);
                int costType = heroUpgrader.GetWeaponUpgradeCostType (nextLevel);
                widget.SetCostType (costType);
                // Cost type 0 selects the gold path; every other value sends the upgrade through
                // an ad.
                if (costType == 0) {
                    // nextLevel is captured by the closure, so the handler keeps asking for that
                    // level until a rebuild assigns a new one; a successful upgrade rebuilds
                    // through UpdateView.
                    widget.onUpgrade = () => {
                        if (heroUpgrader.UpgradeWeaponByGold (nextLevel)) {
                            UpdateView (heroUpgrader);
                        } else {
                            // A false result from the gold upgrade shows this toast and leaves the
                            // view unchanged.
                            SDK.Instance.AndroidToast ("金币不够~");
                        }
                    };
                } else {
                    widget.onUpgrade = () => {
                        // The view is rebuilt only when the model invokes this callback.
                        heroUpgrader.UpgradeWeaponByAd (nextLevel, () => {
                            UpdateView (heroUpgrader);
                        });
                    };
                }
            }

            widget.SetLevel (heroUpgrader.GetWeaponLevel (), heroUpgrader.GetWeaponMaxLevel ());
        }

        /// <summary>
        /// Same pattern as SetWeaponUpgrade, reading the breath duration level, cost and cost type.
        /// </summary>
        void SetBreathDurationUpgrade (Project.Model.HeroUpgrader heroUpgrader) {
            var widget = breathDurationUpgradeWidget;
            if (heroUpgrader.GetBreathDurationLevel () < heroUpgrader.GetBreathDurationMaxLevel ()) {
                int nextLevel = heroUpgrader.GetBreathDurationLevel () + 1;
                int cost = heroUpgrader.GetBreathDurationUpgradeCost (nextLevel);
                widget.SetCost (heroUpgrader.GetGold (), cost);
                int costType = heroUpgrader.GetBreathDurationUpgradeCostType (nextLevel);
                widget.SetCostType (costType);
                if (costType == 0) {
                    widget.onUpgrade = () => {
                        if (heroUpgrader.UpgradeBreathDurationByGold (nextLevel)) {
                            UpdateView (heroUpgrader);
                        } else {
                            SDK.Instance.AndroidToast ("金币不够~");
                        }
                    };
                } else {
                    widget.onUpgrade = () => {
                        heroUpgrader.UpgradeBreathDurationByAd (nextLevel, () => {
                                UpdateView (heroUpgrader);
                            });
                    };
                }
            }

            widget.SetLevel (heroUpgrader.GetBreathDurationLevel (), heroUpgrader.GetBreathDurationMaxLevel ());
        }

        /// <summary>
        /// Same pattern as SetWeaponUpgrade for the breath cooldown values.
        /// </summary>
        void SetBreathCooldownUpgrade (Project.Model.HeroUpgrader heroUpgrader) {
            var widget = breathCooldownUpgradeWidget;
            if (heroUpgrader.GetBreathCooldownLevel () < heroUpgrader.GetBreathCooldownMaxLevel ()) {
                int nextLevel = heroUpgrader.GetBreathCooldownLevel () + 1;
                int cost = heroUpgrader.GetBreathCooldownUpgradeCost (nextLevel);
                widget.SetCost (heroUpgrader.GetGold (), cost);
                int costType = heroUpgrader.GetBreathCooldownUpgradeCostType (nextLevel);
                widget.SetCostType (costType);
                if (costType == 0) {
                    widget.onUpgrade = () => {
                        if (heroUpgrader.UpgradeBreathCooldownByGold (nextLevel)) {
                            UpdateView (heroUpgrader);
                        } else {
                            SDK.Instance.AndroidToast ("金币不够~");
                        }
                    };
                } else {
                    widget.onUpgrade = () => {
                        heroUpgrader.UpgradeBreathCooldownByAd (nextLevel, () => {
                                UpdateView (heroUpgrader);
                            });
                    };
                }
            }

            widget.SetLevel (heroUpgrader.GetBreathCooldownLevel (), heroUpgrader.GetBreathCooldownMaxLevel ());
        }
    }
}
