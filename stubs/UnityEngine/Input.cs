// Stand-in for the Unity engine (UnityEngine.Input, Touch, KeyCode): there is no device. A test or
// the host queues touches, keys and mouse clicks with the Queue* members (not the engine's API);
// they are seen during the next frame and cleared after it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly List<Touch> s_queuedTouches = new List<Touch>();
        private static readonly HashSet<KeyCode> s_queuedDown = new HashSet<KeyCode>(), s_queuedUp = new HashSet<KeyCode>();
        private static readonly HashSet<int> s_queuedMouseDown = new HashSet<int>();
        private static Touch[] s_touches = new Touch[0];
        private static HashSet<KeyCode> s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        private static HashSet<int> s_mouseDown = new HashSet<int>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }

        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_mouseDown.Contains(button); }

        /// <summary>Queues a touch for the next frame (stand-in only).</summary>
        public static void QueueTouch(Vector2 position, TouchPhase phase, int fingerId = 0)
        {
            s_queuedTouches.Add(new Touch { position = position, phase = phase, fingerId = fingerId, tapCount = 1 });
        }
        /// <summary>Queues a key press (down, then up in the same frame) for the next frame (stand-in only).</summary>
        public static void QueueKey(KeyCode key) { s_queuedDown.Add(key); s_queuedUp.Add(key); }
        /// <summary>Queues a mouse click at a screen position for the next frame (stand-in only).</summary>
        public static void QueueMouseButtonDown(int button, Vector3 position) { s_queuedMouseDown.Add(button); mousePosition = position; }

        internal static void BeginFrame()
        {
            s_touches = s_queuedTouches.ToArray(); s_queuedTouches.Clear();
            s_down = new HashSet<KeyCode>(s_queuedDown); s_queuedDown.Clear();
            s_up = new HashSet<KeyCode>(s_queuedUp); s_queuedUp.Clear();
            s_mouseDown = new HashSet<int>(s_queuedMouseDown); s_queuedMouseDown.Clear();
        }

        internal static void EndFrame()
        {
            s_touches = new Touch[0]; s_down.Clear(); s_up.Clear(); s_mouseDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame(); s_queuedTouches.Clear(); s_queuedDown.Clear(); s_queuedUp.Clear(); s_queuedMouseDown.Clear();
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum TouchPhase { Began = 0, Ended = 3 }

    public enum KeyCode
    {
        None = 0, Escape = 27, F5 = 286, F6 = 287, F7 = 288, F8 = 289
    }
}
