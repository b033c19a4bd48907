// Helpers the scene and prefab builders use to lay out blank placeholder objects, as the editor's scene files would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Project.UI;

namespace Player
{
    static class Build
    {
        /// <summary>
        /// DeclaredOnly makes each lookup see only the one type in hand, so Set walks the base
        /// types itself. NonPublic lets it reach private fields declared on base classes, which a
        /// lookup on the derived type alone would not return.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>
        /// SetParent with worldPositionStays false keeps the new object's zero local position,
        /// identity rotation and unit scale, so the object sits at its parent's origin. A null
        /// parent leaves it at the scene root.
        /// </summary>
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Takes a component as the parent. A null component gives a root object, the same as the
        /// Transform overload.
        /// </summary>
        public static GameObject Obj(string name, Component parent, bool active = true)
        {
            return Obj(name, parent != null ? parent.transform : null, active);
        }

        public static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Creates the object and its component in one step. The name goes to the GameObject.
        /// </summary>
        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        /// <summary>
        /// Walks from the runtime type up through its base types, trying a field before a property
        /// of that name at each level, and stops at the first one that exists. A field on a derived
        /// class therefore wins over a same-named one further up. A property with no setter is
        /// passed over and the search goes on up the chain. The value is not converted, so a
        /// mismatched type makes SetValue throw. If nothing matches, the exception names the
        /// runtime type.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Flags);
                if (f != null) { f.SetValue(target, value); return; }
                var p = t.GetProperty(field, Flags);
                if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
            }
            throw new MissingMemberException(target.GetType().Name, field);
        }

        /// <summary>
        /// Builds a RectTransform, an Image as the button's graphic, the Button itself, and a child
        /// named Text that callers find with GetComponentInChildren&lt;Text&gt;.
        /// </summary>
        public static Button Button(string name, Transform parent, UnityAction onClick = null)
        {
            var go = Obj(name, parent);
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            // The label starts empty and callers fill it. Runner.Label reports a child named Text
            // as "<button>/Text".
            Text("Text", go.transform);
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            var go = Obj(name, parent);
            go.AddComponent<RectTransform>();
            var t = go.AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Toggle Toggle(string name, Transform parent)
        {
            var go = Obj(name, parent);
            go.AddComponent<RectTransform>();
            go.AddComponent<Image>();
            return go.AddComponent<Toggle>();
        }

        /// <summary>
        /// The rect size and the scaler's reference resolution are both 1080 x 1920, a portrait
        /// layout.
        /// </summary>
        public static Canvas Canvas(string name = "Canvas")
        {
            var go = Obj(name);
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 1920);
            var canvas = go.AddComponent<Canvas>();
            go.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
            return canvas;
        }

        /// <summary>
        /// The MainCamera tag is what Camera.main looks up.
        /// </summary>
        public static Camera MainCamera()
        {
            var go = Obj("Main Camera");
            go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        /// <summary>The five upgrade tabs, Tab0 (battle, or back in the Upgrade scene) to Tab4 (magic), each wired to UpgradeToggle.OnDown, with the stage locks over them.</summary>
        public static UpgradeToggleGroup Tabs(Transform parent, string[] labels)
        {
            // The group is made first so that each tab can be parented under it.
            var group = Add<UpgradeToggleGroup>("UpgradeToggleGroup", parent);
            var toggles = new UpgradeToggle[labels.Length];
            // There is one tab per label, so the tab count follows labels.Length. The lock objects
            // below are always four.
            for (int i = 0; i < labels.Length; i++)
            {
                var button = Button("Tab" + i, group.transform);
                button.GetComponentInChildren<Text>().text = labels[i];
                // UpgradeToggle goes on the button's own object, so its onClick, selected marker
                // and badge all belong to that one tab.
                var toggle = toggles[i] = Add<UpgradeToggle>(button.gameObject);
                button.onClick.AddListener(toggle.OnDown);
                Set(toggle, "selectedStateObj", Text("Selected", button.transform, "selected").gameObject);
                var badge = Text("Badge", button.transform, "!");
                Add<UpdateViewer>(badge.gameObject);
                Set(toggle, "updateImage", badge.gameObject);
            }
            // Assigned after the loop, once every slot of the array is filled.
            Set(group, "toggles", toggles);
            // The locks are a sibling of the tabs under the group. Their four text objects go into
            // the public fields directly, while the group's private reference goes through Set.
            var locks = Add<UnlockCtrl>("TabLocks", group.transform);
            locks.toggle1 = Text("Lock1", locks.transform, "Skill locked").gameObject;
            locks.toggle2 = Text("Lock2", locks.transform, "Dragon locked").gameObject;
            locks.toggle3 = Text("Lock3", locks.transform, "Pet locked").gameObject;
            locks.toggle4 = Text("Lock4", locks.transform, "Magic locked").gameObject;
            Set(group, "unlockLayout", locks);
            return group;
        }

        /// <summary>The ad alert popup: a button wired to AdAlertPopup.OnDown, with its message text.</summary>
        public static AdAlertPopup AdAlert(Transform parent, bool active)
        {
            var button = Button("AdAlertPopup", parent);
            // The popup's active state is set at creation, before its component and listener are
            // added.
            button.gameObject.SetActive(active);
            var popup = Add<AdAlertPopup>(button.gameObject);
            button.onClick.AddListener(popup.OnDown);
            // The message text starts empty. Set stores the Text component here, not its
            // GameObject.
            Set(popup, "messageText", Text("MessageText", button.transform));
            return popup;
        }
    }
}
