// Stands in for the Unity engine: UnityEngine.Time (advanced by Engine.Tick).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
