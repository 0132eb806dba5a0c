// Stand-in for Unity's Input: the host sets the pointer between frames (Input.SetMouse); a press or a
// release is reported by GetMouseButtonDown/Up only in the first frame stepped after it, as in Unity.
namespace UnityEngine
{
    public static class Input
    {
        static readonly bool[] pressed = new bool[3];
        static readonly int[] downFrame = new int[3];
        static readonly int[] upFrame = new int[3];

        static Input()
        {
            Reset();
            Host.Resetting += Reset;
        }

        public static Vector3 mousePosition { get; private set; }

        // No touches: the host drives the mouse.
        public static int touchCount => 0;

        public static bool GetMouseButton(int button) => pressed[button];
        public static bool GetMouseButtonDown(int button) => downFrame[button] == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => upFrame[button] == Time.frameCount;

        // Stand-in only: the pointer at a screen position (pixels), the button held or not; seen from the next frame.
        public static void SetMouse(Vector3 screenPosition, bool buttonPressed, int button = 0)
        {
            mousePosition = screenPosition;
            if (buttonPressed == pressed[button]) return;
            pressed[button] = buttonPressed;
            if (buttonPressed) downFrame[button] = Time.frameCount + 1;
            else upFrame[button] = Time.frameCount + 1;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            for (int i = 0; i < pressed.Length; i++)
            {
                pressed[i] = false;
                downFrame[i] = upFrame[i] = -1;
            }
        }
    }
}
