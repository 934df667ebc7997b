using System;
using System.Collections.Generic;
using MathNet.Spatial.Euclidean;

namespace GarviTor.Spatial.Planes
{
    /// <summary>
    /// A plane fitted to points with the root mean square of the points' distances to it.
    /// </summary>
    public class RMSPlane
    {
        public RMSPlane(Plane calculatedPlane, double rms)
        {
            CalculatedPlane = calculatedPlane;
            RMS = rms;
        }

        public Plane CalculatedPlane { get; }

        public double RMS { get; }

        /// <summary>
        /// Tries the plane through each given triple of points. A plane's inliers are the points
        /// within pointDistanceThreshold of it; the plane with most inliers (at least three) wins,
        /// the smaller RMS of the inliers' distances breaking ties. False when no triple spans a
        /// plane with three inliers.
        /// </summary>
        public static bool SpecificFastFitPlane(List<(int a, int b, int c)> pointIndexCombinations, double[] xValues, double[] yValues, double[] zValues,
            double pointDistanceThreshold, out RMSPlane rmsPlane)
        {
            rmsPlane = null;
            var bestInliers = 2;
            foreach (var (a, b, c) in pointIndexCombinations)
            {
                var pa = new Point3D(xValues[a], yValues[a], zValues[a]);
                var pb = new Point3D(xValues[b], yValues[b], zValues[b]);
                var pc = new Point3D(xValues[c], yValues[c], zValues[c]);
                if ((pb - pa).CrossProduct(pc - pa).Length < 1e-12)
                {
                    continue;
                }

                var plane = Plane.FromPoints(pa, pb, pc);
                var inliers = 0;
                var sumOfSquares = 0d;
                for (var i = 0; i < xValues.Length; i++)
                {
                    var distance = plane.AbsoluteDistanceTo(new Point3D(xValues[i], yValues[i], zValues[i]));
                    if (distance <= pointDistanceThreshold)
                    {
                        inliers++;
                        sumOfSquares += distance * distance;
                    }
                }

                var rms = Math.Sqrt(sumOfSquares / Math.Max(inliers, 1));
                if (inliers > bestInliers || (inliers == bestInliers && rmsPlane != null && rms < rmsPlane.RMS))
                {
                    bestInliers = inliers;
                    rmsPlane = new RMSPlane(plane, rms);
                }
            }

            return rmsPlane != null;
        }
    }
}
