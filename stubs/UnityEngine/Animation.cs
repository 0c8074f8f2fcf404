// Stands in for the Unity engine: Animation and Animator (no animation is played here).
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        public bool Play() => true;

        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }
    }
}
