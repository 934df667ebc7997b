using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Connect.Viewer;
using GarviTor.DataFiles.DataFileUtilities;
using GarviTor.DotGarviTorUtilities;
using GarviTor.Ffmpeg.MP4Processing;
using GarviTor.General;
using GarviTor.General.FileHandling;
using GarviTor.Insta.CSWrapper;
using GarviTor.PoseFileProcessing;
using GarviTor.Revo.DataProcessing;
using GarviTor.Utilities.Collections;
using GarviTor.Utilities.DataProcessing;
using GarviTor.Utilities.FileHandling;
using GarviTor.Vision;
using GarviTor.Vision.Calibration;
using InstaProcessor.Common.FileHandling;
using GarviTor.ZEB.Trajectory;

namespace InstaProcessor.Common.SystemHandling
{
    public abstract class InstaSystemProcessor
    {
        #region Constants

        private const string s_DefaultStitchedOutputFolderName = "images";
        private const string s_StitchedVideoFolder = "stitched-videos";
        private const string s_ExtractedImagesFolder = "panoramas";
        /// <summary>
        /// All gyro series are resampled to this 100Hz grid before cross correlation.
        /// </summary>
        private const double s_TimeIntervalAt100Hz = 0.01;
        private const bool s_OutputH265StitchedFormat = true;
        private const string s_StandardImageFilePattern = "p%06d.jpg";
        private const int s_DefaultIMUPointsToMatch = 1000;
        private const int s_MinimumIMUPointsToMatch = 200;

        // this is used to return a large time offset if we can't these points (and leave the possibility of integrating other matching methods later)
        private const double s_InvalidScannerCameraTimeOffset = double.MaxValue;

        protected const int s_StitchedVideoHeight = 3840;
        protected const int s_StitchedVideoWidth = 7680;
        protected const int s_StitchedHiResImageHeight = 5952;
        protected const int s_StitchedHiResImageWidth = 11904;

        // ReSharper disable once InconsistentNaming
        private readonly string s_StitchedVideoFileExtension = FileTypeUtilities.MP4FileExtension;

        #endregion

        #region Member variables

        protected readonly string m_DotGarvitorFileIn;
        private readonly ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings;
        private readonly double m_AdditionalTimeOffset;
        private readonly string m_ImageTimesFileOut;
        private readonly string m_ImageTimesFileIn;
        private readonly bool m_StitchImages;
        protected readonly string m_CameraDataFolderPathIn;
        protected readonly Action<string> m_ProgressUpdater;
        protected readonly Action<string> m_WarningReporter;

        protected bool m_FilterImages;
        private ImagePoseFilteringSettings m_ImagePoseFilteringSettings;
        private IEnumerable<double> m_ResampledScannerImuTimes;
        private IEnumerable<double> m_ResampledScannerImuVeolcities;
        private Dictionary<int, string> m_StitchedVideoFilePaths = new Dictionary<int, string>();
        private Dictionary<int, List<string>> m_StitchedImagesFilePaths = new Dictionary<int, List<string>>();

        private string m_StitchedVideosFolderPath;
        private string m_ImagesOutputFolderPath;
        private string m_ExtractedImagesFolder;

        protected int m_MinimumNumberOfExpectedTextFiles;
        protected IEnumerable<string> m_FilesInCalibrationDataFolder;
        protected IEnumerable<string> m_VideoFilesInCalibrationDataFolder;
        protected string m_ScannerIMUFilePathIn;
        protected ScannerIMUDataFile m_ScannerImuDataFileReader;
        protected List<DataloggerRawIMUItem> m_ScannerImuPoints;
        protected Dictionary<int, double[]> m_CameraGyroHeadingVelocityTimestampsS;
        protected Dictionary<int, double[]> m_CameraGyroHeadingVelocities;
        protected Dictionary<int, double[]> m_FrameTimestamps;

        protected List<string> m_FoldersToBeDeleted = new List<string>();
        protected List<string> m_FilesToBeDeleted = new List<string>();

        protected Dictionary<int, (double, double)> m_ScannerCameraTimeOffsets = new Dictionary<int, (double, double)>(); // <id, (offset, percentage confidence)>
        protected Dictionary<int, string> m_DualChannelVideoFilePaths = new Dictionary<int, string>();
        protected Dictionary<int, (string, string)> m_PairedLensVideoFilePaths = new Dictionary<int, (string, string)>();
        protected Dictionary<int, string> m_HighResImageFilePaths = new Dictionary<int, string>();
        protected List<ImagePathAndTime> m_ImagePathsAndTimes;

        protected string m_ExtractedDiagnosticsFilePath;
        protected string m_ExtractedScannerIMUFilePath;

        #endregion

        #region Abstracts

        protected abstract bool FindAllProcessingFiles(IEnumerable<string> textFiles, out string errorMessage);

        protected abstract bool FindScannerCameraTimeOffsets(out string errorMessage);

        protected abstract bool LoadAllData(out string errorMessage);

        #endregion

        #region Constructor

        public InstaSystemProcessor(string cameraDataFolderPathIn,
                                    string dotGarvitorFileIn,
                                    ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
                                    ImagePoseFilteringSettings imagePoseFilteringSettings,
                                    bool filterImages,
                                    double additionalTimeOffset,
                                    string imageTimesFileOut,
                                    string imageTimesFileIn,
                                    Action<string> progressUpdater,
                                    Action<string> warningReporter)
        {
            m_DotGarvitorFileIn = dotGarvitorFileIn;
            m_CameraDataFolderPathIn = cameraDataFolderPathIn;
            m_ImagePoseFileCreatorSettings = imagePoseFileCreatorSettings;
            m_ImagePoseFilteringSettings = imagePoseFilteringSettings;
            m_FilterImages = filterImages;
            m_AdditionalTimeOffset = additionalTimeOffset;
            m_ImageTimesFileOut = imageTimesFileOut;
            m_ImageTimesFileIn = imageTimesFileIn;
            // Stitching runs only when no image times file is supplied; the two modes are mutually
            // exclusive.
            m_StitchImages = string.IsNullOrEmpty(imageTimesFileIn);
            m_ProgressUpdater = progressUpdater;
            m_WarningReporter = warningReporter;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Decodes and stitches video if necessary and creates poses file
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        public bool ProcessCameraData(out string errorMessage)
        {
            // Supplying an image times file skips stitching and offset finding entirely and reuses
            // the times in that file.
            return m_StitchImages ? StitchAndCreatePoses(out errorMessage) : CreatePosesOnly(out errorMessage);
        }

        #endregion

        #region Top level utilities

        /// <summary>
        /// Creates the .gsvision file only from the image times file supplied
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        public bool CreatePosesOnly(out string errorMessage)
        {
            m_ProgressUpdater?.Invoke($"Image times file supplied so a new {FileTypeUtilities.GsVisionFileExtension} file will be created without stitching.");
            if (!CheckCommonOptions(out errorMessage))
            {
                return false;
            }

            SetParametersBasedOnCameraType();
            if (!GetCameraCalibrationFile(out errorMessage))
            {
                return false;
            }

            // The image times come from the supplied file. In this mode the camera-to-scanner
            // offset is never computed, so those times must already be in scanner time.
            if (!ImagePathAndTime.ReadFromFile(m_ImageTimesFileIn, ref m_ImagePathsAndTimes, out errorMessage))
            {
                return false;
            }

            if (!GetTrajectoryPoints(out RevoTrajectoryRPHPoint[] trajectoryPoints, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            // In this path filtering is optional and needs the diagnostics file for static
            // periods. The stitching path calls the filter unconditionally, which then checks
            // m_FilterImages itself.
            if (m_FilterImages)
            {
                if (!GetDiagnosticsFile(out errorMessage))
                {
                    return CleanUpAndExit(false);
                }
                if (!FilterImagePathAndTimes(trajectoryPoints, m_ImagePathsAndTimes, out var filteredImagePathsAndTimes, out errorMessage))
                {
                    return CleanUpAndExit(false);
                }
                m_ImagePathsAndTimes = filteredImagePathsAndTimes;
            }

            if (!CreateGSVisionFile(trajectoryPoints, m_ImagePathsAndTimes, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            m_ProgressUpdater?.Invoke("Image processing complete.");
            return CleanUpAndExit(true);
        }

        private bool GetDiagnosticsFile(out string errorMessage)
        {
            // A uniquely named export folder is created next to the .garvitor file so repeated runs
            // do not collide. It is queued for deletion before extraction, so it is removed even
            // if extraction fails.
            var extractionPath = Path.Combine(Path.GetDirectoryName(m_DotGarvitorFileIn), $"Export_{Guid.NewGuid()}");
            m_FoldersToBeDeleted.Add(extractionPath);
            if (!OdinExporter.ExtractIMUAndDiagnosticsTxtData(m_DotGarvitorFileIn, extractionPath, out m_ExtractedScannerIMUFilePath, out m_ExtractedDiagnosticsFilePath, out errorMessage))
            {
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Stitches video from the formats found in the folder supplied and outputs in the same format
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool StitchAndCreatePoses(out string errorMessage)
        {
            m_ProgressUpdater?.Invoke("Starting image processing...");

            if (!CheckSuppliedOptionsForStitching(out errorMessage))
            {
                return false;
            }

            if (!TrajectoryFileUtilities.IsAValidTrajectoryFile(m_ImagePoseFileCreatorSettings.TrajectoryFileIn))
            {
                errorMessage = "Scanner trajectory file is not valid.";
                return false;
            }

            // The order matters from here on. Loading fills the file path dictionaries that
            // stitching reads, stitching produces the videos that extraction reads, and resampling
            // must come before offsets are found.
            if (!FindAllProcessingFiles(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            m_ProgressUpdater?.Invoke("Loading all processing data...");
            if (!LoadAllData(out errorMessage))
            {
                return CleanUpAndExit(false);
            }
            m_ProgressUpdater?.Invoke("All processing data loaded.");

            if (!StitchVideos(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            // Video frames are extracted before the high-res stills are stitched into the same
            // folder. Stills use an "sh" prefix so they are not picked up as "p" frames by the
            // extraction listing.
            if (!ExtractStitchedImages(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!StitchImages(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!ResampleScannerIMUData(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!FindScannerCameraTimeOffsets(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!CreateImagePathsAndTimes(out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!GetTrajectoryPoints(out RevoTrajectoryRPHPoint[] trajectoryPoints, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!FilterImagePathAndTimes(trajectoryPoints, m_ImagePathsAndTimes, out var filteredImagePathsAndTimes, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            // The image times file is written after filtering, so a later poses-only run reuses
            // just the chosen images.
            if (!ImagePathAndTime.WriteToFile(m_ImageTimesFileOut, filteredImagePathsAndTimes, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            if (!CreateGSVisionFile(trajectoryPoints, filteredImagePathsAndTimes, out errorMessage))
            {
                return CleanUpAndExit(false);
            }

            m_ProgressUpdater?.Invoke("Image processing complete.");
            return CleanUpAndExit(true);
        }

        #endregion

        #region Common internal methods

        private bool CheckCommonOptions(out string errorMessage)
        {
            // check data folder
            if (string.IsNullOrEmpty(m_CameraDataFolderPathIn) || !Directory.Exists(m_CameraDataFolderPathIn))
            {
                errorMessage = "Valid camera data folder is required.";
                return false;
            }
            m_FilesInCalibrationDataFolder = Directory.EnumerateFiles(m_CameraDataFolderPathIn);
            m_VideoFilesInCalibrationDataFolder = m_FilesInCalibrationDataFolder.Where(x => x.HasFileExtension(InstaConstants.VideoFileExtensions));

            // need to check options here for anything we require
            if (m_ImagePoseFileCreatorSettings == null || !FileUtilities.ValidateFileForWriting(m_ImagePoseFileCreatorSettings.GSVisionFileOut, "", out var _))
            {
                errorMessage = $"{FileTypeUtilities.GsVisionFileExtension} output file path is required.";
                return false;
            }

            if (!FileUtilities.ValidateFileForReading(m_ImagePoseFileCreatorSettings.TrajectoryFileIn, "", out var _))
            {
                errorMessage = "Scanner trajectory file is required for image time and pose calculations.";
                return false;
            }

            // validate GarviTor file
            if (!FileUtilities.ValidateFileForReading(m_DotGarvitorFileIn, ".garvitor", out errorMessage))
                return false;

            errorMessage = string.Empty;
            return true;
        }

        private bool CheckSuppliedOptionsForStitching(out string errorMessage)
        {
            if (!CheckCommonOptions(out errorMessage))
            {
                return false;
            }

            if (!FileUtilities.ValidateFileForWriting(m_ImageTimesFileOut, "", out var _))
            {
                errorMessage = "A path for the image times output file is required when stitching.";
                return false;
            }

            return CheckSpecificStitchingFiles(out errorMessage);
        }

        protected virtual bool CheckSpecificStitchingFiles(out string errorMessage)
        {
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Checks that all the files we need have been supplied in the folders passed in the options
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool FindAllProcessingFiles(out string errorMessage)
        {
            m_ProgressUpdater?.Invoke("Locating and verifying all input files...");

            // This call also fills the camera calibration path on the settings when none was
            // given, and it extracts the diagnostics file that filtering later uses.
            if (m_FilesInCalibrationDataFolder.IsNullOrEmpty())
            {
                errorMessage = "No files in the camera data folder.";
                return false;
            }

            if (!GetCameraCalibrationFile(out errorMessage))
            {
                return false;
            }

            // check that there are enough text files in the folder
            var textFiles = m_FilesInCalibrationDataFolder.Where(x => x.HasFileExtension(FileTypeUtilities.TextFileExtension));
            // The minimum count is set by the derived class. A value of 0 still fails when no text
            // files exist at all.
            if (textFiles.IsNullOrEmpty() || textFiles.Count() < m_MinimumNumberOfExpectedTextFiles)
            {
                errorMessage = "Insufficient text files found in the camera data folder.";
                return false;
            }

            if (!GetDiagnosticsFile(out errorMessage))
            {
                return false;
            }

            // check for the rest of the files
            if (!FindAllProcessingFiles(textFiles, out errorMessage))
            {
                return false;
            }

            // setup output folders
            m_ImagesOutputFolderPath = Path.Combine(Path.GetDirectoryName(m_ImagePoseFileCreatorSettings.TrajectoryFileIn), s_DefaultStitchedOutputFolderName);
            m_ExtractedImagesFolder = Path.Combine(m_ImagesOutputFolderPath, s_ExtractedImagesFolder);
            try
            {
                // remove any existing images from the folder (leave any other files)
                if (Directory.Exists(m_ExtractedImagesFolder))
                {
                    // Extracted frames are named from a counter starting at 0. Leftovers from an
                    // earlier run would be mixed into the new image lists, so the whole folder is
                    // cleared.
                    Directory.Delete(m_ExtractedImagesFolder, true);
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Error trying to delete existing images folder: {ex.Message}";
                return false;
            }
            try
            {
                // need to create directories here as someone would do it in a real-time computer
                Directory.CreateDirectory(Path.GetDirectoryName(m_ExtractedImagesFolder));
            }
            catch (Exception ex)
            {
                errorMessage = $"Error trying to create folder for images: {ex.Message}";
                return false;
            }

            SetParametersBasedOnCameraType();
            
            m_ProgressUpdater?.Invoke("All input files located and verified.");

            return true;
        }

        /// <summary>
        /// The presence of any video whose name contains the rear/right ID selects X3; otherwise X4
        /// tilted is used. When no videos exist, the else branch sets X4 again, so the earlier call
        /// only adds the progress message.
        /// </summary>
        private void SetParametersBasedOnCameraType()
        {
            // set parameters based on camera type
            if (!m_VideoFilesInCalibrationDataFolder.Any())
            {
                m_ProgressUpdater?.Invoke("Cannot determine camera type from camera data folder as no video files found. Assuming default of X4.");
                m_ImagePoseFileCreatorSettings.SetForInstaX4Tilted();
            }
            if (m_VideoFilesInCalibrationDataFolder.Count(x => Path.GetFileNameWithoutExtension(x).Contains(InstaConstants.RearOrRightVideoFileID)) > 0)
            {
                m_ImagePoseFileCreatorSettings.SetForInstaX3();
            }
            else
            {
                m_ImagePoseFileCreatorSettings.SetForInstaX4Tilted();
            }
        }

        /// <summary>
        /// Generic file checker for a list of files passed in that extracts any files that satisfy a
        /// supplied predicate
        /// </summary>
        /// <param name="fileListToSearch">List of files to search in</param>
        /// <param name="searchPredicate">Condition to check files against</param>
        /// <param name="fileDescription">Description of the file e.g. "camera calibration"</param>
        /// <param name="filePathFound">Path of the found file to be returned</param>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        // ReSharper disable once MemberCanBeProtected.Global
        protected static bool CheckForSingleFileType(IEnumerable<string> fileListToSearch, Func<string, bool> searchPredicate, string fileDescription, out string filePathFound, out string errorMessage)
        {
            filePathFound = string.Empty;
            // The predicate is re-evaluated on each enumeration. Exactly one match is required:
            // zero or several matches fail with a message naming fileDescription.
            var fileFound = fileListToSearch.Where(searchPredicate);
            if (fileFound.IsNullOrEmpty())
            {
                errorMessage = $"No {fileDescription} file found in the camera data folder.";
                return false;
            }

            if (fileFound.Count() > 1)
            {
                errorMessage = $"More than 1 {fileDescription} file found in the camera data folder.";
                return false;
            }

            filePathFound = fileFound.First();

            return FileUtilities.ValidateFileForReading(filePathFound, fileDescription, out errorMessage);
        }

        /// <summary>
        /// Gets an index-based dictionary from a list of files
        /// </summary>
        /// <param name="fileList">List of files to retrieve dictionary for</param>
        /// <returns>Dictionary of index to file path</returns>
        protected Dictionary<int, string> IndexedDictionaryFromFileList(IEnumerable<string> fileList)
        {
            // Files whose index parses as negative are dropped, and the rest are ordered by index.
            // Two files with the same index make the first ToDictionary throw.
            return fileList.ToDictionary(x => x.GetFileIndexFromFilePath(), x => x)?
                .Where(x => x.Key >= 0)?
                .OrderBy(x => x.Key)?
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Cleans up files and folders supplied in the options and returns a bool
        /// </summary>
        /// <param name="returnValue">Boolean to return</param>
        /// <returns>The boolean that was passed in</returns>
        private bool CleanUpAndExit(bool returnValue)
        {
            // we can just try to delete these - if they don't exist it will just hit the catch
            foreach (var file in m_FilesToBeDeleted)
            {
                try
                {
                    File.Delete(file);
                }
                catch { }
            }
            foreach (var folder in m_FoldersToBeDeleted)
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch { }
            }
            return returnValue;
        }

        #endregion

        #region Calibration file

        /// <summary>
        /// Gets the calibration file from the user or assumes there is only 1 in the camera data folder
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool GetCameraCalibrationFile(out string errorMessage)
        {
            // check for calibration files in the folder
            var jsonFiles = m_FilesInCalibrationDataFolder.Where(x => x.HasFileExtension(FileTypeUtilities.JsonFileExtension));
            // When no calibration file is given, every JSON file in the folder that parses as a
            // camera calibration is a candidate, and exactly one must be found. The chosen path is
            // then written back into the settings.
            if (string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn))
            {
                var calibrationFiles = new List<string>();
                foreach (var file in jsonFiles)
                {
                    if (GarviTor.General.JsonUtilities.JsonFileIO<CameraCalibrationFile>.ReadFromFile(file, "camera calibration", out errorMessage) != null)
                    {
                        calibrationFiles.Add(file);
                    }
                }

                if (calibrationFiles.IsNullOrEmpty())
                {
                    errorMessage = "No camera system calibration file found in the camera data folder.";
                    return false;
                }

                if (calibrationFiles.Count > 1)
                {
                    errorMessage = "More than 1 camera system calibration file found in the camera data folder.";
                    return false;
                }

                m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn = calibrationFiles.First();
            }
            else
            {
                if (GarviTor.General.JsonUtilities.JsonFileIO<CameraCalibrationFile>.ReadFromFile(m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn, "camera calibration", out errorMessage) == null)
                {
                    errorMessage = "Invalid camera system calibration file specified.";
                    return false;
                }
                m_ProgressUpdater?.Invoke("User specified camera calibration file to be used.");
            }

            errorMessage = string.Empty;
            return true;
        }

        #endregion

        // utility to determine if an ID is for a video file (we may want to do different things depending on which format the videos are in)
        protected bool IsVideoID(int iD)
        {
            return m_DualChannelVideoFilePaths.ContainsKey(iD) || m_PairedLensVideoFilePaths.ContainsKey(iD);
        }

        #region Video stitching

        /// <summary>
        /// Stitches the high-res frames exported from the video on the scanner together
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool StitchImages(out string errorMessage)
        {
            // No high-res stills is not an error, and the step is skipped.
            if (m_HighResImageFilePaths.IsNullOrEmpty())
            {
                errorMessage = string.Empty;
                return true;
            }

            m_ProgressUpdater?.Invoke("Starting image stitching...");

            var count = 0;
            foreach (var hiRes in m_HighResImageFilePaths)
            {
                // The output name is counted from 0 separately from the extracted video frames, so
                // stills and frames do not share names.
                var outputPath = Path.Combine(m_ExtractedImagesFolder, $"sh{count:000000}{AllFramesExtractor.FrameFileExtension}");
                if (!InstaCSWrapper.StitchImages(hiRes.Value, outputPath,  s_StitchedHiResImageWidth, s_StitchedHiResImageHeight, out errorMessage))
                {
                    return false;
                }
                count++;
                // Each still becomes its own one-image entry keyed by the still's ID. The IDs must
                // not clash with video IDs, or Add throws.
                m_StitchedImagesFilePaths.Add(hiRes.Key, new List<string> { outputPath });
            }
            
            m_ProgressUpdater?.Invoke("Image stitching complete.");
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Stitches video from the formats found in the folder supplied and outputs in the same format
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool StitchVideos(out string errorMessage)
        {
            // With no videos, the step succeeds without creating the stitched videos folder.
            // m_StitchedVideosFolderPath then stays null when it is later queued for deletion,
            // where the error is swallowed.
            if (m_DualChannelVideoFilePaths.IsNullOrEmpty() && m_PairedLensVideoFilePaths.IsNullOrEmpty())
            {
                errorMessage = string.Empty;
                return true;
            }

            m_ProgressUpdater?.Invoke("Starting video stitching...");

            m_StitchedVideosFolderPath = Path.Combine(m_ImagesOutputFolderPath, s_StitchedVideoFolder);
            try
            {
                // remove any existing stitched videos folder
                if (Directory.Exists(m_StitchedVideosFolderPath))
                {
                    Directory.Delete(m_StitchedVideosFolderPath, true);
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Error trying to delete existing folder for stitched videos: {ex.Message}";
                return false;
            }
            try
            {
                // need to create directories here as someone would do it in a real-time computer
                Directory.CreateDirectory(Path.GetDirectoryName(m_StitchedVideosFolderPath));
            }
            catch (Exception ex)
            {
                errorMessage = $"Error trying to create folder for stitched videos: {ex.Message}";
                return false;
            }

            // stitch the dual lens videos
            foreach (var dual in m_DualChannelVideoFilePaths)
            {
                // The stitched file takes the input file's name with an MP4 extension. For paired
                // lenses the first lens's name is used, so two inputs whose names differ only by
                // extension would collide.
                var outputPath = Path.Combine(m_StitchedVideosFolderPath, Path.ChangeExtension(Path.GetFileNameWithoutExtension(dual.Value), s_StitchedVideoFileExtension));
                if (!InstaCSWrapper.StitchVideo(dual.Value, outputPath, s_StitchedVideoWidth, s_StitchedVideoHeight, s_OutputH265StitchedFormat, UpdateStitchProgress, out errorMessage))
                {
                    return false;
                }
                m_StitchedVideoFilePaths.Add(dual.Key, outputPath);
            }

            // stitch the paired lens videos
            foreach (var paired in m_PairedLensVideoFilePaths)
            {
                var outputPath = Path.Combine(m_StitchedVideosFolderPath, Path.ChangeExtension(Path.GetFileNameWithoutExtension(paired.Value.Item1), s_StitchedVideoFileExtension));
                if (!InstaCSWrapper.StitchVideos(paired.Value.Item1, paired.Value.Item2, outputPath, s_StitchedVideoWidth, s_StitchedVideoHeight, UpdateStitchProgress, out errorMessage))
                {
                    return false;
                }
                m_StitchedVideoFilePaths.Add(paired.Key, outputPath);
            }

            m_ProgressUpdater?.Invoke("Video stitching complete.");
            errorMessage = string.Empty;
            return true;
        }

        #endregion

        #region Frame extraction

        /// <summary>
        /// Extracts all the stitched frames to a temporary folder and builds a 
        /// dictionary of file paths to create the time stamps from later
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool ExtractStitchedImages(out string errorMessage)
        {
            m_ProgressUpdater?.Invoke("Starting frame extraction...");

            var frameCount = 0;
            var previousImages = new List<string>();
            foreach (var stitchedVideoFile in m_StitchedVideoFilePaths)
            {
                // extract the stitched frames to a temporary folder
                if (!new AllFramesExtractor(stitchedVideoFile.Value, m_ExtractedImagesFolder, m_ProgressUpdater, AllFramesExtractor.JpegQuality.High).ExtractFrames(frameCount, s_StandardImageFilePattern, out errorMessage))
                {
                    return false;
                }

                // back-calculate the image names added
                var imagesExtracted = Directory.EnumerateFiles(m_ExtractedImagesFolder).Where(x => Path.GetExtension(x).Equals(AllFramesExtractor.FrameFileExtension, StringComparison.CurrentCultureIgnoreCase)).OrderBy(x => Path.GetFileNameWithoutExtension(x)).ToList();
                var newImages = imagesExtracted;
                if (previousImages.Count > 0)
                {
                    newImages = imagesExtracted.Except(previousImages).ToList();
                }

                m_StitchedImagesFilePaths.Add(stitchedVideoFile.Key, newImages);
                m_ProgressUpdater?.Invoke($"{newImages.Count} images extracted from {Path.GetFileNameWithoutExtension(stitchedVideoFile.Value)}");
                previousImages = imagesExtracted;
                // The next video starts numbering at the total number of frames already in the
                // folder.
                frameCount = imagesExtracted.Count;
            }

            m_ProgressUpdater?.Invoke($"Frame extraction complete: {frameCount} images extracted.");

            // add the stitched videos (and images) folder to the list of things to be deleted on exit
            m_FoldersToBeDeleted.Add(m_StitchedVideosFolderPath);

            errorMessage = string.Empty;
            return true;
        }

        #endregion

        private void UpdateStitchProgress(string stitchProgress)
        {
            m_ProgressUpdater?.Invoke("Stitch Progress = " + stitchProgress);
        }

        #region IMU files

        /// <summary>
        /// Reads the raw IMU file into the member variable
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        protected bool ReadScannerIMUFile(out string errorMessage)
        {
            m_ProgressUpdater?.Invoke("Reading scanner IMU data...");
            if (!m_ScannerImuDataFileReader.ParseRawImuFile(m_ScannerIMUFilePathIn, out m_ScannerImuPoints, out errorMessage))
            {
                return false;
            }
            m_ProgressUpdater?.Invoke("Scanner IMU data successfully read from file.");
            return true;
        }

        #endregion

        #region Gyro processing

        /// <summary>
        /// Resamples the scanner IMU data before cross correlation with the camera data
        /// </summary>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        private bool ResampleScannerIMUData(out string errorMessage)
        {
            // Only VelocityY of the scanner IMU is used, resampled to 100Hz. This must run before
            // FindScannerCameraTimeOffsets, which correlates the camera gyro heading velocity
            // against these resampled members.
            if (!Interpolation.ResampleOnFixedX(m_ScannerImuPoints.Select(x => x.TimeS), m_ScannerImuPoints.Select(x => x.VelocityY), s_TimeIntervalAt100Hz, out m_ResampledScannerImuTimes, out m_ResampledScannerImuVeolcities, out errorMessage))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calculates the time offset from camera to scanner for a particular ID
        /// </summary>
        /// <param name="fileID">File ID for messaging</param>
        /// <param name="cameraGyroHeadingVelocityTimestampsS">Gyro heading velocity timestamps calculated for the camera</param>
        /// <param name="cameraGyroHeadingVelocities">Gyro heading velocity calculated for the camera</param>
        /// <param name="scannerCameraTimeOffset">Scanner-to-camera time offset to return</param>
        /// <param name="percentageMatch">Percentage match found during cross correlation</param>
        /// <param name="errorMessage">Error message to be returned</param>
        /// <returns>True for success, false for error</returns>
        protected bool FindScannerCameraTimeOffset(string fileID,
            IEnumerable<double> cameraGyroHeadingVelocityTimestampsS,
            IEnumerable<double> cameraGyroHeadingVelocities,
            out double scannerCameraTimeOffset,
            out double percentageMatch,
            out string errorMessage)
        {
            m_ProgressUpdater?.Invoke($"Calculating scanner <-> camera time offset for {fileID}...");

            scannerCameraTimeOffset = 0.0;
            percentageMatch = 0.0;

            // firstly we should resample the camera IMU data to get a consistent timeseries
            if (!Interpolation.ResampleOnFixedX(cameraGyroHeadingVelocityTimestampsS, cameraGyroHeadingVelocities, s_TimeIntervalAt100Hz, out var cameraGyroTimestamps, out var cameraGyroVelocities, out errorMessage))
            {
                return false;
            }

            // The minimum check comes before the clamp, so a short series returns the sentinel
            // instead of being matched on fewer than 200 points.
            var pointsToMatch = s_DefaultIMUPointsToMatch;
            // Fewer than 200 resampled camera samples (under 2s at 100Hz) is too little to
            // correlate. The method still returns true, but it sets the sentinel offset so callers
            // can spot it with IsMissingScannerCameraTimeOffset rather than abort.
            if (cameraGyroTimestamps.Count() < s_MinimumIMUPointsToMatch)
            {
                scannerCameraTimeOffset = s_InvalidScannerCameraTimeOffset;
                return true;
            }
            // The correlation window is at most 1000 samples (10s at 100Hz). It shrinks to the
            // camera series length when that is shorter, so the window never exceeds the available
            // data.
            if (cameraGyroTimestamps.Count() < pointsToMatch)
            {
                pointsToMatch = cameraGyroTimestamps.Count();
            }

            // find the time offset by cross correlation
            if (!CrossCorrelation.FindTimeOffset(m_ResampledScannerImuVeolcities.ToArray(), cameraGyroVelocities.ToArray(), m_ResampledScannerImuTimes.ToArray(), cameraGyroTimestamps.ToArray(), ref scannerCameraTimeOffset, ref percentageMatch, out errorMessage, pointsToMatch))
            {
                return false;
            }
            m_ProgressUpdater?.Invoke($"Scanner <-> camera time offset for {fileID} calculated as {scannerCameraTimeOffset:F3}s with {percentageMatch:F1}% confidence.");

            return true;
        }

        protected bool IsMissingScannerCameraTimeOffset(double offset)
        {
            // An exact comparison works here because the sentinel is the same constant that was
            // assigned, not a computed value.
            return offset == s_InvalidScannerCameraTimeOffset;
        }

        #endregion

        #region ImagePathsAndTimes

        /// <summary>
        /// Builds one time-stamped entry per stitched image. Keys are sorted first so the output
        /// runs in ID order, and each ID's images are sorted by name so index i lines up with
        /// m_FrameTimestamps[id][i]. Every stitched ID must have an entry in
        /// m_ScannerCameraTimeOffsets and m_FrameTimestamps, otherwise the dictionary lookup
        /// throws.
        /// </summary>
        private bool CreateImagePathsAndTimes(out string errorMessage)
        {
            m_ImagePathsAndTimes = new List<ImagePathAndTime>();
            m_StitchedImagesFilePaths = m_StitchedImagesFilePaths.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
            foreach (var entry in m_StitchedImagesFilePaths)
            {
                var offset = m_ScannerCameraTimeOffsets[entry.Key].Item1;
                // IDs that came from a video become FastStill images and the rest (high-res
                // stills) become KeyframeStill, which the filtering step receives per image.
                var imageType = IsVideoID(entry.Key) ? ConnectImagePoseFile.ImageType.FastStill : ConnectImagePoseFile.ImageType.KeyframeStill;
                var imagePaths = entry.Value.OrderBy(x => x).ToList();
                for (var i = 0; i < imagePaths.Count; i++)
                {
                    // The camera frame time is shifted into scanner time by adding the offset for
                    // this ID. For example, a frame at 12.340s with an offset of 3.500s gets a
                    // scanner time of 15.840s. If there are more images than frame timestamps for
                    // this ID, indexing past the end throws.
                    var imageTime = m_FrameTimestamps[entry.Key][i] + offset;
                    m_ImagePathsAndTimes.Add(new ImagePathAndTime(imageTime, imagePaths[i], imageType));
                }
            }

            return CategoriseImagePathsAndTimes(out errorMessage);
        }

        protected virtual bool CategoriseImagePathsAndTimes(out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        #endregion

        #region Trajectory

        private bool GetTrajectoryPoints(out RevoTrajectoryRPHPoint[] trajectoryPoints, out string errorMessage)
        {
            // read points from the trajectory file
            if (!RevoTrajectoryRPHPoint.CreateFromFile(m_ImagePoseFileCreatorSettings.ScannerType, m_ImagePoseFileCreatorSettings.TrajectoryFileIn, out trajectoryPoints, out errorMessage))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Image filtering

        private bool FilterImagePathAndTimes(RevoTrajectoryRPHPoint[] trajectoryPoints,
                                             List<ImagePathAndTime> imagePathsAndTimesToFilter,
                                             out List<ImagePathAndTime> filteredImagePathsAndTimes,
                                             out string errorMessage)
        {
            ImagePoseFiltering imagePoseFiltering;
            List<int> indexesToStitchTogether;
            Dictionary<int, RevoTrajectoryRPHPoint> interpolatedTrajectoryPoints;

            // When filtering is off, the input list is returned as-is (the same instance) and
            // errorMessage is set to empty.
            if (!m_FilterImages)
            {
                filteredImagePathsAndTimes = imagePathsAndTimesToFilter;
                errorMessage = string.Empty;
            }
            else
            {
                // m_AdditionalTimeOffset is subtracted here and again in CreateGSVisionFile, so
                // filtering and pose creation see the same times. The file written by WriteToFile
                // keeps the unsubtracted times.
                imagePoseFiltering = new ImagePoseFiltering(imagePathsAndTimesToFilter.Select(x => x.Time - m_AdditionalTimeOffset).ToArray(), imagePathsAndTimesToFilter.Select(x => x.ImageType).ToArray(), trajectoryPoints)
                {
                    TrajectoryIndexOffset = m_ImagePoseFileCreatorSettings.TrajectoryIndexOffset,
                };
                // Static periods come from the diagnostics file extracted from the .garvitor file.
                // When it has not been extracted, filtering still goes ahead without them and only
                // a warning is raised.
                if (!string.IsNullOrEmpty(m_ExtractedDiagnosticsFilePath))
                {
                    if (!UserEventUtilities.DeriveStaticsFromUserEvents(m_ImagePoseFileCreatorSettings.TrajectoryFileIn, m_ExtractedDiagnosticsFilePath, out var staticPeriods, out _, out errorMessage, m_ProgressUpdater, m_WarningReporter))
                    {
                        filteredImagePathsAndTimes = null;
                        return false;
                    }
                    imagePoseFiltering.StaticPeriods = staticPeriods;
                }
                else
                {
                    if (string.IsNullOrEmpty(m_DotGarvitorFileIn))
                    {
                        m_WarningReporter?.Invoke("Cannot check for static periods during image filtering as the GarviTor file has not been found.");
                    }
                    else
                    {
                        m_WarningReporter?.Invoke("Cannot check for static periods during image filtering as the Diagnostics file has not been found.");
                    }
                }
                imagePoseFiltering.UpdateFilteringSettings(m_ImagePoseFilteringSettings);

                if (!imagePoseFiltering.ChooseBestImagesToStitch(out indexesToStitchTogether, out interpolatedTrajectoryPoints, out errorMessage))
                {
                    filteredImagePathsAndTimes = null;
                    return false;
                }

                // return the filtered dictionary of image paths and times
                filteredImagePathsAndTimes = indexesToStitchTogether.Select(x => imagePathsAndTimesToFilter[x]).ToList();
            }

            return true;
        }

        #endregion

        #region GSVision file

        private bool CreateGSVisionFile(RevoTrajectoryRPHPoint[] trajectoryPoints, List<ImagePathAndTime> imagePathsAndTimes, out string errorMessage)
        {
            // This overwrites the scanner type used for metadata on the shared settings object
            // before the pose file is created.
            m_ImagePoseFileCreatorSettings.ScannerTypeForMetadata = PoseFileScannerType.StitchedVideo;
            // The poses are built from copies that have the additional time offset subtracted, so
            // m_ImagePathsAndTimes itself is left unchanged.
            var poseFileCreator = new PoseFileCreator(m_ImagePoseFileCreatorSettings, imagePathsAndTimes.Select(x => new ImagePathAndTime(x.Time - m_AdditionalTimeOffset, x.FilePath, x.ImageType)).ToList(), trajectoryPoints, m_ProgressUpdater);
            if (!poseFileCreator.CreateFile(out errorMessage))
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
