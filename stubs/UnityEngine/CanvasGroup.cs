// Stands in for the Unity engine: UnityEngine.CanvasGroup (alpha only).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        float _alpha = 1;

        public float alpha
        {
            get => _alpha;
            set => _alpha = Mathf.Clamp01(value);
        }
    }
}
