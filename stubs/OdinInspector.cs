// Stand-in of Odin Inspector's attributes (Sirenix.OdinInspector): they only shape the Unity editor's
// inspector, so outside the editor they do nothing.
using System;

namespace Sirenix.OdinInspector
{
    public class GUIColorAttribute : Attribute
    {
        /// <summary>
        /// Drops its color arguments, where Odin's attribute keeps them in a field the inspector
        /// reads.
        /// </summary>
        public GUIColorAttribute(float r, float g, float b, float a)
        {
        }
    }

    public class RequiredAttribute : Attribute
    {
    }

    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group)
        {
        }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition, object optionalValue = null)
        {
        }
    }

    public class EnumToggleButtonsAttribute : Attribute
    {
    }

    public class ValueDropdownAttribute : Attribute
    {
        public ValueDropdownAttribute(string valuesGetter)
        {
        }
    }

    public class HideInEditorModeAttribute : Attribute
    {
    }

    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group, float width = 0)
        {
        }
    }

    public class ButtonAttribute : Attribute
    {
    }
}
