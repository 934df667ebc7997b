using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.General.Enumerations
{
    /// <summary>
    /// Help text and accepting regexes built from enum names.
    /// </summary>
    public static class EnumerationUtilities
    {
        public static string NameOptionsText<T>() where T : struct, Enum
        {
            return NameOptionsText(Enum.GetNames(typeof(T)).Select(Enum.Parse<T>).Distinct());
        }

        /// <summary>
        /// The names joined as "A, B or C".
        /// </summary>
        public static string NameOptionsText<T>(IEnumerable<T> options) where T : struct, Enum
        {
            var names = options.Select(x => x.ToString()).ToList();
            return names.Count < 2 ? string.Join("", names) : string.Join(", ", names.Take(names.Count - 1)) + " or " + names.Last();
        }

        public static string NameRegex<T>() where T : struct, Enum
        {
            return NameRegex(Enum.GetNames(typeof(T)).Select(Enum.Parse<T>).Distinct());
        }

        /// <summary>
        /// A regex that matches exactly one of the names, e.g. "^(A|B|C)$".
        /// </summary>
        public static string NameRegex<T>(IEnumerable<T> options) where T : struct, Enum
        {
            return "^(" + string.Join("|", options.Select(x => x.ToString())) + ")$";
        }
    }
}
