/*
 * Runs the pet tab of the upgrade screen around the pet id stored in selectedPetId. UpdateView
 * redraws the gold, the tab marks, the pet toggles, the model, the level images, the abilities and
 * the upgrade costs. It also re-registers each toggle's listener, so turning a toggle on selects
 * that pet and redraws. Init resets the selection to pet 0 and wires the upgrade button's ad and
 * install clicks to upgrade the selected pet to its next level and then redraw.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UI = Project.UI;
using Project.Model;
using Project.View;

namespace Project.Presenter {
    public class UpgradePetPresenter : MonoBehaviour {
        [SerializeField]
        private UI.GoldViewer goldViewer;

        [SerializeField]
        private UI.UpgradeToggleGroup upgradeToggleGroup;

        [SerializeField]
        private Toggle[] petToggles;

        [SerializeField]
        private UI.UpgradePetViewer petViewer;

        [SerializeField]
        private GameObject petLayout;

        [SerializeField]
        private GameObject[] petLevelImages;

        [SerializeField]
        private UI.UpgradePetAbilityViewer petAbilityViewer;

        [SerializeField]
        private PetUpgradeButton petUpgradeButton;

        private Dictionary<string, byte[]> jungleXIcons = new Dictionary<string, byte[]>();

        /// <summary>
        /// Index into petToggles of the pet being shown; UpdateView and the button handlers set in
        /// Init both read it.
        /// </summary>
        private int selectedPetId;

        public void Init(HeroUpgrader upgrader) {
            selectedPetId = 0;
            UpdateView(upgrader);

            // On this tab a gold change refreshes only the gold display, not the tab marks.
            upgrader.onGoldChanged = (gold) => goldViewer.SetGold(upgrader.GetGold());

            petUpgradeButton.onClickAdButton = () => {
                // The next level and its ad type are read at click time, so they follow whichever
                // pet is selected then.
                var level = upgrader.GetPetNextLevel(selectedPetId);
                var adType = upgrader.GetPetUpgradeAdType(selectedPetId, level);
                upgrader.UpgradePetByAd(
                    selectedPetId,
                    level,
                    adType,
                    () => UpdateView(upgrader)
                );
            };
            petUpgradeButton.onClickInstallButton = () => {
                var level = upgrader.GetPetNextLevel(selectedPetId);
                var adType = upgrader.GetPetUpgradeAdType(selectedPetId, level);
                upgrader.UpgradePetByAd(
                    selectedPetId,
                    level,
                    adType,
                    () => UpdateView(upgrader)
                );
            };
        }

        public void SetVisible(bool visible) {
            petViewer.gameObject.SetActive(visible);
            petLayout.gameObject.SetActive(visible);
        }

        private void UpdateView(HeroUpgrader upgrader) {
            goldViewer.SetGold(upgrader.GetGold());

            upgradeToggleGroup.SetUpdateVisible(1, upgrader.HasUpgradeableSkills());
            upgradeToggleGroup.SetUpdateVisible(2, upgrader.HasUpgradeableDragons());
            upgradeToggleGroup.SetUpdateVisible(3, false);
            upgradeToggleGroup.SetUpdateVisible(4, upgrader.HasUpgradeableMagics());

            for (var ii = 0; ii < petToggles.Length; ii++) {
                // IndexOf returns the first position of this toggle, which equals ii unless a
                // toggle appears twice. index is a new local on each pass, so each listener
                // captures its own pet id.
                var index = System.Array.IndexOf(petToggles, petToggles[ii]);

                petToggles[ii].isOn = index.Equals(selectedPetId);
                petToggles[ii].transform.Find("Use Image").gameObject.SetActive(0 < upgrader.GetPetLevel(index));

                // Listeners are removed before adding because UpdateView runs again on every
                // selection, and handlers would otherwise pile up.
                petToggles[ii].onValueChanged.RemoveAllListeners();
                petToggles[ii].onValueChanged.AddListener((value) => {
                    if (value) {
                        this.selectedPetId = index;
                        UpdateView(upgrader);
                    }
                });
            }

            var petLabel = upgrader.GetPetLabel(selectedPetId);

            int petLevel, petAdType, petAdCount, petAdAmount, petCostGold;
            // A pet whose levels are all owned shows its current level with zero costs; otherwise
            // the next level and its costs are shown.
            if (upgrader.HasPetAllById(selectedPetId)) {
                petLevel = upgrader.GetPetLevel(selectedPetId);
                petAdType = 0;
                petAdCount = 0;
                petAdAmount = 0;
                petCostGold = 0;
            }
            else {
                petLevel = upgrader.GetPetNextLevel(selectedPetId);
                petAdType = upgrader.GetPetUpgradeAdType(selectedPetId, petLevel);
                petAdCount = upgrader.GetPetUpgradeAdCount(selectedPetId, petLevel);
                petAdAmount = upgrader.GetPetUpgradeAdAmount(selectedPetId, petLevel);
                petCostGold = upgrader.GetPetUpgradeCostGold(selectedPetId, petLevel);
            }

            petViewer.SetModel(petLabel, petLevel);

            // Pets 0 to 2 show images for their level, while pet 3 always shows 5 and pet 4 always
            // shows 4. Pet 1 at level 2, for example, lights images 0 and 1.
            if (selectedPetId <= 2) {
                DisplayPetLevel(petLevel);
            }
            else if (selectedPetId == 3) {
                DisplayPetLevel(5);
            }
            else if (selectedPetId == 4) {
                DisplayPetLevel(4);
            }
            petAbilityViewer.SetLevel(petLabel, petLevel);

            petUpgradeButton.SetGoldCost(petCostGold);
            // The ad cost is set and the install button is hidden only for ad type 0.
            if (petAdType == 0) {
                petUpgradeButton.SetAdCost(petAdCount, petAdAmount);
                petUpgradeButton.SetInstallButtonVisible(false);
            }
        }

        private void DisplayPetLevel(int level) {
            // Image ii is active when ii is less than level, so level 0 hides every image and a
            // level at or above the array length shows them all.
            for (var ii = 0; ii < petLevelImages.Length; ii++) {
                petLevelImages[ii].SetActive(ii < level);
            }
        }
    }
}
