using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using GarviTor.Connect.Viewer;
using GarviTor.General.JsonUtilities;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.Vision.Calibration
{
    /// <summary>
    /// The camera-to-scanner calibration, read from JSON:
    /// { "SystemCalibration": { "X": 0.1, "Y": 0, "Z": 0.3, "Roll": 0, "Pitch": 0, "Heading": 90 },
    ///   "MetaData": { "Hardware": { "CameraType": "...", "CameraVersion": "..." } } }
    /// SystemCalibration (lever arm in metres, angles in degrees) must be present, so other JSON
    /// files do not read as a calibration.
    /// </summary>
    public class CameraCalibrationFile
    {
        public const string CameraCalFileExtension = "json";

        [JsonRequired]
        public PoseData SystemCalibration { get; set; }

        public CalibrationMetaData MetaData { get; set; } = new CalibrationMetaData();

        /// <summary>Image masks, e.g. "Masks": [ { "Name": "Custom", "Vertices": [ { "X": 0, "Y": 0 }, ... ] } ].</summary>
        public List<VertexSet> Masks { get; set; } = new List<VertexSet>();

        /// <summary>The mask of that name (case ignored) in the calibration file.</summary>
        public static bool ReadMask(string filePath, string maskName, out VertexSet mask, out string errorMessage)
        {
            mask = null;
            var contents = JsonFileIO<CameraCalibrationFile>.ReadFromFile(filePath, "camera calibration", out errorMessage);
            if (contents == null)
            {
                return false;
            }
            mask = contents.Masks?.FirstOrDefault(m => string.Equals(m.Name, maskName, StringComparison.OrdinalIgnoreCase));
            if (mask == null)
            {
                errorMessage = $"The camera calibration file holds no mask named '{maskName}'";
                return false;
            }
            return true;
        }

        /// <summary>
        /// A mask the camera of the pose file carries itself. The pose file names the camera but
        /// holds no mask, and no camera's own masks are known here, so this always reports that the
        /// mask is not found.
        /// </summary>
        public static bool GetMask(ConnectImagePoseFile.ImagePoseFileContents poseFileContents, ConnectImagePoseFile.ImagePose imagePose, string maskName,
            out VertexSet mask, out string errorMessage)
        {
            mask = null;
            errorMessage = $"No mask named '{maskName}' is known for the camera '{poseFileContents?.MetaData?.Hardware?.CameraType}'";
            return false;
        }

        public class CalibrationMetaData
        {
            public HardwareInfo Hardware { get; set; } = new HardwareInfo();
        }

        public class HardwareInfo
        {
            public string CameraType { get; set; } = "";

            public string CameraVersion { get; set; } = "";
        }
    }
}
