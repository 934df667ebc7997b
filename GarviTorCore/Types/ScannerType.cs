using System.Collections.Generic;

namespace GarviTor.Types
{
    public enum ScannerType
    {
        Undefined,
        Mapper,
        Velo
    }

    public static class ScannerTypeUtilities
    {
        /// <summary>
        /// The scanner types a user may choose on a command line.
        /// </summary>
        public static IEnumerable<ScannerType> GetBaseOptions()
        {
            return new[] { ScannerType.Undefined, ScannerType.Mapper, ScannerType.Velo };
        }
    }
}
