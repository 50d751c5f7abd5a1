// Stand-in for UnityEngine.Input: driven by the host through Engine.PressKey / Engine.SetMouse; no touches (a desktop).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly List<KeyCode> s_Pending = new List<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        internal static bool s_NextButton;
        static bool s_Button, s_ButtonDown, s_ButtonUp;

        internal static void BeginFrame()
        {
            s_Up.Clear(); s_Up.UnionWith(s_Held);
            s_Held.Clear(); s_Down.Clear();
            lock (s_Pending) { s_Down.UnionWith(s_Pending); s_Pending.Clear(); }
            s_Held.UnionWith(s_Down); s_Up.ExceptWith(s_Held);
            s_ButtonDown = s_NextButton && !s_Button; s_ButtonUp = !s_NextButton && s_Button; s_Button = s_NextButton;
        }
        internal static void Clear() { s_Pending.Clear(); s_Down.Clear(); s_Held.Clear(); s_Up.Clear(); s_NextButton = s_Button = s_ButtonDown = s_ButtonUp = false; mousePosition = Vector3.zero; }

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && s_Button;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_ButtonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_ButtonUp;
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch { fingerId = index, position = mousePosition };
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }
}
