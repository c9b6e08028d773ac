using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace ZentaDex
{
    /// <summary>
    /// Text of an enum value from its [Display] attribute (GridTest shows the grid test state this way).
    /// </summary>
    internal static class EnumDisplay
    {
        public static string GetDisplayName(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            DisplayAttribute attr = field == null ? null : (DisplayAttribute)System.Attribute.GetCustomAttribute(field, typeof(DisplayAttribute));
            return attr == null ? value.ToString() : attr.GetName();
        }
    }
}
