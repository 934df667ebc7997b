/*
 * Filters point-cloud points by intensity, keeping those whose intensity lies inside an inclusive
 * range read from string key/value pairs. CreateIntensityFilter and
 * IntensityFilterParameterVerification both parse through GetParametersFromPipelineStrings: the
 * first builds a processor from the parsed bounds, and the second only reports whether the pairs
 * would be accepted. Keys other than the two bounds are passed on to ClassifierParameters.
 * FindRetainedIndices walks the active indices supplied through m_Classifier and writes the
 * positions of passing points into m_IndicesToRetain, counting them in m_NumberOfRetainedIndices.
 */
using System.Collections.Generic;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.Tools.IntensityFilter.Common
{
    public class IntensityFilterProcessor : LicensedClassifier<PointCloudData>
    {
        public static readonly LasPointDataTypes[] RequiredDataTypes = {LasPointDataTypes.Intensity};

        /// <summary>
        /// These defaults, -1 and 65536, lie just outside the ushort range, so an unset bound never
        /// excludes any intensity.
        /// </summary>
        private readonly int m_MinimumIntensity = -1;
        private readonly int m_MaximumIntensity = ushort.MaxValue + 1;

        private IntensityFilterProcessor(int minimumIntensity,
                                         int maximumIntensity,
                                         ClassifierParameters classifierParameters,
                                         System.Action<string> onProgressUpdate)
            : base(new IntensityFilterToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_MinimumIntensity = minimumIntensity;
            m_MaximumIntensity = maximumIntensity;
        }

        public static IntensityFilterProcessor CreateIntensityFilter(Dictionary<string, string> parameterDefinitions, System.Action<string> onProgressUpdate)
        {
            // Returns null when the pairs are rejected, so callers must check the result before
            // using it.
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out int minimumIntensity, out int maximumIntensity, out ClassifierParameters classifierParameters))
            {
                return null;
            }

            return new IntensityFilterProcessor(minimumIntensity, maximumIntensity, classifierParameters, onProgressUpdate);
        }

        public static bool IntensityFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out _,out _, out _);
        }

        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs,
                                                             out int minimumIntensity,
                                                             out int maximumIntensity,
                                                             out ClassifierParameters classifierParameters)
        {
            // All out values are set first because every early return below must leave them
            // assigned; the defaults are the open bounds.
            minimumIntensity = -1;
            maximumIntensity = ushort.MaxValue + 1;
            classifierParameters = new ClassifierParameters();
            if (parameterPairs == null)
            {
                return false;
            }

            // These nullables record whether each key was actually seen, since the int outs
            // already hold default values.
            ushort? minIntensity = null;
            ushort? maxIntensity = null;
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in parameterPairs)
            {
                // An empty key or value rejects the whole set, even for keys this filter does not
                // use.
                if (string.IsNullOrEmpty(pair.Key) || string.IsNullOrEmpty(pair.Value))
                {
                    return false;
                }

                if (pair.Key == "minIntensity")
                {
                    // TryParse rejects negative values and values above 65535, so "70000" fails
                    // here.
                    if (!ushort.TryParse(pair.Value, out ushort result))
                    {
                        return false;
                    }

                    minIntensity = result;
                    minimumIntensity = result;
                }
                else if (pair.Key == "maxIntensity")
                {
                    if (!ushort.TryParse(pair.Value, out ushort result))
                    {
                        return false;
                    }

                    maxIntensity = result;
                    maximumIntensity = result;
                }
                else
                {
                    string valErrorMessage = null;
                    // Keys other than the two bounds are handed to ClassifierParameters; if any of
                    // them fails, the whole set is rejected and its message is discarded.
                    if (!classifierParameters.SetParameterFromFileStrings(pair, ref valErrorMessage))
                    {
                        return false;
                    }
                }
            }

            // At least one bound is required, and a reversed range is refused. If only
            // maxIntensity=1000 is given, the range is -1..1000. If min and max are both 200, only
            // intensity 200 passes. A min of 500 with a max of 100 returns false.
            if ((!minIntensity.HasValue && !maxIntensity.HasValue) || maximumIntensity < minimumIntensity)
            {
                return false;
            }

            return true;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";

            m_ProgressUpdate?.Invoke("Starting Intensity filtering...");
            // The array is sized for the case where every point is kept; only the first
            // m_NumberOfRetainedIndices entries are filled.
            m_IndicesToRetain = new int[m_Classifier.ActiveIndicesCount];
            for (int i = 0; i < m_Classifier.ActiveIndicesCount; i ++)
            {
                int indexInDataSet = m_Classifier.ActiveIndices[i];
                ushort intensity = cloudPoints.Intensity[indexInDataSet];
                if (intensity >= m_MinimumIntensity && intensity <= m_MaximumIntensity)
                {
                    // This stores i, the position within the active indices, not indexInDataSet.
                    m_IndicesToRetain[m_NumberOfRetainedIndices] = i;
                    m_NumberOfRetainedIndices++;
                }
            }

            return true;
        }
    }
}
