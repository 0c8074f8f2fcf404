// Stands in for the Unity engine: Animation and Animator (record what they are asked to play).
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        bool _isPlaying;

        public bool isPlaying => _isPlaying;

        public bool Play()
        {
            _isPlaying = true;
            return true;
        }

        public void Stop() { _isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        string _state;

        public void Play(string stateName) { _state = stateName; }
        public void Play(string stateName, int layer) { _state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { _state = stateName; }
    }
}
