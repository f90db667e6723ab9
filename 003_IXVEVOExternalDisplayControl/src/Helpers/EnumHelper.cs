/*
 * Maps enum values to and from the text of their Description attribute by reflection. A field
 * without a description falls back to its name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace IXVEVO.ExternalDisplayControl.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Matching ignores case. A field that carries a Description matches only on that text,
        /// never on its name. When nothing matches, the result is default(T), the value 0.
        /// </summary>
        public static T GetValueFromDescription<T>(string description) where T : Enum
        {
            foreach (var field in typeof(T).GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description.Equals(description, StringComparison.OrdinalIgnoreCase))
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else if (field.Name.Equals(description, StringComparison.OrdinalIgnoreCase))
                {
                    return (T)field.GetValue(null);
                }
            }
            return default;
        }

        public static string GetDescription(this Enum value)
        {
            // For a combined or undefined value, ToString gives no single field name, so GetField
            // returns null and the plain ToString text is returned.
            FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
            if (fieldInfo != null)
            {
                DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(DescriptionAttribute));
                if (attribute != null)
                    return attribute.Description;
            }
            return value.ToString();
        }
    }
}
