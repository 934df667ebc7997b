/*
 * Turns string key/value pairs into an inclusive elevation range plus general classifier settings,
 * then keeps only the points whose Z value lies inside that range. The factory and the
 * verification method both use the same parser, so a parameter set that passes verification also
 * builds a filter. At run time the filter walks the classifier's active indices and records which
 * ones to retain.
 */
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.Tools.ElevationFilter.Common
{
    public class ElevationFilterProcessor : LicensedClassifier<PointCloudData>
    {
        public static readonly LasPointDataTypes[] RequiredDataTypes = new LasPointDataTypes[1];

        private readonly double m_MinimumElevation = double.MinValue;
        private readonly double m_MaximumElevation = double.MaxValue;

        /// <summary>
        /// Private, so the only way to get an instance is through CreateElevationFilter, which runs
        /// the parser first.
        /// </summary>
        private ElevationFilterProcessor(double minFilterRange, double maxFilterRange,
                                         ClassifierParameters classifierParameters,
                                         System.Action<string> onProgressUpdate)
            : base(new ElevationFilterToolInfo(), classifierParameters, onProgressUpdate)
        {
            this.m_MinimumElevation = minFilterRange;
            this.m_MaximumElevation = maxFilterRange;
        }


        public static ElevationFilterProcessor CreateElevationFilter(
            Dictionary<string, string> parameterDefinitions,
            System.Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions,
                                                  out var minFilterRange,
                                                  out var maxFilterRange,
                                                  out var classifierParameters))
            {
                // Callers must handle a null filter when the parameters are rejected.
                return null;
            }

            return new ElevationFilterProcessor(minFilterRange, maxFilterRange, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Runs the full parse and returns only its success flag.
        /// </summary>
        public static bool ElevationFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs,
                                                    out var minFilterRange,
                                                    out var maxFilterRange,
                                                    out var classifierParameters);
        }

        /// <summary>
        /// Rejects a null dictionary, any empty key or value, a number that does not parse, a key
        /// the classifier settings refuse, a set with no elevation bound, or a minimum above the
        /// maximum.
        /// </summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double minFilterRange, out double maxFilterRange, out ClassifierParameters classifierParameters)
        {
            minFilterRange = double.MinValue;
            maxFilterRange = double.MaxValue;
            classifierParameters = new ClassifierParameters();

            if (parameterPairs == null)
            {
                return false;
            }

            double? minElevation = null;
            double? maxElevation = null;
            string parameterError = null;

            foreach (var kvp in parameterPairs)
            {
                if (string.IsNullOrEmpty(kvp.Key) || string.IsNullOrEmpty(kvp.Value)) return false;

                if (kvp.Key == "minElevation")
                {
                    // Parsing uses the invariant culture, so "1.5" reads the same on every
                    // machine.
                    if (!double.TryParse(kvp.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var minPointDensity)) return false;
                    minElevation = minPointDensity;
                    minFilterRange = minPointDensity;
                }
                else if (kvp.Key == "maxElevation")
                {
                    if (!double.TryParse(kvp.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var maxPointDensity)) return false;
                    maxElevation = maxPointDensity;
                    maxFilterRange = maxPointDensity;
                }
                else if (!classifierParameters.SetParameterFromFileStrings(kvp, ref parameterError))
                {
                    return false;
                }
            }

            // A missing bound keeps its extreme default, so only minElevation "10" gives the range
            // [10, MaxValue], while min 5 with max 3 is rejected and equal bounds are allowed.
            if ((minElevation == null && maxElevation == null) || maxFilterRange < minFilterRange)
            {
                return false;
            }

            return true;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting elevation filtering...");
            // Sized for the worst case in which every active point is kept, and only the first
            // m_NumberOfRetainedIndices entries are filled.
            m_IndicesToRetain = new int[m_Classifier.ActiveIndicesCount];
            for (var i = 0; i < m_Classifier.ActiveIndicesCount; i++)
            {
                var index = m_Classifier.ActiveIndices[i];
                var elevation = cloudPoints.ZValues[index];
                // Both ends are inclusive, so a Z of exactly 10 passes a minimum of 10, and a NaN
                // Z fails both comparisons and is dropped.
                if (elevation >= m_MinimumElevation && elevation <= m_MaximumElevation)
                {
                    // Stores i, the position within the active index list, not the point index
                    // read from it.
                    m_IndicesToRetain[m_NumberOfRetainedIndices] = i;
                    m_NumberOfRetainedIndices++;
                }
            }
            return true;
        }
    }
}
