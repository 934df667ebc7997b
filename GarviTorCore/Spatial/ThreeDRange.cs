using System;
using System.Globalization;
using System.Linq;

namespace GarviTor.Spatial
{
    /// <summary>
    /// An axis-aligned box; points on its faces are inside.
    /// </summary>
    public class ThreeDRange
    {
        public ThreeDRange(double minX, double maxX, double minY, double maxY, double minZ, double maxZ)
        {
            MinX = minX;
            MaxX = maxX;
            MinY = minY;
            MaxY = maxY;
            MinZ = minZ;
            MaxZ = maxZ;
        }

        public double MinX { get; }
        public double MaxX { get; }
        public double MinY { get; }
        public double MaxY { get; }
        public double MinZ { get; }
        public double MaxZ { get; }

        public bool IsPointWithinExtents(double x, double y, double z) =>
            x >= MinX && x <= MaxX && y >= MinY && y <= MaxY && z >= MinZ && z <= MaxZ;

        /// <summary>The bounding box of the points; null when there are none.</summary>
        public static ThreeDRange Create(double[] xValues, double[] yValues, double[] zValues)
        {
            if (xValues == null || xValues.Length == 0)
            {
                return null;
            }

            return new ThreeDRange(xValues.Min(), xValues.Max(), yValues.Min(), yValues.Max(), zValues.Min(), zValues.Max());
        }

        /// <summary>
        /// Reads bounds written as "([minX, maxX], [minY, maxY], [minZ, maxZ])"; without the Z pair
        /// Z is unbounded. Returns null when the text is not such bounds or a minimum exceeds its
        /// maximum.
        /// </summary>
        public static ThreeDRange FromPipelineString(string bounds)
        {
            if (string.IsNullOrWhiteSpace(bounds))
            {
                return null;
            }

            var parts = bounds.Replace("(", "").Replace(")", "").Replace("[", "").Replace("]", "").Split(',');
            if (parts.Length != 4 && parts.Length != 6)
            {
                return null;
            }

            var values = new double[6] { 0, 0, 0, 0, double.NegativeInfinity, double.PositiveInfinity };
            for (var i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return null;
                }
            }

            if (values[0] > values[1] || values[2] > values[3] || values[4] > values[5])
            {
                return null;
            }

            return new ThreeDRange(values[0], values[1], values[2], values[3], values[4], values[5]);
        }
    }
}
