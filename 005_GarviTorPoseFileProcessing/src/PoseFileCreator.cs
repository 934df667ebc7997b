/*
 * Turns a list of timed image paths and a scanner trajectory into one camera pose per image, and
 * writes them to a gs-vision file and, when their output paths are set, to Orbit and TerraPhoto
 * files. CreateFile is the single public entry point. It checks inputs, creates output folders,
 * takes the trajectory from the constructor array or from file, reads the camera calibration,
 * matches image times to trajectory points, and applies the calibration lever arm and rotations to
 * each match. The results sit in three parallel fields (poses, times, image paths) indexed alike,
 * which the writer methods then read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using GarviTor.Connect.Viewer;
using GarviTor.General;
using GarviTor.Maths.Quaternions;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LeverArms;
using GarviTor.Utilities.FileHandling;
using GarviTor.Vision;
using GarviTor.OrbitUtilities;
using GarviTor.TerraUtilities;
using GarviTor.Types;
using GarviTor.Vision.Calibration;

namespace GarviTor.PoseFileProcessing
{
    /// <summary>
    /// Each instance is built for one image list and does its work in CreateFile. The fields from
    /// m_CameraCalibrationInfo down stay unset until CreateFile runs.
    /// </summary>
    public class PoseFileCreator
    {
        private readonly ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings;
        /// <summary>
        /// Sorted copy of the caller's list, ascending by Time. It stays null when the constructor
        /// receives null, and CreateFile then fails at once.
        /// </summary>
        private readonly List<ImagePathAndTime> m_ImagePathsAndTimes;
        private readonly Action<string> m_ProgressUpdate;
        /// <summary>
        /// Optional preloaded trajectory. When this is null or empty, CreateFile reads
        /// TrajectoryFileIn instead.
        /// </summary>
        private readonly RevoTrajectoryRPHPoint[] m_TrajectoryPoints;
        private PoseData m_CameraCalibrationInfo;
        /// <summary>
        /// Parallel to m_CameraPosesAtImages and m_ImageTimes, so the same index refers to the same
        /// image in all three.
        /// </summary>
        private List<ImagePathAndTime> m_ImageFilePathsAndTimesOnTrajectory;
        private PoseData[] m_CameraPosesAtImages;
        private double[] m_ImageTimes;
        /// <summary>
        /// Stays empty until GetCameraCalibrationInformation copies the camera type and version
        /// from the calibration file.
        /// </summary>
        private string m_CameraDevice = "";
        private string m_CameraDeviceVersion = "";

        /// <summary>
        /// Without a trajectory array, CreateFile always loads the trajectory from the file named
        /// in the settings.
        /// </summary>
        public PoseFileCreator(ImagePoseFileCreatorSettings imagePoseFileCreatorSettings, List<ImagePathAndTime> imagePathsAndTimes, Action<string> progressUpdate)
            : this(imagePoseFileCreatorSettings, imagePathsAndTimes, null, progressUpdate)
        { }

        public PoseFileCreator(ImagePoseFileCreatorSettings imagePoseFileCreatorSettings, List<ImagePathAndTime> imagePathsAndTimes, RevoTrajectoryRPHPoint[] trajectoryPoints, Action<string> progressUpdate)
        {
            m_TrajectoryPoints = trajectoryPoints;
            m_ImagePoseFileCreatorSettings = imagePoseFileCreatorSettings;
            if (imagePathsAndTimes != null)
            {
                // OrderBy followed by ToList builds a new list, so sorting never reorders the
                // caller's list. Match indexes used later refer to this sorted order.
                m_ImagePathsAndTimes = imagePathsAndTimes.OrderBy(x => x.Time).ToList();
            }
            m_ProgressUpdate = progressUpdate;
        }

        /// <summary>
        /// Creates the .gs-vision file using the settings provided in the class constructor.
        /// </summary>
        /// <param name="errorMessage">Contains error message if the function returns false.</param>
        /// <returns>True on success.</returns>
        public bool CreateFile(out string errorMessage)
        {
            // Main part of the tool function:
            if (m_ImagePathsAndTimes == null || m_ImagePathsAndTimes.Count == 0)
            {
                // Returns before any folder is created or any file is read.
                errorMessage = "No image paths/times available to write to the .gs-vision file.";
                return false;
            }

            if (!ValidateInputFiles(out errorMessage))
            {
                return false;
            }

            // Create output folders
            if (!FolderUtilities.CreateFolderForFile(m_ImagePoseFileCreatorSettings.GSVisionFileOut, "gs-vision", ref errorMessage))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.OrbitFileOut))
            {
                if (!FolderUtilities.CreateFolderForFile(m_ImagePoseFileCreatorSettings.OrbitFileOut, "Orbit", ref errorMessage))
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.TerraFileOut))
            {
                if (!FolderUtilities.CreateFolderForFile(m_ImagePoseFileCreatorSettings.TerraFileOut, "TerraPhoto", ref errorMessage))
                {
                    return false;
                }
            }

            m_ProgressUpdate?.Invoke("Starting image pose file processing...");

            // Load scanner trajectory
            RevoTrajectoryRPHPoint[] trajectory = null;
            // An empty array is treated like null and falls through to reading the file.
            // ValidateInputFiles still requires TrajectoryFileIn to be readable in both cases, and
            // WriteGsVisionFile records that path.
            if (m_TrajectoryPoints != null && m_TrajectoryPoints.Length > 0)
            {
                //Cache up the trajectory points since we might be processing multiple flight(s) worth of time stamps
                trajectory = m_TrajectoryPoints;
            }
            else if (!RevoTrajectoryRPHPoint.CreateFromFile(m_ImagePoseFileCreatorSettings.ScannerType, m_ImagePoseFileCreatorSettings.TrajectoryFileIn, out trajectory, out errorMessage))
            {
                return false;
            }

            // Get the camera calibration information
            if (!GetCameraCalibrationInformation(out errorMessage))
            {
                return false;
            }

            // Find image positions on the trajectory
            if (!TrajectoryMaths.GetMatchedRevoData(m_ImagePathsAndTimes.Select(x => x.Time).ToArray(), 0, trajectory, m_ImagePoseFileCreatorSettings.TrajectoryIndexOffset, out var indexedTrajectoryPointsAtImages, out errorMessage))
            {
                return false;
            }

            ExtractImageFilePathsOnTrajectory(indexedTrajectoryPointsAtImages);

            // Dictionary enumeration order sets the image order here, and
            // ExtractImageFilePathsOnTrajectory uses the same order when some images are dropped.
            var trajectoryPointsAtImages = indexedTrajectoryPointsAtImages.Select(x => x.Value).ToArray();

            //Prepare objects for lever arm and angular motion correction
            m_CameraPosesAtImages = new PoseData[trajectoryPointsAtImages.Length];
            m_ImageTimes = new double[trajectoryPointsAtImages.Length];
            // The calibration X, Y and Z act as the camera's offset from the scanner, applied in
            // the scanner's frame at each point.
            GeoXYZDataPoint imageLeverArm = new GeoXYZDataPoint(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z);

            //Provided roll angle
            Quaternion quatProvidedCameraAngle;
            // The settings' camera roll becomes the roll and the pano centre offset becomes the
            // heading, with pitch fixed at zero.
            QuaternionConversions.QuaternionFromRPH(m_ImagePoseFileCreatorSettings.CameraRollAngle, 0, m_ImagePoseFileCreatorSettings.PanoCentreAngleOffset, out quatProvidedCameraAngle);

            //Camera calibration pitch, roll and heading
            Quaternion quatCameraCalibrationRPH;
            // Missing Roll, Pitch or Heading values are treated as zero, as in WriteGsVisionFile.
            QuaternionConversions.QuaternionFromRPH(m_CameraCalibrationInfo.Roll.GetValueOrDefault(), m_CameraCalibrationInfo.Pitch.GetValueOrDefault(), m_CameraCalibrationInfo.Heading.GetValueOrDefault(), out quatCameraCalibrationRPH);
            // Quaternion products are not commutative, so the provided angle is applied on the
            // left of the calibration rotation. Reversing the operands would change the resulting
            // camera angles.
            Quaternion quatCombinedProvidedCameraRPH = quatProvidedCameraAngle * quatCameraCalibrationRPH;

            Quaternion quatHorizonRotation;
            GeoXYZDataPoint correctedCameraPositionAtImage;
            for (int i = 0; i < trajectoryPointsAtImages.Length; i++)
            {
                RevoTrajectoryRPHPoint trajectoryPoint = trajectoryPointsAtImages[i];

                //Lever arm plus scanner roll, pitch and heading rotations
                QuaternionConversions.QuaternionFromRPH(trajectoryPoint.Roll, trajectoryPoint.Pitch, trajectoryPoint.Heading, out quatHorizonRotation);
                // Any failure here aborts the whole run before WriteOutputFiles, so no output file
                // is written. Folders created earlier remain.
                if (!QuaternionLeverArms.RotateAndApplyLeverArms(new GeoXYZDataPoint(trajectoryPoint.X, trajectoryPoint.Y, trajectoryPoint.Z), imageLeverArm, quatHorizonRotation, out correctedCameraPositionAtImage, out errorMessage))
                {
                    return false;
                }

                //Combined rotations (camera, calibration, scanner)
                QuaternionConversions.RPHFromQuaternions(quatHorizonRotation * quatCombinedProvidedCameraRPH, out double totalRoll, out double totalPitch, out double totalHeading);

                m_CameraPosesAtImages[i] = new PoseData(correctedCameraPositionAtImage.X, correctedCameraPositionAtImage.Y, correctedCameraPositionAtImage.Z, totalRoll, totalPitch, totalHeading);
                // The time stored is the matched trajectory point's timestamp, not the image's own
                // Time value.
                m_ImageTimes[i] = trajectoryPoint.TimeStamp;
            }

            if (!WriteOutputFiles(out errorMessage))
            {
                return false;
            }

            m_ProgressUpdate?.Invoke($"Image pose file processing complete: {trajectoryPointsAtImages.Length} images written.");
            return true;
        }

        /// <summary>
        /// Do initial check to make sure the scanner trajectory file exists and the camera calibration file exists (if required).
        /// </summary>
        /// <returns>False if the file cannot be opened.</returns>
        private bool ValidateInputFiles(out string errorMessage)
        {
            // The calibration file is also checked in every case, since
            // GetCameraCalibrationInformation always reads it.
            if (!FileUtilities.ValidateFileForReading(m_ImagePoseFileCreatorSettings.TrajectoryFileIn, "scanner trajectory", out errorMessage))
            {
                return false;
            }

            if (!FileUtilities.ValidateFileForReading(m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn, "camera calibration", out errorMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the camera calibration information.
        /// </summary>
        private bool GetCameraCalibrationInformation(out string errorMessage)
        {
            // A null result counts as failure, and the reader's errorMessage is passed back
            // unchanged.
            var cameraCalibration = General.JsonUtilities.JsonFileIO<CameraCalibrationFile>.ReadFromFile(m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn, "camera calibration", out errorMessage);

            if (cameraCalibration == null)
            {
                return false;
            }

            m_CameraCalibrationInfo = cameraCalibration.SystemCalibration;
            m_CameraDevice = cameraCalibration.MetaData.Hardware.CameraType;
            m_CameraDeviceVersion = cameraCalibration.MetaData.Hardware.CameraVersion;

            return true;
        }

        /// <summary>
        /// Builds the list of image file paths corresponding to the trajectory points found (if any).
        /// </summary>
        /// <param name="indexedTrajectoryPointsAtImages">Must not be null.</param>
        private void ExtractImageFilePathsOnTrajectory(Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages)
        {
            // When every image was matched, the sorted list is reused as is, since it already
            // lines up index by index with the poses.
            m_ImageFilePathsAndTimesOnTrajectory = m_ImagePathsAndTimes;

            // If some images could not be found on the trajectory then we need to remove some filenames!
            if (indexedTrajectoryPointsAtImages.Count < m_ImagePathsAndTimes.Count)
            {
                // Example: with 5 images and matches for keys 0, 1, 3 and 4, the count is 4 < 5,
                // so the list becomes images 0, 1, 3 and 4. It then matches the length and order
                // of trajectoryPointsAtImages.
                m_ImageFilePathsAndTimesOnTrajectory = indexedTrajectoryPointsAtImages.Select(x => m_ImagePathsAndTimes[x.Key]).ToList();
            }
        }

        /// <summary>
        /// Writes the required output files for this tool.
        /// </summary>
        private bool WriteOutputFiles(out string errorMessage)
        {
            // The gs-vision file is always written first. An Orbit or TerraPhoto failure after it
            // returns false even though the gs-vision file already exists.
            if (!WriteGsVisionFile(out errorMessage))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.OrbitFileOut))
            {
                // Orbit and TerraPhoto receive bare file names, stripped of folders by
                // Path.GetFileName. The gs-vision file gets full paths.
                if (!OrbitImagePoseFile.WriteFileWithAngleConversion(m_ImagePoseFileCreatorSettings.OrbitFileOut, m_ImageFilePathsAndTimesOnTrajectory.Select(x => Path.GetFileName(x.FilePath)).ToArray(), m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(m_ImagePoseFileCreatorSettings.TerraFileOut))
            {
                if (!TerraImagePoseFile.WriteFileWithAngleConversion(m_ImagePoseFileCreatorSettings.TerraFileOut, m_ImageFilePathsAndTimesOnTrajectory.Select(x => Path.GetFileName(x.FilePath)).ToArray(), m_ImageTimes, m_CameraPosesAtImages, out errorMessage))
                {
                    return false;
                }
            }

            return true;
        }

        private bool WriteGsVisionFile(out string errorMessage)
        {
            // Add mapper rotation to move scanner coordinate system to connect coordinate system
            PoseData mapperPose = null;
            // Only the Mapper and Velo scanner types get this extra pitch rotation. For every
            // other type mapperPose stays null and is passed as null.
            if (m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Mapper || m_ImagePoseFileCreatorSettings.ScannerType == ScannerType.Velo)
            {
                mapperPose = new PoseData(0, 0, 0, 0, RevoTrajectoryRPHPoint.HorizonRotationAroundYDegrees, 0);
            }

            // The quaternion (0, 0, 0, 1) is the identity rotation, so this pose carries only the
            // lever arm offset.
            PoseData cameraPose = new PoseData(m_CameraCalibrationInfo.X, m_CameraCalibrationInfo.Y, m_CameraCalibrationInfo.Z, new Quaternion(0, 0, 0, 1), false);

            PoseData imageRotation = null;
            // When both the camera roll and the pano centre offset are zero, no image rotation is
            // recorded and null is passed instead.
            if (m_ImagePoseFileCreatorSettings.CameraRollAngle != 0 || m_ImagePoseFileCreatorSettings.PanoCentreAngleOffset != 0)
            {
                imageRotation = new PoseData(0, 0, 0, m_ImagePoseFileCreatorSettings.CameraRollAngle, 0, m_ImagePoseFileCreatorSettings.PanoCentreAngleOffset);
            }

            double cmPitch = 0;
            double cmRoll = 0;
            double cmHeading = 0;
            // Any angle absent from the calibration stays 0, which matches how CreateFile built
            // quatCameraCalibrationRPH.
            if (m_CameraCalibrationInfo != null)
            {
                if (m_CameraCalibrationInfo.Roll.HasValue)
                {
                    cmRoll = m_CameraCalibrationInfo.Roll.Value;
                }
                if (m_CameraCalibrationInfo.Pitch.HasValue)
                {
                    cmPitch = m_CameraCalibrationInfo.Pitch.Value;
                }
                if (m_CameraCalibrationInfo.Heading.HasValue)
                {
                    cmHeading = m_CameraCalibrationInfo.Heading.Value;
                }
            }
            PoseData cameraMount = new PoseData(0, 0, 0, cmRoll, cmPitch, cmHeading);

            // Full image paths, image types, times and poses are passed as arrays built from the
            // same three parallel fields, so their indexes line up.
            ImagePoseFileProperties imagePoseFileProperties = ImagePoseFileProperties.CreateVersion3Pt2(m_ImagePoseFileCreatorSettings.DatasetName,
                m_CameraDevice, m_CameraDeviceVersion,
                m_ImagePoseFileCreatorSettings.TrajectoryFileIn, mapperPose, cameraPose, imageRotation, cameraMount, m_ImageTimes,
                m_ImageFilePathsAndTimesOnTrajectory.Select(x => x.FilePath).ToArray(), m_CameraPosesAtImages,
                m_ImageFilePathsAndTimesOnTrajectory.Select(x => x.ImageType).ToArray(), m_ImagePoseFileCreatorSettings.ScannerTypeForMetadata);

            // The writer's success flag and message are returned directly as the result of this
            // method.
            return ConnectImagePoseFile.WriteFile(imagePoseFileProperties, m_ImagePoseFileCreatorSettings.GSVisionFileOut, out errorMessage);
        }
    }
}
