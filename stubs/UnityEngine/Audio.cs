// Stands in for the Unity engine: AudioSource and AudioClip (no sound; the source records what it is asked).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip _clip;
        bool _isPlaying, _loop, _mute;
        float _volume = 1;

        public AudioClip clip
        {
            get => _clip;
            set => _clip = value;
        }

        public bool isPlaying => _isPlaying;

        public bool loop
        {
            get => _loop;
            set => _loop = value;
        }

        public bool mute
        {
            get => _mute;
            set => _mute = value;
        }

        public float volume
        {
            get => _volume;
            set => _volume = value;
        }

        public void Play() { _isPlaying = true; }

        public void Stop() { _isPlaying = false; }
    }
}
