/*
 * Holds the input paths, output file names, dataset name, trajectory index offset, scanner types
 * and camera angle values that configure pose file creation. The two preset methods change only
 * the two angle values.
 */
using System.Numerics;


namespace GarviTor.PoseFileProcessing
{
    public class ImagePoseFileCreatorSettings
    {
        public string TrajectoryFileIn { get; set; }

        public string CameraCalibrationFileIn { get; set; }

        public string GSVisionFileOut { get; set; }

        /// <summary>
        /// The two optional outputs default to an empty string rather than null.
        /// </summary>
        public string OrbitFileOut { get; set; } = "";

        public string TerraFileOut { get; set; } = "";

        public string DatasetName { get; set; }

        public int TrajectoryIndexOffset { get; set; }

        public Types.ScannerType ScannerType { get; set; } = Types.ScannerType.Undefined;

        public Connect.Viewer.PoseFileScannerType ScannerTypeForMetadata { get; set; } = Connect.Viewer.PoseFileScannerType.ORBIT_SCANNER;

        public double PanoCentreAngleOffset { get; set; }

        public double CameraRollAngle { get; set; }

        /// <summary>
        /// Presets assign only the roll and pano-centre offset, so they can be applied after the
        /// other properties without overwriting them.
        /// </summary>
        public void SetForInstaX3()
        {
            CameraRollAngle = 0;
            PanoCentreAngleOffset = 90;
        }

        public void SetForInstaX4Tilted()
        {
            CameraRollAngle = -70;
            PanoCentreAngleOffset = -90;
        }
    }
}
