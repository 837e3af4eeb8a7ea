// Stand-in for the engine's Input: mouse and touch state that the host sets before each frame step.
namespace UnityEngine
{
    public static class Input
    {
        internal static readonly bool[] buttons = new bool[3];
        static readonly bool[] held = new bool[3], prev = new bool[3];
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        /// <summary>
        /// Only buttons 0 to 2 exist here, so a larger index throws IndexOutOfRangeException, while
        /// Unity also accepts its extra mouse button indexes.
        /// </summary>
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !prev[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && prev[button];

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { prev[i] = held[i]; held[i] = buttons[i]; }
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) buttons[i] = held[i] = prev[i] = false;
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}
