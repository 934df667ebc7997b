/*
 * Picks out populated raster cells whose local surface is seen nearly edge-on from the origin.
 * EdgeFilter scans every cell. For each populated cell with at least three populated cells in its
 * 3x3 block, it reconstructs the block's 3D points, takes the best-fit plane normal and checks
 * whether any point's direction is close to perpendicular to it. Flagged cells are copied into a
 * new raster, filteredData, then cleared and marked empty in the input.
 */
using GarviTor.Maths.NumberTheory;
using GarviTor.Spatial.PointClouds;
using GarviTor.Spatial.Rasters;
using GarviTor.Spatial.Planes;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Euclidean;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace GarviTor.Tools.Flash.Common.Flash
{
    public static class EdgeFiltering
    {
        /// <summary>
        /// populatedCells lists the cells kept in flashedData and depopulatedCells the cells
        /// removed from it. filteredData holds only the removed cells' values, with every other
        /// cell marked empty, and flashedData is changed in place.
        /// </summary>
        public static void EdgeFilter(
            PanoramicRasterProperties rasterProperties,
            ref FlashedData flashedData,
            out List<(int heightIndex, int widthIndex)> populatedCells,
            out FlashedData filteredData, 
            out List<(int heightIndex, int widthIndex)> depopulatedCells)
        {
            populatedCells = new List<(int heightIndex, int widthIndex)>();
            filteredData = new FlashedData(rasterProperties.Height, rasterProperties.Width);
            depopulatedCells = new List<(int heightIndex, int widthIndex)>();

            for (var heightIndex = 0; heightIndex < rasterProperties.Height; heightIndex++)
            {
                for (var widthIndex = 0; widthIndex < rasterProperties.Width; widthIndex++)
                {
                    if (!flashedData.IsPopulated(heightIndex, widthIndex, false))
                    {
                        // Empty input cells are marked empty in filteredData but are not re-added
                        // to flashedData's empty list here.
                        filteredData.AddEmptyCellIndex(heightIndex, widthIndex);
                        continue;
                    }

                    if (ShouldFilterPoint(rasterProperties, flashedData, heightIndex, widthIndex))
                    {
                        filteredData.PersistedUpdate(heightIndex, widthIndex, flashedData.GetDepth(heightIndex, widthIndex), flashedData.GetIntensity(heightIndex, widthIndex), flashedData.GetGpsTime(heightIndex, widthIndex));
                        // flashedData is cleared only after the scan, so every cell is judged on
                        // the original data.
                        depopulatedCells.Add((heightIndex, widthIndex));
                    }
                    else {
                        filteredData.AddEmptyCellIndex(heightIndex, widthIndex);
                        populatedCells.Add((heightIndex, widthIndex));
                    }
                }
            }

            // Only removed cells are added to the input's empty list; cells that were already
            // empty are left as they were.
            foreach (var (clearHeightIndex, clearWidthIndex) in depopulatedCells)
            {
                flashedData.Clear(clearHeightIndex, clearWidthIndex);
                flashedData.AddEmptyCellIndex(clearHeightIndex, clearWidthIndex);
            }
        }

        private static bool ShouldFilterPoint(PanoramicRasterProperties rasterProperties, FlashedData flashedData, int heightIndex, int widthIndex)
        {
            if (!flashedData.IsPopulated(heightIndex, widthIndex, false))
            {
                return false;
            }

            // The count includes the cell itself, so a cell needs at least two populated
            // neighbours before it can be flagged.
            var cellsPopulatedInIndexWindow = GetCountOfPopulatedCellsInWindow(rasterProperties, flashedData, heightIndex, widthIndex);
            if (cellsPopulatedInIndexWindow < 3)
            {
                return false;
            }

            return IsSurfaceContainingPointTooOblique(rasterProperties, flashedData, heightIndex, widthIndex, cellsPopulatedInIndexWindow);
        }

        /// <summary>
        /// Counts populated cells in the 3x3 block centred on the base cell, centre included, so
        /// the result is 0 to 9.
        /// </summary>
        private static int GetCountOfPopulatedCellsInWindow(PanoramicRasterProperties rasterProperties, FlashedData flashedData, int heightIndexBase, int widthIndexBase)
        {
            var cellsPopulatedInIndexWindow = 0;

            for (var heightIndexOffSet = -1; heightIndexOffSet <= 1; heightIndexOffSet++)
            {
                var cellHeightIndex = ModularArithmetic.ModularReduction(heightIndexBase + heightIndexOffSet, rasterProperties.Height);
                for (var widthIndexOffSet = -1; widthIndexOffSet <= 1; widthIndexOffSet++)
                {
                    var cellWidthIndex = ModularArithmetic.ModularReduction(widthIndexBase + widthIndexOffSet, rasterProperties.Width);

                    if (!flashedData.IsPopulated(cellHeightIndex, cellWidthIndex, false))
                    {
                        continue;
                    }

                    cellsPopulatedInIndexWindow++;
                }
            }

            return cellsPopulatedInIndexWindow;
        }

        /// <summary>
        /// Each point vector runs from the origin to a block cell, so its angle to the plane normal
        /// is near 90 degrees when the surface is seen nearly edge-on. A point flags the cell when
        /// that angle lies between 88 and 89.84 degrees or between 90.16 and 92, so angles within
        /// 0.16 degrees of 90 do not count; for example, 89 flags and 89.9 does not.
        /// </summary>
        private static bool IsSurfaceContainingPointTooOblique(PanoramicRasterProperties rasterProperties, FlashedData flashedData, int heightIndexBase, int widthIndexBase, int pointsInWindow)
        {
            var surroundingPoints = ReconstructPoints(rasterProperties, flashedData, heightIndexBase, widthIndexBase, pointsInWindow);

            var bestFitNormal = PlaneUtilities.GetBestFitPlaneNormal(surroundingPoints);

            foreach (var pointMatrix in surroundingPoints)
            {
                var point = new Vector3D(pointMatrix[0, 0], pointMatrix[1, 0], pointMatrix[2, 0]);
                var normalAngle = point.AngleTo(bestFitNormal).Degrees;
                var margin = 2d;
                var smallMargin = 0.16;
                if (90 - margin < normalAngle && normalAngle < 90 - smallMargin || 90 + smallMargin < normalAngle && normalAngle < 90 + margin)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds one 3x1 column matrix per populated cell of the 3x3 block, in the same scan order
        /// as the count, so the list length matches pointsInWindow.
        /// </summary>
        private static List<Matrix<double>> ReconstructPoints(PanoramicRasterProperties rasterProperties, FlashedData flashedData, int heightIndexBase, int widthIndexBase, int pointsInWindow)
        {
            var points = new List<Matrix<double>>(pointsInWindow);

            for (var heightIndexOffSet = -1; heightIndexOffSet <= 1; heightIndexOffSet++)
            {
                var cellHeightIndex = ModularArithmetic.ModularReduction(heightIndexBase + heightIndexOffSet, rasterProperties.Height);
                for (var widthIndexOffSet = -1; widthIndexOffSet <= 1; widthIndexOffSet++)
                {
                    var cellWidthIndex = ModularArithmetic.ModularReduction(widthIndexBase + widthIndexOffSet, rasterProperties.Width);

                    if (!flashedData.IsPopulated(cellHeightIndex, cellWidthIndex, false))
                    {
                        continue;
                    }

                    var depth = flashedData.GetDepth(cellHeightIndex, cellWidthIndex);

                    rasterProperties.ReconstructPoint(depth, cellHeightIndex, cellWidthIndex,
                        out var x, out var y, out var z);

                    var matrix = Matrix<double>.Build.DenseOfColumnArrays(new[] { x, y, z });
                    points.Add(matrix);
                }
            }

            return points;
        }
    }
}
