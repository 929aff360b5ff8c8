// Stand-in for more Odin Inspector (Sirenix) attributes and its serialized MonoBehaviour base;
// attributes only, nothing is drawn.
namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small,
        Medium,
        Large,
        Gigantic
    }

    public partial class ButtonAttribute
    {
        public string Name;

        public ButtonAttribute(ButtonSizes size)
        {
        }
    }

    public partial class ValueDropdownAttribute : System.Attribute
    {
        public ValueDropdownAttribute(string memberName)
        {
        }
    }

    public partial class MinMaxSliderAttribute : System.Attribute
    {
        public MinMaxSliderAttribute(float minValue, float maxValue, bool showFields = false)
        {
        }
    }

    public partial class MinValueAttribute : System.Attribute
    {
        public MinValueAttribute(double minValue)
        {
        }
    }

    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

namespace Sirenix.OdinInspector
{
    public partial class EnumToggleButtonsAttribute : System.Attribute
    {
    }

    public partial class OnValueChangedAttribute : System.Attribute
    {
        public OnValueChangedAttribute(string methodName)
        {
        }
    }
}

namespace Sirenix.OdinInspector
{
    public partial class GUIColorAttribute : System.Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f)
        {
        }
    }
}
