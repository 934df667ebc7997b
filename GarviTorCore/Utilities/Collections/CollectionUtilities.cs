using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Utilities.Collections
{
    public static class CollectionUtilities
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) => collection == null || !collection.Any();

        /// <summary>
        /// start, start + step, … up to and including end (within a millionth of a step).
        /// </summary>
        public static IEnumerable<double> Range(double start, double end, double step)
        {
            var count = (long)Math.Floor((end - start) / step + 1e-6);
            for (var i = 0L; i <= count; i++)
            {
                yield return start + i * step;
            }
        }
    }
}
