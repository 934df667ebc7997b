/*
 * Parses string parameter pairs into a grid size plus classifier parameters; the factory returns
 * null when they are invalid. FindRetainedIndices puts each active point in a square cell by its X
 * and Y, and keeps, per cell, the point closest to the cell centre. The result stores positions in
 * the active index list, not raw point indices, sorted ascending, with exactly one entry per
 * occupied cell.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Tools.DataCleaning.Common;

namespace GarviTor.Tools.CloudThinning.Common
{
    /// <summary>
    /// Grid thinning: lays a square grid of gridSize over X and Y and keeps, in each occupied cell,
    /// the point nearest the cell's centre in X and Y.
    /// </summary>
    public class CloudThinningProcessor : LicensedClassifier<PointCloudData>
    {
        /// <summary>
        /// Only X and Y are read during thinning; Z plays no part in choosing the kept point.
        /// </summary>
        public static readonly LasPointDataTypes[] RequiredDataTypes = { LasPointDataTypes.XYZ };

        /// <summary>
        /// Cell side, in the cloud's coordinate units. It is always above zero, because the private
        /// constructor is reached only after validation.
        /// </summary>
        private readonly double m_GridSize;

        private CloudThinningProcessor(double gridSize, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new DataCleaningToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_GridSize = gridSize;
        }

        /// <summary>Null when the parameters are invalid.</summary>
        public static CloudThinningProcessor ThinByGrid(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var gridSize, out var classifierParameters))
            {
                return null;
            }

            return new CloudThinningProcessor(gridSize, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Runs the same parsing as ThinByGrid and discards the values, so both accept exactly the
        /// same input.
        /// </summary>
        public static bool ThinByGridParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _);
        }

        /// <summary>gridSize is required and must be above zero.</summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double gridSize, out ClassifierParameters classifierParameters)
        {
            // Starting at 0 means a missing gridSize key fails the final check.
            gridSize = 0;
            classifierParameters = new ClassifierParameters();
            if (parameterPairs == null)
            {
                return false;
            }

            foreach (var pair in parameterPairs)
            {
                // One empty key or value rejects the whole set.
                if (string.IsNullOrEmpty(pair.Key) || string.IsNullOrEmpty(pair.Value))
                {
                    return false;
                }

                if (pair.Key == "gridSize")
                {
                    // Invariant culture with NumberStyles.Float accepts "0.5" and "5e-1" but
                    // rejects "0,5", since thousands separators are not allowed.
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out gridSize))
                    {
                        return false;
                    }
                }
                else
                {
                    string errorMessage = null;
                    if (!classifierParameters.SetParameterFromFileStrings(pair, ref errorMessage))
                    {
                        return false;
                    }
                }
            }

            // This also rejects zero, negative values and "NaN", because NaN > 0 is false.
            return gridSize > 0;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting grid thinning...");

            // Cell -> (active position, squared distance to the cell centre) of the best point so far.
            var best = new Dictionary<(long, long), (int Position, double Distance)>();
            for (var i = 0; i < m_Classifier.ActiveIndicesCount; i++)
            {
                var index = m_Classifier.ActiveIndices[i];
                // Floor keeps negative coordinates in the lower cell. For example, x = -0.3 with
                // grid 1 gives cell -1, whereas a plain cast would give 0 and merge it with the
                // cell for 0 to 1.
                var cellX = (long)Math.Floor(cloudPoints.XValues[index] / m_GridSize);
                var cellY = (long)Math.Floor(cloudPoints.YValues[index] / m_GridSize);
                // Offset from the cell centre. For example, x = 2.3 with grid 1 is in cell 2,
                // whose centre is 2.5, so dx = -0.2.
                var dx = cloudPoints.XValues[index] - (cellX + 0.5) * m_GridSize;
                var dy = cloudPoints.YValues[index] - (cellY + 0.5) * m_GridSize;
                var distance = dx * dx + dy * dy;
                // The strict comparison means that, on equal distances, the point met first keeps
                // the cell.
                if (!best.TryGetValue((cellX, cellY), out var current) || distance < current.Distance)
                {
                    // Stores the position i in ActiveIndices, not the point index, so the retained
                    // values refer to the active list.
                    best[(cellX, cellY)] = (i, distance);
                }
            }

            m_IndicesToRetain = new int[best.Count];
            m_NumberOfRetainedIndices = 0;
            foreach (var cell in best.Values)
            {
                m_IndicesToRetain[m_NumberOfRetainedIndices++] = cell.Position;
            }

            // Dictionary enumeration order is not defined, so sorting gives the retained positions
            // in ascending order.
            Array.Sort(m_IndicesToRetain);
            m_ProgressUpdate?.Invoke($"{m_NumberOfRetainedIndices:n0} grid cells occupied.");
            return true;
        }
    }
}
