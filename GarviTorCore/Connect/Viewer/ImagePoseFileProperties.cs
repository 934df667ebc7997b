using GarviTor.Spatial.DataStructures;

namespace GarviTor.Connect.Viewer
{
    /// <summary>
    /// The contents of a .gs-vision file built in memory, ready for ConnectImagePoseFile.WriteFile.
    /// </summary>
    public class ImagePoseFileProperties
    {
        public ConnectImagePoseFile.ImagePoseFileContents Contents { get; private set; }

        /// <summary>
        /// Why Contents is null, when the inputs did not line up.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Version 3.2: the mapper (trajectory-scanner) rotation, the camera lever arm, an optional
        /// image rotation, the camera mount angles, and an image type per image.
        /// </summary>
        public static ImagePoseFileProperties CreateVersion3Pt2(string datasetName, string cameraDevice, string cameraDeviceVersion, string trajectoryFile,
                                                                PoseData mapperPose, PoseData cameraPose, PoseData imageRotation, PoseData cameraMount,
                                                                double[] imageTimes, string[] imageFilePaths, PoseData[] imagePoses,
                                                                ConnectImagePoseFile.ImageType[] imageTypes, PoseFileScannerType scannerType)
        {
            var contents = ConnectImagePoseFile.CreateContents("3.2", datasetName, cameraDevice, cameraDeviceVersion, trajectoryFile, scannerType,
                                                               imageTimes, imageFilePaths, imagePoses, imageTypes, out var errorMessage);
            if (contents != null)
            {
                contents.MetaData.Transforms.TrajectoryScanner = mapperPose;
                contents.MetaData.Transforms.GlobalScanner = cameraPose;
                contents.MetaData.Transforms.ImageImage = imageRotation;
                contents.MetaData.Transforms.CameraMount = cameraMount;
            }
            return new ImagePoseFileProperties { Contents = contents, ErrorMessage = errorMessage };
        }
    }
}
