// Stand-in for the UnityEngine inspector and script attributes (Unity engine): markers with no editor behind them.
using System;

namespace UnityEngine
{
    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string aHeader)
        {
            header = aHeader;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : PropertyAttribute
    {
        public readonly int minLines;
        public readonly int maxLines;

        public TextAreaAttribute()
        {
            minLines = 3;
            maxLines = 3;
        }

        public TextAreaAttribute(int aMinLines, int aMaxLines)
        {
            minLines = aMinLines;
            maxLines = aMaxLines;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : PropertyAttribute
    {
        public MultilineAttribute()
        {
        }

        /// <summary>
        /// The line count is dropped in this stub, unlike Unity's MultilineAttribute, which keeps
        /// it (3 by default) to size the inspector's text field.
        /// </summary>
        public MultilineAttribute(int aLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// Menu name and order are dropped in this stub, unlike Unity's AddComponentMenu, which
        /// keeps them to place the script in the Add Component menu.
        /// </summary>
        public AddComponentMenu(string aMenuName)
        {
        }

        public AddComponentMenu(string aMenuName, int aOrder)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type aRequiredComponent)
        {
            m_Type0 = aRequiredComponent;
        }

        public RequireComponent(Type aRequiredComponent, Type aRequiredComponent2)
        {
            m_Type0 = aRequiredComponent;
            m_Type1 = aRequiredComponent2;
        }

        public RequireComponent(Type aRequiredComponent, Type aRequiredComponent2, Type aRequiredComponent3)
        {
            m_Type0 = aRequiredComponent;
            m_Type1 = aRequiredComponent2;
            m_Type2 = aRequiredComponent3;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float aMin, float aMax)
        {
            min = aMin;
            max = aMax;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string aTooltip)
        {
            tooltip = aTooltip;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;

        public SpaceAttribute()
        {
            height = 8f;
        }

        public SpaceAttribute(float aHeight)
        {
            height = aHeight;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is dropped in this stub, unlike Unity's ContextMenu, which keeps it as the
        /// path of the menu item.
        /// </summary>
        public ContextMenu(string aItemName)
        {
        }
    }
}
