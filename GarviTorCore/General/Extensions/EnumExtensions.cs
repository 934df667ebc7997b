using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Reflection;

namespace GarviTor.General.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Finds the member of T whose [Description] text equals the string. On a match the value
        /// is set and true returned; otherwise the value is left unchanged and false returned.
        /// </summary>
        public static bool EnumValueFromDescription<T>(this string description, ref T value) where T : struct, Enum
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if (attribute != null && attribute.Description == description)
                {
                    value = (T)field.GetValue(null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The member's [Description] text, or its name when it has none.
        /// </summary>
        public static string Description(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// The options for a help text, each once, as "A, B or C".
        /// </summary>
        public static string OptionsText(this IEnumerable<string> options)
        {
            var list = options.Distinct().ToList();
            return list.Count < 2 ? string.Join("", list) : string.Join(", ", list.Take(list.Count - 1)) + " or " + list.Last();
        }

        /// <summary>
        /// A regex that matches exactly one of the options, e.g. "^(1|2|3)$".
        /// </summary>
        public static string OptionsRegex(this IEnumerable<string> options)
        {
            return "^(" + string.Join("|", options.Distinct().Select(Regex.Escape)) + ")$";
        }
    }
}
