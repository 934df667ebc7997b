using System;
using System.Collections.Generic;

namespace GarviTor.Spatial.PCL.DllWrapper
{
    /// <summary>
    /// Moving least squares smoothing: each point is projected onto the plane fitted to its
    /// neighbours within the search radius, the neighbours weighted by exp(-d²/r²). Points with
    /// fewer than three neighbours (themselves included) are dropped.
    /// </summary>
    public static class MLSSmoothingFilterWrapper
    {
        /// <summary>
        /// Replaces the coordinate arrays with the smoothed points; indices receives, for each of
        /// them, the position of the input point it came from.
        /// </summary>
        public static void ApplyMLSSmoothingFilter(ref double[] xValues, ref double[] yValues, ref double[] zValues, int pointCount, double searchRadius, ref int[] indices)
        {
            var tree = new KdTree(xValues, yValues, zValues, null, pointCount);
            var kept = new List<int>(pointCount);
            var x = new List<double>(pointCount);
            var y = new List<double>(pointCount);
            var z = new List<double>(pointCount);
            var neighbours = new List<int>();
            var distances = new List<double>();
            var squaredRadius = searchRadius * searchRadius;

            for (var i = 0; i < pointCount; i++)
            {
                tree.RadiusSearch(xValues[i], yValues[i], zValues[i], searchRadius, neighbours, distances);
                if (neighbours.Count < 3)
                {
                    continue;
                }

                double weightSum = 0, mx = 0, my = 0, mz = 0;
                for (var j = 0; j < neighbours.Count; j++)
                {
                    var w = Math.Exp(-distances[j] / squaredRadius);
                    weightSum += w;
                    mx += w * xValues[neighbours[j]];
                    my += w * yValues[neighbours[j]];
                    mz += w * zValues[neighbours[j]];
                }
                mx /= weightSum;
                my /= weightSum;
                mz /= weightSum;

                var covariance = new double[3, 3];
                for (var j = 0; j < neighbours.Count; j++)
                {
                    var w = Math.Exp(-distances[j] / squaredRadius);
                    var d = new[] { xValues[neighbours[j]] - mx, yValues[neighbours[j]] - my, zValues[neighbours[j]] - mz };
                    for (var r = 0; r < 3; r++)
                    {
                        for (var c = 0; c < 3; c++)
                        {
                            covariance[r, c] += w * d[r] * d[c];
                        }
                    }
                }

                var n = SymmetricEigen.SmallestEigenvector(covariance);
                var offset = (xValues[i] - mx) * n[0] + (yValues[i] - my) * n[1] + (zValues[i] - mz) * n[2];
                kept.Add(i);
                x.Add(xValues[i] - offset * n[0]);
                y.Add(yValues[i] - offset * n[1]);
                z.Add(zValues[i] - offset * n[2]);
            }

            xValues = x.ToArray();
            yValues = y.ToArray();
            zValues = z.ToArray();
            indices = kept.ToArray();
        }
    }
}
