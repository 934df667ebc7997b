/*
 * Builds camera image pose files by matching image times against a scanner trajectory and placing
 * a camera pose at each matched image. CreateFiles runs the steps in a fixed order: it validates
 * inputs, creates output folders, reads the trajectory, and collects and sorts image times, either
 * from a timing file or from image file names shifted by video or diagnostics times. It then loads
 * calibration if a file is given, thins the images by sampling, matches them to trajectory points,
 * applies lever arm and angle offsets, and writes the output files. The steps share state through
 * the m_ fields, each filled by an earlier step and read by later ones, so the order matters. A
 * failing step returns false with an error message and ends the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using GarviTor.Connect.Viewer;
using GarviTor.General.JsonUtilities;
using GarviTor.Maths.Quaternions;
using GarviTor.OrbitUtilities;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LeverArms;
using GarviTor.TerraUtilities;
using GarviTor.Utilities.DataProcessing;
using GarviTor.Utilities.FileHandling;
using GarviTor.Vision;
using GarviTor.Vision.Calibration;
using GarviTor.Zeb.FileHandling;
using MathNet.Numerics;

namespace GarviTor.Tools.ImagePoseFileCreator.Common
{
    public class ImagePoseFileProcessor
    {
        /// <summary>
        /// Horizon and Orbis read the trajectory with the Horizon reader and get a Horizon rotation
        /// in the gs-vision output; Revo and RevoRT use the standard reader and no such rotation.
        /// </summary>
        public enum ScannerType
        {
            Horizon,
            Revo,
            RevoRT,
            Orbis
        }

        private readonly string m_DatasetName;
        private readonly ScannerType m_ScannerType;
        private readonly string m_ImageTimingFileIn;
        private readonly string m_HorizonVideoFileIn;
        private readonly string m_DiagnosticsFileIn;
        private readonly string m_ImageFolderIn;
        private readonly string m_ZebTrajectoryFileIn;
        /// <summary>
        /// Passed unchanged to TrajectoryMaths.GetMatchedRevoData when images are matched to
        /// trajectory points.
        /// </summary>
        private readonly int m_TrajectoryIndexOffset;
        /// <summary>
        /// Subtracted from every image time when non-zero; the second constructor always sets it to
        /// zero.
        /// </summary>
        private readonly double m_TimeOffset;
        /// <summary>
        /// Rotation in degrees about the Z axis composed into each camera attitude when non-zero;
        /// the second constructor always sets it to zero.
        /// </summary>
        private readonly double m_PanoRotation;
        private readonly string m_CameraCalibrationFileIn;
        private readonly string m_ConnectFileOut;
        private readonly string m_OrbitFileOut;
        private readonly string m_TerraFileOut;
        /// <summary>
        /// Keeps every Nth image after sorting: 1 keeps all, 3 keeps indices 0, 3, 6 and so on. It
        /// is used as a modulo divisor, so it must be at least 1.
        /// </summary>
        private readonly int m_ImageOutputSampling;
        private readonly ConnectImagePoseFile.FileVersion m_GsVisionFileVersion;
        private readonly Action<string> m_ProgressUpdate;

        // Arrays of data processed from input files...
        private RevoTrajectoryRPHPoint[] m_ZebTrajectoryPoints;
        /// <summary>
        /// Image paths with times, sorted ascending by time; later replaced by offset-shifted and
        /// sampled copies.
        /// </summary>
        private ImagePathAndTime[] m_OrderedImageFileNamesAndTimes;
        /// <summary>
        /// Aligned index for index with m_CameraPosesAtImages and m_ImageTimes, which the writers
        /// rely on.
        /// </summary>
        private string[] m_ImageFilePathsOnTrajectory;
        /// <summary>
        /// Lever arm X, Y, Z from the trajectory to the camera, plus optional roll, pitch and
        /// heading offsets.
        /// </summary>
        private PoseData m_CameraCalibrationInfo;
        private PoseData[] m_CameraPosesAtImages;
        private double[] m_ImageTimes;
        /// <summary>
        /// Stays empty unless a calibration file is read.
        /// </summary>
        private string m_CameraDevice = "";
        private string m_CameraDeviceVersion = "";

        /// <summary>
        /// Constructor for the case where there is an image timing file, e.g. from Orbis.
        /// </summary>
        public ImagePoseFileProcessor(string datasetName, ScannerType scannerType, string imageTimingFileIn, string zebTrajectoryFileIn,
                                      int trajectoryIndexOffset, double timeOffset, double panoRotation, string cameraCalibrationFileIn,
                                      string connectFileOut, string orbitFileOut, string terraFileOut, int imageOutputSampling,
                                      ConnectImagePoseFile.FileVersion gsVisionFileVersion, Action<string> onProgressUpdate)
        {
            m_DatasetName = datasetName;
            m_ScannerType = scannerType;
            m_ImageTimingFileIn = imageTimingFileIn;
            m_ZebTrajectoryFileIn = zebTrajectoryFileIn;
            m_TrajectoryIndexOffset = trajectoryIndexOffset;
            m_TimeOffset = timeOffset;
            m_PanoRotation = panoRotation;
            m_CameraCalibrationFileIn = cameraCalibrationFileIn;
            m_ConnectFileOut = connectFileOut;
            m_OrbitFileOut = orbitFileOut;
            m_TerraFileOut = terraFileOut;
            m_ImageOutputSampling = imageOutputSampling;
            m_GsVisionFileVersion = gsVisionFileVersion;
            m_ProgressUpdate = onProgressUpdate;
        }

        /// <summary>
        /// Constructor for the case where there is no image timing file, e.g. from Horizon.
        /// The image timings come from a video file or a diagnostics file combined with image timestamps in the file names.
        /// </summary>
        public ImagePoseFileProcessor(string datasetName, ScannerType scannerType, string imageTimingFileIn, string horizonVideoFileIn, string diagnosticsFileIn,
                                      string imageFolderIn, string zebTrajectoryFileIn, int trajectoryIndexOffset,
                                      PoseData cameraCalibrationInfo, string cameraCalibrationFileIn,
                                      string connectFileOut, string orbitFileOut, string terraFileOut, int imageOutputSampling,
                                      ConnectImagePoseFile.FileVersion gsVisionFileVersion, Action<string> onProgressUpdate)
            : this(datasetName, scannerType, imageTimingFileIn, zebTrajectoryFileIn, trajectoryIndexOffset,
                   0, 0, cameraCalibrationFileIn, connectFileOut, orbitFileOut, terraFileOut, imageOutputSampling,
                   gsVisionFileVersion, onProgressUpdate)
        {
            // Calibration info passed here takes precedence over the SystemCalibration from a
            // calibration file, which is only used when this is null.
            m_HorizonVideoFileIn = horizonVideoFileIn;
            m_DiagnosticsFileIn = diagnosticsFileIn;
            m_ImageFolderIn = imageFolderIn;
            m_CameraCalibrationInfo = cameraCalibrationInfo;
        }

        /// <summary>
        /// Returns true only when every output file is written; on any failure it stops at once and
        /// errorMessage holds the cause.
        /// </summary>
        public bool CreateFiles(out string errorMessage)
        {
            if (!ValidateInputs(out errorMessage))
            {
                return false;
            }
            if (!CreateRequiredFolders(out errorMessage))
            {
                return false;
            }

            m_ProgressUpdate?.Invoke("Starting processing...");

            // Read the ZEB trajectory from file...
            if (m_ScannerType == ScannerType.Horizon || m_ScannerType == ScannerType.Orbis)
            {
                // Horizon and Orbis trajectories need the Horizon-specific reader; the other
                // scanner types use the standard one.
                if (!RevoTrajectoryRPHPoint.CreateFromFileForHorizon(m_ZebTrajectoryFileIn, out m_ZebTrajectoryPoints, out errorMessage))
                {
                    return false;
                }
            }
            else
            {
                if (!RevoTrajectoryRPHPoint.CreateFromFile(m_ZebTrajectoryFileIn, out m_ZebTrajectoryPoints, out errorMessage))
                {
                    return false;
                }
            }

            // Extract the image timing data...
            if (!GetImageTimes(out errorMessage))
            {
                return false;
            }
            // Apply a time offset if required - Orbis only.
            if (m_TimeOffset != 0)
            {
                // Every time is shifted by the same amount, so the order stays sorted: with an
                // offset of 0.5, a time of 100.5 becomes 100.0.
                m_OrderedImageFileNamesAndTimes = m_OrderedImageFileNamesAndTimes.Select(x => new ImagePathAndTime(x.Time - m_TimeOffset, x.FilePath)).ToArray();
            }

            // If a camera calibration file is specified, get the calibration information from it...
            if (!string.IsNullOrEmpty(m_CameraCalibrationFileIn))
            {
                // Without a calibration file, calibration must have come from the constructor, or
                // the run fails at the null check below.
                if (!GetCameraCalibrationInformation(out errorMessage))
                {
                    return false;
                }
            }

            // Sampling comes after sorting and offsetting, so it thins by time order: 10 images
            // with sampling 3 keep indices 0, 3, 6 and 9.
            m_OrderedImageFileNamesAndTimes = m_OrderedImageFileNamesAndTimes.Where((x, i) => i % m_ImageOutputSampling == 0).ToArray();  // Add in sampling here since timings are ordered now...
            // The returned dictionary's keys are used as indices into the sampled image array, and
            // its values are the matched trajectory points.
            if (!TrajectoryMaths.GetMatchedRevoData(m_OrderedImageFileNamesAndTimes.Select(x => x.Time).ToArray(), 0, m_ZebTrajectoryPoints, m_TrajectoryIndexOffset,
                                                    out Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages, out errorMessage))
            {
                return false;
            }

            // Must run after sampling, because the dictionary keys index the sampled array.
            ExtractImageFilePathsOnTrajectory(indexedTrajectoryPointsAtImages);

            // Enumerates the dictionary in the same order as ExtractImageFilePathsOnTrajectory,
            // which keeps the poses and the file paths paired.
            var trajectoryAtImages = indexedTrajectoryPointsAtImages.Select(x => x.Value).ToArray();
            // Initialise the file data arrays...
            m_CameraPosesAtImages = new PoseData[trajectoryAtImages.Length];
            m_ImageTimes = new double[trajectoryAtImages.Length];

            if (m_CameraCalibrationInfo == null)
            {
                errorMessage = @"No camera calibration information provided.";
                return false;
            }
            // The lever arm from the trajectory point to the camera, constant for all images.
            var cameraCalibrationGeoXyz = new GeoXYZDataPoint(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z);
            for (int i = 0; i < trajectoryAtImages.Length; i++)
            {
                var point = trajectoryAtImages[i];
                // The trajectory attitude at this point rotates the lever arm into the local frame
                // before it is added to the point position.
                QuaternionConversions.QuaternionFromRPH(point.Roll, point.Pitch, point.Heading, out Quaternion trajectoryQuaternion);
                if (!QuaternionLeverArms.RotateAndApplyLeverArms(new GeoXYZDataPoint(point.X, point.Y, point.Z), cameraCalibrationGeoXyz,
                                                                 trajectoryQuaternion, out var localCameraGeoXyz, out errorMessage))
                {
                    return false;
                }

                // Angles start as the trajectory attitude and are then optionally rotated and
                // offset.
                double r = point.Roll, p = point.Pitch, h = point.Heading;
                if (m_PanoRotation != 0)
                {
                    QuaternionConversions.QuaternionFromRPH(r, p, h, out Quaternion panQuaternion);
                    // Composes the trajectory attitude with a rotation of m_PanoRotation degrees
                    // about the Z axis, then converts the result back to roll, pitch and heading.
                    var rotateQuaternion = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, (float)Trig.DegreeToRadian(m_PanoRotation));
                    QuaternionConversions.RPHFromQuaternions(panQuaternion * rotateQuaternion, out r, out p, out h);
                }

                // Calibration angles are added as plain offsets, and a missing angle counts as
                // zero. The position gets the lever arm and the angles get these offsets.
                r = (r + (m_CameraCalibrationInfo.Roll ?? 0)).CoerceAngleTo180();
                p = (p + (m_CameraCalibrationInfo.Pitch ?? 0)).CoerceAngleTo180();
                h = (h + (m_CameraCalibrationInfo.Heading ?? 0)).CoerceAngleTo180();

                m_CameraPosesAtImages[i] = new PoseData(localCameraGeoXyz.X, localCameraGeoXyz.Y, localCameraGeoXyz.Z, r, p, h);
                // Stores the matched trajectory point's timestamp, not the image time read
                // earlier.
                m_ImageTimes[i] = point.TimeStamp;
            }

            if (!WriteOutputFiles(out errorMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// With a timing file, only that file is checked. Without one, a diagnostics file is
        /// checked in preference to a video file, and the image folder must exist. The calibration
        /// file is checked only when given.
        /// </summary>
        private bool ValidateInputs(out string errorMessage)
        {
            if (!FileUtilities.ValidateFileForReading(m_ZebTrajectoryFileIn, "ZEB trajectory", out errorMessage))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(m_ImageTimingFileIn))
            {
                if (!FileUtilities.ValidateFileForReading(m_ImageTimingFileIn, "image timing", out errorMessage))
                {
                    return false;
                }
            }
            else
            {
                // At least one of the two timing sources is needed when no timing file is given.
                if (string.IsNullOrEmpty(m_DiagnosticsFileIn) && string.IsNullOrEmpty(m_HorizonVideoFileIn))
                {
                    errorMessage = @"No timing file provided.";
                    return false;
                }
                if (!string.IsNullOrEmpty(m_DiagnosticsFileIn))
                {
                    if (!FileUtilities.ValidateFileForReading(m_DiagnosticsFileIn, "diagnostics file", out errorMessage))
                    {
                        return false;
                    }
                }
                else if (!FileUtilities.ValidateFileForReading(m_HorizonVideoFileIn, "video file", out errorMessage))
                {
                    return false;
                }

                // The image folder is only needed when times come from file names, so it is only
                // checked in this branch.
                if (!Directory.Exists(m_ImageFolderIn))
                {
                    errorMessage = @"Image folder specified does not exist.";
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(m_CameraCalibrationFileIn))
            {
                if (!FileUtilities.ValidateFileForReading(m_CameraCalibrationFileIn, "camera calibration", out errorMessage))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Output paths left empty are skipped, so no folder is created for that output.
        /// </summary>
        private bool CreateRequiredFolders(out string errorMessage)
        {
            if (!CreateFolderIfFileSpecified(m_ConnectFileOut, "gs-vision", out errorMessage))
            {
                return false;
            }
            if (!CreateFolderIfFileSpecified(m_OrbitFileOut, "Orbit", out errorMessage))
            {
                return false;
            }
            if (!CreateFolderIfFileSpecified(m_TerraFileOut, "TerraPhoto", out errorMessage))
            {
                return false;
            }

            errorMessage = "";
            return true;
        }

        private bool CreateFolderIfFileSpecified(string filePath, string fileId, out string errorMessage)
        {
            errorMessage = "";
            // Short-circuits on an empty path, so only specified outputs get a folder.
            if (!string.IsNullOrEmpty(filePath) && !FolderUtilities.CreateFolderForFile(filePath, fileId, ref errorMessage))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty or absent timing path fails File.Exists and falls through to timing from file
        /// names.
        /// </summary>
        private bool GetImageTimes(out string errorMessage)
        {
            if (File.Exists(m_ImageTimingFileIn))
            {
                // Read the image timing file...
                if (ImagePathAndTime.ReadFromFile(m_ImageTimingFileIn, out var v, out errorMessage))
                {
                    m_OrderedImageFileNamesAndTimes = v.OrderBy(x => x.Time).ToArray();
                    return true;
                }
            }
            else
            {
                return GetImageTimesFromFolderAndTimingFile(out errorMessage);
            }

            // Reached only when ReadFromFile fails, and returns its error message.
            return false;
        }

        /// <summary>
        /// Here the video file is used when one is given; otherwise the diagnostics file supplies
        /// the video and trajectory reference times.
        /// </summary>
        private bool GetImageTimesFromFolderAndTimingFile(out string errorMessage)
        {
            var videoTime = 0d;
            var trajTime = 0d;
            if (!string.IsNullOrEmpty(m_HorizonVideoFileIn))
            {
                if (!HorizonVideoYamlHandler.GetVideoTimes(m_HorizonVideoFileIn, out videoTime, out trajTime, out errorMessage))
                {
                    return false;
                }
            }
            else
            {
                if (!DiagnosticsFileHandler.GetVideoTimes(m_DiagnosticsFileIn, out videoTime, out trajTime, out errorMessage))
                {
                    return false;
                }
            }

            // Get the image files in the specified folder...
            var imageFilePaths = Directory.GetFiles(m_ImageFolderIn);
            if (imageFilePaths == null || imageFilePaths.Length < 1)
            {
                errorMessage = @"No files found in image folder.";
                return false;
            }
            // Matching is case-insensitive because each extension is upper-cased first; files with
            // other extensions are ignored.
            var ImageExtensions = new List<string> { ".JPG", ".BMP", ".GIF", ".PNG" };
            var imageFiles = imageFilePaths.Where(x => ImageExtensions.Contains(Path.GetExtension(x).ToUpperInvariant())).ToList();
            if (imageFiles == null || imageFiles.Count() < 1)
            {
                errorMessage = @"No image files found in image folder.";
                return false;
            }

            var v = new List<ImagePathAndTime>();
            // Each image file name must begin with a timestamp in this 19-character format; any
            // text after it is ignored.
            var formatString = "yyMMdd HH_mm_ss_fff";
            var len = formatString.Length;
            var ci = new CultureInfo("en-GB");
            foreach (var file in imageFiles)
            {
                var fileName = Path.GetFileNameWithoutExtension(file);
                if (fileName.Length < len)
                {
                    errorMessage = @"Image file name too short.";
                    return false;
                }
                // Parsed with a fixed culture, so the result does not depend on the machine's
                // settings.
                if (!DateTime.TryParseExact(fileName.Substring(0, len), formatString, ci, DateTimeStyles.None, out var dateTime))
                {
                    errorMessage = @"Date and time information in image file name is not the correct format.";
                    return false;
                }

                // Only the time of day is used and the date part is discarded; a time part of
                // 10_00_05_250 gives 36005.25 seconds.
                var seconds = dateTime.Hour * 3600d + dateTime.Minute * 60d + dateTime.Second + dateTime.Millisecond * 0.001;
                // Puts image times on the trajectory clock. With videoTime 36000 and trajTime
                // 12.5, 36005.25 becomes 17.75.
                v.Add(new ImagePathAndTime(seconds - videoTime + trajTime, file));
            }
            m_OrderedImageFileNamesAndTimes = v.OrderBy(x => x.Time).ToArray();
            return true;
        }

        private bool GetCameraCalibrationInformation(out string errorMessage)
        {
            // Read the file...
            var cameraCalibration = JsonFileIO<CameraCalibrationFile>.ReadFromFile(m_CameraCalibrationFileIn, "camera calibration", out errorMessage);
            // A null result means the read failed, and errorMessage already holds the reader's
            // message.
            if (cameraCalibration == null)
            {
                return false;
            }
            // If not supplied by the command line arguments, get the camera calibration information, i.e. offsets from the trajectory...
            if (m_CameraCalibrationInfo == null)
            {
                // Used only when the constructor supplied no calibration info.
                m_CameraCalibrationInfo = cameraCalibration.SystemCalibration;
            }
            // Device type and version are always taken from the file, even when the pose offsets
            // came from the constructor.
            m_CameraDevice = cameraCalibration.MetaData.Hardware.CameraType;
            m_CameraDeviceVersion = cameraCalibration.MetaData.Hardware.CameraVersion;

            return true;
        }

        private void ExtractImageFilePathsOnTrajectory(Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages)
        {
            // The files in the images file may include some without timestamps, so we need to make sure that he file paths correspond to the trajectory points...
            m_ImageFilePathsOnTrajectory = new string[indexedTrajectoryPointsAtImages.Count];
            // Fewer matches than images means some images got no trajectory point, so the paths
            // are picked by the matched keys in dictionary order.
            if (indexedTrajectoryPointsAtImages.Count < m_OrderedImageFileNamesAndTimes.Length)
            {
                // Not every image has a timestamp and pose, so the file paths need to be extracted from the matched times...
                int i = 0;
                foreach (var x in indexedTrajectoryPointsAtImages)
                {
                    // The key is the index of the image in the sampled, time-ordered array.
                    m_ImageFilePathsOnTrajectory[i++] = m_OrderedImageFileNamesAndTimes[x.Key].FilePath;
                }
            }
            else
            {
                // Every image has a timestamp and pose, so the entire list can be copied...
                m_ImageFilePathsOnTrajectory = m_OrderedImageFileNamesAndTimes.Select(x => x.FilePath).ToArray();
            }
        }

        /// <summary>
        /// The gs-vision file is always written first. The Orbit and Terra files are written only
        /// when their paths are given, and they get bare file names without folders.
        /// </summary>
        private bool WriteOutputFiles(out string errorMessage)
        {
            if (!WriteGsVisionFile(out errorMessage))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(m_OrbitFileOut))
            {
                if (!OrbitImagePoseFile.WriteFileWithAngleConversion(m_OrbitFileOut, m_ImageFilePathsOnTrajectory.Select(x => Path.GetFileName(x)).ToArray(),
                                                                     m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(m_TerraFileOut))
            {
                if (!TerraImagePoseFile.WriteFileWithAngleConversion(m_TerraFileOut, m_ImageFilePathsOnTrajectory.Select(x => Path.GetFileName(x)).ToArray(),
                                                                     m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
                {
                    return false;
                }
            }

            return true;
        }

        private bool WriteGsVisionFile(out string errorMessage)
        {
            switch (m_GsVisionFileVersion)
            {
                case ConnectImagePoseFile.FileVersion.V1:
                case ConnectImagePoseFile.FileVersion.V2:
                    // Identity for the Revo types. For Horizon and Orbis, HorizonRotation is
                    // stored in the pose as W, X, Y, Z.
                    var r = Quaternion.Identity;
                    if (m_ScannerType == ScannerType.Horizon || m_ScannerType == ScannerType.Orbis)
                    {
                        r = RevoTrajectoryRPHPoint.HorizonRotation;
                    }

                    // A missing calibration angle counts as zero, as in the pose loop.
                    var poseData = new PoseData(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z,
                                                m_CameraCalibrationInfo.Roll ?? 0, m_CameraCalibrationInfo.Pitch ?? 0,
                                                m_CameraCalibrationInfo.Heading ?? 0, r.W, r.X, r.Y, r.Z);
                    return ConnectImagePoseFile.WriteV1or2File(m_ConnectFileOut, m_GsVisionFileVersion, m_DatasetName, m_CameraDevice, m_CameraDeviceVersion,
                                                               m_ZebTrajectoryFileIn, ConnectImagePoseFile.Frame.Global, poseData, PoseData.ZeroTransform,
                                                               m_ImageTimes, m_ImageFilePathsOnTrajectory, m_CameraPosesAtImages, out errorMessage);
                // V3 splits the transform into three parts: trajectory to scanner (null except for
                // Horizon and Orbis), the calibration translation only as global to scanner, and
                // the calibration angles only as image to image.
                case ConnectImagePoseFile.FileVersion.V3:
                    PoseData trajectoryScannerTransform = null;
                    if (m_ScannerType == ScannerType.Horizon || m_ScannerType == ScannerType.Orbis)
                    {
                        trajectoryScannerTransform = new PoseData(0, 0, 0, 0, RevoTrajectoryRPHPoint.HorizonRotationAroundYDegrees, 0);
                    }
                    var globalScannerTransform = new PoseData(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z, Quaternion.Identity, false);
                    var imageImageTransform = new PoseData(0, 0, 0, m_CameraCalibrationInfo.Roll ?? 0, m_CameraCalibrationInfo.Pitch ?? 0, m_CameraCalibrationInfo.Heading ?? 0, false);
                    return ConnectImagePoseFile.WriteV3VisionFile(m_ConnectFileOut, m_DatasetName, m_CameraDevice, m_CameraDeviceVersion, m_ZebTrajectoryFileIn,
                                                                  trajectoryScannerTransform, globalScannerTransform, imageImageTransform,
                                                                  m_ImageTimes, m_ImageFilePathsOnTrajectory, m_CameraPosesAtImages, out errorMessage);
            }

            errorMessage = @"Unrecognised gs-vision file version.";  // Should never be able to get to this point...
            return false;
        }
    }
}
