/*
 * Fills in the Alpha system's steps of the shared InstaSystemProcessor flow.
 * FindAllProcessingFiles sorts the videos, by recording index, into lens pairs or single dual-lens
 * files, and checks that each recording has a camera data file. LoadAllData needs those collected
 * paths: it reads each file's frame times and gyro samples into dictionaries keyed by the same
 * index. FindScannerCameraTimeOffsets then turns each recording's gyro arrays into one offset.
 * FindSystemSpecificFiles and VideoIDs are the points InstaBetaProcessor builds on to add stills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Connect.Viewer;
using GarviTor.General.FileHandling;
using GarviTor.PoseFileProcessing;
using GarviTor.Revo.DataProcessing;
using GarviTor.Vision;
using InstaProcessor.Common.FileHandling;

namespace InstaProcessor.Common.SystemHandling
{
    /// <summary>
    /// The Alpha camera system: videos (one dual-lens file, or a front and rear lens pair) with a
    /// camera data text file per recording that holds the frame times and the camera gyro. The
    /// camera clock is tied to the scanner clock by cross-correlating the camera's heading
    /// velocity with the scanner IMU's.
    /// </summary>
    public class InstaAlphaProcessor : InstaSystemProcessor
    {
        /// <summary>
        /// Recording index to camera data text file path. FindAllProcessingFiles fills it;
        /// LoadAllData and the Beta still lookup index into it.
        /// </summary>
        protected Dictionary<int, string> m_CameraDataFilePaths;

        /// <summary>
        /// True when the first line of any text file, trimmed, equals the Alpha header exactly,
        /// case included. A file that cannot be read counts as not matching and does not stop the
        /// search.
        /// </summary>
        public static bool ContainsAlphaSystemFile(IEnumerable<string> textFiles)
        {
            return InstaCameraDataFile.ContainsSystemFile(textFiles, InstaCameraDataFile.AlphaSystemHeader);
        }

        public InstaAlphaProcessor(string cameraDataFolderPathIn, string dotGarvitorFileIn, ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
                                   ImagePoseFilteringSettings imagePoseFilteringSettings, bool filterImages, double additionalTimeOffset,
                                   string imageTimesFileOut, string imageTimesFileIn, Action<string> progressUpdater, Action<string> warningReporter)
            : base(cameraDataFolderPathIn, dotGarvitorFileIn, imagePoseFileCreatorSettings, imagePoseFilteringSettings, filterImages,
                   additionalTimeOffset, imageTimesFileOut, imageTimesFileIn, progressUpdater, warningReporter)
        {
            m_MinimumNumberOfExpectedTextFiles = 1;
        }

        /// <summary>
        /// Fails when there are no videos. Otherwise it groups the videos by file index in
        /// ascending order, so any error names the lowest failing recording first. A file whose
        /// name contains "_10_" is the rear lens. A group of one front file and one rear file
        /// becomes a pair; a lone front file is a dual-lens video. Any other mix, such as two front
        /// files or a rear file without a front, fails. Each recording also needs a camera data
        /// file with the same index.
        /// </summary>
        protected override bool FindAllProcessingFiles(IEnumerable<string> textFiles, out string errorMessage)
        {
            if (!m_VideoFilesInCalibrationDataFolder.Any())
            {
                errorMessage = "No video files found in the camera data folder.";
                return false;
            }

            m_CameraDataFilePaths = IndexedDictionaryFromFileList(textFiles);
            foreach (var recording in m_VideoFilesInCalibrationDataFolder.GroupBy(x => x.GetFileIndexFromFilePath()).OrderBy(x => x.Key))
            {
                if (!m_CameraDataFilePaths.ContainsKey(recording.Key))
                {
                    errorMessage = $"No camera data text file found for the video {Path.GetFileName(recording.First())}.";
                    return false;
                }
                var rear = recording.Where(x => Path.GetFileNameWithoutExtension(x).Contains(InstaConstants.RearOrRightVideoFileID)).ToList();
                var front = recording.Except(rear).ToList();
                if (front.Count == 1 && rear.Count == 1)
                {
                    m_PairedLensVideoFilePaths.Add(recording.Key, (front[0], rear[0]));
                }
                else if (front.Count == 1 && rear.Count == 0)
                {
                    m_DualChannelVideoFilePaths.Add(recording.Key, front[0]);
                }
                else
                {
                    errorMessage = $"The video files of recording {recording.Key} cannot be paired.";
                    return false;
                }
            }

            // The scanner IMU comes from the extracted file, read with the scanner IMU reader.
            // Both are set before the system-specific hook runs.
            m_ScannerIMUFilePathIn = m_ExtractedScannerIMUFilePath;
            m_ScannerImuDataFileReader = new ScannerIMUDataFile();
            // The hook runs after the videos are sorted, so a subclass can rely on
            // m_CameraDataFilePaths being filled. In Alpha it adds nothing and succeeds.
            return FindSystemSpecificFiles(out errorMessage);
        }

        protected virtual bool FindSystemSpecificFiles(out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Merges the keys of both kinds of video recording into one ascending sequence. It is
        /// rebuilt on every access, so it always reflects the current dictionaries.
        /// </summary>
        protected IEnumerable<int> VideoIDs => m_DualChannelVideoFilePaths.Keys.Concat(m_PairedLensVideoFilePaths.Keys).OrderBy(x => x);

        /// <summary>
        /// Reads the scanner IMU first and stops on its error. It then reads one camera data file
        /// per video and per still ID; Alpha itself adds no stills.
        /// </summary>
        protected override bool LoadAllData(out string errorMessage)
        {
            if (!ReadScannerIMUFile(out errorMessage))
            {
                return false;
            }

            // The three dictionaries are created fresh on each call, so a repeated load does not
            // hit duplicate keys from an earlier run.
            m_FrameTimestamps = new Dictionary<int, double[]>();
            m_CameraGyroHeadingVelocityTimestampsS = new Dictionary<int, double[]>();
            m_CameraGyroHeadingVelocities = new Dictionary<int, double[]>();
            foreach (var id in VideoIDs.Concat(m_HighResImageFilePaths.Keys))
            {
                // The indexer expects a path for every ID, which the file-finding step checked. A
                // read failure, or a file with no frame lines, stops the whole load with that
                // file's message.
                if (!InstaCameraDataFile.Read(m_CameraDataFilePaths[id], out var frameTimes, out var gyroTimes, out var gyroVelocities, out errorMessage))
                {
                    return false;
                }
                m_FrameTimestamps.Add(id, frameTimes);
                m_CameraGyroHeadingVelocityTimestampsS.Add(id, gyroTimes);
                m_CameraGyroHeadingVelocities.Add(id, gyroVelocities);
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Goes through video recordings only, in ascending order. It stores each recording's
        /// offset and match percentage under the recording's index, and stops at the first
        /// recording whose offset fails or is judged missing.
        /// </summary>
        protected override bool FindScannerCameraTimeOffsets(out string errorMessage)
        {
            foreach (var id in VideoIDs)
            {
                if (!FindScannerCameraTimeOffset($"recording {id}", m_CameraGyroHeadingVelocityTimestampsS[id], m_CameraGyroHeadingVelocities[id],
                                                 out var offset, out var percentageMatch, out errorMessage))
                {
                    return false;
                }
                if (IsMissingScannerCameraTimeOffset(offset))
                {
                    errorMessage = $"Too little camera gyro data to find the scanner <-> camera time offset for recording {id}.";
                    return false;
                }
                m_ScannerCameraTimeOffsets[id] = (offset, percentageMatch);
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Video frames are the images the filtering chooses among, so they are marked static
        /// (not user-flagged); stills keep their type and are always kept.
        /// </summary>
        protected override bool CategoriseImagePathsAndTimes(out string errorMessage)
        {
            // Builds a new list. Only FastStill entries are rebuilt with the new type, keeping
            // their time and path; entries of every other type are carried over as they are.
            m_ImagePathsAndTimes = m_ImagePathsAndTimes.Select(x => x.ImageType == ConnectImagePoseFile.ImageType.FastStill
                                                                    ? new ImagePathAndTime(x.Time, x.FilePath, ConnectImagePoseFile.ImageType.ImageTypeStaitc)
                                                                    : x).ToList();
            errorMessage = string.Empty;
            return true;
        }
    }
}
