/*
 * Builds a statistical outlier removal filter from pipeline parameter strings and runs it over a
 * point cloud through a native wrapper. The factory and the verification method share one parser.
 * It pulls out the neighbour count and the standard deviation multiplier and hands every other key
 * to the classifier parameters. The instance keeps both values read-only. When FindRetainedIndices
 * runs, the coordinate arrays and the active indices go to the wrapper, which writes the retained
 * indices and their count back into base-class fields.
 */
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.PCL;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarviTor.Tools.SORFilter.Common
{
    public class SORFilterProcessor : LicensedClassifier<PointCloudData>
    {
        /// <summary>
        /// LAS Points data types required for this filter
        /// </summary>
        public static readonly LasPointDataTypes[] RequiredDataTypes = new LasPointDataTypes[1];

        /// <summary>
        /// Neighbours examined per point; the parser only accepts values of 1 or more.
        /// </summary>
        private readonly int m_NeighboursToFind;
        /// <summary>
        /// Multiplier taken from the "threshold" key.
        /// </summary>
        private readonly double m_SDVMultiplier;

        #region Constructors

        /// <summary>
        /// Private constructor for SORFilterProcessor to create the main SOR filter object instance.  If applied through the job
        /// processing pipeline, the filter parameters are taken from the parameter strings with <see cref="CreateSORFilter(Dictionary{string,string},Action{string})"/> before constructing the objects here.
        /// </summary>
        /// <param name="neighboursToFind">The neighbours to find.</param>
        /// <param name="sDVMultiplier">The st dev multiplier.</param>
        /// <param name="classifierParameters">The classifier parameters.</param>
        /// <param name="onProgressUpdate">The on progress update.</param>
        private SORFilterProcessor(int neighboursToFind, double sDVMultiplier, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new SORFilterToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_NeighboursToFind = neighboursToFind;
            m_SDVMultiplier = sDVMultiplier;
        }

        public static SORFilterProcessor CreateSORFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            // Invalid parameters give null rather than an exception.
            // SORFilterParameterVerification uses the same parser, so a dictionary that passes
            // verification also builds a filter here.
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out int neighboursToFind, out double sDVMultiplier, out ClassifierParameters classifierParameters))
            {
                return null;
            }

            return new SORFilterProcessor(neighboursToFind, sDVMultiplier, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Parses and validates the parameters from a dictionary of strings.
        /// </summary>
        public static bool SORFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _, out _);
        }

        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out int neighboursToFind, out double sDVMultiplier, out ClassifierParameters classifierParameters)
        {
            // The out values are assigned first so they are defined on every early return.
            neighboursToFind = 0;
            sDVMultiplier = 0;
            classifierParameters = new ClassifierParameters();

            if (parameterPairs == null)
            {
                return false;
            }

            int? neighboursToFindOptional = null;
            double? sDVMultiplierOptional = null;

            foreach (var parameterPair in parameterPairs)
            {
                // A single blank key or value rejects the whole set, even for keys this filter
                // does not read.
                if (string.IsNullOrEmpty(parameterPair.Key) || string.IsNullOrEmpty(parameterPair.Value))
                {
                    return false;
                }

                if (parameterPair.Key == "neighbours")
                {
                    // For example "0", "-3" or "5.5" fail here, while "12" gives 12 neighbours.
                    if (!int.TryParse(parameterPair.Value, out var neighbours) || neighbours < 1)
                    {
                        return false;
                    }

                    neighboursToFindOptional = neighbours;
                }
                else if (parameterPair.Key == "threshold")
                {
                    // With the invariant culture, "2.5" parses the same on every machine locale
                    // and "1e-1" is read as 0.1. "2,5" fails because NumberStyles.Float does not
                    // allow thousands separators.
                    if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var threshold))
                    {
                        return false;
                    }
                    sDVMultiplierOptional = threshold;
                }
                else
                {
                    string errorMessage = "";

                    // Any other key is offered to the shared classifier parameters. The error text
                    // is discarded and only the returned flag decides.
                    if (!classifierParameters.SetParameterFromFileStrings(parameterPair, ref errorMessage))
                    {
                        return false;
                    }
                }
            }

            // Both keys are required in any order; if either is missing, the set fails.
            if (!neighboursToFindOptional.HasValue || !sDVMultiplierOptional.HasValue || neighboursToFindOptional < 1)
            {
                return false;
            }

            neighboursToFind = neighboursToFindOptional.Value;
            sDVMultiplier = sDVMultiplierOptional.Value;
            return true;
        }

        #endregion

        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            errorMessage = "";
            m_ProgressUpdate?.Invoke("Starting SOR filtering...");

            // A new wrapper is built on each run from the stored settings.
            SORFilterWrapper filter = new SORFilterWrapper(m_NeighboursToFind, m_SDVMultiplier);

            // The wrapper reads the coordinates and the active indices and fills m_IndicesToRetain
            // and m_NumberOfRetainedIndices by reference. The progress callback is adapted to the
            // wrapper's delegate type only when one was supplied.
            bool success = filter.ApplyFilter
            (
                    cloudPoints.XValues,
                    cloudPoints.YValues,
                    cloudPoints.ZValues,
                    m_Classifier.ActiveIndices,
                    m_Classifier.ActiveIndicesCount,
                    m_ProgressUpdate != null ? new PCLFilter.MessageReporter(m_ProgressUpdate.Invoke) : null,
                    null, ref
                        m_IndicesToRetain,
                    ref m_NumberOfRetainedIndices,
                    ref errorMessage
            );

            // Dispose runs before the result is checked, so the wrapper is released whether
            // ApplyFilter reported success or failure.
            filter.Dispose();

            // On failure, errorMessage holds whatever text the wrapper wrote into it.
            if (!success)
            {
                return false;
            }

            return true;
        }
    }
}
