// Stand-in for the Unity engine's Input and Touch (not Unity's code): the keys, mouse and touches the host set
// for the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only mouse button 0 is tracked, so any other button always reads as not pressed, unlike
    /// Unity.
    /// </summary>
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_held = new HashSet<KeyCode>(),
            s_up = new HashSet<KeyCode>(), s_releasing = new HashSet<KeyCode>();
        internal static bool s_mouseNext;
        static bool s_mouse, s_mousePrev;
        internal static Touch[] s_touchesNext = new Touch[0];
        static Touch[] s_touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && s_mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_mouse && !s_mousePrev;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_mouse && s_mousePrev;

        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];

        internal static void BeginFrame()
        {
            s_up.UnionWith(s_releasing);
            s_releasing.Clear();
            s_down.UnionWith(s_pressed);
            s_held.UnionWith(s_pressed);
            s_pressed.Clear();
            s_mousePrev = s_mouse;
            s_mouse = s_mouseNext;
            s_mouseNext = false;
            s_touches = s_touchesNext;
            s_touchesNext = new Touch[0];
        }

        internal static void EndFrame()
        {
            s_releasing.UnionWith(s_held);
            s_down.Clear();
            s_held.Clear();
            s_up.Clear();
            s_touches = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            s_pressed.Clear();
            s_releasing.Clear();
            s_mouse = s_mousePrev = s_mouseNext = false;
            mousePosition = Vector3.zero;
            s_touchesNext = new Touch[0];
        }
    }
}
