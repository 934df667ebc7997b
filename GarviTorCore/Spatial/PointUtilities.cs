using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Spatial
{
    public static class PointUtilities
    {
        /// <summary>(x, y, z) moved by the translation vector (x, y, z).</summary>
        public static void TranslateBy(double x, double y, double z, Vector<double> translation, ref double translatedX, ref double translatedY, ref double translatedZ)
        {
            translatedX = x + translation[0];
            translatedY = y + translation[1];
            translatedZ = z + translation[2];
        }
    }
}
