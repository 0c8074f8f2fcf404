// Stands in for the Unity engine: Texture, Texture2D and Sprite (blank: the art is missing), TextAsset.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int _width, _height;

        public int width => _width;
        public int height => _height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        /// <summary>
        /// Ignores rect and pivot, unlike Unity.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public sealed class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }

        public string text { get; }
    }
}
