using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.General.Extensions;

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
            return options.Select(x => x.ToString()).OptionsText();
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
            return options.Select(x => x.ToString()).OptionsRegex();
        }
    }
}
