namespace GarviTor.Spatial
{
    /// <summary>
    /// A point (or offset) in X, Y, Z.
    /// </summary>
    public class GeoXYZDataPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public GeoXYZDataPoint()
        {
        }

        public GeoXYZDataPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
