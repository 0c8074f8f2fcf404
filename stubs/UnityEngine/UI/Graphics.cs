// Stands in for the Unity engine: UnityEngine.UI Graphic, MaskableGraphic, Text and Image (plain data holders).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color _color = Color.white;

        public Color color
        {
            get => _color;
            set => _color = value;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string _text = "";
        int _fontSize = 14;

        public string text
        {
            get => _text;
            set => _text = value;
        }

        public int fontSize
        {
            get => _fontSize;
            set => _fontSize = value;
        }

        /// <summary>text length * fontSize * 0.5 (no fonts here).</summary>
        public float preferredWidth => (_text ?? "").Length * _fontSize * 0.5f;
    }

    public class Image : MaskableGraphic
    {
        Sprite _sprite;
        Sprite _overrideSprite;
        float _fillAmount = 1;

        public Sprite sprite
        {
            get => _sprite;
            set => _sprite = value;
        }

        public Sprite overrideSprite
        {
            get => _overrideSprite != null ? _overrideSprite : _sprite;
            set => _overrideSprite = value;
        }

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Mathf.Clamp01(value);
        }

        /// <summary>
        /// The body is empty in this stub, unlike Unity, which resizes the RectTransform to the
        /// sprite's native pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }
}
