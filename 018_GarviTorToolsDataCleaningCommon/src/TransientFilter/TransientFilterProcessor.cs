/*
 * Flags points as transient from the GPS-time span of their voxel and drops them, keeping the
 * rest. One private parser backs both the factory, which returns null on failure, and the
 * verification method; unknown keys go to ClassifierParameters. FindRetainedIndices makes three
 * passes over the active points. The first assigns each point a voxel and widens that voxel's time
 * interval, the second decides per voxel which ones are transient, and the third keeps the points
 * whose voxel was not flagged. The voxel-key array and the span dictionary carry state between
 * these passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Tools.DataCleaning.Common;

namespace GarviTor.Tools.TransientFilter.Common
{
    /// <summary>
    /// Transient objects (people, vehicles) in a mobile scan: the cloud is cut into cubes of side
    /// voxelSize. A static surface is hit for as long as the scanner sees it, while a moving object
    /// fills a cube only briefly. Points are transient when their cube's GPS times span less than
    /// timeWindow seconds while the times of the cube and the 26 around it span timeWindow or more.
    /// </summary>
    public class TransientFilterProcessor : LicensedClassifier<PointCloudData>
    {
        /// <summary>
        /// GPS time is required in addition to coordinates, because each voxel's time span is built
        /// from it.
        /// </summary>
        public static readonly LasPointDataTypes[] RequiredDataTypes = { LasPointDataTypes.XYZ, LasPointDataTypes.GpsTime };

        private readonly double m_VoxelSize;
        private readonly double m_TimeWindow;

        private TransientFilterProcessor(double voxelSize, double timeWindow, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new DataCleaningToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_VoxelSize = voxelSize;
            m_TimeWindow = timeWindow;
        }

        /// <summary>Null when the parameters are invalid.</summary>
        public static TransientFilterProcessor CreateTransientFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var voxelSize, out var timeWindow, out var classifierParameters))
            {
                return null;
            }

            return new TransientFilterProcessor(voxelSize, timeWindow, classifierParameters, onProgressUpdate);
        }

        public static bool TransientFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _, out _);
        }

        /// <summary>voxelSize defaults to 0.5, timeWindow to 1 s; both above zero.</summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double voxelSize, out double timeWindow, out ClassifierParameters classifierParameters)
        {
            // Defaults are set before the null check so the out parameters are assigned on every
            // path; the dictionary may then override either value.
            voxelSize = 0.5;
            timeWindow = 1;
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

                if (pair.Key == "voxelSize")
                {
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out voxelSize))
                    {
                        return false;
                    }
                }
                else if (pair.Key == "timeWindow")
                {
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out timeWindow))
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

            // Zero or negative values fail, which keeps voxelSize usable as the divisor of every
            // coordinate.
            return voxelSize > 0 && timeWindow > 0;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting transient filtering...");

            var count = m_Classifier.ActiveIndicesCount;
            // Holds each active point's voxel key, indexed like the active list, so the last pass
            // can test membership without recomputing the key.
            var voxels = new (long, long, long)[count];
            // Maps each voxel to the earliest and latest GPS time of the points inside it.
            var timeSpans = new Dictionary<(long, long, long), (double Start, double End)>();
            for (var i = 0; i < count; i++)
            {
                var index = m_Classifier.ActiveIndices[i];
                // Math.Floor keeps negative coordinates in the correct cell. With voxelSize 0.5, x
                // = -0.2 becomes -0.4 and floors to -1, whereas truncation would give 0 and merge
                // that point with x = 0.2.
                voxels[i] = ((long)Math.Floor(cloudPoints.XValues[index] / m_VoxelSize), (long)Math.Floor(cloudPoints.YValues[index] / m_VoxelSize),
                    (long)Math.Floor(cloudPoints.ZValues[index] / m_VoxelSize));
                var time = cloudPoints.GpsTime[index];
                // The first point in a voxel starts a zero-length span, and later points widen it;
                // for example, times 10.0, 10.3 and 10.1 give (10.0, 10.3).
                timeSpans[voxels[i]] = timeSpans.TryGetValue(voxels[i], out var span) ? (Math.Min(span.Start, time), Math.Max(span.End, time)) : (time, time);
            }

            var transient = new HashSet<(long, long, long)>();
            foreach (var voxel in timeSpans)
            {
                // A voxel hit over at least one whole window counts as static and is never
                // flagged.
                if (voxel.Value.End - voxel.Value.Start >= m_TimeWindow)
                {
                    continue;
                }

                var (x, y, z) = voxel.Key;
                double start = voxel.Value.Start, end = voxel.Value.End;
                // The 27 offsets include (0,0,0), the voxel itself; neighbouring voxels with no
                // points are absent from the dictionary and are skipped.
                for (var dx = -1; dx <= 1; dx++)
                for (var dy = -1; dy <= 1; dy++)
                for (var dz = -1; dz <= 1; dz++)
                {
                    if (timeSpans.TryGetValue((x + dx, y + dy, z + dz), out var around))
                    {
                        start = Math.Min(start, around.Start);
                        end = Math.Max(end, around.End);
                    }
                }

                // With timeWindow 1, a voxel spanning 20.0–20.2 whose neighbours together reach
                // back to 5.0 gives 15.2 ≥ 1 and is flagged. An isolated short-lived voxel is
                // kept, because its neighbourhood span equals its own.
                if (end - start >= m_TimeWindow)
                {
                    transient.Add(voxel.Key);
                }
            }

            // Every point in a flagged voxel is removed together, and the stored value is the
            // position in the active list, as in the first pass.
            m_IndicesToRetain = new int[count];
            m_NumberOfRetainedIndices = 0;
            for (var i = 0; i < count; i++)
            {
                if (!transient.Contains(voxels[i]))
                {
                    m_IndicesToRetain[m_NumberOfRetainedIndices++] = i;
                }
            }

            // Reports the number of dropped points, formatted with thousands separators by the n0
            // specifier.
            m_ProgressUpdate?.Invoke($"{count - m_NumberOfRetainedIndices:n0} transient points found.");
            return true;
        }
    }
}
