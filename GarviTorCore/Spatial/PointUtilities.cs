using System;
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

        /// <summary>The length of the vector (x, y, z).</summary>
        public static double Norm(double x, double y, double z) => Math.Sqrt(x * x + y * y + z * z);

        /// <summary>(x, y, z) moved by the 4×4 homogeneous transformation matrix.</summary>
        public static void TransformBy(double x, double y, double z, Matrix<double> transformation, out double transformedX, out double transformedY, out double transformedZ)
        {
            transformedX = transformation[0, 0] * x + transformation[0, 1] * y + transformation[0, 2] * z + transformation[0, 3];
            transformedY = transformation[1, 0] * x + transformation[1, 1] * y + transformation[1, 2] * z + transformation[1, 3];
            transformedZ = transformation[2, 0] * x + transformation[2, 1] * y + transformation[2, 2] * z + transformation[2, 3];
        }
    }
}
