using System;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Units;

namespace GarviTor.Spatial.PointClouds
{
    public static class PointCloudUtilities
    {
        /// <summary>
        /// Spherical coordinates of the first count points named by indices, after moving them by
        /// translation (none if null): altitude above the XY plane, azimuth from +X towards +Y and
        /// range. The outputs are indexed by position in indices.
        /// </summary>
        public static void ComputeSphericalCoordinatesFromCartesianCoordinates(double[] xValues, double[] yValues, double[] zValues,
            int[] indices, int count, ref Angle[] altitudes, ref Angle[] azimuths, ref double[] ranges,
            Vector<double> translation, AzimuthType azimuthType)
        {
            altitudes = new Angle[count];
            azimuths = new Angle[count];
            ranges = new double[count];

            var tx = translation?[0] ?? 0;
            var ty = translation?[1] ?? 0;
            var tz = translation?[2] ?? 0;

            for (var i = 0; i < count; i++)
            {
                var index = indices[i];
                var x = xValues[index] + tx;
                var y = yValues[index] + ty;
                var z = zValues[index] + tz;

                var horizontal = Math.Sqrt(x * x + y * y);
                var azimuth = Math.Atan2(y, x);
                if (azimuthType == AzimuthType.ZeroToTwoPi && azimuth < 0)
                {
                    azimuth += 2 * Math.PI;
                }

                altitudes[i] = Angle.FromRadians(Math.Atan2(z, horizontal));
                azimuths[i] = Angle.FromRadians(azimuth);
                ranges[i] = Math.Sqrt(horizontal * horizontal + z * z);
            }
        }
    }
}
