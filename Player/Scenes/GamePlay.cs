// The GamePlay scene as the editor lays it out: camera rig, GamePlayScene and the start, battle and option screens it binds.
using Project.Model;
using Project.Presenter;
using Project.UI;
using Project.View;
using UnityEngine;
using UnityEngine.UI;
using B = Player.Build;

namespace Player
{
    /// <summary>
    /// Builds the GamePlay scene in code: a camera rig, a canvas with shared widgets and three
    /// screens, and a GamePlayScene component that is handed references to them.
    /// </summary>
    static class GamePlayScene
    {
        public static void Build()
        {
            var rig = B.Add<CameraMan>("CameraMan");
            var cam = B.MainCamera();
            // The camera is parented to the CameraMan rig with worldPositionStays false. The
            // offset and tilt below are therefore local to the rig: 40 up, 25 back, pitched 58
            // degrees down.
            cam.transform.SetParent(rig.transform, false);
            cam.transform.localPosition = new Vector3(0f, 40f, -25f);
            cam.transform.localRotation = Quaternion.Euler(58f, 0f, 0f);
            B.Set(rig, "cam", cam);
            B.Add<UnityEngine.EventSystems.EventSystem>("EventSystem");

            var canvas = B.Canvas().transform;
            // The gold viewer and the direction pad are built once and shared. The gold viewer
            // goes to StartView, BattleView and the victory presenter, and the pad goes to
            // BattleView and OptionView.
            var gold = GoldViewer(canvas);
            var pad = Pad(canvas);
            var alert = B.AdAlert(canvas, false);
            // StartView also builds the upgrade tab group and returns it through the out
            // parameter, so the same toggles reach both StartView and the scene component.
            var start = StartView(canvas, gold, alert, out var toggles);
            var battle = BattleView(canvas, gold, pad);
            var option = OptionView(canvas, pad);

            // The scene component is added after every screen exists, because its fields are
            // filled from them right away.
            var scene = B.Add<Project.Scene.GamePlayScene>("GamePlayScene");
            B.Set(scene, "upgradeToggleGroup", toggles);
            B.Set(scene, "optionView", option);
            B.Set(scene, "startView", start);
            B.Set(scene, "battleView", battle);
            var noads = B.Add<NoadsPresenter>("NoadsPresenter", canvas);
            B.Add<AndroidCNHide>(B.Button("NoadsButton", noads.transform).gameObject);
            B.Set(scene, "noadsPresenter", noads);
            B.Set(scene, "adAlertPopup", alert);
        }

        static StartView StartView(Transform canvas, GoldViewer gold, AdAlertPopup alert, out UpgradeToggleGroup toggles)
        {
            var view = B.Add<StartView>("StartView", canvas);
            Rect(view.gameObject);
            B.Set(B.Add<SelviTix.UI.FitToSafeArea>(view.gameObject), "android", true);
            var panel = B.Add<StartPanel>("StartPanel", view.transform);
            B.Add<bannerControl>(panel.gameObject);
            B.Set(panel, "stageLevelText", B.Text("StageLevelText", panel.transform));
            // The start button is given panel.OnStartButtonDown as an extra argument and is not
            // stored in any field.
            B.Button("StartButton", panel.transform, panel.OnStartButtonDown);

            var items = B.Add<ItemPanel>("ItemPanel", panel.transform);
            B.Set(items, "adButton", B.Button("ItemAdButton", items.transform));
            B.Set(items, "useButton", B.Button("ItemUseButton", items.transform));

            var guide = B.Add<GuidePopup>("GuidePopup", view.transform, false);
            // Four guide texts, named Guide1 to Guide4 and labelled "Guide 1" to "Guide 4", are
            // made and all hidden; the popup receives them as one array.
            var guides = new GameObject[4];
            for (int i = 0; i < guides.Length; i++)
            {
                guides[i] = B.Text("Guide" + (i + 1), guide.transform, "Guide " + (i + 1)).gameObject;
                guides[i].SetActive(false);
            }
            B.Set(guide, "guides", guides);
            B.Set(guide, "submitButton", B.Button("GuideSubmitButton", guide.transform));

            // The five tab labels are given in this order. The Upgrade scene builds the same five
            // slots, with "Back" in the first one.
            toggles = B.Tabs(panel.transform, new[] { "Battle", "Skill", "Dragon", "Pet", "Magic" });
            B.Set(view, "goldViewer", gold);
            B.Set(view, "startPanel", panel);
            B.Set(view, "itemPanel", items);
            B.Set(view, "upgradeToggleGroup", toggles);
            B.Set(view, "guidePopup", guide);
            B.Set(view, "adAlertPopup", alert);
            return view;
        }

        static GoldViewer GoldViewer(Transform parent)
        {
            var viewer = B.Add<GoldViewer>("GoldViewer", parent);
            Rect(viewer.gameObject);
            B.Set(viewer, "goldText", B.Text("GoldText", viewer.transform, "0"));
            var image = B.Obj("GoldImage", viewer.transform, false);
            B.Set(viewer, "goldImage", B.Add<Image>(image));
            return viewer;
        }

        static HeroDirectionPad Pad(Transform canvas)
        {
            var pad = B.Add<HeroDirectionPad>("HeroDirectionPad", canvas);
            // The pad is 300 by 300 and its point image is 100 by 100. Rect returns the existing
            // RectTransform or adds one, so sizeDelta can be set in either case.
            Rect(pad.gameObject).sizeDelta = new Vector2(300f, 300f);
            var layout = B.Obj("Layout", pad.transform);
            var direction = B.Add<Image>("DirectionImage", layout.transform);
            var point = B.Add<Image>("DirectionPointImage", layout.transform);
            Rect(point.gameObject).sizeDelta = new Vector2(100f, 100f);
            B.Set(pad, "layoutObj", layout);
            B.Set(pad, "directionImage", direction);
            B.Set(pad, "directionPointImage", point);
            // The curve is a straight line from (0,0) to (1,1), so an input of 0.5 maps to 0.5.
            B.Set(pad, "distanceCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            return pad;
        }

        static BattleView BattleView(Transform canvas, GoldViewer gold, HeroDirectionPad pad)
        {
            var view = B.Add<BattleView>("BattleView", canvas);
            var count = B.Add<EnemyCountViewer>("EnemyCountViewer", view.transform);
            B.Set(count, "fillImage", B.Add<Image>("FillImage", count.transform));
            B.Set(count, "countText", B.Text("EnemyCountText", count.transform));

            var items = B.Add<ItemViewer>("ItemViewer", view.transform);
            B.Set(items, "goldImage", B.Add<Image>("GoldImage", items.transform));
            B.Set(items, "shieldImage", B.Add<Image>("ShieldImage", items.transform));
            B.Set(items, "piercingShootImage", B.Add<Image>("PiercingShootImage", items.transform));

            // The victory and defeat popups are not built here. Their prefabs are loaded from
            // Resources at the paths in Prefabs and bound with these empty pivots; if a load finds
            // nothing, Resources.Load returns null, and null is what gets bound.
            var victoryPivot = B.Obj("VictoryPopupPivot", view.transform).transform;
            var defeatPivot = B.Obj("DefeatPopupPivot", view.transform).transform;
            var victory = B.Add<VictoryPresenter>("VictoryPresenter", view.transform);
            B.Set(victory, "goldViewer", gold);
            B.Set(victory, "victoryPopup", Resources.Load<VictoryPopup>(Prefabs.VictoryPopup));
            B.Set(victory, "victoryPopupPivot", victoryPivot);

            B.Set(view, "retryStageButton", B.Button("RetryStageButton", view.transform));
            B.Set(view, "heroDirectionPad", pad);
            B.Set(view, "goldViewer", gold);
            B.Set(view, "enemyCountViewer", count);
            B.Set(view, "itemViewer", items);
            B.Set(view, "victoryPresenter", victory);
            B.Set(view, "defeatPopup", Resources.Load<DefeatPopup>(Prefabs.DefeatPopup));
            B.Set(view, "defeatPopupPivot", defeatPivot);
            return view;
        }

        static OptionView OptionView(Transform canvas, HeroDirectionPad pad)
        {
            var view = B.Add<OptionView>("OptionView", canvas);
            var popup = B.Add<OptionPopup>("OptionPopup", view.transform);
            B.Set(popup, "closeButton", B.Button("CloseButton", popup.transform));
            // The vibration, sound and d-pad settings each use the same toggle shape, built by
            // OptionToggle.
            B.Set(popup, "vibrationToggle", OptionToggle("VibrationToggle", popup.transform));
            B.Set(popup, "soundToggle", OptionToggle("SoundToggle", popup.transform));
            B.Set(popup, "dPadToggle", OptionToggle("DPadToggle", popup.transform));
            var restore = B.Button("RestoreButton", popup.transform);
            B.Add<AndroidHide>(restore.gameObject);
            B.Set(popup, "restoreButton", restore);
            B.Set(popup, "retryButton", B.Button("OptionRetryButton", popup.transform));
            B.Set(popup, "tosButton", B.Button("TermsButton", popup.transform));
            B.Add<FeedbackButton>(B.Button("FeedbackButton", popup.transform).gameObject);

            B.Set(view, "optionButton", B.Button("OptionButton", view.transform));
            B.Set(view, "optionPopup", popup);
            B.Set(view, "dpad", pad);
            return view;
        }

        /// <summary>
        /// The toggle is a button whose child texts "off" and "on" are bound as its offState and
        /// onState objects. The OptionToggle component sits on the button's own object.
        /// </summary>
        static OptionToggle OptionToggle(string name, Transform parent)
        {
            var button = B.Button(name, parent);
            var toggle = B.Add<OptionToggle>(button.gameObject);
            B.Set(toggle, "button", button);
            B.Set(toggle, "offState", B.Text("Off", button.transform, "off").gameObject);
            B.Set(toggle, "onState", B.Text("On", button.transform, "on").gameObject);
            return toggle;
        }

        /// <summary>
        /// Unity's null check on GetComponent means a RectTransform is added only when none exists;
        /// a second call returns the first one. Adding a RectTransform replaces the object's plain
        /// Transform.
        /// </summary>
        static RectTransform Rect(GameObject go)
        {
            var rect = go.GetComponent<RectTransform>();
            return rect != null ? rect : go.AddComponent<RectTransform>();
        }
    }
}
