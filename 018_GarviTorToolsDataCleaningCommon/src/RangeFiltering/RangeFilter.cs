/*
 * Parses pipeline parameters into a range filter and, when run, keeps the active points whose
 * straight-line distance from a configured origin falls inside the bounds. CreateRangeFilter and
 * RangeFilterParameterVerification share one private parser, so a dictionary that verifies also
 * constructs, and the factory returns null otherwise. Unrecognised keys go to
 * ClassifierParameters, so general classifier settings travel in the same dictionary.
 * FindRetainedIndices walks the classifier's active indices and fills the inherited
 * m_IndicesToRetain and m_NumberOfRetainedIndices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Tools.DataCleaning.Common;

namespace GarviTor.Tools.RangeFiltering.Common
{
    /// <summary>
    /// Keeps points whose straight-line distance from the scanner origin lies between minRange
    /// and maxRange (inclusive). The origin is "x,y,z" and defaults to 0,0,0, where a static
    /// scan's scanner stands.
    /// </summary>
    public class RangeFilter : LicensedClassifier<PointCloudData>
    {
        /// <summary>
        /// Only coordinates are needed, since the filter reads nothing but the X, Y and Z values of
        /// each point.
        /// </summary>
        public static readonly LasPointDataTypes[] RequiredDataTypes = { LasPointDataTypes.XYZ };

        private readonly double m_MinimumRange;
        private readonly double m_MaximumRange;
        /// <summary>
        /// Holds three coordinates x, y, z, all zero unless an origin parameter is given.
        /// </summary>
        private readonly double[] m_Origin;

        private RangeFilter(double minimumRange, double maximumRange, double[] origin, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new DataCleaningToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_MinimumRange = minimumRange;
            m_MaximumRange = maximumRange;
            m_Origin = origin;
        }

        /// <summary>Null when the parameters are invalid.</summary>
        public static RangeFilter CreateRangeFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var minimumRange, out var maximumRange, out var origin, out var classifierParameters))
            {
                return null;
            }

            return new RangeFilter(minimumRange, maximumRange, origin, classifierParameters, onProgressUpdate);
        }

        public static bool RangeFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            // Discards every parsed value and keeps only the success of the parse, so verification
            // and construction accept exactly the same dictionaries.
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _, out _, out _);
        }

        /// <summary>At least one of minRange and maxRange must be given, neither negative, min ≤ max.</summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double minimumRange, out double maximumRange,
            out double[] origin, out ClassifierParameters classifierParameters)
        {
            // Defaults are assigned before the null check because out parameters must be set on
            // every path; with no minRange the lower bound is 0, and with no maxRange there is no
            // upper bound.
            minimumRange = 0;
            maximumRange = double.PositiveInfinity;
            origin = new double[3];
            classifierParameters = new ClassifierParameters();
            if (parameterPairs == null)
            {
                return false;
            }

            var boundGiven = false;
            foreach (var pair in parameterPairs)
            {
                // An empty key or value rejects the whole dictionary, even for keys this filter
                // would otherwise pass on.
                if (string.IsNullOrEmpty(pair.Key) || string.IsNullOrEmpty(pair.Value))
                {
                    return false;
                }

                if (pair.Key == "minRange")
                {
                    // Invariant culture makes the decimal separator always '.', so "2.5" parses
                    // the same under any machine locale, and NumberStyles.Float also accepts
                    // exponents such as 1e3.
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out minimumRange))
                    {
                        return false;
                    }
                    boundGiven = true;
                }
                else if (pair.Key == "maxRange")
                {
                    if (!double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out maximumRange))
                    {
                        return false;
                    }
                    boundGiven = true;
                }
                else if (pair.Key == "origin")
                {
                    // The origin must be exactly three comma-separated numbers with spaces around
                    // each trimmed, so "1, 2, 3" gives (1, 2, 3) while "1,2" fails.
                    var parts = pair.Value.Split(',');
                    if (parts.Length != 3)
                    {
                        return false;
                    }
                    for (var i = 0; i < 3; i++)
                    {
                        if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out origin[i]))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Any other key is offered to the shared classifier settings; a key they
                    // reject fails the whole parse, and their error message is discarded.
                    string errorMessage = null;
                    if (!classifierParameters.SetParameterFromFileStrings(pair, ref errorMessage))
                    {
                        return false;
                    }
                }
            }

            // For example, minRange=2 alone gives [2, ∞) and passes; maxRange=-1 alone fails
            // because the default minimum of 0 exceeds it; and an origin alone fails because no
            // bound was given.
            return boundGiven && minimumRange >= 0 && minimumRange <= maximumRange;
        }

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting range filtering...");

            // The array is sized for the worst case in which every active point survives; only the
            // first m_NumberOfRetainedIndices entries are meaningful.
            m_IndicesToRetain = new int[m_Classifier.ActiveIndicesCount];
            m_NumberOfRetainedIndices = 0;
            for (var i = 0; i < m_Classifier.ActiveIndicesCount; i++)
            {
                var index = m_Classifier.ActiveIndices[i];
                var dx = cloudPoints.XValues[index] - m_Origin[0];
                var dy = cloudPoints.YValues[index] - m_Origin[1];
                var dz = cloudPoints.ZValues[index] - m_Origin[2];
                // For example, origin (0,0,0) and point (3,4,0) give a range of 5, which is kept
                // for minRange 2 and maxRange 10 because both ends are inclusive.
                var range = Math.Sqrt(dx * dx + dy * dy + dz * dz);
                if (range >= m_MinimumRange && range <= m_MaximumRange)
                {
                    // Stores the position i within the active-index list, not the point index
                    // itself.
                    m_IndicesToRetain[m_NumberOfRetainedIndices++] = i;
                }
            }

            return true;
        }
    }
}
