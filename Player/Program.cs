// The start: opens a scene and runs the engine stand-in's frame loop, fed by commands read one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    class Program
    {
        /// <summary>
        /// The first argument names the scene and defaults to Init. Reading stops at quit, at end
        /// of input, or once the game asks to quit. Blank lines and lines starting with # are
        /// skipped without an echo.
        /// </summary>
        static void Main(string[] args)
        {
            Runner.Start(args.Length > 0 ? args[0] : "Init");
            string line;
            while (!Runner.Done && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                Runner.Do(line);
            }
        }
    }

    /// <summary>Runs the commands of the Player: wait, click, key, drag, type, tap, pause, show, quit.</summary>
    public static class Runner
    {
        /// <summary>
        /// A fixed 60 fps step. Waits are turned into whole frames of this length.
        /// </summary>
        const float FrameTime = 1f / 60f;
        /// <summary>
        /// Scenes and prefabs are registered once per process. Later Start calls only reset the
        /// host and load the scene.
        /// </summary>
        static bool registered;

        /// <summary>True after quit or Application.Quit.</summary>
        public static bool Done { get; private set; }

        public static void Start(string scene)
        {
            if (!registered)
            {
                EngineHost.RegisterScene("Init", InitScene.Build);
                EngineHost.RegisterScene("GamePlay", GamePlayScene.Build);
                EngineHost.RegisterScene("Upgrade", UpgradeScene.Build);
                EngineHost.RegisterScene("Cheat", CheatScene.Build);
                Prefabs.Register();
                registered = true;
            }
            // The host is reset before the load, and one frame is stepped before the first command
            // is read.
            EngineHost.Reset();
            Done = false;
            EngineHost.LoadScene(scene);
            Frame();
        }

        public static void Do(string command)
        {
            var line = command.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            // A null separator list splits on any whitespace, and RemoveEmptyEntries drops the
            // gaps left by repeated spaces.
            var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var arg = parts.Length > 1 ? parts[1] : null;
            try
            {
                switch (parts[0].ToLowerInvariant())
                {
                    case "wait": Run(Seconds(arg, 0f)); break;
                    // Click takes everything after the command word, so names with spaces work, as
                    // in "click Main Camera".
                    case "click": Click(line.Substring(parts[0].Length).Trim()); break;
                    // "key Space 0.5" holds Space for 30 frames. A missing or unreadable duration
                    // gives a single frame.
                    case "key": Key(arg, parts.Length > 2 ? Seconds(parts[2], 0f) : 0f); break;
                    case "drag": Drag(Seconds(arg, 0f), Seconds(parts.ElementAtOrDefault(2), 0f), Seconds(parts.ElementAtOrDefault(3), 0f)); break;
                    // "type Name hello world" gives the field Name the text "hello world". The
                    // search for the name starts past the command word, so a name that also
                    // appears in the command is found in the right place.
                    case "type": Type(arg, parts.Length > 2 ? line.Substring(line.IndexOf(arg, parts[0].Length) + arg.Length).Trim() : ""); break;
                    case "tap": EngineHost.Tap(new Vector2(Seconds(arg, 0f), Seconds(parts.ElementAtOrDefault(2), 0f))); Frame(); break;
                    // Pausing and unpausing are sent together, then one frame runs.
                    case "pause": EngineHost.Pause(true); EngineHost.Pause(false); Frame(); break;
                    case "show": Console.Write(Show()); break;
                    case "quit": Done = true; break;
                    default: Console.WriteLine("error: unknown command " + parts[0]); break;
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a bad key name, is printed and the loop carries on.
                Console.WriteLine("error: " + e);
            }
        }

        /// <summary>The screen: each active UI text under a Canvas, the open panels and popups and the clickable names.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            var all = Objects();
            foreach (var text in all.Select(go => go.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text) && t.GetComponentInParent<Canvas>() != null))
                sb.AppendLine(string.Format("  {0}: {1}", Label(text.gameObject), text.text.Replace("\n", " ")));
            foreach (var field in all.Select(go => go.GetComponent<InputField>()).Where(f => f != null))
                sb.AppendLine(string.Format("  {0}: [{1}]", Name(field.gameObject), field.text));
            foreach (var toggle in all.Select(go => go.GetComponent<Toggle>()).Where(t => t != null))
                sb.AppendLine(string.Format("  {0}: {1}", Name(toggle.gameObject), toggle.isOn ? "on" : "off"));
            // Panels count as open by name suffix alone, among active objects, whatever components
            // they hold.
            var open = all.Select(go => Name(go)).Where(n => n.EndsWith("Popup") || n.EndsWith("Panel") || n.EndsWith("View")).Distinct();
            sb.AppendLine("  open: " + string.Join(", ", open));
            var clickable = all.Where(go => Clickable(go)).Select(go => Name(go)).Distinct();
            sb.AppendLine("  clickable: " + string.Join(", ", clickable));
            return sb.ToString();
        }

        static void Run(float seconds)
        {
            // Example: wait 1 gives 1 / (1/60) = 60 frames. Wait 0 or an unreadable value still
            // steps one frame. The loop stops early once Done is set.
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !Done; i++) Frame();
        }

        static void Frame()
        {
            EngineHost.Frame(FrameTime);
            // This is how Application.Quit inside the game ends the command loop.
            if (EngineHost.QuitRequested) Done = true;
        }

        static void Click(string name)
        {
            // If several active objects share the name, the first one in creation order wins.
            var go = Objects().FirstOrDefault(x => Name(x) == name && Clickable(x));
            if (go == null)
            {
                Console.WriteLine("error: no active clickable object named " + name);
                return;
            }
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            if (button != null)
            {
                if (button.interactable) button.onClick.Invoke();
                else Console.WriteLine("error: " + name + " is not interactable");
            }
            else if (toggle != null)
            {
                // A toggle is flipped directly, not clicked through its events.
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                var data = new PointerEventData(EventSystem.current);
                // Pointer down goes to every handler on this one object before click does. ToArray
                // fixes the handler list before any handler runs.
                foreach (var handler in go.GetComponents<Component>().OfType<IPointerDownHandler>().ToArray()) handler.OnPointerDown(data);
                foreach (var handler in go.GetComponents<Component>().OfType<IPointerClickHandler>().ToArray()) handler.OnPointerClick(data);
            }
            // A frame follows every path that reached an object. A missing object returns without
            // one.
            Frame();
        }

        static void Key(string code, float seconds)
        {
            // The key name is matched without regard to case, and an unknown name throws, which Do
            // reports.
            var key = (KeyCode)Enum.Parse(typeof(KeyCode), code, true);
            EngineHost.SetKey(key, true);
            if (seconds > 0f) Run(seconds); else Frame();
            EngineHost.SetKey(key, false);
            // After release one more frame runs, so the key-up is seen.
            Frame();
        }

        /// <summary>A finger pressed at the screen centre, moved by (dx, dy) pixels and held, then lifted.</summary>
        static void Drag(float dx, float dy, float seconds)
        {
            // Example: "drag 100 0 1" presses at the centre, moves 100 pixels right, holds for 60
            // frames, then lifts.
            var centre = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
            EngineHost.SetMouse(true, centre);
            Frame();
            EngineHost.SetMouse(true, centre + new Vector3(dx, dy, 0f));
            if (seconds > 0f) Run(seconds); else Frame();
            EngineHost.SetMouse(false, centre + new Vector3(dx, dy, 0f));
            Frame();
        }

        static void Type(string name, string text)
        {
            var field = Objects().Select(go => go.GetComponent<InputField>()).FirstOrDefault(f => f != null && Name(f.gameObject) == name);
            if (field == null)
            {
                Console.WriteLine("error: no active input field named " + name);
                return;
            }
            // The text is set without stepping a frame.
            field.text = text;
        }

        static float Seconds(string text, float fallback)
        {
            // Invariant culture, so "0.5" parses the same on every locale.
            return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : fallback;
        }

        /// <summary>All active objects, the DontDestroyOnLoad ones included, in creation order.</summary>
        static List<GameObject> Objects()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(go => go.activeInHierarchy).ToList();
        }

        static bool Clickable(GameObject go)
        {
            // An object counts as clickable if it has a Button, a Toggle, or any component
            // handling pointer down or click.
            return go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null
                || go.GetComponents<Component>().Any(c => c is IPointerDownHandler || c is IPointerClickHandler);
        }

        static string Name(GameObject go)
        {
            var name = go.name;
            // Example: "VictoryPopup(Clone)" becomes "VictoryPopup". Only one trailing suffix is
            // removed.
            return name.EndsWith("(Clone)") ? name.Substring(0, name.Length - "(Clone)".Length) : name;
        }

        /// <summary>The object's name, after the nearest panel, popup, view or button above it.</summary>
        static string Label(GameObject go)
        {
            // A child named Text reports as its parent's name plus "/Text", for example
            // "RewardButton/Text".
            if (go.name == "Text" && go.transform.parent != null) return Name(go.transform.parent.gameObject) + "/Text";
            for (var t = go.transform.parent; t != null; t = t.parent)
            {
                var name = Name(t.gameObject);
                // Unlike the open list in Show, this also stops at names ending in Viewer and at
                // any object with a Button.
                if (name.EndsWith("Popup") || name.EndsWith("Panel") || name.EndsWith("View") || name.EndsWith("Viewer") || t.GetComponent<Button>() != null)
                    return name + "/" + Name(go);
            }
            return Name(go);
        }
    }
}
