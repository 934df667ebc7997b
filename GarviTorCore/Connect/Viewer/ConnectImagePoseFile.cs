/*
 * Builds the in-memory contents of a .gs-vision image pose file and writes them as JSON.
 * WriteV1or2File, WriteV3VisionFile and ImagePoseFileProperties all start with CreateContents.
 * CreateContents checks that the per-image arrays line up, then fills the shared metadata and adds
 * one ImagePose per image. Each caller then sets only the transforms its version carries and
 * passes the contents to Write, which rejects an empty path and hands everything else to
 * JsonFileIO. Each step reports failure by returning false or null along with an error message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using GarviTor.General.JsonUtilities;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.Transformations;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Connect.Viewer
{
    /// <summary>
    /// Scanner type recorded in a pose file's metadata.
    /// </summary>
    public enum PoseFileScannerType
    {
        ORBIT_SCANNER,
        StitchedVideo,
        HORIZON,
        Focus
    }

    /// <summary>
    /// The .gs-vision image pose file: a JSON object with "MetaData" (file version, source,
    /// camera hardware and the fixed transforms) and "ImagePoseData" (one camera pose per image:
    /// file, time, position and roll/pitch/heading in degrees, image type). Every version has this
    /// layout; the versions differ in the transforms they carry.
    /// </summary>
    public static class ConnectImagePoseFile
    {
        /// <summary>
        /// HI_RES is an alias of Hires, so both names give the same stored value. CreateContents
        /// uses Traditional for every pose when no image types are given.
        /// </summary>
        public enum ImageType
        {
            Traditional,
            FastStill,
            KeyframeStill,
            UserImage,
            ImageTypeStaitc,
            ImageTypeUserMotion,
            Hires,
            HI_RES = Hires
        }

        /// <summary>
        /// The numeric value becomes the version text in WriteV1or2File. VERSION_2 shares V2's
        /// value 2 and its description, so the two names are interchangeable.
        /// </summary>
        public enum FileVersion
        {
            [Description("1")]
            V1 = 1,
            [Description("2")]
            V2 = 2,
            [Description("2")]
            VERSION_2 = V2,
            [Description("3")]
            V3 = 3
        }

        /// <summary>
        /// The frame the image poses are given in.
        /// </summary>
        public enum Frame
        {
            Global,
            Local
        }

        /// <summary>
        /// The three position values and three angles define the camera-to-world transform. The
        /// calibration operator and the PoseData conversion both work from these six values alone.
        /// </summary>
        public class ImagePose
        {
            public string FileName { get; set; }
            public double Time { get; set; }
            public ImageType ImageType { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
            public double Roll { get; set; }
            public double Pitch { get; set; }
            public double Heading { get; set; }

            /// <summary>
            /// This always succeeds and copies Heading. Whatever the ref argument held before is
            /// overwritten.
            /// </summary>
            public bool GetHeading(ref double heading)
            {
                heading = Heading;
                return true;
            }

            /// <summary>The camera's pose as a 4×4 transformation from the camera frame to the world.</summary>
            public Matrix<double> CreateTransformationMatrix() =>
                Transformations.CreateTransformationMatrix(X, Y, Z, Roll, Pitch, Heading);

            /// <summary>"X,Y,Z,Roll,Pitch,Heading", invariant culture.</summary>
            public string ConvertPoseToString() =>
                string.Join(",", new[] { X, Y, Z, Roll, Pitch, Heading }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

            /// <summary>
            /// The pose with a camera calibration (a transformation within the camera frame) applied:
            /// pose · calibration. Time, file and image type are kept.
            /// </summary>
            public static ImagePose operator *(Matrix<double> calibration, ImagePose pose)
            {
                // The calibration is multiplied on the right, so it acts in the camera frame
                // before the pose's own rotation and translation. Swapping the factors would apply
                // it in the world frame instead. The product is then decomposed back into six
                // values.
                Transformations.DecomposeTransformationMatrix(pose.CreateTransformationMatrix() * calibration,
                    out var x, out var y, out var z, out var roll, out var pitch, out var heading);
                // A new pose is returned and the input pose is left unchanged.
                return new ImagePose
                {
                    FileName = pose.FileName, Time = pose.Time, ImageType = pose.ImageType,
                    X = x, Y = y, Z = z, Roll = roll, Pitch = pitch, Heading = heading
                };
            }

            /// <summary>
            /// A null ImagePose converts to a null PoseData. FileName, Time and ImageType are not
            /// carried over.
            /// </summary>
            public static implicit operator PoseData(ImagePose pose) =>
                pose == null ? null : new PoseData(pose.X, pose.Y, pose.Z, pose.Roll, pose.Pitch, pose.Heading);
        }

        public class PoseFileInfo
        {
            /// <summary>
            /// The version is held as text so that a dotted version such as "3.2" can be written.
            /// The version 1/2 writer uses the enum's integer, for example "2".
            /// </summary>
            public string Version { get; set; }
            /// <summary>
            /// CreateContents always sets this to an empty string, so the image file names are
            /// written exactly as the caller gave them.
            /// </summary>
            public string ImageBasePath { get; set; }
        }

        public class PoseFileSource
        {
            public string DatasetName { get; set; }
            public string TrajectoryFile { get; set; }
            /// <summary>
            /// Both writers in this class leave this null. Only the version 3.2 path in
            /// ImagePoseFileProperties passes a scanner type.
            /// </summary>
            public PoseFileScannerType? ScannerType { get; set; }
        }

        public class PoseFileHardware
        {
            public string CameraType { get; set; }
            public string CameraVersion { get; set; }
        }

        /// <summary>
        /// The fixed transforms; a version writes only the ones it has, the rest stay null.
        /// </summary>
        public class PoseFileTransforms
        {
            /// <summary>
            /// Only WriteV1or2File sets the frame; version 3 files leave it null.
            /// </summary>
            public Frame? Frame { get; set; }
            /// <summary>
            /// CameraCalibration and ScannerTransform are used by versions 1 and 2.
            /// TrajectoryScanner, GlobalScanner and ImageImage are used by version 3, and
            /// CameraMount only by 3.2.
            /// </summary>
            public PoseData CameraCalibration { get; set; }
            public PoseData ScannerTransform { get; set; }
            public PoseData TrajectoryScanner { get; set; }
            public PoseData GlobalScanner { get; set; }
            public PoseData ImageImage { get; set; }
            public PoseData CameraMount { get; set; }
        }

        public class PoseFileMetaData
        {
            /// <summary>
            /// Each part starts as an empty object, so CreateContents and the writers can set
            /// nested properties directly.
            /// </summary>
            public PoseFileInfo FileInfo { get; set; } = new PoseFileInfo();
            public PoseFileSource Source { get; set; } = new PoseFileSource();
            public PoseFileHardware Hardware { get; set; } = new PoseFileHardware();
            public PoseFileTransforms Transforms { get; set; } = new PoseFileTransforms();

            /// <summary>
            /// The camera calibration transform as a 4×4 matrix; the identity when the file holds
            /// none.
            /// </summary>
            public bool GetCameraCalibrationMatrix(out Matrix<double> matrix, out string errorMessage)
            {
                // Transforms has a public setter and may be null. With no calibration the identity
                // is used, which makes applying it change nothing.
                var calibration = Transforms?.CameraCalibration;
                matrix = calibration == null
                    ? Matrix<double>.Build.DenseIdentity(4)
                    : Transformations.CreateTransformationMatrix(calibration);
                // All 16 entries are checked, so a NaN or infinite value in the stored PoseData is
                // caught here. The matrix is still returned through the out parameter even when
                // the result is false.
                if (matrix.Enumerate().Any(v => double.IsNaN(v) || double.IsInfinity(v)))
                {
                    errorMessage = "The camera calibration transform is not a valid transformation.";
                    return false;
                }
                // On success errorMessage is empty rather than null.
                errorMessage = string.Empty;
                return true;
            }
        }

        public class ImagePoseFileContents
        {
            public PoseFileMetaData MetaData { get; set; } = new PoseFileMetaData();
            public List<ImagePose> ImagePoseData { get; set; } = new List<ImagePose>();
        }

        /// <summary>
        /// Writes a version 1 or 2 file: the camera calibration (lever arm, angles and the scanner
        /// rotation quaternion) and one scanner transform.
        /// </summary>
        public static bool WriteV1or2File(string filePath, FileVersion version, string datasetName, string cameraDevice, string cameraDeviceVersion,
                                          string trajectoryFile, Frame frame, PoseData cameraCalibration, PoseData scannerTransform,
                                          double[] imageTimes, string[] imageFilePaths, PoseData[] imagePoses, out string errorMessage)
        {
            // V1 and V2 pass this check, and so does VERSION_2 because it equals V2. V3 is refused
            // here and must be written through WriteV3VisionFile.
            if (version != FileVersion.V1 && version != FileVersion.V2)
            {
                errorMessage = $"Version {(int)version} is not a version 1 or 2 gs-vision file.";
                return false;
            }
            // The version string is the enum's integer, so V1 gives "1" and V2 gives "2". No
            // scanner type or image types are passed, so every pose is written as Traditional.
            var contents = CreateContents(((int)version).ToString(), datasetName, cameraDevice, cameraDeviceVersion, trajectoryFile, null,
                                          imageTimes, imageFilePaths, imagePoses, null, out errorMessage);
            // A null result means the arrays did not line up, and CreateContents has already set
            // errorMessage.
            if (contents == null)
            {
                return false;
            }
            // The transforms are set after CreateContents because it fills only the shared
            // metadata and the poses.
            contents.MetaData.Transforms.Frame = frame;
            contents.MetaData.Transforms.CameraCalibration = cameraCalibration;
            contents.MetaData.Transforms.ScannerTransform = scannerTransform;
            return Write(contents, filePath, out errorMessage);
        }

        /// <summary>
        /// Writes a version 3 file: trajectory-scanner, global-scanner and image-image transforms.
        /// </summary>
        public static bool WriteV3VisionFile(string filePath, string datasetName, string cameraDevice, string cameraDeviceVersion, string trajectoryFile,
                                             PoseData trajectoryScannerTransform, PoseData globalScannerTransform, PoseData imageImageTransform,
                                             double[] imageTimes, string[] imageFilePaths, PoseData[] imagePoses, out string errorMessage)
        {
            // The version is the literal "3". As in the version 1/2 writer, the scanner type and
            // image types are left out.
            var contents = CreateContents("3", datasetName, cameraDevice, cameraDeviceVersion, trajectoryFile, null,
                                          imageTimes, imageFilePaths, imagePoses, null, out errorMessage);
            if (contents == null)
            {
                return false;
            }
            // Frame, CameraCalibration and ScannerTransform stay null, so a version 3 file carries
            // none of them.
            contents.MetaData.Transforms.TrajectoryScanner = trajectoryScannerTransform;
            contents.MetaData.Transforms.GlobalScanner = globalScannerTransform;
            contents.MetaData.Transforms.ImageImage = imageImageTransform;
            return Write(contents, filePath, out errorMessage);
        }

        /// <summary>
        /// Writes a file whose contents were built by ImagePoseFileProperties.
        /// </summary>
        public static bool WriteFile(ImagePoseFileProperties properties, string filePath, out string errorMessage)
        {
            if (properties?.Contents == null)
            {
                // Contents is null when CreateVersion3Pt2 found the inputs misaligned, and its
                // ErrorMessage is passed on. The fallback text covers a null properties object.
                errorMessage = properties?.ErrorMessage ?? "No image pose file contents to write.";
                return false;
            }
            return Write(properties.Contents, filePath, out errorMessage);
        }

        internal static ImagePoseFileContents CreateContents(string version, string datasetName, string cameraDevice, string cameraDeviceVersion,
                                                             string trajectoryFile, PoseFileScannerType? scannerType,
                                                             double[] imageTimes, string[] imageFilePaths, PoseData[] imagePoses,
                                                             ImageType[] imageTypes, out string errorMessage)
        {
            // All three arrays must be non-null and of the same length. imageTypes is optional but
            // must also match that length when given. For example, 5 times, 5 paths and 4 poses
            // fail here. Empty arrays of equal length pass and give a file with no poses.
            if (imageTimes == null || imageFilePaths == null || imagePoses == null ||
                imageTimes.Length != imageFilePaths.Length || imageTimes.Length != imagePoses.Length ||
                (imageTypes != null && imageTypes.Length != imageTimes.Length))
            {
                errorMessage = "The image times, file paths and poses do not line up.";
                return null;
            }

            // A new contents object is built on every call, so nothing is shared between files.
            var contents = new ImagePoseFileContents();
            contents.MetaData.FileInfo.Version = version;
            contents.MetaData.FileInfo.ImageBasePath = "";
            contents.MetaData.Source.DatasetName = datasetName;
            contents.MetaData.Source.TrajectoryFile = trajectoryFile;
            contents.MetaData.Source.ScannerType = scannerType;
            contents.MetaData.Hardware.CameraType = cameraDevice;
            contents.MetaData.Hardware.CameraVersion = cameraDeviceVersion;
            for (var i = 0; i < imageTimes.Length; i++)
            {
                var pose = imagePoses[i];
                // The PoseData angles are nullable, and a missing angle is written as 0. For
                // example, a pose with only X, Y and Z gives Roll = Pitch = Heading = 0. A missing
                // image type becomes Traditional.
                contents.ImagePoseData.Add(new ImagePose
                {
                    FileName = imageFilePaths[i],
                    Time = imageTimes[i],
                    ImageType = imageTypes?[i] ?? ImageType.Traditional,
                    X = pose.X,
                    Y = pose.Y,
                    Z = pose.Z,
                    Roll = pose.Roll ?? 0,
                    Pitch = pose.Pitch ?? 0,
                    Heading = pose.Heading ?? 0
                });
            }
            // On success errorMessage is empty, so callers check for a null result rather than for
            // the message.
            errorMessage = string.Empty;
            return contents;
        }

        private static bool Write(ImagePoseFileContents contents, string filePath, out string errorMessage)
        {
            // The path is checked here so that both writers and WriteFile reject a null or empty
            // path with the same message before anything is serialized.
            if (string.IsNullOrEmpty(filePath))
            {
                errorMessage = "No gs-vision file path given.";
                return false;
            }
            // The whole contents object is passed along with the "gs-vision" label. JsonFileIO's
            // result and error message are returned unchanged.
            return JsonFileIO<ImagePoseFileContents>.WriteToFile(filePath, contents, "gs-vision", out errorMessage);
        }
    }
}
