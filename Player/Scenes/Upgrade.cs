// The Upgrade scene as the editor lays it out: Upgrade, its four presenters, the tabs, skill widgets, selection and buy buttons, pet panel, viewers and popup.
using System;
using UnityEngine;
using UnityEngine.UI;
using Project.Model;
using Project.Presenter;
using Project.UI;
using Project.View;
using B = Player.Build;

namespace Player
{
    /// <summary>
    /// Builds the Upgrade scene in code. Shared viewers, tabs and buy buttons go on one canvas,
    /// then four presenters receive references to them, and the Upgrade component that holds every
    /// presenter is added last.
    /// </summary>
    static class UpgradeScene
    {
        /// <summary>
        /// These are the same five tab slots as the GamePlay start screen, but with "Back" in the
        /// first one.
        /// </summary>
        static readonly string[] TabLabels = { "Back", "Skill", "Dragon", "Pet", "Magic" };

        public static void Build()
        {
            B.MainCamera();
            var canvas = B.Canvas().transform;
            // Button templates go under a separate Templates root with no parent, not under the
            // canvas; each selection group holds its template button.
            var templates = B.Obj("Templates", null, false).transform;

            var gold = GoldViewer(canvas);
            var tabs = B.Tabs(canvas, TabLabels);
            var heroViewer = HeroViewer();
            var petViewer = PetViewer(canvas);
            var buy = BuyButtons(canvas);
            var reward = B.Button("RewardButton", canvas);
            // GetComponentInChildren takes the first Text on the button or its children, so the
            // button must already hold a Text for "+500" to be set.
            reward.GetComponentInChildren<Text>().text = "+500";
            var alert = B.AdAlert(canvas, false);

            var skill = B.Add<UpgradeSkillPresenter>("UpgradeSkillPresenter");
            // Bind gives a presenter the gold viewer, the tabs and the hero viewer. The pet
            // presenter skips Bind because it takes the pet viewer instead of the hero viewer.
            Bind(skill, gold, tabs, heroViewer);
            B.Set(skill, "petViewer", petViewer);
            B.Set(skill, "weaponUpgradeWidget", SkillWidget("Weapon", canvas));
            B.Set(skill, "breathDurationUpgradeWidget", SkillWidget("Duration", canvas));
            B.Set(skill, "breathCooldownUpgradeWidget", SkillWidget("Cooldown", canvas));

            var dragon = B.Add<UpgradeDragonPresenter>("UpgradeDragonPresenter");
            Bind(dragon, gold, tabs, heroViewer);
            // The dragon count comes from Constant.DRAGON_AMOUNT and no labels are passed, so the
            // buttons show their own names, Dragon_0, Dragon_1 and so on.
            B.Set(dragon, "upgradeSelectionButtonGroup", Selection("DragonPanel", "Dragon_", Constant.DRAGON_AMOUNT, canvas, templates));
            B.Set(dragon, "upgradeBuyButtonGroup", buy);

            var magic = B.Add<UpgradeMagicPresenter>("UpgradeMagicPresenter");
            Bind(magic, gold, tabs, heroViewer);
            // The magic count and labels both come from the MagicType names, so button i shows the
            // name of the i-th enum member.
            B.Set(magic, "upgradeSelectionButtonGroup", Selection("MagicPanel", "Magic_", Enum.GetNames(typeof(MagicType)).Length, canvas, templates, Enum.GetNames(typeof(MagicType))));
            // The dragon and magic presenters share one buy button group, the same group that
            // Upgrade receives below.
            B.Set(magic, "upgradeBuyButtonGroup", buy);

            var pet = B.Add<UpgradePetPresenter>("UpgradePetPresenter");
            B.Set(pet, "goldViewer", gold);
            B.Set(pet, "upgradeToggleGroup", tabs);
            B.Set(pet, "petViewer", petViewer);
            PetPanel(pet, canvas);

            // Last, so the viewers above have started before Upgrade.Start opens a tab.
            var upgrade = B.Add<Project.Scene.Upgrade>("Upgrade");
            B.Set(upgrade, "upgradeToggleGroup", tabs);
            B.Set(upgrade, "upgradeHeroViewer", heroViewer);
            B.Set(upgrade, "adAlertPopup", alert);
            B.Set(upgrade, "rewardButton", reward);
            B.Set(upgrade, "upgradeBuyButtonGroup", buy);
            B.Set(upgrade, "upgradeSkillPresenter", skill);
            B.Set(upgrade, "upgradeDragonPresenter", dragon);
            B.Set(upgrade, "upgradePetPresenter", pet);
            // The magic presenter is stored under the field name upgradeBreathPresenter.
            B.Set(upgrade, "upgradeBreathPresenter", magic);
        }

        /// <summary>
        /// Writes the three shared references into any presenter that has fields named goldViewer,
        /// upgradeToggleGroup and heroViewer.
        /// </summary>
        static void Bind(Component presenter, GoldViewer gold, UpgradeToggleGroup tabs, UpgradeHeroViewer heroViewer)
        {
            B.Set(presenter, "goldViewer", gold);
            B.Set(presenter, "upgradeToggleGroup", tabs);
            B.Set(presenter, "heroViewer", heroViewer);
        }

        static GoldViewer GoldViewer(Transform canvas)
        {
            var go = B.Obj("GoldViewer", canvas);
            // The RectTransform is added before the viewer and its children are created.
            B.Add<RectTransform>(go);
            var viewer = B.Add<GoldViewer>(go);
            B.Set(viewer, "goldText", B.Text("Gold", go.transform));
            B.Set(viewer, "goldImage", B.Add<Image>("GoldIcon", go.transform));
            return viewer;
        }

        static UpgradeHeroViewer HeroViewer()
        {
            var viewer = B.Add<UpgradeHeroViewer>("HeroViewer");
            B.Set(viewer, "dragonPivot", B.Obj("DragonView", viewer).transform);
            B.Set(viewer, "breathPivot", B.Obj("MagicPivot", viewer).transform);
            // The magic sits at the viewer's origin and the dragon one unit above it.
            B.Set(viewer, "magicPosition", new Vector3(0f, 0f, 0f));
            B.Set(viewer, "dragonPosition", new Vector3(0f, 1f, 0f));
            return viewer;
        }

        /// <summary>One model per pet and level, named Label_Lv_Level as the viewer matches them.</summary>
        static UpgradePetViewer PetViewer(Transform canvas)
        {
            var viewer = B.Add<UpgradePetViewer>("PetView", canvas);
            B.Set(viewer, "durationPerTurn", 8f);
            // For every PetLabel name, five texts named Name_Lv_1 to Name_Lv_5 are made, so an
            // enum of three pets gives 15 children.
            foreach (var label in Enum.GetNames(typeof(PetLabel)))
                for (var level = 1; level <= 5; level++)
                    B.Text(label + "_Lv_" + level, viewer.transform, label + " model Lv" + level);
            return viewer;
        }

        /// <summary>
        /// Each widget is named after its skill, for example WeaponPanel with a WeaponUp button,
        /// WeaponLevel text, WeaponBadge and WeaponLv1 to WeaponLv3 images.
        /// </summary>
        static SkillUpgradeWidget SkillWidget(string name, Transform canvas)
        {
            var widget = B.Add<SkillUpgradeWidget>(name + "Panel", canvas);
            var button = B.Button(name + "Up", widget.transform);
            B.Set(widget, "button", button);
            B.Set(widget, "buttonIconImage", B.Add<Image>("Icon", button.transform));
            // Two sprite slots are given, both left null.
            B.Set(widget, "buttonIconSprites", new Sprite[2]);
            // The cost text is the first Text found under the button; the Icon added just before
            // is an Image, so it is not picked.
            B.Set(widget, "costText", button.GetComponentInChildren<Text>());
            B.Set(widget, "levelText", B.Text(name + "Level", widget.transform));
            B.Set(widget, "upgradeImage", B.Text(name + "Badge", widget.transform, "!").gameObject);
            var levels = new GameObject[3];
            for (var i = 0; i < levels.Length; i++)
                levels[i] = B.Add<Image>(name + "Lv" + (i + 1), widget.transform).gameObject;
            B.Set(widget, "levelImages", levels);
            return widget;
        }

        /// <summary>A selection group that clones its button template once per icon; the clones are named prefix+index.</summary>
        static UpgradeSelectionButtonGroup Selection(string name, string prefix, int count, Transform canvas, Transform templates, string[] labels = null)
        {
            // One template button per group is built under the Templates root and given its icon,
            // lock, select, check and badge parts.
            var template = B.Button(name + "Button", templates);
            var button = B.Add<UpgradeSelectionButton>(template.gameObject);
            B.Set(button, "button", template);
            B.Set(button, "iconImage", B.Add<Image>("Icon", template.transform));
            B.Set(button, "lockImage", B.Text("Lock", template.transform, "locked").gameObject);
            B.Set(button, "selectImage", B.Text("Select", template.transform, "selected").gameObject);
            B.Set(button, "checkImage", B.Text("Check", template.transform, "in use").gameObject);
            B.Set(button, "updateImage", B.Text("Badge", template.transform, "!").gameObject);

            var go = B.Obj(name, canvas);
            var group = B.Add<UpgradeSelectionButtonGroup>(go);
            B.Set(group, "button", button);
            // The icons array has count null entries; its length carries the number of buttons.
            B.Set(group, "icons", new Sprite[count]);
            // ChildNames on the group object renames its children by index. When labels is null,
            // each child shows its own name as text.
            var names = B.Add<ChildNames>(go);
            names.prefix = prefix;
            names.labels = labels;
            return group;
        }

        static UpgradeBuyButtonGroup BuyButtons(Transform canvas)
        {
            var go = B.Obj("BuyButtons", canvas);
            // There are three buy buttons in this order, and the buttons array keeps the same
            // order.
            var names = new[] { "BuyGold", "BuyAd", "BuyStage" };
            var buttons = new UpgradeBuyButton[names.Length];
            for (var i = 0; i < names.Length; i++)
            {
                var button = B.Button(names[i], go.transform);
                // The chained assignment stores the component both in the array slot and in the
                // local used for binding.
                var buy = buttons[i] = B.Add<UpgradeBuyButton>(button.gameObject);
                B.Set(buy, "button", button);
                B.Set(buy, "iconImage", B.Add<Image>("Icon", button.transform));
                B.Set(buy, "costText", button.GetComponentInChildren<Text>());
                B.Set(buy, "stageText", B.Text("StageText", button.transform));
                B.Set(buy, "iconSprites", new Sprite[2]);
            }
            var group = B.Add<UpgradeBuyButtonGroup>(go);
            B.Set(group, "buttons", buttons);
            return group;
        }

        /// <summary>The pet layout: a toggle per pet, level stars, ability texts and the upgrade buttons.</summary>
        static void PetPanel(UpgradePetPresenter pet, Transform canvas)
        {
            var layout = B.Obj("PetPanel", canvas);
            var labels = Enum.GetNames(typeof(PetLabel));
            var toggles = new Toggle[labels.Length];
            for (var i = 0; i < labels.Length; i++)
            {
                // Each pet toggle is named Pet_ plus its label and holds a text that reads, for
                // example, "Label owned".
                toggles[i] = B.Toggle("Pet_" + labels[i], layout.transform);
                B.Text("Use Image", toggles[i].transform, labels[i] + " owned");
            }
            B.Set(pet, "petToggles", toggles);
            B.Set(pet, "petLayout", layout);

            // Five star texts, PetLevel_1 to PetLevel_5, are made for the pet level display.
            var stars = new GameObject[5];
            for (var i = 0; i < stars.Length; i++)
                stars[i] = B.Text("PetLevel_" + (i + 1), layout.transform, "*").gameObject;
            B.Set(pet, "petLevelImages", stars);

            var abilities = B.Add<UpgradePetAbilityViewer>("PetAbility", layout.transform);
            // The ability texts use the same Label_Lv_Level naming as the pet viewer's models,
            // five per pet.
            foreach (var label in labels)
                for (var level = 1; level <= 5; level++)
                    B.Text(label + "_Lv_" + level, abilities.transform, label + " ability Lv" + level);
            B.Set(pet, "petAbilityViewer", abilities);

            // The pet upgrade widget holds three buttons: ad, gold and install. The cost texts are
            // taken from the ad and gold buttons, and the icon and name from the install button.
            var upgrade = B.Add<PetUpgradeButton>("PetUpgrade", layout.transform);
            var ad = B.Button("PetAd", upgrade.transform);
            B.Set(upgrade, "adButton", ad);
            B.Set(upgrade, "adCostText", ad.GetComponentInChildren<Text>());
            var gold = B.Button("PetGold", upgrade.transform);
            B.Set(upgrade, "goldButton", gold);
            B.Set(upgrade, "goldCostText", gold.GetComponentInChildren<Text>());
            var install = B.Button("PetInstall", upgrade.transform);
            B.Set(upgrade, "installButton", install);
            B.Set(upgrade, "installIconImage", B.Add<Image>("Icon", install.transform));
            B.Set(upgrade, "installNameText", B.Text("Name", install.transform));
            B.Set(pet, "petUpgradeButton", upgrade);
        }
    }

    /// <summary>Names the buttons a selection group clones on its Awake by index, as the Player clicks them by name.</summary>
    class ChildNames : MonoBehaviour
    {
        /// <summary>
        /// The prefix is prepended to each child's index to form its name, for example Magic_ gives
        /// Magic_0, Magic_1 and so on.
        /// </summary>
        public string prefix;
        public string[] labels;

        /// <summary>
        /// Child i is renamed prefix+i, and its first Text shows labels[i] or that same name. Every
        /// child must hold a Text, and labels, when set, needs an entry for each child.
        /// </summary>
        void Awake()
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                child.name = prefix + i;
                child.GetComponentInChildren<Text>().text = labels != null ? labels[i] : prefix + i;
            }
        }
    }
}
