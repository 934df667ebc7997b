/*
 * Runs a licensed classification step over point data of type T: a subclass first picks the active
 * positions to keep, then the shared Classifier either drops every other active point or gives it
 * the configured reclassification value, reporting progress along the way. SetClassifier must be
 * called before processing, since the result is written through that classifier's lists.
 */
using System;
using GarviTor.Licensing.Utilities;

namespace GarviTor.Classifiers
{
    public abstract class LicensedClassifier<T> : LicensedProcessor<T>
    {
        protected readonly ClassifierParameters m_Parameters;
        protected readonly Action<string> m_ProgressUpdate;
        protected bool[] m_InterpolatedData;
        /// <summary>
        /// Positions in the classifier's active list, filled by FindRetainedIndices; only the first
        /// m_NumberOfRetainedIndices entries count.
        /// </summary>
        protected int[] m_IndicesToRetain;
        protected int m_NumberOfRetainedIndices;
        protected Classifier m_Classifier;

        public bool[] InterpolatedData
        {
            get => m_InterpolatedData;
            set => m_InterpolatedData = value;
        }
        public byte[] ClassificationsIgnored => m_Parameters?.ClassificationsIgnored;
        /// <summary>
        /// Null when rejected points are removed, since then no point receives a reclassification
        /// value.
        /// </summary>
        public byte? ReclassificationValue => m_Parameters.RejectPointMethod == RejectPointHandling.Classify
            ? m_Parameters.ReclassificationValue
            : (byte?) null;

        public void SetClassifier(Classifier classifier)
        {
            m_Classifier = classifier;
        }

        public LicensedClassifier(ApplicationLicenceInfo applicationLicenceInfo, ClassifierParameters parameters, Action<string> onProgressUpdate) : base(applicationLicenceInfo)
        {
            m_Parameters = parameters;
            m_ProgressUpdate = onProgressUpdate;
        }

        /// <summary>
        /// Both steps must succeed; a failure in FindRetainedIndices stops before the classifier is
        /// touched.
        /// </summary>
        protected override bool DoProcessing(ref T cloudPoints, out string errorMessage)
        {
            if (!FindRetainedIndices(ref cloudPoints, out errorMessage))
            {
                return false;
            }

            return ClassifyOrRemovePoints(out errorMessage);
        }

        /// <summary>
        /// Must fill m_IndicesToRetain and m_NumberOfRetainedIndices with positions in the active
        /// list, as RemoveActiveIndices and ReclassifyActiveIndices expect.
        /// </summary>
        protected abstract bool FindRetainedIndices(ref T cloudPoints, out string errorMessage);

        private bool ClassifyOrRemovePoints(out string errorMessage)
        {
            errorMessage = "";
            if (m_Classifier.ActiveIndicesCount == 0)
            {
                errorMessage = "No cloud points to process.";
                return false;
            }
            switch (m_Parameters.RejectPointMethod)
            {
                case RejectPointHandling.Remove:
                    m_ProgressUpdate?.Invoke("Removing rejected points...");
                    m_Classifier.RemoveActiveIndices(m_IndicesToRetain, m_NumberOfRetainedIndices);
                    // The retained total includes excluded points, which removal leaves untouched.
                    m_ProgressUpdate?.Invoke(
                        $"Removal complete. {m_Classifier.ActiveIndicesCount + m_Classifier.ExcludedIndicesCount:n0} points retained.");
                    break;
                case RejectPointHandling.Classify:
                    m_ProgressUpdate?.Invoke("Reclassifying points...");
                    m_Classifier.ReclassifyActiveIndices(m_IndicesToRetain, m_NumberOfRetainedIndices,
                        m_Parameters.ReclassificationValue);
                    // Reclassifying leaves the active count unchanged, so active minus retained is
                    // the number of points given the new value, e.g. 1,000 active with 900 kept
                    // reports 100.
                    m_ProgressUpdate?.Invoke(
                        $"Classification complete. {m_Classifier.ActiveIndicesCount - m_NumberOfRetainedIndices:n0} points reclassified.");
                    break;
                default:
                    errorMessage = "Unrecognised reject point handling method.";
                    return false;
            }

            return true;
        }
    }
}
