/*
 * Parses step, isolated and classifier parameters from string pairs, falling back to step 4 and
 * isolated 5 when a key is absent. FindRetainedIndices places each active point in a cube of side
 * step and counts the points per cube. For each occupied cube, it sums the counts over that cube
 * and its 26 neighbours. A point is kept only when that sum, minus itself, exceeds isolated. Kept
 * entries are ascending positions in the active index list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Tools.DataCleaning.Common;

namespace GarviTor.Tools.NoiseFilter.Common
{
    /// <summary>
    /// Isolated-point noise: the cloud is cut into cubes of side step, and a point is noise when
    /// its own cube and the 26 around it hold no more than isolated other points.
    /// </summary>
    public class NoiseFilterProcessor : LicensedClassifier<PointCloudData>
    {
        public static readonly LasPointDataTypes[] RequiredDataTypes = { LasPointDataTypes.XYZ };

        /// <summary>
        /// Cube side, in coordinate units; validation guarantees it is above zero.
        /// </summary>
        private readonly double m_Step;
        /// <summary>
        /// Largest number of neighbours a point may have and still count as noise.
        /// </summary>
        private readonly int m_Isolated;

        private NoiseFilterProcessor(double step, int isolated, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new DataCleaningToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_Step = step;
            m_Isolated = isolated;
        }

        /// <summary>Null when the parameters are invalid.</summary>
        public static NoiseFilterProcessor CreateNoiseFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            // Returns null on any parse or range failure, so a built filter always has a valid
            // step and isolated.
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var step, out var isolated, out var classifierParameters))
            {
                return null;
            }

            return new NoiseFilterProcessor(step, isolated, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Uses the same parsing as CreateNoiseFilter, discarding the values.
        /// </summary>
        public static bool NoiseFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _, out _);
        }

        /// <summary>step defaults to 4 (above zero), isolated to 5 (not negative).</summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double step, out int isolated, out ClassifierParameters classifierParameters)
        {
            // Defaults used when the key is missing from the pairs.
            step = 4;
            isolated = 5;
            classifierParameters = new ClassifierParameters();
            if (parameterPairs == null)
            {
                return false;
            }

            foreach (var pair in parameterPairs)
            {
                if (string.IsNullOrEmpty(pair.Key) || string.IsNullOrEmpty(pair.Value))
                {
                    return false;
                }

                if (pair.Key == "step")
                {
                    // Parsed with the invariant culture, so "0.5" is accepted and "0,5" is
                    // rejected.
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out step))
                    {
                        return false;
                    }
                }
                else if (pair.Key == "isolated")
                {
                    // Unlike step, this uses the current culture; a value such as "5.0" fails.
                    if (!int.TryParse(pair.Value, out isolated))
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

            // Zero isolated is allowed, and keeps any point with at least one neighbour.
            return step > 0 && isolated >= 0;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting noise filtering...");

            var count = m_Classifier.ActiveIndicesCount;
            // Caches each position's cube so the second pass does not recompute Floor.
            var cubes = new (long, long, long)[count];
            var pointsInCube = new Dictionary<(long, long, long), int>();
            for (var i = 0; i < count; i++)
            {
                var index = m_Classifier.ActiveIndices[i];
                // Floor sends negative coordinates to the lower cube. For example, z = -1 with
                // step 4 is in cube -1, not 0.
                cubes[i] = ((long)Math.Floor(cloudPoints.XValues[index] / m_Step), (long)Math.Floor(cloudPoints.YValues[index] / m_Step),
                    (long)Math.Floor(cloudPoints.ZValues[index] / m_Step));
                pointsInCube[cubes[i]] = pointsInCube.TryGetValue(cubes[i], out var n) ? n + 1 : 1;
            }

            // Points around each occupied cube, itself included.
            var pointsAround = new Dictionary<(long, long, long), int>();
            // The neighbourhood sum is computed once per occupied cube, not once per point; empty
            // neighbour cubes add 0.
            foreach (var (x, y, z) in pointsInCube.Keys)
            {
                var sum = 0;
                for (var dx = -1; dx <= 1; dx++)
                for (var dy = -1; dy <= 1; dy++)
                for (var dz = -1; dz <= 1; dz++)
                {
                    sum += pointsInCube.TryGetValue((x + dx, y + dy, z + dz), out var n) ? n : 0;
                }
                pointsAround[(x, y, z)] = sum;
            }

            m_IndicesToRetain = new int[count];
            m_NumberOfRetainedIndices = 0;
            for (var i = 0; i < count; i++)
            {
                // Subtracting 1 removes the point itself. With isolated 5, six points in the 27
                // cubes give 5 others, which is not above 5, so the point is dropped; seven points
                // keep it.
                if (pointsAround[cubes[i]] - 1 > m_Isolated)
                {
                    // Positions are added in ascending order because the loop walks the active
                    // list in order.
                    m_IndicesToRetain[m_NumberOfRetainedIndices++] = i;
                }
            }

            // Every active point not retained is reported as isolated.
            m_ProgressUpdate?.Invoke($"{count - m_NumberOfRetainedIndices:n0} isolated points found.");
            return true;
        }
    }
}
