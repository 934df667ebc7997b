/*
 * Splits a point cloud into one scan per stationary stop. Each stop is a user event from a
 * diagnostics file, matched to a stationary period found on the trajectory. Each scan is written
 * as a plain copy of its points, as a colourised copy, or as the output of a flash pass from the
 * stop's position, which can also be coloured from a vision image. Process sets the order: derive
 * events and periods, check colourisation, choose images and widen periods when flashing with
 * colour, read the input cloud once and split it by period, process each event, then write the
 * gs-static file, E57 output, manifest and remaining cloud. The per-event helpers share the reader
 * and laszip header that ExtractStatics produces, so they must run after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Connect.Viewer;
using static GarviTor.Connect.Viewer.ConnectImagePoseFile;
using GarviTor.DataFiles.Files;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.PointClouds;
using GarviTor.General.JsonUtilities;
using GarviTor.Tools.Flash.Common.Flash;
using GarviTor.Spatial.Interpolants;
using GarviTor.Utilities.FileHandling;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.Transformations;
using laszip.net;
using MathNet.Numerics.LinearAlgebra;
using Colourisation.Tools;
using OpenCvSharp;
using MathNet.Spatial.Euclidean;
using GarviTor.Spatial;
using System.Diagnostics;
using GarviTor.General.Extensions;

namespace GarviTor.Tools.Flash.Common
{
    /// <summary>
    /// Output scans are named from the output cloud name, an S/F/C identifier and the 1-based event
    /// number. m_FlashProcessorSettings, m_Logger and m_Resolution are inherited from
    /// FlashProcessor.
    /// </summary>
    public class FlashMultipleStaticExtraction : FlashProcessor
    {
        /// <summary>
        /// Appended after an underscore to the output file name for the cloud of points outside
        /// every static scan; that cloud is written only when flash is off.
        /// </summary>
        private const string s_RemainingPointsScanPostfix = "Remaining";
        /// <summary>
        /// Passed to TrajectoryMaths.FindStaticAndEventPeriods as its velocity smoothing count when
        /// stationary periods are derived.
        /// </summary>
        private const uint s_VelocitySmoothingCount = 200u;

        /// <summary>
        /// Supplies the trajectory and diagnostics paths, the velocity threshold, the minimum
        /// static duration, the start/end inclusion flags and the time window around each user
        /// event used for image search.
        /// </summary>
        private readonly StaticExtractionSettings m_StaticExtractionSettings;
        /// <summary>
        /// Decides whether colourisation is attempted and supplies the vision file path, mask name,
        /// calibration file and high-resolution preference.
        /// </summary>
        private readonly ColouriserProcessorSettings m_ColouriserProcessorSettings;

        public FlashMultipleStaticExtraction(FlashProcessorSettings flashProcessorSettings,
            StaticExtractionSettings staticExtractionSettings,
            ColouriserProcessorSettings colouriserProcessorSettings,
            General.Logging.Logger logger) : base(flashProcessorSettings, logger)
        {
            m_StaticExtractionSettings = staticExtractionSettings;
            m_ColouriserProcessorSettings = colouriserProcessorSettings;
        }

        /// <summary>
        /// Entry point to the processing
        /// </summary>
        protected override bool Process(out string errorMessage)
        {
            // 1. Get static scans
            if (!GetStaticsScanInfo(out List<StaticEventProperties> staticEvents, out bool exitSuccessfully, out errorMessage))
            {
                // GetStaticsScanInfo sets exitSuccessfully to true on every path where it returns
                // false, so both "no user events" and a failed trajectory or diagnostics read end
                // Process with true. The error has already been logged and is left in
                // errorMessage.
                return exitSuccessfully;
            }

            // 2. Get vision file for colourisation
            bool doColourising = CheckColourisation(out ImagePoseFileContents imagePoseFileContents);

            // 3. Get the closest image during the stop to each event
            if (doColourising && m_FlashProcessorSettings.PerformFlash)
            {
                // Images are picked up front only when flashing with colour; the colourised
                // no-flash path picks its image inside ColouriseStatic from the event's period
                // instead.
                SetStaticImages(imagePoseFileContents, staticEvents);
                // Must follow SetStaticImages, because it widens each period to reach the chosen
                // image's time. It must also precede ExtractStatics, so that the widened periods
                // decide which points land in each scan.
                AdjustStaticPeriods(staticEvents);
            }

            // 4. Extract all static point indices
            m_Logger.Info("Extracting static clouds...");
            // The input cloud is read once here. staticScansIndices is indexed like staticEvents,
            // so entry i holds the point indices for event i. remainingIndices is used only when
            // the Remaining cloud is written after the loop.
            if (!ExtractStatics(staticEvents.Select(x => x.StaticTimePeriod).ToList(),
                    out LasPointReaderArrayTimeAndIntensity lasFile, 
                    out List<int>[] staticScansIndices, 
                    out List<int> remainingIndices, 
                    out laszip_header header, 
                    out errorMessage))
            {
                return false;
            }


            m_Logger.SkipLine();
            // 5. Do point flash on each static point cloud
            List<StaticScanInfo> staticScans = new List<StaticScanInfo>();
            // Gains one entry each time staticScans does, so the nth pose belongs to the nth scan
            // entry when both are passed to WriteE57.
            List<PoseData> pointOfViewPositions = new List<PoseData>();

            // Each event takes one of three paths: no flash (copy or colourise the raw points),
            // flash posed from the chosen image, or flash posed at the trajectory static point.
            for (int i = 0; i < staticEvents.Count; i++)
            {
                // An event with no points in its period produces neither a scan nor a pose. Later
                // events keep their own number i + 1 in their file names, so numbering can have
                // gaps.
                if (staticScansIndices[i].Count == 0)
                {
                    continue;
                }

                m_Logger.Info($"Processing static scan {i + 1:00}...");
                DateTime timeStart = DateTime.Now;

                if (!m_FlashProcessorSettings.PerformFlash)
                {
                   
                    // Colourised copy: the trajectory static point is passed as the scanner
                    // position for range filtering, and the event's period bounds the image
                    // search.
                    if (doColourising)
                    {
                        string scanName = CreateScanName(doColourising, i);
                        if (!ProcessStaticScanWithoutFlash(lasFile, staticEvents[i].StaticPoint.ToTranslationVector(), staticScansIndices[i].ToArray(), imagePoseFileContents, staticEvents[i].StaticTimePeriod, scanName, out StaticScanInfo staticScanInfo, out errorMessage))
                        {
                            return false;
                        }

                        staticScans.Add(staticScanInfo);
                    }
                    else
                    {
                        // Plain copy: the event's points are rewritten from the input file with no
                        // colour and no range filter.
                        string scanName = CreateScanName(doColourising, i);
                        if (!ProcessStaticScanWithoutFlash(staticScansIndices[i], scanName, out StaticScanInfo staticScanInfo, out errorMessage))
                        {
                            return false;
                        }
                        staticScans.Add(staticScanInfo);
                    }

                    // The recorded point of view has position only, taken from the control point
                    // on the trajectory spline.
                    pointOfViewPositions.Add(new PoseData(staticEvents[i].StaticPoint.X, staticEvents[i].StaticPoint.Y, staticEvents[i].StaticPoint.Z));
                }
                else if (doColourising && staticEvents[i].SelectedStaticImage != null && ValidateImageForReadingWarning(imagePoseFileContents, staticEvents[i].SelectedStaticImage))
                {
                    // The flash pose is a static post with the orientation from the image.
                    ImagePose colourImage = staticEvents[i].SelectedStaticImage;
                    // GetHeading fills heading by ref. The flash pose takes its position from the
                    // image pose, not the trajectory, and uses zero roll and pitch with the image
                    // heading.
                    double heading = 0;
                    colourImage.GetHeading(ref heading);
                    PoseData flashPose = new PoseData(colourImage.X, colourImage.Y, colourImage.Z, 0, 0, heading, true);
                    string scanName = CreateScanName(doColourising, i);

                    if (!ProcessStaticScanWithFlash(lasFile, staticScansIndices[i].ToArray(), flashPose, imagePoseFileContents, colourImage, scanName, header, out StaticScanInfo staticScanInfo, out errorMessage))
                    {
                        return false;
                    }

                    staticScans.Add(staticScanInfo);
                    pointOfViewPositions.Add(flashPose);
                }
                else
                {
                    // Reached when flashing and colourisation is off, no image was selected for
                    // this event, or the selected image file failed the readability check (which
                    // already logged a warning).
                    GeoXYZDataPoint origin = staticEvents[i].StaticPoint;
                    PoseData flashPose = new PoseData(origin.X, origin.Y, origin.Z);

                    string scanName = CreateScanName(doColourising, i);
                    if (!ProcessStaticScanWithFlash(lasFile, flashPose, staticScansIndices[i].ToArray(), scanName, header, out StaticScanInfo staticScanInfo, out errorMessage))
                    {
                        return false;
                    }

                    staticScans.Add(staticScanInfo);
                    pointOfViewPositions.Add(flashPose);
                }

                m_Logger.Info($"Finished processing static scan {i + 1:00}. {timeStart.FormatProcessingTime("Elapsed time")}");
                m_Logger.SkipLine();
            }

            // Runs even if every event was skipped, so the gs-static file and manifest are still
            // written, possibly with empty lists.
            return WritePostProcessingFiles(staticScans, remainingIndices, pointOfViewPositions, imagePoseFileContents, out errorMessage);
        }

        /// <summary>
        /// Wraps GetStaticScanPeriods. It returns true only when at least one event was found, and
        /// traces each static point to three decimals.
        /// </summary>
        private bool GetStaticsScanInfo(out List<StaticEventProperties> staticEvents, out bool exitSuccessfully, out string errorMessage)
        {
            exitSuccessfully = false;

            if (!GetStaticScanPeriods(out staticEvents, out bool noUserEvents, out errorMessage))
            {
                m_Logger.Error(errorMessage);
                exitSuccessfully = true;
                return false;
            }

            if(noUserEvents)
            {
                exitSuccessfully = true;
                return false;
            }

            m_Logger.Info($"Found {staticEvents.Count} static scans");
            m_Logger.Trace("Static points for each scan in X, Y, Z format...");
            for (int i = 0; i < staticEvents.Count; i++)
            {
                m_Logger.Trace($"Scan {i + 1:00}: {staticEvents[i].StaticPoint.X:F3}, {staticEvents[i].StaticPoint.Y:F3}, {staticEvents[i].StaticPoint.Z:F3}");
            }

            return true;
        }

        /// <summary>
        /// Builds the trajectory reader from the detected format, reads it, fits a cubic Hermite
        /// spline and derives events against that spline. No user events gives true with
        /// noUserEvents set; otherwise the event list must be non-empty.
        /// </summary>
        private bool GetStaticScanPeriods(out List<StaticEventProperties> staticEvents, out bool noUserEvents, out string errorMessage)
        {
            staticEvents = null;
            noUserEvents = false;

            if (!CreateTrajectoryFile(out TrajectoryDataFile trajectoryFile, out errorMessage))
            {
                return false;
            }

            if (!trajectoryFile.Read(out errorMessage))
            {
                return false;
            }

            // Filled by CreateTrajectorySpline through ref; DeriveStaticsFromUserEvents evaluates
            // it to place each user event on the trajectory.
            CubicHermiteSpline<GeoXYZDataPoint> trajectoryCubicHermiteSpline = default;
            if (!trajectoryFile.CreateTrajectorySpline(ref trajectoryCubicHermiteSpline, ref errorMessage))
            {
                return false;
            }

            if (!DeriveStaticsFromUserEvents(trajectoryCubicHermiteSpline, out staticEvents, out noUserEvents, out errorMessage))
            {
                return false;
            }

            if (noUserEvents)
            {
                return true;
            }

            if (staticEvents.Count == 0)
            {
                errorMessage = "Could not find any stationary periods in this dataset.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// The GSTraj format is tried before the Revo format. The TrajectoryDataFile created first
        /// is kept only when neither format matches, and the method then returns false.
        /// </summary>
        private bool CreateTrajectoryFile(out TrajectoryDataFile trajectoryFile, out string errorMessage)
        {
            string trajPath = m_StaticExtractionSettings.TrajectoryFileIn;
            trajectoryFile = new TrajectoryDataFile(trajPath);
            if (GSTrajTrajectoryPoint.IsAValidTrajectoryFile(trajPath, out errorMessage))
            {
                trajectoryFile = new GSTrajFile(trajPath);
            }
            else if (RevoTrajectoryPoint.IsAValidTrajectoryFile(trajPath, ref errorMessage))
            {
                trajectoryFile = new RevoTrajFile(trajPath);
            }
            else
            {
                // Replaces whatever detail the two format checks put in errorMessage.
                errorMessage = "Invalid trajectory file";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when colourisation is switched on, its inputs validate and the vision
        /// file loads. Any failure is logged as a warning and processing continues uncoloured, with
        /// imagePoseFileContents set to null.
        /// </summary>
        private bool CheckColourisation(out ImagePoseFileContents imagePoseFileContents)
        {
            if (m_ColouriserProcessorSettings.PerformColourise)
            {
                if (!ValidateColouriserInputs(out string errorMessage))
                {
                    m_Logger.Warning("Colourisation is turned on but will not be performed due to invalid parameters: " + errorMessage);
                }
                else if (!GetColouriserInputs(out imagePoseFileContents, out errorMessage))
                {
                    m_Logger.Warning("Colourisation is turned on but will not be performed due to invalid parameters: " + errorMessage);
                }
                else
                {
                    return true;
                }
            }

            imagePoseFileContents = null;
            return false;
        }


        /// <summary>
        /// The vision file must be readable. A mask named "custom" in any letter case requires a
        /// calibration file, and a calibration file, when given, must be readable.
        /// </summary>
        private bool ValidateColouriserInputs(out string errorMessage)
        {
            if (!FileUtilities.ValidateFileForReading(m_ColouriserProcessorSettings.VisionFileInPath, "gs-Vision", out errorMessage))
            {
                return false;
            }

            // ToLower makes "Custom" and "CUSTOM" count the same as "custom".
            if (!string.IsNullOrEmpty(m_ColouriserProcessorSettings.MaskName) &&
                m_ColouriserProcessorSettings.MaskName.ToLower() == "custom" &&
                string.IsNullOrWhiteSpace(m_ColouriserProcessorSettings.CameraCalibrationFilePath))
            {
                errorMessage =
                    "A custom mask name has been defined but no camera calibration file has been set";
                return false;
            }

            if (!string.IsNullOrWhiteSpace(m_ColouriserProcessorSettings.CameraCalibrationFilePath) &&
                !FileUtilities.ValidateFileForReading(m_ColouriserProcessorSettings.CameraCalibrationFilePath, "camera calibration", out errorMessage))
            {
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        private bool GetColouriserInputs(out ImagePoseFileContents imagePoseFileContents, out string errorMessage)
        {

            if (!ReadVisionFile(out imagePoseFileContents, out errorMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any non-empty error text from the JSON reader counts as failure. The image directory is
        /// then resolved relative to the vision file's folder using ImageBasePath from the file's
        /// metadata, and it must exist.
        /// </summary>
        private bool ReadVisionFile(out ImagePoseFileContents imagePoseFileContents, out string errorMessage)
        {
            imagePoseFileContents = JsonFileIO<ImagePoseFileContents>.ReadFromFile(m_ColouriserProcessorSettings.VisionFileInPath, "Vision File", out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                return false;
            }

            // This should have been handled already in the FlashUI. This is to stop the Flash from running standalone
            string visionFileDirectory = Path.GetDirectoryName(m_ColouriserProcessorSettings.VisionFileInPath);
            string imageDirectory = Path.Combine(visionFileDirectory, imagePoseFileContents.MetaData.FileInfo.ImageBasePath);
            if (!Directory.Exists(imageDirectory))
            {
                errorMessage = $"Image file directory could not be found: {imageDirectory}";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the diagnostics file's user event timestamps, drops duplicates, finds the
        /// stationary period containing each event and places each surviving event on the
        /// trajectory spline. Each StaticEventProperties pairs an event time, its period and its
        /// static point.
        /// </summary>
        private bool DeriveStaticsFromUserEvents(CubicHermiteSpline<GeoXYZDataPoint> trajectoryCubicHermiteSpline, out List<StaticEventProperties> staticEvents,out bool noUserEvents, out string errorMessage)
        {
            List<ControlPoint> controlPoints = null;
            IList<StaticPeriod> containingStaticPeriods = null;
            IList<GeoXYZDataPoint> staticPoints = null;
            staticEvents = null;
            noUserEvents = false;

            DiagnosticsFile diagnosticsFile = new DiagnosticsFile(m_StaticExtractionSettings.DiagnosticsFileIn);
            if (!diagnosticsFile.Read(out errorMessage))
            {
                return false;
            }

            List<double> userEventTimestamps = null;
            if (!diagnosticsFile.GetUserEventTimestamps(ref userEventTimestamps, ref errorMessage))
            {
                return false;
            }

            // An empty event list is not an error: noUserEvents makes Process exit with true
            // without producing scans.
            if (userEventTimestamps.Count == 0)
            {
                m_Logger.Warning("No static user events are present in the diagnostics file - Flash will not be performed.");
                noUserEvents = true;
                return true;
            }

            // Remove duplicate user events
            userEventTimestamps = userEventTimestamps.Distinct().ToList();
            // Kept as the count after de-duplication, for the kept-versus-total log line below.
            int userEventsCount = userEventTimestamps.Count;

            if (userEventsCount == 0)
            {
                errorMessage = "No static user events present during the scan";
                return false;
            }

            RevoTrajectoryPoint[] trajectoryPoints = null;
            double[] values = null;
            // userEventTimestamps is both an input and a ref output here, so after this call it
            // holds the events this step kept, aligned with containingStaticPeriods.
            if (!TrajectoryMaths.FindStaticAndEventPeriods(m_StaticExtractionSettings.TrajectoryFileIn, s_VelocitySmoothingCount,
                    m_StaticExtractionSettings.VelocityThreshold,
                    m_StaticExtractionSettings.MinimumStaticDurationS,
                    m_StaticExtractionSettings.IncludeAtStart,
                    m_StaticExtractionSettings.IncludeAtEnd,
                    userEventTimestamps, 0,
                    0,
                    m_StaticExtractionSettings.RequireStationaryScanner,
                    ref trajectoryPoints, ref values, ref containingStaticPeriods, ref userEventTimestamps, ref errorMessage))
            {
                return false;
            }

            // Unlike a missing event list, finding events without any usable period is a failure.
            if (containingStaticPeriods == null || containingStaticPeriods.Count == 0)
            {
                errorMessage = "No static time periods of sufficient duration could be derived using the user events";
                return false;
            }

            // This may drop events and updates userEventTimestamps through ref. The loop below
            // finds each remaining event's static period by its position in the list before the
            // call.
            List<double> eventTimestampsWithPeriods = new List<double>(userEventTimestamps);
            // The null last argument is passed through unchanged.
            if (!TrajectoryMaths.GetUserEventControlPointsOnTrajectory(trajectoryCubicHermiteSpline, ref userEventTimestamps, ref controlPoints, ref errorMessage, null))
            {
                return false;
            }

            int controlPointCount = userEventTimestamps.Count;
            m_Logger.Info($"{controlPointCount} out of {userEventsCount} user events were kept..");

            // controlPoints follows the order of the remaining timestamps, so staticPoints[i]
            // belongs to userEventTimestamps[i].
            staticPoints = controlPoints.Select(x => x.Position).ToList();

            staticEvents = new List<StaticEventProperties>(controlPointCount);
            for(int i = 0; i < controlPointCount; i++)
            {
                // Example: if the copy holds [10, 25, 40] with periods [P0, P1, P2] and event 25
                // was dropped, the remaining [10, 40] map to P0 and P2 via IndexOf. This relies on
                // the timestamps being distinct, which the earlier Distinct ensures.
                staticEvents.Add(new StaticEventProperties(userEventTimestamps[i], containingStaticPeriods[eventTimestampsWithPeriods.IndexOf(userEventTimestamps[i])], staticPoints[i]));
            }

            return true;
        }

        

        /// <summary>
        /// Picks one colour image per event and stores it in SelectedStaticImage. Events without a
        /// usable image or calibration are left untouched, and those events later take the
        /// uncoloured flash path.
        /// </summary>
        private void SetStaticImages(ImagePoseFileContents imagePoseFileContents, List<StaticEventProperties> staticEvents)
        {
            // Carries the previous event's window end, so each window starts after it and windows
            // never overlap.
            double lastPeriodEnd = double.MinValue;

            for (int i = 0; i < staticEvents.Count; i++)
            {
                // Example: events at 100 and 130, 5 s before, 10 s after, first period ending at
                // 112. The first window runs from 95 to max(110, 112) = 112, capped at 129.9 and
                // so 112. The second starts at max(125, 112.1) = 125.
                double startOfPeriod = Math.Max(staticEvents[i].UserEventTime - m_StaticExtractionSettings.WindowExtentBeforeUserEvent, lastPeriodEnd + 0.1);
                double endOfPeriod = Math.Max(staticEvents[i].UserEventTime + m_StaticExtractionSettings.WindowExtentAfterUserEvent, staticEvents[i].StaticTimePeriod.EndTime);
                int nextEvent = i + 1;
                if (nextEvent < staticEvents.Count)
                {
                    // Stops this window 0.1 s before the next user event, so an image from the
                    // next stop cannot be chosen.
                    endOfPeriod = Math.Min(endOfPeriod, staticEvents[nextEvent].UserEventTime - 0.1);
                }

                // Updated even when no image is found below, so later windows still avoid this
                // one.
                lastPeriodEnd = endOfPeriod;

                ImagePose colourImage = null;
                // With the high-resolution option on, the first high-resolution image in the
                // window is preferred.
                if (m_ColouriserProcessorSettings.ColouriserWithHiRes)
                {
                    FlashProcessorUtilities.GetFirstImagePose(imagePoseFileContents, ImageType.HI_RES, startOfPeriod, endOfPeriod, out colourImage);
                }

                // Fallback chain: first the central low-resolution image between the event time
                // and the period end (capped before the next event), then the first image of any
                // kind in the full window. If both fail, the event is skipped with a warning.
                if (colourImage == null)
                {
                    double eventTime = staticEvents[i].UserEventTime;
                    double endEventTime = staticEvents[i].StaticTimePeriod.EndTime;
                    if (nextEvent < staticEvents.Count)
                    {
                        endEventTime = Math.Min(endEventTime, staticEvents[nextEvent].UserEventTime - 0.1);
                    }

                    if (!FlashProcessorUtilities.GetCentralLowResImagePose(imagePoseFileContents, eventTime, endEventTime, out colourImage) &&
                        !FlashProcessorUtilities.GetFirstImagePose(imagePoseFileContents, startOfPeriod, endOfPeriod, out colourImage))
                    {
                        m_Logger?.Warning("Could not find any suitable images during a stationary period - colourisation will not be performed for a static event");
                        continue;
                    }

                    // This warning is issued only for HORIZON scanner data when high resolution
                    // was requested but a standard image was used.
                    if (m_ColouriserProcessorSettings.ColouriserWithHiRes &&
                        imagePoseFileContents.MetaData.Source.ScannerType == PoseFileScannerType.HORIZON)
                    {
                        m_Logger?.Warning("Could not find any high resolution images during the stationary period - using a standard resolution image");
                    }
                }

                // The matrix is read from the shared metadata for each event. A failure here skips
                // the event even though an image was found.
                if (!imagePoseFileContents.MetaData.GetCameraCalibrationMatrix(out Matrix<double> cameraCalibrationMatrix, out string errorMessage))
                {
                    m_Logger?.Warning($"Could not validate Camera Calibration Matrix - colourisation will not be performed for a static event: {errorMessage}");
                    continue;
                }

                // The pose is replaced by the product of the calibration matrix and the pose only
                // when the matrix is not identity, so an identity calibration leaves the pose
                // unchanged.
                if (!cameraCalibrationMatrix.IsIdentity())
                {
                    colourImage = cameraCalibrationMatrix * colourImage;
                }

                staticEvents[i].SelectedStaticImage = colourImage;
            }
        }

        private void AdjustStaticPeriods(List<StaticEventProperties> staticEvents)
        {
            for (int i = 0; i < staticEvents.Count; i++)
            {
                AdjustStaticPeriod(staticEvents[i]);
            }
        }

        /// <summary>
        /// Widens the event's period just enough to include the selected image time and never
        /// shrinks it. Example: period 100–112 with an image at 114 becomes 100–114. Events without
        /// an image are unchanged.
        /// </summary>
        private void AdjustStaticPeriod(StaticEventProperties staticEvent)
        {
            ImagePose image = staticEvent.SelectedStaticImage;

            if (image != null)
            {
                if (image.Time > staticEvent.StaticTimePeriod.EndTime)
                {
                    // The new period keeps the original start; the two -1 arguments are passed as
                    // given.
                    staticEvent.StaticTimePeriod = new StaticPeriod(staticEvent.StaticTimePeriod.StartTime, image.Time, -1, -1);
                }
                else if (image.Time < staticEvent.StaticTimePeriod.StartTime)
                {
                    staticEvent.StaticTimePeriod = new StaticPeriod(image.Time, staticEvent.StaticTimePeriod.EndTime, -1, -1);
                }
            }
        }

        /// <summary>
        /// Pairs each image pose with its full file path under the image directory, for attaching
        /// to the E57 output. Returns null when the vision path is empty, no vision data was loaded
        /// or the directory is missing.
        /// </summary>
        private List<(string imagePath, ImagePose imagePose)> GetAllImagesFromScan(ImagePoseFileContents imagePoseFileContents)
        {
            List<(string imagePath, ImagePose imagePose)> allImages = null;

            if (!string.IsNullOrEmpty(m_ColouriserProcessorSettings.VisionFileInPath) && imagePoseFileContents != null)
            {
                string visionFileDirectory = Path.GetDirectoryName(m_ColouriserProcessorSettings.VisionFileInPath);
                string imageDirectory = Path.Combine(visionFileDirectory, imagePoseFileContents.MetaData.FileInfo.ImageBasePath);
                
                if (Directory.Exists(imageDirectory))
                {
                    allImages = imagePoseFileContents.ImagePoseData.Select(x => (Path.Combine(imageDirectory, x.FileName), x)).ToList();
                }
            }

            return allImages;
        }

        /// <summary>
        /// Flattens the periods into (start, end) tuples in event order and lets
        /// ReadPointCloudSplits read the cloud and split its indices, logging progress through
        /// m_Logger.
        /// </summary>
        private bool ExtractStatics(List<StaticPeriod> staticPeriods, out LasPointReaderArrayTimeAndIntensity reader, out List<int>[] staticScansIndices, out List<int> remainingIndices, out laszip_header header, out string errorMessage)
        {
            List<(double start, double end)> periods = new List<(double, double)>();
            for (int i = 0; i < staticPeriods.Count; i++)
            {
                periods.Add((staticPeriods[i].StartTime, staticPeriods[i].EndTime));
            }

            reader = new LasPointReaderArrayTimeAndIntensity();
            if (!FlashPointCloudReadWrite.ReadPointCloudSplits(m_FlashProcessorSettings.PointCloudFileInPath, periods, ref reader, out header, out staticScansIndices, out remainingIndices,
                    out errorMessage, msg => m_Logger.Info(msg)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always "S", then "F" when flashing and "C" when colouring; flash with colour gives
        /// "SFC".
        /// </summary>
        private string GetFilenameIdentifier(bool applyColourisation)
        {
            string identifiers = "S";
            if (m_FlashProcessorSettings.PerformFlash)
            {
                identifiers += "F";
            }
            if (applyColourisation)
            {
                identifiers += "C";
            }
            return identifiers;
        }

        /// <summary>
        /// Writes the scan beside the output cloud under the scan name. The indices are sorted
        /// ascending before being passed to the sorted-points writer.
        /// </summary>
        private bool ProcessStaticScanWithoutFlash(List<int> staticScanIndices, string scanName, out StaticScanInfo staticScan, out string errorMessage)
        {
            // Change the file name of the output
            string staticScanFilePath = m_FlashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(scanName);

            if (!LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(m_FlashProcessorSettings.PointCloudFileInPath, staticScanFilePath, 
                    staticScanIndices.OrderBy(x => x).ToList(), out errorMessage,msg => m_Logger.Info(msg)))
            {
                staticScan = null;
                return false;
            }

            staticScan = new StaticScanInfo() { StaticScanFilePath = staticScanFilePath };
            return true;
        }

        /// <summary>
        /// Builds a sub-cloud whose position k is input point staticScanIndices[k], colours it,
        /// optionally range-filters it and writes the kept points by their input-cloud indices.
        /// </summary>
        private bool ProcessStaticScanWithoutFlash(LasPointReaderArrayTimeAndIntensity reader, Vector<double> scannerPosition, int[] staticScanIndices, ImagePoseFileContents imagePoseFileContents, StaticPeriod staticPeriod, string scanName, out StaticScanInfo staticScan, out string errorMessage)
        {
            staticScan = null;

            // The resulting arrays are indexed 0..n-1 in the order of staticScanIndices, not by
            // input-cloud index.
            PointCloudUtilities.OrderedCloudToSubCloud(reader.XValues, reader.YValues, reader.ZValues, staticScanIndices, out double[] xValues, out double[] yValues, out double[] zValues);

            PointCloudData pointCloudData = new PointCloudData
            {
                XValues = xValues,
                YValues = yValues,
                ZValues = zValues
            };

            // If the colouriser is not turned on, then colours will be null for the pointCloudData
            if (!FlashProcessorUtilities.ColouriseStatic(m_ColouriserProcessorSettings,
                    imagePoseFileContents,
                    staticPeriod,
                    m_Logger,
                    ref pointCloudData,
                    out int[] indicesToWrite,
                    out ImagePose colourImage,
                    out errorMessage))
            {
                return false;
            }

            // An empty result only logs a warning here. Without a range filter, the write below
            // still runs with no points.
            if (indicesToWrite.Length == 0)
            {
                m_Logger.Warning("No points available to write. All uncoloured points have been removed. Moving to next scan.");
            }

            // Range filtering is measured from the static point and is applied only when distance
            // extents are configured.
            if (m_FlashProcessorSettings.PointDistanceExtents != null && scannerPosition != null)
            {
                FlashProcessorUtilities.FilterByRange(m_FlashProcessorSettings.PointDistanceExtents, scannerPosition, pointCloudData, m_Logger, ref indicesToWrite);
                if (indicesToWrite.Length == 0)
                {
                    // No points within range counts as success, with staticScan left null.
                    return true;
                }
            }

            // Compacts colours to the front and maps sub-cloud positions back to input-cloud
            // indices. Example: staticScanIndices [50, 70, 90] and kept [0, 2] give colours from
            // positions 0 and 2 and indices [50, 90]. The in-place move needs each kept position
            // to be at or after its new slot, as with ascending indices.
            for (int i = 0; i < indicesToWrite.Length; i++)
            {
                pointCloudData.RGB[i] = pointCloudData.RGB[indicesToWrite[i]];
                indicesToWrite[i] = staticScanIndices[indicesToWrite[i]];
            }

            // The writer builds the output path itself and returns it through staticScanFilePath.
            if (!FlashPointCloudReadWrite.ReadWritePointCloud(m_Logger, m_FlashProcessorSettings, pointCloudData.RGB, indicesToWrite, scanName, out string staticScanFilePath, out errorMessage))
            {
                return false;
            }

            staticScan = FlashProcessorUtilities.CreateStaticScanInfo(imagePoseFileContents, m_ColouriserProcessorSettings, colourImage, staticScanFilePath);

            return true;
        }

        /// <summary>
        /// Uncoloured flash: runs the flash, takes indices into its reconstructed data,
        /// range-filters from the flash pose and writes LAZ plus optional structured indices.
        /// </summary>
        private bool ProcessStaticScanWithFlash(LasPointReaderArrayTimeAndIntensity reader, PoseData flashPose, int[] staticScanIndices, string scanName, laszip_header header,
            out StaticScanInfo staticScan, out string errorMessage)
        {
            if (!PerformFlash(reader, flashPose, staticScanIndices, scanName, header, out PointCloudData pointCloudData, out List<(int row, int column)> emptyCells, out errorMessage))
            {
                staticScan = null;
                return false;
            }

            int[] indicesToWrite = FlashProcessorUtilities.GeneratePointIndices(pointCloudData);

            StaticScanInfo currentStaticScan = new StaticScanInfo();

            if (m_FlashProcessorSettings.PointDistanceExtents != null)
            {
                FlashProcessorUtilities.FilterByRange(m_FlashProcessorSettings.PointDistanceExtents, flashPose.ToTranslationVector(), pointCloudData, m_Logger, ref indicesToWrite);
                // No points within range counts as success with a null scan, and nothing is
                // written.
                if (indicesToWrite.Length == 0)
                {
                    staticScan = null;
                    return true;
                }
            }

            string staticScanFilePath = m_FlashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(scanName);
            if (!WriteFlashData(staticScanFilePath, pointCloudData, header, indicesToWrite, emptyCells, out errorMessage))
            {
                staticScan = null;
                return false;
            }

            currentStaticScan.StaticScanFilePath = staticScanFilePath;

            staticScan = currentStaticScan;
            return true;
        }

        /// <summary>
        /// Coloured flash: colourisation runs before the range filter and already drops masked
        /// points. If the image cannot be read, the scan is still written, without an image
        /// reference.
        /// </summary>
        private bool ProcessStaticScanWithFlash(LasPointReaderArrayTimeAndIntensity reader, int[] staticScanIndices, PoseData flashPose, ImagePoseFileContents imagePoseFileContents, ImagePose imagePose,
            string scanName, laszip_header header, out StaticScanInfo staticScan, out string errorMessage)
        {
            if (!PerformFlash(reader, flashPose, staticScanIndices, scanName, header, out PointCloudData pointCloudData, out List<(int row, int column)> emptyCells, out errorMessage))
            {
                staticScan = null;
                return false;
            }

            int[] indicesToWrite = FlashProcessorUtilities.GeneratePointIndices(pointCloudData);

            // On success the scan info carries the image reference for this scan; otherwise only
            // the file path is recorded. Both use the same path.
            if (FlashColourisation(imagePoseFileContents, imagePose, pointCloudData, ref indicesToWrite))
            {
                string staticScanFilePath = m_FlashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(scanName);
                staticScan = FlashProcessorUtilities.CreateStaticScanInfo(imagePoseFileContents, m_ColouriserProcessorSettings, imagePose, staticScanFilePath);
            }
            else
            {
                string staticScanFilePath = m_FlashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(scanName);
                staticScan = new StaticScanInfo { StaticScanFilePath = staticScanFilePath, };
            }

            if (m_FlashProcessorSettings.PointDistanceExtents != null)
            {
                FlashProcessorUtilities.FilterByRange(m_FlashProcessorSettings.PointDistanceExtents, flashPose.ToTranslationVector(), pointCloudData, m_Logger, ref indicesToWrite);
                if (indicesToWrite.Length == 0)
                {
                    staticScan = null;
                    return true;
                }
            }

            // Uses the path stored in staticScan, so staticScan must be set by one of the branches
            // above.
            return WriteFlashData(staticScan.StaticScanFilePath, pointCloudData, header, indicesToWrite, emptyCells, out errorMessage);
        }

        /// <summary>
        /// Runs the flash over the event's indices, viewed from staticPosition. It writes stage and
        /// final debug output under the scan name, then reconstructs the result array and collects
        /// its empty cells for structured E57 output.
        /// </summary>
        private bool PerformFlash(LasPointReaderArrayTimeAndIntensity reader, PoseData staticPosition, int[] staticScanIndices, string scanName, laszip_header header, out PointCloudData pointCloudData, 
            out List<(int row, int column)> emptyCells, out string errorMessage)
        {
            // Alongside the event's indices, it passes every index 0..reader.Count-1 with the
            // total count.
            VelnonorFlash<LasPointReaderArrayTimeAndIntensity> flash = new VelnonorFlash<LasPointReaderArrayTimeAndIntensity>(reader,
                staticScanIndices, staticScanIndices.Length,
                Enumerable.Range(0, reader.Count).ToArray(), reader.Count,
                m_FlashProcessorSettings, m_Logger);

            flash.SetPointOfView(staticPosition);

            // Called for each intermediate stage; the stage name and scan name are passed on to
            // WriteDebugs.
            flash.DebugStageResults = (stageResults, stageName) =>
            {
                FlashPointCloudReadWrite.WriteDebugs(m_Logger, stageResults, m_FlashProcessorSettings, stageName, scanName, header);
            };

            flash.Run(out FlashResults flashResults);

            FlashPointCloudReadWrite.WriteDebugs(m_Logger, flashResults, m_FlashProcessorSettings, "Final", scanName, header);

            // Failure leaves emptyCells null and returns the reconstruction error.
            if (!flashResults.ReconstructArray(out pointCloudData, out errorMessage))
            {
                emptyCells = null;
                return false;
            }

            emptyCells = flashResults.GetEmptyCells();

            return true;
        }

        /// <summary>
        /// Colours flash points from a panoramic image. It keeps in indicesToWrite only the points
        /// whose pixel lies outside the mask polygon, and returns false without changes if the
        /// image cannot be read.
        /// </summary>
        private bool FlashColourisation(ImagePoseFileContents imagePoseFileContents, ImagePose imagePose, PointCloudData pointCloudData, ref int[] indicesToWrite)
        {
            // Initialise colour images
            if (!ColouriserUtilities.ReadJpeg(
                    FlashProcessorUtilities.GetImageFilePath(imagePoseFileContents, m_ColouriserProcessorSettings, imagePose),
                    msg => m_Logger.Info(msg), out Mat imageMat, out string errorMessage))
            {
                m_Logger.Warning("Image could not be read - Colourisation will not be performed: " + errorMessage);
                return false;
            }

            // A null vertex set means no mask is applied.
            FlashProcessorUtilities.GetMask(m_ColouriserProcessorSettings, imagePoseFileContents, imagePose, m_Logger, out GarviTor.Vision.Calibration.VertexSet vertexSet);
            bool doMask = vertexSet != null;
            Polygon2D polygon2D = null;
            if (doMask)
            {
                polygon2D = new Polygon2D(vertexSet.Vertices.Select(point => new Point2D(point.X, point.Y)).ToList());
            }

            // GET COLOURS
            pointCloudData.RGB = new ushort[pointCloudData.XValues.Length][];

            // The pose matrix is inverted below to move world points into the image pose's frame.
            Matrix<double> poseMatrix = imagePose.CreateTransformationMatrix();

            // The image width is treated as spanning 2π radians and the height π, so an
            // 8192-pixel-wide image gives 8192 / (2π) ≈ 1303.8 pixels per radian horizontally.
            double secondsPerPixel = imageMat.Cols / (2 * Math.PI);
            double degreesPerPixel = imageMat.Rows / Math.PI;

            // Write pointer for compacting kept indices; it never passes newIndex, so rewriting
            // the array in place is safe.
            int indicesToWriteIndex = 0;
            int column = 0;
            int row = 0;
            double ignored = 0;
            // RGB is indexed by the reconstructed point index, not compacted, so points not listed
            // keep a null entry.
            for (int newIndex = 0; newIndex < indicesToWrite.Length; newIndex++)
            {
                // Convert index
                int indexToGeo = indicesToWrite[newIndex];

                double x = pointCloudData.XValues[indexToGeo];
                double y = pointCloudData.YValues[indexToGeo];
                double z = pointCloudData.ZValues[indexToGeo];

                PointUtilities.TransformBy(x, y, z, poseMatrix.Inverse(), out x, out y, out z);

                // Fills column and row by ref from the frame-local point; the third output is not
                // used.
                ColouriserUtilities.DeriveImagePoints(x, y, z,
                    secondsPerPixel,
                    degreesPerPixel, ref column, ref row, ref ignored);


                // Mask waypoints out of the flash file
                if (doMask && polygon2D.EnclosesPoint(new Point2D(column, row)))
                {
                    // Points whose pixel falls inside the mask are skipped, so they are not copied
                    // forward and are dropped from the output.
                    continue;
                }

                // Channels are read in order 2, 1, 0, turning OpenCV's usual BGR layout into RGB;
                // each value stays in 0–255.
                Vec3b colour = imageMat.At<Vec3b>(row, column);
                pointCloudData.RGB[indexToGeo] = new ushort[] { colour[2], colour[1], colour[0] };
                indicesToWrite[indicesToWriteIndex++] = indexToGeo;
            }

            // Trims the array to the points that were coloured.
            Array.Resize(ref indicesToWrite, indicesToWriteIndex);

            return true;
        }

        /// <summary>
        /// Writes the LAZ file, with colour only when RGB was allocated. For structured E57 output
        /// it also checks the cell total against m_Resolution and writes temporary structured
        /// indices. Problems in the E57 step are only logged, and the method still returns true.
        /// </summary>
        private bool WriteFlashData(string filePath, PointCloudData pointCloudData, laszip_header header, int[] indicesToWrite, List<(int row, int column)> emptyCells, out string errorMessage)
        {
            // indicesToWrite is passed by ref, so the indices used for the structured file are
            // those after the LAZ writer returns.
            if (!FlashPointCloudReadWrite.WritePointCloudLaz(m_Logger, filePath, pointCloudData, header, pointCloudData.RGB != null, ref indicesToWrite, out errorMessage))
            {
                return false;
            }

            // Structured point clouds in e57 files
            if (m_FlashProcessorSettings.WriteStructuredE57)
            {
                // Filled cells plus empty cells should equal m_Resolution; a mismatch is only
                // reported.
                if (emptyCells.Count + pointCloudData.RowIndices.Length != m_Resolution)
                {
                    m_Logger.Warning($"There is a mismatch between the expected resolution and the actual pixel count. " +
                                     $"Pixel count: {emptyCells.Count + pointCloudData.RowIndices.Length:n0}, expected resolution: {m_Resolution:n0}");
                }

                
                if (!FlashPointCloudReadWrite.WriteTemporaryStructuredIndices(filePath, pointCloudData.RowIndices, pointCloudData.ColumnIndices, indicesToWrite, emptyCells, out _, out errorMessage))
                {
                    m_Logger.Warning(errorMessage);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the outputs in a fixed order: gs-static file, E57 files when enabled, the
        /// manifest always, and the Remaining cloud only when flash is off. Any failure stops the
        /// later steps.
        /// </summary>
        private bool WritePostProcessingFiles(List<StaticScanInfo> staticScans, List<int> remainingIndices, List<PoseData> pointOfViewPositions,
            ImagePoseFileContents imagePoseFileContents, out string errorMessage)
        {
            // 6. Write out the data points with the gs-static file
            if (!WriteGsStaticFile(staticScans, out errorMessage))
            {
                return false;
            }

            // Stays empty when E57 output is off, so the manifest is then written with no entries.
            List<E57ManifestScanInfo> e57ScanInfoList = new List<E57ManifestScanInfo>();

            // 7. Refine e57 files
            if (m_FlashProcessorSettings.WriteStructuredE57)
            {
                List<(string imagePath, ImagePose imagePose)> allImages = null;

                // Images are gathered only when they are to be attached to the additional cloud;
                // otherwise null is passed.
                if (m_FlashProcessorSettings.E57AttachImagesToAdditionalCloud)
                {
                    allImages = GetAllImagesFromScan(imagePoseFileContents);
                }

                // This step includes normalisation of point clouds to nadir. 
                if (!FlashPointCloudReadWrite.WriteE57(m_FlashProcessorSettings, staticScans, pointOfViewPositions, m_Logger, out e57ScanInfoList, out errorMessage, allImages))
                {
                    return false;
                }
            }

            // 7. Write out e57-manifest
            if (!WriteE57Manifest(e57ScanInfoList, out errorMessage))
            {
                return false;
            }

            // 8. Write remaining point as remaining laz
            if (!m_FlashProcessorSettings.PerformFlash)
            {
                m_Logger.Info("Writing the Remaining point cloud....");
                // Built from the full output path, unlike per-scan names, which are built from the
                // name without extension.
                string remainingPointsPath = m_FlashProcessorSettings.PointCloudFileOutPath.AppendToFileName("_" + s_RemainingPointsScanPostfix);
                if (!LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(m_FlashProcessorSettings.PointCloudFileInPath, remainingPointsPath,
                        remainingIndices, out errorMessage, msg => m_Logger.Info(msg)))
                {
                    return false;
                }
            }

            // Cleared because errorMessage may still hold text from the steps above.
            errorMessage = "";
            return true;
        }

        private bool WriteGsStaticFile(List<StaticScanInfo> staticScans, out string errorMessage)
        {
            string directoryPath = Path.GetDirectoryName(m_FlashProcessorSettings.PointCloudFileOutPath);
            // Example: output cloud "site.laz" gives "site-static-scans.gs-static" in the same
            // folder.
            string filename = Path.GetFileNameWithoutExtension(m_FlashProcessorSettings.PointCloudFileOutPath) + "-static-scans.gs-static";
            string gsStaticFilePath = Path.Combine(directoryPath, filename);

            StaticScanInfoFile gsStaticFile = new StaticScanInfoFile(gsStaticFilePath)
            {
                FileContents = staticScans
            };

            return gsStaticFile.Write(out errorMessage);
        }

        private bool WriteE57Manifest(List<E57ManifestScanInfo> e57ScanInfoList, out string errorMessage)
        {
            string directoryPath = Path.GetDirectoryName(m_FlashProcessorSettings.PointCloudFileOutPath);
            // Example: output cloud "site.laz" gives "site.e57-manifest" in the same folder.
            string filename = Path.GetFileNameWithoutExtension(m_FlashProcessorSettings.PointCloudFileOutPath) + ".e57-manifest";
            string e57ManifestFilePath = Path.Combine(directoryPath, filename);

            E57ManifestFile e57ManifestFile = new E57ManifestFile(e57ManifestFilePath)
            {
                FileContents = e57ScanInfoList
            };

            return e57ManifestFile.Write(out errorMessage);
        }

        private string CreateScanName(bool isColour, int scanNumber)
        {
            string identifiers = GetFilenameIdentifier(isColour);
            // Example: output "site.laz", flash on, colour off, scanNumber 2 gives "site_SF03".
            return $"{Path.GetFileNameWithoutExtension(m_FlashProcessorSettings.PointCloudFileOutPath)}_{identifiers}{scanNumber + 1:00}";
        }

        /// <summary>
        /// Resolves the image's file path and returns false with a warning when it cannot be read.
        /// The flash then proceeds uncoloured from the static point.
        /// </summary>
        private bool ValidateImageForReadingWarning(ImagePoseFileContents imagePoseFileContents, ImagePose imagePose)
        {
            if (!FileUtilities.ValidateFileForReading(
                    FlashProcessorUtilities.GetImageFilePath(imagePoseFileContents, m_ColouriserProcessorSettings,
                        imagePose),
                    "Image", out string errorMessage))
            {
                m_Logger.Warning("Image could not be read - Colourisation will not be performed: " + errorMessage);
                return false;
            }

            return true;
        }
    }
}
