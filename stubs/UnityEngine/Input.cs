// Stand-in for the Unity engine (UnityEngine): pointer and touch input, set by the host between
// frames. A press or release counts as "down" or "up" for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static partial class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] pressed = new bool[3];
        private static readonly bool[] released = new bool[3];
        private static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();

        public static Touch GetTouch(int index) => touchList[index];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => pressed[button];
        public static bool GetMouseButtonUp(int button) => released[button];

        internal static void SetButton(int button, bool down)
        {
            if (held[button] == down) return;
            held[button] = down;
            if (down) pressed[button] = true;
            else released[button] = true;
        }

        internal static void SetTouches(IEnumerable<Touch> current)
        {
            touchList.Clear();
            touchList.AddRange(current);
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) pressed[i] = released[i] = false;
            for (int i = touchList.Count - 1; i >= 0; i--)
            {
                var touch = touchList[i];
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) touchList.RemoveAt(i);
                else if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    touch.phase = TouchPhase.Stationary;
                    touch.deltaPosition = Vector2.zero;
                    touchList[i] = touch;
                }
            }
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = pressed[i] = released[i] = false;
            touchList.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
