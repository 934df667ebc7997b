using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Utilities.Collections
{
    public static class CollectionUtilities
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> collection) => collection == null || !collection.Any();
    }
}
