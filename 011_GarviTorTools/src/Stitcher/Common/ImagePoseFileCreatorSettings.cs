using GarviTor.Tools.ImagePoseFileCreator.Common;

namespace Stitcher.Common
{
    /// <summary>
    /// What the vision stitcher needs to select images and write the image pose file.
    /// </summary>
    public class ImagePoseFileCreatorSettings
    {
        public string ZebTrajectoryFileIn { get; set; }

        public string SystemCalibrationFileIn { get; set; }

        public string DiagnosticsFileIn { get; set; }

        public string GSVisionFileOut { get; set; }

        public string OrbitFileOut { get; set; }

        public string TerraFileOut { get; set; }

        public string DatasetName { get; set; }

        public ImagePoseFileProcessor.ScannerType ScannerType { get; set; } = ImagePoseFileProcessor.ScannerType.Horizon;

        /// <summary>Trajectory samples to offset the matched index by.</summary>
        public int TrajectoryIndexOffset { get; set; }

        public double ImageLinearSpeedLowerThreshold { get; set; } = 0.02;

        public double ImageAngularSpeedLowerThreshold { get; set; } = 0.03;

        /// <summary>0 keeps every matched image.</summary>
        public double DistanceBetweenImagesUpperThreshold { get; set; } = 2;
    }
}
