// Stands in for the Unity engine: Renderer and SpriteRenderer (plain data holders).
namespace UnityEngine
{
    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite _sprite;
        Color _color = Color.white;
        bool _flipX;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public Color color
        {
            get => _color;
            set => _color = value;
        }

        public bool flipX
        {
            get => _flipX;
            set => _flipX = value;
        }
    }
}
