using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarviTor.Classifiers;
using GarviTor.Licensing.Utilities;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.Tools.TimeFilter.Common
{
    public class TimeFilterProcessor : LicensedClassifier<PointCloudData>
    {

        private double m_MinimumTime = double.NegativeInfinity;
        private double m_MaximumTime = double.PositiveInfinity;
        private readonly SegmentationType m_SegmentationType;
        private readonly TimeType m_TimeType = TimeType.Absolute;

        private const string s_MinTimeId = "minTime";
        private const string s_MaxTimeId = "maxTime";
        private const string s_SegmentationTypeId = "segmentationType";
        private const string s_TimeTypeId = "timeType";

        /// <summary>
        /// Point data must carry GPS time, because filtering reads GpsTime for every active point.
        /// </summary>
        public static readonly LasPointDataTypes[] RequiredDataTypes =
        {
            LasPointDataTypes.GpsTime
        };

        private TimeFilterProcessor
        (
            double minimumTime,
            double maximumTime,
            SegmentationType segmentationType,
            TimeType timeType,
            ClassifierParameters classifierParameters,
            Action<string> onProgressUpdate
        ) : base(new TimeFilterToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_MinimumTime = minimumTime;
            m_MaximumTime = maximumTime;
            m_SegmentationType = segmentationType;
            m_TimeType = timeType;
        }

        public static TimeFilterProcessor CreateTimeFilter
        (
            Dictionary<string, string> parameterDefinitions,
            Action<string> onProgressUpdate
        )
        {
            // Invalid or conflicting parameters give null instead of an exception, so callers must
            // check the result.
            if (!GetParametersFromPipelineStrings
            (
                parameterDefinitions,
                out var minimumTime,
                out var maximumTime,
                out var segmentationType,
                out var timeType,
                out var classifierParameters
            )) return null;

            return new TimeFilterProcessor
            (
                minimumTime,
                maximumTime,
                segmentationType,
                timeType,
                classifierParameters,
                onProgressUpdate
            );
        }

        /// <summary>
        /// Runs the same parsing as creation and discards the results, so a true here means
        /// CreateTimeFilter will not return null for the same pairs.
        /// </summary>
        public static bool TimeFilterParameterVerification
        (
            Dictionary<string, string> parameterPairs
        ) => GetParametersFromPipelineStrings
        (
            parameterPairs,
            out _,
            out _,
            out _,
            out _,
            out _
        );

        /**************************************************************************************
        * Construct the parameters that define the behaviour of a time filter processor object.
        * @param parameterPairs             A dictionary of string values with parameter id as
        *                                   key and parameter value as value.
        * @param minimumTime                The minimum time to pass through the filter
        * @param maximumTime                The maximum time to pass through the filter
        * @param segmentationType           Either "In" or "Out"
        * @param timeType                   Either "Relative" or "Absolute"
        * @param classifierParameters       The parameter pairs for parameters are passed to the
        *                                   classifier object in here too
        ***/
        private static bool GetParametersFromPipelineStrings
        (
            Dictionary<string, string> parameterPairs,
            out double minimumTime,
            out double maximumTime,
            out SegmentationType segmentationType,
            out TimeType timeType,
            out ClassifierParameters classifierParameters
        )
        {
            // Extract an array of values from the enums to verify the item is in the enum
            var allSegmentationTypeDescriptionStrings = Enum.GetNames(typeof(SegmentationType));
            var allTimeTypeDescriptionStrings = Enum.GetNames(typeof(TimeType));

            // Default values
            minimumTime = double.NegativeInfinity;
            maximumTime = double.PositiveInfinity;
            segmentationType = SegmentationType.In;
            timeType = TimeType.Absolute;
            classifierParameters = new ClassifierParameters();

            // A null dictionary fails validation rather than giving the defaults.
            if (parameterPairs == null) return false;

            double? minTime = null;
            double? maxTime = null;
            string parameterError = null;

            foreach (var parameterKeyPair in parameterPairs)
            {
                // Validation of the name-value pair
                if (string.IsNullOrEmpty(parameterKeyPair.Key) ||
                    string.IsNullOrEmpty(parameterKeyPair.Value)) return false;

                if (parameterKeyPair.Key == s_MinTimeId)
                {
                    if (!double.TryParse(parameterKeyPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var temp))
                    {
                        return false;
                    }

                    minTime = temp;

                    // The nullable copy records that the bound was supplied, because the out value
                    // cannot be told apart from its infinite default.
                    minimumTime = temp;
                }
                else if (parameterKeyPair.Key == s_MaxTimeId)
                {
                    if (!double.TryParse(parameterKeyPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var temp))
                    {
                        return false;
                    }

                    maxTime = temp;

                    maximumTime = temp;
                }
                else if (parameterKeyPair.Key == s_SegmentationTypeId)
                {
                    // Only exact, case-sensitive enum member names are accepted. Enum.TryParse
                    // alone would also take numeric strings and undefined values.
                    if (!allSegmentationTypeDescriptionStrings.Contains(parameterKeyPair.Value))
                    {
                        return false;
                    }

                    // The membership check above guarantees this parse succeeds, so its result is
                    // not tested.
                    Enum.TryParse(parameterKeyPair.Value,out segmentationType);
                }
                else if (parameterKeyPair.Key == s_TimeTypeId)
                {
                    if (!allTimeTypeDescriptionStrings.Contains(parameterKeyPair.Value))
                    {
                        return false;
                    }

                    Enum.TryParse(parameterKeyPair.Value, out timeType);
                }
                else if (!classifierParameters.SetParameterFromFileStrings(parameterKeyPair, ref parameterError))
                {
                    // Send the parameter pair to an underlying classifier to have a go at setting it
                    // if none of the standard parameters match their values.  A false returned from
                    // this call means the value pair was not valid for the classifier at which point
                    // the whole process fails since there is no point continuing
                    return false;
                }
            }

            // With neither bound given the unbounded defaults pass. Once either bound is given the
            // window must be non-empty and strictly ordered, so equal bounds fail, e.g. min 5 and
            // max 5. A lone bound is compared against the opposite infinity.
            return (minTime == null && maxTime == null) ||  maximumTime > minimumTime;
        }

        /**************************************************************************************
         * The search in this classifier is simply looking for those points in the array active
         * indices that satisfy the criteria expressed in the parameters handed to this object;
         * this method simply does that work.
         ***/
        protected override bool FindRetainedIndices
        (
            ref PointCloudData cloudPoints,
            out string errorMessage
        )
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting Time filtering...");

            if (m_TimeType == TimeType.Relative)
            {
                // Min() throws on an empty GpsTime sequence, so a relative filter needs at least
                // one point.
                var minTime = cloudPoints.GpsTime.Min();
                // Relative bounds are offsets from the earliest point time, e.g. minTime 10 and
                // maxTime 20 with an earliest time of 1000 give a window of 1010 to 1020. The
                // shift adds to the fields in place, so each further call moves the window again.
                m_MinimumTime += minTime;
                m_MaximumTime += minTime;
            }

            // This local function is always the same, but the code which defines it changes
            // depending on whether the user wanted the points to be inside the time boundaries
            // or outside them.  The default is to allow them inside the boundaries
            Func<double, bool> passHighpassFilterFunction;

            if (m_SegmentationType == SegmentationType.Out)
            {
                // Out keeps the complement of the inclusive window, so times equal to a bound are
                // dropped.
                passHighpassFilterFunction = time => !PointHasRequiredTime(time);
            }
            else if (m_SegmentationType == SegmentationType.In)
            {
                passHighpassFilterFunction = time => PointHasRequiredTime(time);
            }
            else
            {
                errorMessage = "Unrecognised segmentation type requested.";
                return false;
            }

            // Sized for the worst case where every active point passes; only the first
            // m_NumberOfRetainedIndices entries are meaningful.
            m_IndicesToRetain = new int[m_Classifier.ActiveIndicesCount];

            // For each of the points that are actively being searched, find the ones which
            // have times that pass the filter
            for (var i = 0; i < m_Classifier.ActiveIndicesCount; i++)
            {
                var index = m_Classifier.ActiveIndices[i];

                var gpsTime = cloudPoints.GpsTime[index];

                if (!passHighpassFilterFunction(gpsTime)) continue;

                // The stored value is the position i within the active indices, not the point
                // index, so retained entries refer back into ActiveIndices.
                m_IndicesToRetain[m_NumberOfRetainedIndices] = i;
                m_NumberOfRetainedIndices++;
            }

            return true;
        }

        /// <summary>
        /// Both ends are inclusive, so a point whose time equals either bound is treated as inside
        /// the window.
        /// </summary>
        private bool PointHasRequiredTime(double time)
            => time >= m_MinimumTime &&
               time <= m_MaximumTime;
    }
}
