// Stands in for the Unity engine: UnityEngine.Screen (size settable by the host).
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }
}
