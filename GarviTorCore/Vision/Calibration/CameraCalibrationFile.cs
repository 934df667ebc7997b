using System.Text.Json.Serialization;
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
