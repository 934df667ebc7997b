using GarviTor.Classifiers;
using GarviTor.Licensing.Utilities;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.PCL;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarviTor.Tools.RadiusOutlierFilter.Common
{
    /// <summary>
    /// Keeps a point only if it has at least the minimum number of neighbours within the search
    /// radius. Instances come only from CreateRadiusOutlierFilter, so both settings are always
    /// validated first.
    /// </summary>
    public class RadiusOutlierFilterProcessor : LicensedClassifier<PointCloudData>
    {
        public static readonly LasPointDataTypes[] RequiredDataTypes = new LasPointDataTypes[1];

        private readonly double m_NeighboursSearchRadius;
        private readonly int m_MininmumNeighbours;       

        /// <summary>
        /// Private so that radius and neighbour count can only arrive through the checked parsing
        /// path.
        /// </summary>
        private RadiusOutlierFilterProcessor(double neighboursSearchRadius, int mininmumNeighbours, ClassifierParameters classifierParameters, Action<string> onProgressUpdate)
            : base(new RadiusOutlierFilterToolInfo(), classifierParameters, onProgressUpdate)
        {          
            this.m_NeighboursSearchRadius = neighboursSearchRadius;
            this.m_MininmumNeighbours = mininmumNeighbours;
        }

       

        /// <summary>
        /// Attempts to create a Radius Outlier Filter using the (minimum required) filter parameters in parameterDefinitions.
        /// If any required parameters are missing, or invalid, this method will return null.
        /// The parameterDefinitions should contain the required parameter, and can optionally contain the ClassifierParameter set.
        /// As well, you can define any other string:string key pair, and pass them through to the ClassifierParameters.
        /// The only required parameters are: radius and neighbours.
        /// </summary>
        /// <param name="parameterDefinitions">A key:value pair of all non-default filter parameters to initialise the filter with.</param>
        /// <param name="onProgressUpdate">An action to call with progress information.</param>
        /// <returns>An instance of the filter processor, or null if the parameter set is incomplete or contains errors.</returns>
        public static RadiusOutlierFilterProcessor CreateRadiusOutlierFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            // A null result covers a missing, empty, unparsable or out-of-range setting; callers
            // must check for it.
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out double radius, out int neighbours, out ClassifierParameters cParams))
            { return null; }

            return new RadiusOutlierFilterProcessor(radius, neighbours, cParams, onProgressUpdate);
        }

        /// <summary>
        /// Specific parameter verification for the pipeline. Verifies that the mandatory parameter string is correct.
        /// </summary>
        /// <param name="parameterPairs">The parameters as received from the pipeline xml file.</param>
        /// <returns>True if the parameter string is verified, false otherwise.</returns>
        public static bool RadiusOutlierFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            // Runs the same parsing as creation and discards the values, so verification and
            // construction can never disagree.
            return GetParametersFromPipelineStrings(parameterPairs, out _, out _, out _);
        }

        /// <summary>
        /// This method takes pipeline strings and processes them into the required data type.
        /// Invalid data (negative or out of range) makes it return false.
        /// </summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs, out double radius,
            out int neighbours, out ClassifierParameters classifierParameters)
        {
            // The out values must be assigned before any early return; zero here never reaches a
            // filter because false is returned.
            radius = 0; neighbours = 0;
            // Nullable so a key that never appears can be told apart from one that was parsed.
            double? rad = null;
            int? neigh = null;
            string parseErrorMessage = null;

            classifierParameters = new ClassifierParameters();

            if (parameterPairs == null) { return false; }

            foreach (var par in parameterPairs)
            {
                // A single empty key or value rejects the whole set, even one the filter would not
                // use.
                if (string.IsNullOrEmpty(par.Key) || string.IsNullOrEmpty(par.Value)) { return false; }

                // Keys match case-sensitively, so "Radius" falls through to the general classifier
                // parameters.
                if (par.Key == "radius")
                {
                    // Parses with the invariant culture, so "0.5" is read the same on every machine.
                    if (!double.TryParse(par.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var val)) { return false; }
                    // Zero or negative radius is rejected; e.g. "0" or "-1.5" returns false.
                    if (val <= 0) { return false; }
                    rad = val;
                }
                else if (par.Key == "neighbours")
                {
                    if (!int.TryParse(par.Value, out var val)) { return false; }
                    // At least one neighbour is required; "0" returns false.
                    if (val < 1) { return false; }
                    neigh = val;
                }
                else if (!classifierParameters.SetParameterFromFileStrings(par, ref parseErrorMessage))
                {
                    return false;
                }
            }

            // Both settings are mandatory; a set with only the general parameters is rejected.
            if (!rad.HasValue) { return false; }
            if (!neigh.HasValue) { return false; }

            radius = rad.Value;
            neighbours = neigh.Value;
            return true;
        }

        /// <summary>
        /// Performs Outlier Removal using the specific parameters defined in the call to this function.
        /// </summary>  
        /// <param name="cloudPoints">The set of points that require outlier removal.</param>
        /// <param name="errorMessage">The error message if the filter fails.</param>
        /// <returns>True if the filter succeeded, false otherwise.</returns>
        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            m_ProgressUpdate?.Invoke("Starting filtering...");
            RadiusOutlierFilterWrapper tempFilter = new RadiusOutlierFilterWrapper(m_NeighboursSearchRadius, m_MininmumNeighbours);
            // A null reporter is passed when no progress callback was given, so the filter is not
            // handed a wrapper around a null action.
            PCLFilter.MessageReporter progressReporter = m_ProgressUpdate != null ? new PCLFilter.MessageReporter(m_ProgressUpdate.Invoke) : null;
            // Only the classifier's active indices are tested; survivors are written into the
            // retained-index buffer and its count.
            if (!tempFilter.ApplyFilter(cloudPoints.XValues, cloudPoints.YValues, cloudPoints.ZValues,
                m_Classifier.ActiveIndices, m_Classifier.ActiveIndicesCount, progressReporter, null,
                ref m_IndicesToRetain, ref m_NumberOfRetainedIndices, out errorMessage))
            {
                tempFilter.Dispose();
                return false;
            }
            tempFilter.Dispose();
            return true;
        }

    }
}
