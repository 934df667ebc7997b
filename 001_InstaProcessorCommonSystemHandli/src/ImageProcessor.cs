/*
 * Runs the camera-data processing for one folder. It hands every stored setting to
 * InstaProcessorFactory, which chooses a system processor, and then lets that processor do the
 * work. The constructor only keeps its arguments: nothing is checked or read until
 * ProcessCameraData is called. The two callbacks are passed through so that the chosen processor
 * can report progress and warnings.
 */
using System;
using GarviTor.PoseFileProcessing;
using InstaProcessor.Common.SystemHandling;

namespace InstaProcessor.Common
{
    /// <summary>
    /// Processes a camera data folder with the processor of the camera system found in it.
    /// </summary>
    public class ImageProcessor
    {
        private readonly string m_CameraDataFolderPathIn;
        private readonly string m_DotGarvitorFileIn;
        private readonly ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings;
        private readonly ImagePoseFilteringSettings m_ImagePoseFilteringSettings;
        private readonly bool m_FilterImages;
        private readonly double m_AdditionalTimeOffset;
        private readonly string m_ImageTimesFileOut;
        private readonly string m_ImageTimesFileIn;
        private readonly Action<string> m_ProgressUpdater;
        private readonly Action<string> m_WarningReporter;

        /// <summary>
        /// Stores the arguments as given, without checking any of them for null. Any bad value
        /// therefore shows up only when the factory or the chosen processor uses it.
        /// </summary>
        public ImageProcessor(string cameraDataFolderPathIn, string dotGarvitorFileIn, ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
                              ImagePoseFilteringSettings imagePoseFilteringSettings, bool filterImages, double additionalTimeOffset,
                              string imageTimesFileOut, string imageTimesFileIn, Action<string> progressUpdater, Action<string> warningReporter)
        {
            m_CameraDataFolderPathIn = cameraDataFolderPathIn;
            m_DotGarvitorFileIn = dotGarvitorFileIn;
            m_ImagePoseFileCreatorSettings = imagePoseFileCreatorSettings;
            m_ImagePoseFilteringSettings = imagePoseFilteringSettings;
            m_FilterImages = filterImages;
            m_AdditionalTimeOffset = additionalTimeOffset;
            m_ImageTimesFileOut = imageTimesFileOut;
            m_ImageTimesFileIn = imageTimesFileIn;
            m_ProgressUpdater = progressUpdater;
            m_WarningReporter = warningReporter;
        }

        public bool ProcessCameraData(out string errorMessage)
        {
            // The factory is asked again on every call, so each run gets a processor from scratch
            // and no processor is kept on this object between calls.
            var processor = InstaProcessorFactory.CreateInstaProcessor(m_CameraDataFolderPathIn, m_DotGarvitorFileIn, m_ImagePoseFileCreatorSettings,
                                                                       m_ImagePoseFilteringSettings, m_FilterImages, m_AdditionalTimeOffset,
                                                                       m_ImageTimesFileOut, m_ImageTimesFileIn, m_ProgressUpdater, m_WarningReporter,
                                                                       out errorMessage);
            // A null processor means the factory could not pick a system, and the errorMessage it
            // filled in is what the caller gets. Otherwise the message comes from the processor's
            // own ProcessCameraData.
            if (processor == null)
            {
                return false;
            }
            return processor.ProcessCameraData(out errorMessage);
        }
    }
}
