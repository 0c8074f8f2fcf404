// Stands in for the Unity engine: UnityEngine.RectTransform (anchoredPosition is the local x/y; rect from sizeDelta).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 _sizeDelta;

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta
        {
            get => _sizeDelta;
            set => _sizeDelta = value;
        }

        public Rect rect => new Rect(-_sizeDelta.x / 2, -_sizeDelta.y / 2, _sizeDelta.x, _sizeDelta.y);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) _sizeDelta = r._sizeDelta;
        }
    }
}
