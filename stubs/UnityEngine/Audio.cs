// Stands in for the Unity engine: AudioSource (no sound; it records whether it is playing).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool _isPlaying;

        public bool isPlaying => _isPlaying;

        public void Play() { _isPlaying = true; }

        public void Stop() { _isPlaying = false; }
    }
}
