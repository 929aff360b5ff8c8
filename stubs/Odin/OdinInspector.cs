// Stand-in for the Odin Inspector (Sirenix) editor package: its attributes and its serialized
// MonoBehaviour base only; nothing is drawn. The Sirenix.Serialization namespaces are only named.
namespace Sirenix.Serialization
{
}

namespace Sirenix.Serialization.Utilities
{
}

namespace Sirenix.OdinInspector
{
    public class ToggleGroupAttribute : System.Attribute
    {
        public ToggleGroupAttribute(string toggleMemberName, string groupTitle = null)
        {
        }
    }

    public class FoldoutGroupAttribute : System.Attribute
    {
        public FoldoutGroupAttribute(string groupName, bool expanded = false)
        {
        }
    }

    public class ButtonAttribute : System.Attribute
    {
        public string Name;

        /// <summary>
        /// The name is dropped and Name stays null, unlike Odin, which stores it in Name.
        /// </summary>
        public ButtonAttribute(string name = null)
        {
        }

        public ButtonAttribute(ButtonSizes size)
        {
        }
    }

    public class ReadOnlyAttribute : System.Attribute
    {
    }

    public class LabelTextAttribute : System.Attribute
    {
        public LabelTextAttribute(string text)
        {
        }
    }

    public class DisplayAsStringAttribute : System.Attribute
    {
    }

    public class TableListAttribute : System.Attribute
    {
    }

    public class ShowInInspectorAttribute : System.Attribute
    {
    }

    public class BoxGroupAttribute : System.Attribute
    {
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false)
        {
        }
    }

    public class TableMatrixAttribute : System.Attribute
    {
    }

    public class OnInspectorGUIAttribute : System.Attribute
    {
        public OnInspectorGUIAttribute(string action, bool append = true)
        {
        }
    }

    public class ShowIfAttribute : System.Attribute
    {
        public ShowIfAttribute(string condition, bool animate = true)
        {
        }
    }

    public enum ButtonSizes
    {
        Small,
        Medium,
        Large,
        Gigantic
    }

    public class ValueDropdownAttribute : System.Attribute
    {
        public ValueDropdownAttribute(string memberName)
        {
        }
    }

    public class MinMaxSliderAttribute : System.Attribute
    {
        public MinMaxSliderAttribute(float minValue, float maxValue, bool showFields = false)
        {
        }
    }

    public class MinValueAttribute : System.Attribute
    {
        public MinValueAttribute(double minValue)
        {
        }
    }

    /// <summary>
    /// A plain MonoBehaviour: fields only Odin serializes, such as dictionaries, are not saved
    /// here, unlike Odin's base class.
    /// </summary>
    public class SerializedMonoBehaviour : UnityEngine.MonoBehaviour
    {
    }

    public class EnumToggleButtonsAttribute : System.Attribute
    {
    }

    public class OnValueChangedAttribute : System.Attribute
    {
        public OnValueChangedAttribute(string methodName)
        {
        }
    }

    public class GUIColorAttribute : System.Attribute
    {
        public GUIColorAttribute(float r, float g, float b, float a = 1f)
        {
        }
    }
}
