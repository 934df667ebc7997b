using System;
using System.Linq;
using GarviTor.Spatial.LASZFiles;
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

        /// <summary>
        /// The same for the points of a reader, each first moved by the 4×4 transformation (none if
        /// null); azimuths run from 0° to 360°.
        /// </summary>
        public static void ComputeSphericalCoordinatesFromCartesianCoordinates<T>(this T points, int[] indices, int count,
            out Angle[] altitudes, out Angle[] azimuths, out double[] ranges, Matrix<double> transformation) where T : ILasPointReaderPointArrays
        {
            var x = new double[count];
            var y = new double[count];
            var z = new double[count];
            for (var i = 0; i < count; i++)
            {
                var index = indices[i];
                x[i] = points.XValues[index];
                y[i] = points.YValues[index];
                z[i] = points.ZValues[index];
                if (transformation != null)
                {
                    PointUtilities.TransformBy(x[i], y[i], z[i], transformation, out x[i], out y[i], out z[i]);
                }
            }

            altitudes = null;
            azimuths = null;
            ranges = null;
            ComputeSphericalCoordinatesFromCartesianCoordinates(x, y, z, Enumerable.Range(0, count).ToArray(), count,
                ref altitudes, ref azimuths, ref ranges, null, AzimuthType.ZeroToTwoPi);
        }

        /// <summary>The coordinates of the points at the indices, in the order of the indices.</summary>
        public static void OrderedCloudToSubCloud(double[] xValues, double[] yValues, double[] zValues, int[] indices,
            out double[] subXValues, out double[] subYValues, out double[] subZValues)
        {
            subXValues = indices.Select(i => xValues[i]).ToArray();
            subYValues = indices.Select(i => yValues[i]).ToArray();
            subZValues = indices.Select(i => zValues[i]).ToArray();
        }
    }
}
