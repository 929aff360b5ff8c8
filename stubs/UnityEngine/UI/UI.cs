// Stand-in for the engine's uGUI package (UnityEngine.UI): the widgets keep their values and
// raise their events; nothing is drawn. The layout groups are only switched on and off; nothing is
// laid out. A Selectable's colors are Unity's default ColorBlock.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        // The object's RectTransform (in Unity its transform); null when it has none.
        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        // Sizes the rect to the sprite's own pixel size; without a sprite or a rect nothing changes.
        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite == null || rt == null) return;
            rt.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture2D texture;
    }

    public class Text : MaskableGraphic
    {
        public string text;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock block = new ColorBlock();
                block.normalColor = new Color(1f, 1f, 1f, 1f);
                block.disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5f);
                return block;
            }
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;

        // The target graphic as an Image; with no target set, the Graphic on the same object.
        public Image image
        {
            get { return (targetGraphic != null ? targetGraphic : GetComponent<Graphic>()) as Image; }
            set { targetGraphic = value; }
        }

        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public class InputField : Selectable
    {
        public string text;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float minValue;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        private float current;

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;

        // The scroll position, (0, 0) bottom-left to (1, 1) top-right.
        public Vector2 normalizedPosition { get; set; }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
    }

    public class VerticalLayoutGroup : Behaviour
    {
    }
}
