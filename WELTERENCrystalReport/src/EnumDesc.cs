using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// The text shown for an enum member in place of its name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescAttribute : Attribute
    {
        public string Description { get; private set; }

        public EnumDescAttribute(string description)
        {
            Description = description;
        }
    }

    public static class EnumDesc
    {
        /// <summary>
        /// The member's EnumDesc text, or its name when it has none.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (EnumDescAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescAttribute));
            return attr == null ? value.ToString() : attr.Description;
        }

        /// <summary>
        /// Every member with its text, in value order, for a list control's DataSource (Key, Value).
        /// </summary>
        public static List<KeyValuePair<Enum, string>> ToList(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<Enum>()
                .Select(e => new KeyValuePair<Enum, string>(e, GetDescription(e))).ToList();
        }
    }
}
