// Stands in for the Unity engine: UnityEngine.Input (mouse/touch state set by the host; edges per frame).
namespace UnityEngine
{
    public static class Input
    {
        static bool _pressed, _wasPressed, _down, _up;
        static Vector3 _position;

        /// <summary>The host sets the touch: pressed or not, and where (screen pixels).</summary>
        public static void SetMouse(bool pressed, Vector3 position)
        {
            _pressed = pressed;
            _position = position;
        }

        internal static void BeginFrame()
        {
            _down = _pressed && !_wasPressed;
            _up = !_pressed && _wasPressed;
            _wasPressed = _pressed;
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static Vector3 mousePosition => _position;
    }
}
