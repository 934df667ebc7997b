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

        /// <summary>The position as the vector (X, Y, Z).</summary>
        public MathNet.Numerics.LinearAlgebra.Vector<double> ToTranslationVector() =>
            MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(new[] { X, Y, Z });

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
