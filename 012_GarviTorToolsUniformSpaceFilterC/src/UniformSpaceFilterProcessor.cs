using System;
using System.Collections.Generic;
using System.Globalization;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.PCL;

namespace GarviTor.Tools.UniformSpaceFilter.Common
{
    /// <summary>
    /// Processor for uniformly subsampling PointCloudData using a PCL3D implementation of an uniform space filter for subsampling the input point cloud.
    /// </summary>
    public class UniformSpaceFilterProcessor : LicensedClassifier<PointCloudData>
    {
        // the names of the supported parameters
        private const string c_VoxelSizeParameter = "voxelSize";

        // the default values for each of the supported parameters
        private readonly double m_VoxelSize = 0.1;

        // the point data types required by this processor
        public static readonly LasPointDataTypes[] RequiredDataTypes = new LasPointDataTypes[1];

        private UniformSpaceFilterProcessor(double? voxelSize, ClassifierParameters classifierParameters,
            Action<string> onProgressUpdate) : base(new UniformSpaceFilterToolInfo(), classifierParameters,
            onProgressUpdate)
        {
            // When no voxelSize was supplied, the default of 0.1 is kept.
            if (voxelSize != null)
            {
                m_VoxelSize = voxelSize.Value;
            }
        }

        /// <summary>
        /// Generates a UniformSpaceFilterProcessor if the parameters are valid and of supported types,
        /// null otherwise.
        /// </summary>
        /// <param name="parameterDefinitions">A dictionary mapping strings to strings. Should contain keys corresponding to
        /// the parameters that we are interested in. The values are strings must be valid representations
        /// of the quantity, otherwise no UniformSpaceFilterProcessor will be constructed and Null is returned.</param>
        /// <param name="onProgressUpdate">A callback receiving progress messages</param>
        public static UniformSpaceFilterProcessor CreateUniformSpaceFilter(
            Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var voxelSize, out var classifierParameters))
            {
                return null;
            }

            return new UniformSpaceFilterProcessor(voxelSize, classifierParameters, onProgressUpdate);
        }

        /// <summary>
        /// Runs the same parsing as creation and throws the results away. It returns true exactly
        /// when CreateUniformSpaceFilter would return a processor.
        /// </summary>
        public static bool UniformSpaceFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out double? voxelSize,
                out ClassifierParameters classifierParameters);
        }

        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs,
            out double? voxelSize, out ClassifierParameters classifierParameters)
        {
            // The out values are assigned first so that every early return leaves them in a
            // defined state.
            voxelSize = null;
            classifierParameters = new ClassifierParameters();

            if (parameterPairs == null)
            {
                return false;
            }

            string errorString = null;

            foreach (KeyValuePair<string, string> parameterPair in parameterPairs)
            {
                // Any empty key or value rejects the entire set, even for keys this processor does
                // not recognise.
                if (string.IsNullOrEmpty(parameterPair.Key) || string.IsNullOrEmpty(parameterPair.Value))
                {
                    return false;
                }

                switch (parameterPair.Key)
                {
                    case c_VoxelSizeParameter:
                    {
                        if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                        {
                            return false;
                        }

                        // Zero and negative sizes are rejected. For example "0" or "-0.5" makes
                        // the whole parameter set invalid.
                        if (d <= 0.0)
                        {
                            return false;
                        }

                        voxelSize = d;
                        break;
                    }

                    default:
                    {
                        // Any key other than voxelSize is passed on to the general classifier
                        // options, and an unrecognised key fails here. The error text is collected
                        // but never returned to the caller.
                        if (!classifierParameters.SetParameterFromFileStrings(parameterPair, ref errorString))
                        {
                            return false;
                        }
                        break;
                    }
                }

                // Compares a nullable value, so it is false while voxelSize is still null. Every
                // value that reaches here has already passed the check above.
                if (voxelSize <= 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Use the PCL SDK in GarviTor to perform uniform space filtering and retrieve indices to retain
        /// </summary>
        /// <param name="cloudPoints">The point cloud that we are processing</param>
        /// <param name="errorMessage">A possible error message</param>
        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            m_ProgressUpdate?.Invoke("Starting uniform space filtering...");

            // perform the uniform space filter using the GarviTor PCL.CSWrapper library
            var uniformSpaceFilterWrapper = new UniformSamplingFilterWrapper(m_VoxelSize);
            // Hands the native filter the classifier's active indices and their count, so only
            // active points are thinned. It writes the kept indices and their count straight into
            // the base-class fields.
            var filterReturn = uniformSpaceFilterWrapper.ApplyFilter(
                cloudPoints.XValues, cloudPoints.YValues, cloudPoints.ZValues, m_Classifier.ActiveIndices, m_Classifier.ActiveIndicesCount,
                message => m_ProgressUpdate?.Invoke(message), null, ref m_IndicesToRetain,
                out m_NumberOfRetainedIndices, out errorMessage);
            // The wrapper is disposed by hand, and this runs before the result is checked, so a
            // failed filter still releases it. If ApplyFilter throws, this line is skipped.
            uniformSpaceFilterWrapper.Dispose();

            if (!filterReturn)
            {
                return false;
            }

            return true;
        }
    }
}
