/*
 * Fills empty cells of a panoramic depth raster from their neighbours. Interpolate walks the
 * current empty-cell list in parallel. For each cell, TryPlanarInterpolation scans square rings of
 * growing radius, keeps triples of populated ring cells that enclose the centre, fits a plane to
 * the ring's 3D points and intersects it with the cell's ray. If that fails, TryPointAveraging
 * averages the eight adjacent cells when their depths are close. Ring offsets are built once in
 * the constructor and only read afterwards; filled values go in through UnpersistedUpdate and are
 * persisted after the pass, while cells that still fail are re-added to the empty list.
 */
using GarviTor.Maths.Geometry;
using GarviTor.Maths.NumberTheory;
using GarviTor.Maths.Statistics;
using GarviTor.Spatial.PointClouds;
using GarviTor.Spatial.Rasters;
using GarviTor.Spatial.Planes;
using GarviTor.General.Logging;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Euclidean;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarviTor.Tools.Flash.Common.Flash
{
    public class DepthMapInterpolation
    {
        /// <summary>
        /// With unit vectors this dot product is the cosine between the plane normal and the cell's
        /// ray, so 0.01 rejects rays within about 0.6 degrees of lying in the plane, where the
        /// intersection lies very far out along the ray or does not exist.
        /// </summary>
        private const double s_RayNormalOrthogonalThreshold = 0.01;
        private readonly Logger m_Logger;
        /// <summary>
        /// Entry w - 1 holds the offsets of the square ring exactly w cells from the centre, 8w
        /// offsets in all (8 for w = 1, 16 for w = 2); interior cells of larger windows are never
        /// part of a ring.
        /// </summary>
        private readonly List<List<(int heightIndexOffSet, int widthIndexOffSet)>> m_OffsetsToEdgeCellsForAllWindowSizes;

        /// <summary>
        /// When false, every cell goes straight to point averaging.
        /// </summary>
        public bool UsePlanarInterpolation { get; set; } = true;

        /// <summary>
        /// Passed to the plane fit as its point distance threshold.
        /// </summary>
        public double PlanarPointDistanceThreshold { get; set; } = 0.3;

        /// <summary>
        /// A fitted plane is used only if its RMS is at most this value.
        /// </summary>
        public double PlanarRMSTolerance { get; set; } = 0.01;

        /// <summary>
        /// Point averaging fills a cell only if the depth spread of its eight neighbours is above
        /// zero and below this value.
        /// </summary>
        public double EdgeDetectionRangeThreshold { get; set; } = 0.5;

        /// <summary>
        /// Largest ring radius tried by planar interpolation; the constructor overwrites the
        /// default of 3 and builds ring offsets only up to the value it is given.
        /// </summary>
        public int MaxWindowSize { get; set; } = 3;

        /// <summary>
        /// Every cell ray starts here, so reconstructed points are treated as positions relative to
        /// the origin.
        /// </summary>
        private readonly Point3D m_Origin = new Point3D(0, 0, 0);

        public DepthMapInterpolation(Logger logger, int maxWindowSize)
        {
            m_Logger = logger;

            MaxWindowSize = maxWindowSize;

            m_OffsetsToEdgeCellsForAllWindowSizes = new List<List<(int heightIndexOffSet, int widthIndexOffSet)>>();

            for (int windowSize = 1; windowSize <= maxWindowSize; windowSize++)
            {
                var offsets = new List<(int heightIndexOffSet, int widthIndexOffSet)>();

                // Left and right columns of the ring, corners included, give 2(2w + 1) offsets.
                for (int i = -windowSize; i <= windowSize; i++)
                {
                    offsets.Add((i, -windowSize));
                    offsets.Add((i, windowSize));
                }

                // Top and bottom rows without the corners already added give 2(2w - 1) more, for
                // 8w in total.
                for (int j = -windowSize + 1; j <= windowSize - 1; j++)
                {
                    offsets.Add((-windowSize, j));
                    offsets.Add((windowSize, j));
                }

                m_OffsetsToEdgeCellsForAllWindowSizes.Add(offsets);
            }
        }

        /// <summary>
        /// Runs one pass over the cells marked empty on entry and returns the cells it filled in
        /// interpolatedCells; their order follows completion in the parallel loop, so it can differ
        /// between runs.
        /// </summary>
        public void Interpolate(
            ref FlashedData flashedData, 
            PanoramicRasterProperties rasterProperties,
            out List<(int heightIndex, int widthIndex)> interpolatedCells)
        {
            interpolatedCells = new List<(int heightIndex, int widthIndex)>();

            // The list is taken before ResetEmptyCellIndices, so the loop still has the cells to
            // visit while the empty list is rebuilt from the failures.
            List<(int heightIndex, int widthIndex)> blankCellIndices = flashedData.EmptyCellIndices;

            flashedData.ResetEmptyCellIndices();

            var planarInterpolatedCellsCount = 0;
            var averagingInterpolatedCellsCount = 0;

            object interpolationLockObject = new object();
            object emptyLockObject = new object();

            // Lambdas cannot capture ref or out parameters, so the loop works through these
            // locals, which are copied back afterwards.
            var tempFlashedData = flashedData;
            var tempInterpolatedCells = new List<(int heightIndex, int widthIndex)>();

            // Cells run concurrently; raster updates, the counters and the result list change only
            // under interpolationLockObject, and empty-list additions only under emptyLockObject.
            Parallel.ForEach(blankCellIndices, cell =>
            {
                // Planar interpolation comes first; averaging runs only when it is disabled or
                // finds no acceptable plane.
                if (UsePlanarInterpolation &&
                    TryPlanarInterpolation(rasterProperties, tempFlashedData, cell, out double depth, out double intensity, out double gpsTime))
                {
                    lock (interpolationLockObject)
                    {
                        UpdateInterpolatedValue(tempFlashedData, cell, depth, intensity, gpsTime);
                        planarInterpolatedCellsCount++;
                        tempInterpolatedCells.Add(cell);
                    }
                }
                else if (TryPointAveraging(rasterProperties, tempFlashedData, cell, out depth, out intensity, out gpsTime))
                {
                    lock (interpolationLockObject)
                    {
                        UpdateInterpolatedValue(tempFlashedData, cell, depth, intensity, gpsTime);
                        averagingInterpolatedCellsCount++;

                        tempInterpolatedCells.Add(cell);
                    }
                }
                else // Add back to blank cells list for next edge filter pass
                {
                    lock (emptyLockObject)
                    {
                        tempFlashedData.AddEmptyCellIndex(cell.heightIndex, cell.widthIndex);
                    }                  
                }
            });

            flashedData = tempFlashedData;
            interpolatedCells = tempInterpolatedCells;

            m_Logger.Trace($"- {planarInterpolatedCellsCount:n0} additional cells populated via planar interpolation");
            m_Logger.Trace($"- {averagingInterpolatedCellsCount:n0} additional cells populated via point averaging");

            // Values written during the loop are persisted only here, after every cell has been
            // tried.
            flashedData.PersistAnyUnPersistedUpdates();
        }

        /// <summary>
        /// Tries ring radii 1 to MaxWindowSize in turn and returns the first plane-based estimate
        /// that passes. A radius is skipped when it has three or fewer populated ring cells or no
        /// triple of them encloses the centre; on failure all outputs stay zero.
        /// </summary>
        private bool TryPlanarInterpolation(PanoramicRasterProperties rasterProperties, FlashedData flashedData, (int heightIndex, int widthIndex) cell, out double depth, out double intensity, out double gpsTime)
        {
            depth = 0;
            intensity = 0;
            gpsTime = 0;

            for (int windowSize = 1; windowSize <= MaxWindowSize; windowSize++)
            {
                var windowProperties = GetInterpolationWindowProperties(rasterProperties, flashedData, cell, windowSize);

                if (windowProperties.PopulatedCellCount <= 3 ||
                    !FindValidPointCombinations(
                        windowProperties.NormalisedPopulatedCells,
                        windowSize,
                        out var pointIndexCombinationsToTry))
                {
                    continue;
                }

                // Rebuilds the 3D points in the same ring order, so the indices in each triple
                // line up with the coordinate arrays.
                ReconstructValidCombinationPoints(
                    rasterProperties, 
                    flashedData, 
                    windowProperties, 
                    cell, 
                    windowSize, 
                    out var xValues, 
                    out var yValues, 
                    out var zValues);

                if (InterpolatePointFromBestFitPlane(
                    rasterProperties,
                    flashedData,
                    windowProperties,
                    cell,
                    pointIndexCombinationsToTry,
                    xValues, 
                    yValues,     
                    zValues,
                    out depth,
                    out intensity,
                    out gpsTime))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans the ring of the given radius around centralCell. For its populated cells it
        /// collects the sums, then the means, of depth, intensity and GPS time, plus the minimum
        /// and maximum depth. Each cell's offset is shifted by windowSize so it lies in 0 to 2w,
        /// with the centre at (w, w).
        /// </summary>
        private InterpolationWindowProperties GetInterpolationWindowProperties(PanoramicRasterProperties rasterProperties, FlashedData flashedData, (int heightIndex, int widthIndex) centralCell, int windowSize)
        {
            double averagePointDepth = 0;
            double averagePointIntensity = 0;
            double averagePointGpsTime = 0;

            var pointRangeExtents = new OneDRange();

            var normalisedPopulatedCells = new List<(int heightIndexOffSet, int widthIndexOffSet)>();

            double aggregatedPointDepth = 0;
            double aggregatedPointIntensity = 0;
            double aggregatedPointGpsTime = 0;

            foreach (var offset in m_OffsetsToEdgeCellsForAllWindowSizes[windowSize - 1])
            {
                var cellHeightIndex = ModularArithmetic.ModularReduction(centralCell.heightIndex + offset.heightIndexOffSet, rasterProperties.Height);
                var cellWidthIndex = ModularArithmetic.ModularReduction(centralCell.widthIndex + offset.widthIndexOffSet, rasterProperties.Width);

                if (!flashedData.IsPopulated(cellHeightIndex, cellWidthIndex, false))
                {
                    continue;
                }

                var depth = flashedData.GetDepth(cellHeightIndex, cellWidthIndex);

                aggregatedPointDepth += depth;
                aggregatedPointIntensity += flashedData.GetIntensity(cellHeightIndex, cellWidthIndex);
                aggregatedPointGpsTime += flashedData.GetGpsTime(cellHeightIndex, cellWidthIndex);
                pointRangeExtents.UpdateExtents(depth);

                // Example: for w = 1 the offset (-1, 1) becomes (0, 2), and the centre sits at (1,
                // 1).
                normalisedPopulatedCells.Add((offset.heightIndexOffSet + windowSize, offset.widthIndexOffSet + windowSize));
            }

            var validPointCount = normalisedPopulatedCells.Count;

            // With no populated ring cell the count is zero and the averages stay zero instead of
            // dividing by zero.
            if (validPointCount > 0)
            {
                averagePointDepth = aggregatedPointDepth / validPointCount;
                averagePointIntensity = aggregatedPointIntensity / validPointCount;
                averagePointGpsTime = aggregatedPointGpsTime / validPointCount;
            }

            return new InterpolationWindowProperties(
                validPointCount,
                averagePointDepth,
                averagePointIntensity,
                averagePointGpsTime,
                pointRangeExtents,
                normalisedPopulatedCells);
        }

        /// <summary>
        /// Writes one entry per populated ring cell, in the same order and with the same
        /// IsPopulated test as GetInterpolationWindowProperties, so index i is the point at
        /// NormalisedPopulatedCells[i]. The arrays are sized from PopulatedCellCount, so both scans
        /// must agree on which cells count.
        /// </summary>
        private void ReconstructValidCombinationPoints(
            PanoramicRasterProperties rasterProperties,
            FlashedData flashedData,
            InterpolationWindowProperties windowProperties,
            (int heightIndex, int widthIndex) cell,
            int windowSize,
            out double[] xValues,        
            out double[] yValues,
            out double[] zValues)
        {
            xValues = new double[windowProperties.PopulatedCellCount];
            yValues = new double[windowProperties.PopulatedCellCount];
            zValues = new double[windowProperties.PopulatedCellCount];

            var currentPointIndex = 0;

            foreach (var offset in m_OffsetsToEdgeCellsForAllWindowSizes[windowSize - 1])
            {
                var cellHeightIndex = ModularArithmetic.ModularReduction(cell.heightIndex + offset.heightIndexOffSet, rasterProperties.Height);
                var cellWidthIndex = ModularArithmetic.ModularReduction(cell.widthIndex + offset.widthIndexOffSet, rasterProperties.Width);

                if (!flashedData.IsPopulated(cellHeightIndex, cellWidthIndex, false))
                {
                    continue;
                }

                var depth = flashedData.GetDepth(cellHeightIndex, cellWidthIndex);

                rasterProperties.ReconstructPoint(
                    depth,
                    cellHeightIndex,
                    cellWidthIndex,
                    out var x, out var y, out var z);

                xValues[currentPointIndex] = x;
                yValues[currentPointIndex] = y;
                zValues[currentPointIndex] = z;

                currentPointIndex++;
            }
        }

        /// <summary>
        /// Fits a plane through the chosen triples and accepts it only if the fit succeeds, its RMS
        /// is within PlanarRMSTolerance and the cell's ray is not nearly parallel to it. Depth is
        /// then the distance from the origin to the intersection, while intensity and GPS time are
        /// the ring averages.
        /// </summary>
        private bool InterpolatePointFromBestFitPlane(
            PanoramicRasterProperties rasterProperties, 
            FlashedData flashedData, 
            InterpolationWindowProperties windowProperties,
            (int heightIndex, int widthIndex) cell, 
            List<(int a, int b, int c)> pointIndexCombinationsToTry,   
            double[] xValues,
            double[] yValues,
            double[] zValues,
            out double depth,
            out double intensity,
            out double gpsTime)
        {
            if (RMSPlane.SpecificFastFitPlane(
                    pointIndexCombinationsToTry,
                    xValues,
                    yValues,
                    zValues,
                    PlanarPointDistanceThreshold,
                    out var rmsPlane) &&
                rmsPlane.RMS <= PlanarRMSTolerance)
            {
                // The point reconstructed at depth 1 lies on the cell's ray and is used only for
                // its direction.
                rasterProperties.ReconstructPoint(1, cell.heightIndex, cell.widthIndex, out var x, out var y, out var z);
                var ray = new Ray3D(m_Origin, new Vector3D(x, y, z).Normalize());

                var normal = rmsPlane.CalculatedPlane.Normal;
                if (Math.Abs(normal.DotProduct(ray.Direction)) > s_RayNormalOrthogonalThreshold)
                {
                    // Example: if the plane meets the ray at (3, 4, 0), the depth is 5.
                    depth = rmsPlane.CalculatedPlane.IntersectionWith(ray).ToVector3D().Length;

                    intensity = windowProperties.AveragePointIntensity;
                    gpsTime = windowProperties.AveragePointGpsTime;

                    return true;
                }
            }

            // The out values must be assigned on every path, so the rejected case resets them.
            depth = 0;
            intensity = 0;
            gpsTime = 0;
            return false;
        }

        /// <summary>
        /// Fallback that uses only the eight adjacent cells, accepting their mean when their depths
        /// differ but by less than EdgeDetectionRangeThreshold.
        /// </summary>
        private bool TryPointAveraging(
            PanoramicRasterProperties rasterProperties,
            FlashedData flashedData, 
            (int heightIndex, int widthIndex) cell,
            out double depth,
            out double intensity,
            out double gpsTime)
        {
            depth = 0;
            intensity = 0;
            gpsTime = 0;

            var windowProperties = GetInterpolationWindowProperties(rasterProperties, flashedData, cell, 1);

            var range = windowProperties.PointRangeExtents.Maximum - windowProperties.PointRangeExtents.Minimum;
            // Example: neighbour depths 10.0, 10.2 and 10.4 give a range of 0.4, below the 0.5
            // default, so the cell takes 10.2, while depths 10 and 11 give 1.0 and the cell stays
            // empty. A range of exactly zero, as with all-equal depths, is also rejected.
            if (range > 0 && range < EdgeDetectionRangeThreshold)
            {
                depth = windowProperties.AveragePointDepth;
                intensity = windowProperties.AveragePointIntensity;
                gpsTime = windowProperties.AveragePointGpsTime;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Depth is rounded to three decimals (12.34567 becomes 12.346) and intensity to a whole
        /// number with Math.Round's default round-half-to-even, so 2.5 becomes 2; GPS time is
        /// stored unrounded.
        /// </summary>
        private static void UpdateInterpolatedValue(FlashedData flashedData, (int heightIndex, int widthIndex) cell, double depth, double intensity, double gpsTime)
        {
            var points3DDataDepth = Math.Round(depth, 3);
            var points3DDataIntensity = Math.Round(intensity);
            var points3DDataGpsTime = gpsTime;

            flashedData.UnpersistedUpdate(cell.heightIndex,        
                cell.widthIndex,
                points3DDataDepth, 
                points3DDataIntensity, 
                points3DDataGpsTime);
        }

        /// <summary>
        /// Tries every triple i &lt; j &lt; k of populated ring cells, n(n - 1)(n - 2)/6 of them
        /// (56 for a full radius-1 ring of 8). It keeps those for which
        /// Triangle.PointLiesStrictlyWithinTriangle accepts the centre (w, w).
        /// </summary>
        private static bool FindValidPointCombinations(
            List<(int heightIndexOffSet, int widthIndexOffSet)> normalisedPopulatedCells,
            int windowSize,        
            out List<(int a, int b, int c)> pointIndexCombinationsToTry)
        {
            pointIndexCombinationsToTry = new List<(int a, int b, int c)>();

            var centralPointHeightIndex = (windowSize, windowSize);

            for (var outerPointIndex = 0; outerPointIndex < normalisedPopulatedCells.Count - 2; outerPointIndex++)
            {
                for (var middlePointIndex = outerPointIndex + 1; middlePointIndex < normalisedPopulatedCells.Count - 1; middlePointIndex++)
                {
                    for (var innerPointIndex = middlePointIndex + 1; innerPointIndex < normalisedPopulatedCells.Count; innerPointIndex++)
                    {
                        if (Triangle.PointLiesStrictlyWithinTriangle(
                                normalisedPopulatedCells[outerPointIndex],
                                normalisedPopulatedCells[middlePointIndex], 
                                normalisedPopulatedCells[innerPointIndex], 
                                centralPointHeightIndex))
                        {
                            pointIndexCombinationsToTry.Add((outerPointIndex, middlePointIndex, innerPointIndex));
                        }
                    }
                }
            }

            // On false the out list is null rather than empty; the caller reads it only after a
            // true result.
            if (pointIndexCombinationsToTry.Count == 0)
            {
                pointIndexCombinationsToTry = null;
            }

            return pointIndexCombinationsToTry != null;
        }

        /// <summary>
        /// Per-ring summary built by GetInterpolationWindowProperties; values are set only in the
        /// constructor.
        /// </summary>
        private struct InterpolationWindowProperties
        {
            public int PopulatedCellCount { get; private set; }

            public double AveragePointDepth { get; private set; }

            public double AveragePointIntensity { get; private set; }

            public double AveragePointGpsTime { get; private set; }

            public OneDRange PointRangeExtents { get; private set; }

            public List<(int heightIndexOffSet, int widthIndexOffSet)> NormalisedPopulatedCells { get; private set; }

            public InterpolationWindowProperties(int populatedCellCount, double averagePointDepth, double averagePointIntensity, double averagePointGpsTime, OneDRange pointRangeExtents, List<(int heightIndexOffSet, int widthIndexOffSet)> normalisedPopulatedCells)
            {
                PopulatedCellCount = populatedCellCount;
                AveragePointDepth = averagePointDepth;
                AveragePointIntensity = averagePointIntensity;
                AveragePointGpsTime = averagePointGpsTime;
                PointRangeExtents = pointRangeExtents;
                NormalisedPopulatedCells = normalisedPopulatedCells;
            }
        }
    }
}
