/*
 * Turns a folder of forward and rearward camera images into numbered stitched panoramas, with
 * optional projected single-lens images. GetImagePathsAndTimes reads a time offset from the video
 * time file. It then groups the input files by their parsed index, keeps only complete pairs
 * ordered by forward-image time, optionally samples every Nth pair, and assigns output paths. Each
 * pair is keyed by its time minus the offset. BatchStitch must then be given that dictionary: it
 * creates the projector and stitcher, processes pairs serially or in parallel, drops failed pairs
 * when few enough fail, and can write the surviving times and stitched paths to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarviTor.Connect.Viewer;
using GarviTor.General.FileHandling;
using GarviTor.General.Logging;
using GarviTor.ImageProcessing.Projecting;
using GarviTor.ImageProcessing.Stitching;
using GarviTor.Utilities.Collections;
using GarviTor.Utilities.FileHandling;
using GarviTor.Vision;
using GarviTor.Zeb.FileHandling;
using Stitcher.Common;
using Stitcher.Common.Factories;

namespace GarviTor.Tools.VisionStitcher.Common
{
    public class VisionBatchStitcher
    {
        #region Constants and Static Members

        /// <summary>
        /// Output name prefixes for the stitched panorama, the projected forward image and the
        /// projected rearward image, in that order.
        /// </summary>
        private const string s_PanoImagePrefix = "p";
        private const string s_ProjectedForwardImagePrefix = "f";
        private const string s_ProjectedRearwardImagePrefix = "r";

        /// <summary>
        /// The format string built from this is "000000", so pair index 42 is written as 000042,
        /// giving a stitched name such as p000042.jpg.
        /// </summary>
        private const int s_DigitsInStitchedFileName = 6;
        private static readonly string s_ProcessedFileNameFormatString = new string('0', s_DigitsInStitchedFileName);

        /// <summary>
        /// These patterns are tested against lowercased bare file names, so P000042.JPG also
        /// counts, and the anchors require exactly six digits after the prefix.
        /// </summary>
        private static readonly Regex s_StitchedImageFileNamePattern =
            new Regex(@"^(" + s_PanoImagePrefix + @"\d{" + s_DigitsInStitchedFileName + @"})(.jpg)$");

        private static readonly Regex s_ProjectedForwardImageFileNamePattern =
            new Regex(@"^(" + s_ProjectedForwardImagePrefix + @"\d{" + s_DigitsInStitchedFileName + @"})(.jpg)$");

        private static readonly Regex s_ProjectedRearwardImageFileNamePattern =
            new Regex(@"^(" + s_ProjectedRearwardImagePrefix + @"\d{" + s_DigitsInStitchedFileName + @"})(.jpg)$");

        /// <summary>
        /// Static, so it is shared by every instance; it guards the counters that parallel workers
        /// in BatchStitch update.
        /// </summary>
        private static readonly object m_UpdateLock = new object();

        #endregion

        #region Public Static Members

        public static string ImageTimeFileFilter
        {
            get { return "JSON Files (*.json)|*.json"; }
        }

        #endregion

        #region Public Classes

        /// <summary>
        /// Holds the two input paths for one image index and the forward image's time. It also
        /// holds the output paths, which GetFileProcessingList fills in later.
        /// </summary>
        public class ImagePair
        {
            #region Member Variables

            public string ForwardFilePath;
            public string RearwardFilePath;
            public string StitchedFilePath;
            public string ProjectedForwardFilePath;
            public string ProjectedRearwardFilePath;
            public double? ImageTime;

            #endregion

            #region Public Methods

            /// <summary>
            /// ImageTime is only set from the forward file, so an entry that saw only a rearward
            /// file, or only a forward one, is rejected here.
            /// </summary>
            public bool IsValid()
            {
                return !string.IsNullOrEmpty(ForwardFilePath) && !string.IsNullOrEmpty(RearwardFilePath) && ImageTime.HasValue;
            }

            #endregion
        }

        #endregion
        
        #region Member Variables

        private readonly ImageStitchingSettings m_ImageStitchingSettings;
        private readonly Logger m_Logger;
        /// <summary>
        /// Created by the first successful BatchStitch call and reused on later calls on the same
        /// instance; the stitcher, by contrast, is rebuilt on every call.
        /// </summary>
        private ImageProjector m_Projector;
        private IImageStitcher m_Stitcher;

        /// <summary>
        /// Set to the stitched output folder in BatchStitch and handed to every ProjectAndStitcher
        /// as its working folder.
        /// </summary>
        private string m_ProcessingFolder = "";
        
        #endregion

        #region Constructor

        public VisionBatchStitcher(ImageStitchingSettings imageStitchingSettings, Logger logger)
        {
            m_ImageStitchingSettings = imageStitchingSettings;
            m_Logger = logger;
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// True only if the folder exists and holds at least one file named like stitched output;
        /// the two methods below do the same for projected forward and rearward names.
        /// </summary>
        public static bool FolderContainsStitchedFiles(string folder)
        {
            if (!Directory.Exists(folder))
                return false;
            return Directory.EnumerateFiles(folder).Any(x => s_StitchedImageFileNamePattern.IsMatch(Path.GetFileName(x.ToLower())));
        }

        public static bool FolderContainsProjectedForwardLensFiles(string folder)
        {
            if (!Directory.Exists(folder))
                return false;
            return Directory.EnumerateFiles(folder).Any(x => s_ProjectedForwardImageFileNamePattern.IsMatch(Path.GetFileName(x.ToLower())));
        }

        public static bool FolderContainsProjectedRearwardLensFiles(string folder)
        {
            if (!Directory.Exists(folder))
                return false;
            return Directory.EnumerateFiles(folder).Any(x => s_ProjectedRearwardImageFileNamePattern.IsMatch(Path.GetFileName(x.ToLower())));
        }

        /// <summary>
        /// Compares extensions case-insensitively, so "a.JPG" yields the JPG filter; any other
        /// extension, or none, yields both filters joined with "|".
        /// </summary>
        public static string GetFilterBasedOnExtension(string fileToBaseOn)
        {
            if (Path.GetExtension(fileToBaseOn).ToLower() == FileTypeUtilities.JPGFileExtension)
            {
                return FileTypeUtilities.JPGFileFilter;
            }
            if (Path.GetExtension(fileToBaseOn).ToLower() == FileTypeUtilities.PNGFileExtension)
            {
                return FileTypeUtilities.PNGFileFilter;
            }

            return FileTypeUtilities.JPGFileFilter + "|" + FileTypeUtilities.PNGFileFilter;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get all forward/rearward file pairs.
        /// </summary>
        public bool GetImagePathsAndTimes(out Dictionary<double, ImagePair> allValidJpgFiles, out string errorMessage)
        {
            // Assigned before the offset lookup so the caller gets an empty dictionary, not null,
            // when the offset cannot be read.
            allValidJpgFiles = new Dictionary<double, ImagePair>();
            if (!GetTimeOffset(out var imageTimeOffset))
            {
                errorMessage = "Could not find the image time offset value from file.";
                return false;
            }
            return GetFileProcessingList(imageTimeOffset, out allValidJpgFiles, out errorMessage);
        }

        /// <summary>
        /// Stitches all valid forward/rearward file pairs.
        /// </summary>
        public bool BatchStitch(ref Dictionary<double, ImagePair> imagePairs, out int batchImageFilesThatCouldntBeDeleted, out int batchScriptsThatCouldntBeDeleted, out string errorMessage)
        {
            #region Pre-processing
            errorMessage = "";
            batchImageFilesThatCouldntBeDeleted = 0;
            batchScriptsThatCouldntBeDeleted = 0;
            if (m_ImageStitchingSettings.StitchingParameters == null)
            {
                errorMessage = "No stitching parameters defined.";
                return false;
            }
            // A calibration file is only needed while no projector exists yet; once one is built,
            // later calls skip this requirement.
            if (m_Projector == null && string.IsNullOrEmpty(m_ImageStitchingSettings.CameraCalibrationFileIn))
            {
                errorMessage = "No projector or camera calibration file specified.";
                return false;
            }
            
            if (m_Projector == null)
                m_Projector = ProjectorFactory.CreateProjector(m_ImageStitchingSettings.StitchingParameters, 
                    m_ImageStitchingSettings.CameraCalibrationFileIn, 
                    m_ImageStitchingSettings.ForwardLensExposure, m_ImageStitchingSettings.RearwardLensExposure, 
                    m_Logger.Info, out errorMessage);

            // On a factory failure the factory's own errorMessage is what the caller receives.
            if (m_Projector == null)
                return false;
            
            m_Stitcher = StitcherFactory.CreateStitcher(m_ImageStitchingSettings.StitchingParameters.SelectedBlending, m_Logger.Info, out errorMessage);
            
            if (m_Stitcher == null)
                return false;
            
            // Counted before any failed pairs are removed; this total drives the progress messages
            // and the 10% failure threshold.
            var filePairsOrSinglesCount = imagePairs.Count();
            Directory.CreateDirectory(m_ImageStitchingSettings.StitchedImagesFolderOut);
            m_ProcessingFolder = m_ImageStitchingSettings.StitchedImagesFolderOut;
            if (!string.IsNullOrEmpty(m_ImageStitchingSettings.ProjectedForwardImagesFolderOut))
                Directory.CreateDirectory(m_ImageStitchingSettings.ProjectedForwardImagesFolderOut);
            if (!string.IsNullOrEmpty(m_ImageStitchingSettings.ProjectedRearwardImagesFolderOut))
                Directory.CreateDirectory(m_ImageStitchingSettings.ProjectedRearwardImagesFolderOut);
            #endregion

            #region Process
            m_Logger.Info("Stitching images...");
            var processCounter = 0;
            var totalImageFilesThatCouldntBeDeleted = 0;
            var totalScriptsThatCouldntBeDelete = 0;
            if (m_ImageStitchingSettings.StitchingParameters.SelectedProcessing == StitchingParameters.ProcessingType.Parallel)
            {
                // Sets the OpenMP thread-count variable for this process before the workers start.
                // A MaxParallelProcesses of 0 below means one worker per logical processor.
                Environment.SetEnvironmentVariable("OMP_NUM_THREADS", "2");
                var maxParallelProcesses = m_ImageStitchingSettings.MaxParallelProcesses != 0
                    ? m_ImageStitchingSettings.MaxParallelProcesses
                    : Environment.ProcessorCount;
                // Each pair yields its stitched path and an error text; successful pairs carry
                // empty text and are filtered out, leaving only failures.
                var failures =
                    imagePairs.AsParallel()
                        .WithDegreeOfParallelism(maxParallelProcesses)
                        .Select(x =>
                        {
                            var succeeded = StitchAndOrProjectFilePair(x.Value, out var imageFilesThatCouldntBeDeleted, out var scriptsThatCouldntBeDeleted, out var errorMessageOut);
                            // The counters are shared by all workers, so they are only changed
                            // under the static lock.
                            lock (m_UpdateLock)
                            {
                                processCounter++;
                                totalImageFilesThatCouldntBeDeleted += imageFilesThatCouldntBeDeleted;
                                totalScriptsThatCouldntBeDelete += scriptsThatCouldntBeDeleted;
                            }
                            if (!succeeded)
                            {
                                m_Logger.Warning($"FAILED to process {processCounter} of {filePairsOrSinglesCount}...");
                                // The stitched path is the key because it is what the code uses
                                // below to find the failed pair in imagePairs again.
                                return new KeyValuePair<string, string>(x.Value.StitchedFilePath, 
                                    $"Image {processCounter} Error:{Environment.NewLine}{errorMessageOut}");
                            }
                            m_Logger.Info($"Processed {processCounter} of {filePairsOrSinglesCount}...");
                            return new KeyValuePair<string, string>(x.Value.StitchedFilePath, "");
                        })
                        .Where(x => !string.IsNullOrEmpty(x.Value)).ToList();
                if (!failures.IsNullOrEmpty())
                {
                    errorMessage = String.Join("\r\n", failures.Select(x => x.Value));
                    // With 100 pairs the limit is 10: ten failures continue with a warning, while
                    // eleven abort the whole batch.
                    if (failures.Count() > filePairsOrSinglesCount * 0.1)
                    {
                        m_Logger.Error("More than 10% of image stitching failed.");
                        return false;
                    }
                    m_Logger.Warning($"{failures.Count()} failures occurred - continuing with processing.");
                    foreach (var failure in failures)
                    {
                        // FirstOrDefault returns a pair with key 0 and a null value when no path
                        // matches, and that pair is skipped rather than removed.
                        var existingKeyValue = imagePairs.FirstOrDefault(x => x.Value.StitchedFilePath == failure.Key);
                        if (existingKeyValue.Key == default(double) && existingKeyValue.Value == default(ImagePair))
                            continue;
                        // Failed pairs are removed from the caller's dictionary, so the time file
                        // and the caller's later steps only see images that were stitched.
                        imagePairs.Remove(existingKeyValue.Key);
                    }
                }
            
            }
            else
            {
                // Serial mode has no tolerance: the first failing pair stops the batch with its
                // error. The deleted-file counts then stay at 0, because they are only copied out
                // at the end.
                foreach (var x in imagePairs)
                {
                    m_Logger.Info($"Processing {++processCounter} of {filePairsOrSinglesCount}...");
                    if (!StitchAndOrProjectFilePair(x.Value, out var currentImageFilesThatCouldntBeDeleted, out var currentScriptsThatCouldntBeDeleted, out errorMessage))
                        return false;
                    totalImageFilesThatCouldntBeDeleted += currentImageFilesThatCouldntBeDeleted;
                    totalScriptsThatCouldntBeDelete += currentScriptsThatCouldntBeDeleted;
                }
            }
            #endregion

            #region Post-processing
            // The time file lists each remaining pair's offset-adjusted time with its stitched
            // path; nothing is written when no output path is set.
            if (!string.IsNullOrEmpty(m_ImageStitchingSettings.ImageTimeFileOut))
            {
                if (!ImagePathAndTime.WriteToFile(m_ImageStitchingSettings.ImageTimeFileOut,
                        imagePairs.Select(x =>
                                new ImagePathAndTime(x.Key, x.Value.StitchedFilePath, ConnectImagePoseFile.ImageType.Traditional))
                            .ToList(), out errorMessage))
                    return false;
            }
            batchImageFilesThatCouldntBeDeleted = totalImageFilesThatCouldntBeDeleted;
            batchScriptsThatCouldntBeDeleted = totalScriptsThatCouldntBeDelete;
            m_Logger.Info("Stitching complete.");
            #endregion
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The same file is tried first as a YAML video-time file and then as a diagnostics file.
        /// The offset is the start value minus the frame count, e.g. 1000.5 and 20 give 980.5.
        /// </summary>
        private bool GetTimeOffset(out double timeOffset)
        {
            timeOffset = 0;
            if (HorizonVideoYamlHandler.GetVideoTimes(m_ImageStitchingSettings.VideoTimeFileIn,
                    out var videoStart, out var numberOfFramesSinceVideoStart, out var decryptionFailureReason) ||
                DiagnosticsFileHandler.GetVideoTimes(m_ImageStitchingSettings.VideoTimeFileIn,
                    out videoStart, out numberOfFramesSinceVideoStart, out decryptionFailureReason))
            {
                timeOffset = videoStart - numberOfFramesSinceVideoStart;
                return true;
            }
            return false;
        }

        private bool GetFileProcessingList(double imageTimeOffset, out Dictionary<double, ImagePair> imagePairs, out string errorMessage)
        {
            // Keeps only files whose extension, lowercased, is in the known image-extension list.
            var allFiles = Directory.EnumerateFiles(m_ImageStitchingSettings.ImagesFolderIn)
                .Where(x => StitcherUtilities.ImageFileExtensionsLower.Contains(Path.GetExtension(x).ToLower()))
                .ToList();
            var allValidJpgFilesWithNumbering = new Dictionary<string, ImagePair>();
            imagePairs = new Dictionary<double, ImagePair>();
            double currentTime = default;
            string index = default;
            char suffix = default;
            foreach (var file in allFiles)
            {
                // The values are cleared on each loop pass, so a name the parser does not fill
                // keeps no values from the previous file.
                currentTime = default;
                index = default;
                suffix = default;
                // The parser fills time, index and suffix from the file name; values it leaves
                // unset stay at the defaults cleared just above.
                RawVisionFileUtilities.GetImageIdValues(Path.GetFileName(file), ref currentTime, ref index, ref suffix);
                if (!StitcherUtilities.InputFileSuffices.Contains(suffix))
                    continue;
                // Files whose extension says JPG or PNG but whose header does not match are
                // skipped before they can form a pair.
                if (Path.GetExtension(file).ToLower() == FileTypeUtilities.JPGFileExtension && !JpegFileUtilites.HasJpegHeader(file))
                    continue;
                if (Path.GetExtension(file).ToLower() == FileTypeUtilities.PNGFileExtension && !PngFileUtilites.HasPngHeader(file))
                    continue;
                if (!allValidJpgFilesWithNumbering.ContainsKey(index))
                    allValidJpgFilesWithNumbering.Add(index, new ImagePair());
                // Only the forward file supplies the pair's time; any other accepted suffix is
                // treated as rearward. A later file with the same index and suffix overwrites the
                // earlier path.
                if (suffix == StitcherUtilities.ForwardFileSuffix)
                {
                    allValidJpgFilesWithNumbering[index].ForwardFilePath = file;
                    allValidJpgFilesWithNumbering[index].ImageTime = currentTime;
                }
                else
                    allValidJpgFilesWithNumbering[index].RearwardFilePath = file;
            }

            if (allValidJpgFilesWithNumbering.Count > 0)
            {
                // Incomplete pairs are dropped and the rest are reordered by forward-image time.
                // The loops below rely on the dictionary enumerating in this order.
                allValidJpgFilesWithNumbering = allValidJpgFilesWithNumbering.Where(x => x.Value.IsValid()).OrderBy(x => x.Value.ImageTime).ToDictionary(x => x.Key, x => x.Value);
            }
            var imageCount = allValidJpgFilesWithNumbering.Count;
            if (imageCount < 1)
            {
                errorMessage = "No forward/rearward file pairs found in the folder.";
                return false;
            }
        
            // Without sampling, each pair's output number is simply its position in time order.
            var processImageIndices = Enumerable.Range(0, imageCount).ToList();

            // With ImageSampling 3 and 10 pairs, the counter reaches 3 at positions 2, 5 and 8, so
            // those are kept and the first pair is not. With fewer pairs than the sampling step,
            // only the first pair is kept, as number 0.
            if (m_ImageStitchingSettings.ImageSampling > 1)
            {
                processImageIndices = new List<int>();
                var sampledFiles = new Dictionary<string, ImagePair>();
                if(imageCount < m_ImageStitchingSettings.ImageSampling)
                {
                    sampledFiles = allValidJpgFilesWithNumbering.Take(1).ToDictionary(x => x.Key, x => x.Value);
                    processImageIndices.Add(0);
                }
                else
                {
                    var fileIndex = 0;
                    var offset = 0;
                    foreach (var file in allValidJpgFilesWithNumbering)
                    {
                        offset++;
                        if(offset >= m_ImageStitchingSettings.ImageSampling)
                        {
                            sampledFiles.Add(file.Key, file.Value);
                            processImageIndices.Add(fileIndex);
                            offset = 0;
                        }
                        fileIndex++;
                    }
                }
                allValidJpgFilesWithNumbering = sampledFiles;
            }
            var processIndex = 0;
            // processIndex walks processImageIndices in step with the pairs, because both were
            // built in the same order.
            foreach (var value in allValidJpgFilesWithNumbering.Values)
            {
                // Names use the pair's position before sampling, so sampled output keeps gaps such
                // as p000002 and p000005. The extension is copied from the forward input.
                var fileNaming = processImageIndices[processIndex++].ToString(s_ProcessedFileNameFormatString) +
                                 Path.GetExtension(value.ForwardFilePath);
                value.StitchedFilePath = Path.Combine(m_ImageStitchingSettings.StitchedImagesFolderOut,
                    s_PanoImagePrefix + fileNaming);
                if (!string.IsNullOrEmpty(m_ImageStitchingSettings.ProjectedForwardImagesFolderOut))
                    value.ProjectedForwardFilePath = Path.Combine(m_ImageStitchingSettings.ProjectedForwardImagesFolderOut,
                        s_ProjectedForwardImagePrefix + fileNaming);
                if (!string.IsNullOrEmpty(m_ImageStitchingSettings.ProjectedRearwardImagesFolderOut))
                    value.ProjectedRearwardFilePath = Path.Combine(m_ImageStitchingSettings.ProjectedRearwardImagesFolderOut,
                        s_ProjectedRearwardImagePrefix + fileNaming);
                // Keys are forward time minus the offset; two pairs that give the same time make
                // Add throw.
                imagePairs.Add(value.ImageTime.Value - imageTimeOffset, value);
            }
            errorMessage = "";
            return true;
        }
        
        /// <summary>
        /// Each call builds its own ProjectAndStitcher but shares the instance's projector,
        /// stitcher and processing folder. The projected paths are null when their output folders
        /// were not configured.
        /// </summary>
        private bool StitchAndOrProjectFilePair(ImagePair imagePair, out int imageFilesThatCouldntBeDeleted, out int scriptsThatCouldntBeDeleted, out string errorMessage)
        {
            var projectAndStitcher = new ProjectAndStitcher(m_Projector, m_Stitcher,
                imagePair.ForwardFilePath, imagePair.RearwardFilePath, m_ProcessingFolder);
            return projectAndStitcher.ProcessFilePair(
                imagePair.StitchedFilePath, imagePair.ProjectedForwardFilePath, imagePair.ProjectedRearwardFilePath,
                out imageFilesThatCouldntBeDeleted, out scriptsThatCouldntBeDeleted, out errorMessage);
        }

        #endregion
    }
}
