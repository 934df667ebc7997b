/*
 * Choose whether times inside or outside the range are kept, and whether bounds are absolute or
 * offset from the earliest time.
 */
using System.ComponentModel;

namespace GarviTor.Tools.TimeFilter.Common
{
    /// <summary>
    /// Parameter strings are matched against member names, not Description text, so renaming a
    /// member changes accepted input.
    /// </summary>
    internal enum SegmentationType
    {
        [Description("In")]
        In,

        [Description("Out")]
        Out,
    }

    internal enum TimeType
    {
        [Description("Relative")]
        Relative,

        [Description("Absolute")]
        Absolute,
    }
}
