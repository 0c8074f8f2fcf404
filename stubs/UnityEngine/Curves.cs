// Stands in for the Unity engine: AnimationCurve, Keyframe and Gradient (linear between keys).
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys) { _keys = keys ?? new Keyframe[0]; }

        /// <summary>Linear between keys, clamped to the end keys; an empty curve gives 0.</summary>
        public float Evaluate(float time)
        {
            if (_keys.Length == 0) return 0;
            if (time <= _keys[0].time) return _keys[0].value;
            for (int i = 1; i < _keys.Length; i++)
            {
                if (time > _keys[i].time) continue;
                Keyframe a = _keys[i - 1], b = _keys[i];
                return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return _keys[_keys.Length - 1].value;
        }
    }

    [Serializable]
    public class Gradient
    {
        internal float[] _times = new float[0];
        internal Color[] _colors = new Color[0];

        /// <summary>Linear between keys, clamped to the end keys; no keys gives white.</summary>
        public Color Evaluate(float time)
        {
            if (_times.Length == 0) return Color.white;
            if (time <= _times[0]) return _colors[0];
            for (int i = 1; i < _times.Length; i++)
            {
                if (time > _times[i]) continue;
                float span = _times[i] - _times[i - 1];
                float t = span == 0 ? 1 : (time - _times[i - 1]) / span;
                Color a = _colors[i - 1], b = _colors[i];
                return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            }
            return _colors[_colors.Length - 1];
        }
    }
}
