// Stand-in for the Unity engine: Input (keys, mouse and the single touch the mouse makes), fed by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Vector3 mouse, lastMouse;

        public static bool multiTouchEnabled { get; set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always read false in this stub; Unity
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return mouseHeld || mouseUp ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            var phase = mouseDown ? TouchPhase.Began : mouseUp ? TouchPhase.Ended
                : mouse.x != lastMouse.x || mouse.y != lastMouse.y ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = new Vector2(mouse.x, mouse.y), phase = phase };
        }

        /// <summary>
        /// Horizontal and Vertical jump straight between -1, 0 and 1 with no smoothing, and the
        /// scroll wheel always reads 0; Unity's default axes ramp toward the target value and
        /// report the wheel.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
                case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
                case "Mouse ScrollWheel": return 0f;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
        {
            return (GetKey(plus) || GetKey(plus2) ? 1f : 0f) - (GetKey(minus) || GetKey(minus2) ? 1f : 0f);
        }

        internal static void SetKey(KeyCode key, bool on)
        {
            if (on && held.Add(key)) down.Add(key);
            else if (!on && held.Remove(key)) up.Add(key);
        }

        internal static void SetMouse(bool on, Vector3 position)
        {
            mouse = position;
            if (on && !mouseHeld) mouseDown = true;
            if (!on && mouseHeld) mouseUp = true;
            mouseHeld = on;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
            lastMouse = mouse;
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            mouseHeld = false;
            mouse = lastMouse = default;
            multiTouchEnabled = false;
        }
    }
}
