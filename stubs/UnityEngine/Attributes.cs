// Stand-in for Unity's inspector and serialization attributes, UnityEvent delegates and the other
// small engine types the scripts name. They hold what is set and draw nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute
    {
    }

    public partial class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public partial class HideInInspector : Attribute
    {
    }

    public partial class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }

        public SpaceAttribute(float height)
        {
        }
    }

    public partial class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public partial class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public partial class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public partial class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public partial class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
