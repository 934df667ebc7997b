using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.General.FileHandling;
using GarviTor.PoseFileProcessing;
using InstaProcessor.Common.FileHandling;

namespace InstaProcessor.Common.SystemHandling
{
    /// <summary>
    /// The Beta camera system: the Alpha system's videos plus high-resolution stills, each still
    /// with its own camera data text file holding its one frame time. A still takes the time
    /// offset of the video recording its time falls in, or else of the nearest one.
    /// </summary>
    public class InstaBetaProcessor : InstaAlphaProcessor
    {
        public static bool ContainsBetaSystemFile(IEnumerable<string> textFiles)
        {
            return InstaCameraDataFile.ContainsSystemFile(textFiles, InstaCameraDataFile.BetaSystemHeader);
        }

        public InstaBetaProcessor(string cameraDataFolderPathIn, string dotGarvitorFileIn, ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
                                  ImagePoseFilteringSettings imagePoseFilteringSettings, bool filterImages, double additionalTimeOffset,
                                  string imageTimesFileOut, string imageTimesFileIn, Action<string> progressUpdater, Action<string> warningReporter)
            : base(cameraDataFolderPathIn, dotGarvitorFileIn, imagePoseFileCreatorSettings, imagePoseFilteringSettings, filterImages,
                   additionalTimeOffset, imageTimesFileOut, imageTimesFileIn, progressUpdater, warningReporter)
        {
        }

        protected override bool FindSystemSpecificFiles(out string errorMessage)
        {
            foreach (var still in m_FilesInCalibrationDataFolder.Where(x => x.HasFileExtension(InstaConstants.StillImageFileExtensions)).OrderBy(x => x))
            {
                var id = still.GetFileIndexFromFilePath();
                if (!m_CameraDataFilePaths.ContainsKey(id))
                {
                    errorMessage = $"No camera data text file found for the still {System.IO.Path.GetFileName(still)}.";
                    return false;
                }
                m_HighResImageFilePaths.Add(id, still);
            }
            errorMessage = string.Empty;
            return true;
        }

        protected override bool FindScannerCameraTimeOffsets(out string errorMessage)
        {
            if (!base.FindScannerCameraTimeOffsets(out errorMessage))
            {
                return false;
            }

            foreach (var id in m_HighResImageFilePaths.Keys)
            {
                var stillTime = m_FrameTimestamps[id][0];
                // Distance from the still's time to each video's frame time span (0 inside it).
                var videoID = VideoIDs.OrderBy(x => Math.Max(0, Math.Max(m_FrameTimestamps[x][0] - stillTime, stillTime - m_FrameTimestamps[x].Last()))).First();
                m_ScannerCameraTimeOffsets[id] = m_ScannerCameraTimeOffsets[videoID];
            }
            return true;
        }
    }
}
