using System;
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
    }
}
