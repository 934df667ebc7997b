/*
 * Configures and runs normal-space sampling over a point cloud as a licensed classifier. One
 * parsing routine reads the pipeline key/value strings and range-checks them. It serves two
 * callers: the verification entry point discards the parsed values, and the factory passes them to
 * the private constructor, which fills in defaults. When the base class asks for retained indices,
 * the stored settings go to a filter wrapper. The wrapper reads the classifier's active points and
 * writes the retained-index buffer and its count.
 */
using GarviTor.Classifiers;
using GarviTor.Licensing.Utilities;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.PCL;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarviTor.Tools.NormalSpaceFilter.Common
{
    public class NormalSpaceFilterProcessor : LicensedClassifier<PointCloudData>
    {
        public static readonly LasPointDataTypes[] RequiredDataTypes = new LasPointDataTypes[1];
        /// <summary>
        /// Used only when neither a search radius nor a neighbour count is supplied, so the filter
        /// still has a rule for choosing neighbours.
        /// </summary>
        private const int s_DefaultNeighboursToFind = 7;

        /// <summary>
        /// The radius and the neighbour count are alternative ways of choosing neighbours, and the
        /// parser rejects input that sets both.
        /// </summary>
        private readonly double? m_SearchRadius;
        private readonly int? m_NeighboursToFind = null;
        /// <summary>
        /// The sample size and bin counts keep these defaults unless the matching parameter is
        /// present.
        /// </summary>
        private readonly int m_SampleSize = 50000;
        private readonly int m_XBins = 10;
        private readonly int m_YBins = 10;
        private readonly int m_ZBins = 10;
        
        private NormalSpaceFilterProcessor(double? searchRadius, int? neighboursToFind, int? sampleSize, int? xBins, int? yBins, int? zBins, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            :base(new NormalSpaceFilterToolInfo(), classifierParameters, onProgressUpdate)
        {
            m_SearchRadius = searchRadius;
            m_NeighboursToFind = neighboursToFind;

            // With no neighbourhood setting at all, this falls back to 7 neighbours; an explicit
            // radius leaves the neighbour count null.
            if (!m_SearchRadius.HasValue && !m_NeighboursToFind.HasValue)
            {
                m_NeighboursToFind = s_DefaultNeighboursToFind;
            }

            if (sampleSize.HasValue)
            {
                m_SampleSize = sampleSize.Value;
            }

            if (xBins.HasValue)
            {
                m_XBins = xBins.Value;
            }

            if (yBins.HasValue)
            {
                m_YBins = yBins.Value;
            }

            if (zBins.HasValue)
            {
                m_ZBins = zBins.Value;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when any parameter is missing a key or value, fails to
        /// parse, is out of range or conflicts with another.
        /// </summary>
        public static NormalSpaceFilterProcessor CreateNormalSpaceFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var searchRadius, out var neighbours, out var sampleSize, out var xBins, out var yBins, out var zBins, out var classifierParameters))
            {
                return null;
            }
            return new NormalSpaceFilterProcessor(searchRadius, neighbours, sampleSize, xBins, yBins, zBins, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Runs the same parsing as the factory and discards the values, so validation and
        /// construction accept exactly the same input.
        /// </summary>
        public static bool NormalSpaceFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out var _, out var _, out var _, out var _, out var _, out var _, out var _);
        }

        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double? searchRadius, out int? neighbours, out int? sampleSize, out int? xBins, out int? yBins, out int? zBins, out ClassifierParameters classifierParameters)
        {
            searchRadius = null;
            neighbours = null;
            sampleSize = null;
            xBins = null;
            yBins = null;
            zBins = null;
            // A fresh parameter set, so that keys this tool does not recognise can be applied to
            // it.
            classifierParameters = new ClassifierParameters();
            string parameterError = null;

            if (parameterPairs == null)
            {
                return false;
            }

            foreach (var parameterPair in parameterPairs)
            {
                // An empty key or value fails the whole set, whatever the key.
                if (string.IsNullOrEmpty(parameterPair.Key) || string.IsNullOrEmpty(parameterPair.Value))
                {
                    return false;
                }

                if (parameterPair.Key == "searchRadius")
                {
                    // The invariant culture makes "0.5" parse the same under any locale.
                    // NumberStyles.Float also accepts exponents, for example "1e-1" gives 0.1.
                    if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var tempSearchRadius))
                    {
                        return false;
                    }

                    // Zero or a negative radius is rejected; every integer setting below must
                    // likewise be at least 1.
                    if (tempSearchRadius <= 0d)
                    {
                        return false;
                    }

                    searchRadius = tempSearchRadius;
                }
                else if (parameterPair.Key == "neighbours")
                {
                    if (!int.TryParse(parameterPair.Value, out var tempNeighbours))
                    {
                        return false;
                    }

                    if (tempNeighbours < 1)
                    {
                        return false;
                    }

                    neighbours = tempNeighbours;
                }
                else if (parameterPair.Key == "sampleSize")
                {
                    if (!int.TryParse(parameterPair.Value, out var tempSampleSize))
                    {
                        return false;
                    }

                    if (tempSampleSize < 1)
                    {
                        return false;
                    }

                    sampleSize = tempSampleSize;
                }
                else if (parameterPair.Key == "xBins")
                {
                    if (!int.TryParse(parameterPair.Value, out var tempXBins))
                    {
                        return false;
                    }

                    if (tempXBins < 1)
                    {
                        return false;
                    }

                    xBins = tempXBins;
                }
                else if (parameterPair.Key == "yBins")
                {
                    if (!int.TryParse(parameterPair.Value, out var tempYBins))
                    {
                        return false;
                    }

                    if (tempYBins < 1)
                    {
                        return false;
                    }

                    yBins = tempYBins;
                }
                else if (parameterPair.Key == "zBins")
                {
                    if (!int.TryParse(parameterPair.Value, out var tempZBins))
                    {
                        return false;
                    }

                    if (tempZBins < 1)
                    {
                        return false;
                    }

                    zBins = tempZBins;
                }
                else if (!classifierParameters.SetParameterFromFileStrings(parameterPair, ref parameterError))
                {
                    return false;
                }

                // This check runs after every pair, so input order does not matter. For example,
                // "searchRadius" followed by "neighbours" fails on the second pair.
                if (searchRadius.HasValue && neighbours.HasValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Bridges the base class to the filter wrapper. Success depends only on the wrapper's
        /// result, and the wrapper supplies the error message.
        /// </summary>
        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            m_ProgressUpdate?.Invoke("Starting non-uniform space filtering...");
            var nspFilterWrapper = new NormalSpaceSamplingFilterWrapper(m_SearchRadius, m_NeighboursToFind, m_SampleSize, m_XBins, m_YBins, m_ZBins);
            // Adapts the progress callback to the wrapper's reporter delegate only when a callback
            // exists; otherwise no reporter is passed.
            var progressReporter = m_ProgressUpdate != null ? new PCLFilter.MessageReporter(m_ProgressUpdate.Invoke) : null;
            // The coordinate arrays are indexed through the classifier's active indices. The
            // retained-index buffer and count are passed by ref so the wrapper can fill them for
            // the base class.
            var result = nspFilterWrapper.ApplyFilter(cloudPoints.XValues, cloudPoints.YValues, cloudPoints.ZValues, m_Classifier.ActiveIndices, m_Classifier.ActiveIndicesCount, progressReporter, null, ref m_IndicesToRetain, ref m_NumberOfRetainedIndices, out errorMessage);
            // The wrapper is disposed before its result is inspected, so it is released on both
            // the success and failure paths.
            nspFilterWrapper.Dispose();
            if (!result)
            {
                return false;
            }

            return true;
        }
    }
}
