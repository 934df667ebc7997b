/*
 * Runs the batch stitcher and the image pose file processor over the same set of image pairs. The
 * constructor picks a default image-time output path, then builds both workers. One run finds the
 * pairs, lets the pose processor narrow them and return trajectory points, stitches the pairs, and
 * writes the pose files. Trajectory points are trimmed to the surviving pairs after each step that
 * can remove pairs.
 */
using System.Collections.Generic;
using System.IO;
using GarviTor.General.Logging;
using GarviTor.Revo.DataProcessing;
using GarviTor.Tools.ImagePoseFileCreator.Common;
using Stitcher.Common;

namespace GarviTor.Tools.VisionStitcher.Common
{
    public class VisionStitcherProcessor
    {
        private const string s_DefaultImageTimesFile = "imageTimings.json";

        private readonly VisionBatchStitcher m_VisionBatchStitcher;
        private readonly ImagePoseFileProcessor m_ImagePoseFileProcessor;

        public VisionStitcherProcessor(Logger logger, ImageStitchingSettings imageStitchingSettings,
            ImagePoseFileCreatorSettings imagePoseFileCreatorSettings)
        {
            // When no time file is given, it defaults to imageTimings.json beside the GS vision
            // output, or else beside the trajectory input. If neither is set it stays empty and no
            // time file is written. The caller's settings object is changed in place.
            if (string.IsNullOrEmpty(imageStitchingSettings.ImageTimeFileOut))
            {
                if (!string.IsNullOrEmpty(imagePoseFileCreatorSettings.GSVisionFileOut))
                    imageStitchingSettings.ImageTimeFileOut = Path.Combine(
                        Path.GetDirectoryName(imagePoseFileCreatorSettings.GSVisionFileOut), s_DefaultImageTimesFile);
                else if (!string.IsNullOrEmpty(imagePoseFileCreatorSettings.ZebTrajectoryFileIn))
                {
                    imageStitchingSettings.ImageTimeFileOut = Path.Combine(
                        Path.GetDirectoryName(imagePoseFileCreatorSettings.ZebTrajectoryFileIn), s_DefaultImageTimesFile);
                }
            }

        
            m_VisionBatchStitcher = new VisionBatchStitcher(imageStitchingSettings, logger);
            m_ImagePoseFileProcessor = new ImagePoseFileProcessor(imagePoseFileCreatorSettings, logger);
        }

        public bool StitchImagesAndCreateImagePoseFile(out int imageFilesThatCouldntBeDeleted, out int scriptsThatCouldntBeDeleted, out string errorMessage)
        {
            imageFilesThatCouldntBeDeleted = 0;
            scriptsThatCouldntBeDeleted = 0;
            //Find pairs of images
            if (!m_VisionBatchStitcher.GetImagePathsAndTimes(out var imagePairs, out errorMessage))
                return false;
            // The pose processor may remove entries from imagePairs through the ref parameter, so
            // the trajectory points are trimmed right after.
            if (!m_ImagePoseFileProcessor.ChooseBestImagesToStitch(ref imagePairs, out var indexedTrajectoryPointsAtImages, out errorMessage))
                return false;
            RestrictIndexedTrajectoryPointsAtImagesToFilteredImagePairs(ref indexedTrajectoryPointsAtImages, imagePairs);

            if (!m_VisionBatchStitcher.BatchStitch(ref imagePairs, out imageFilesThatCouldntBeDeleted, out scriptsThatCouldntBeDeleted, out errorMessage))
                return false;
            // BatchStitch may have dropped failed pairs, so the points are trimmed again before
            // the pose files are written.
            RestrictIndexedTrajectoryPointsAtImagesToFilteredImagePairs(ref indexedTrajectoryPointsAtImages, imagePairs);

            if (!m_ImagePoseFileProcessor.CreateFiles(imagePairs, indexedTrajectoryPointsAtImages, out errorMessage))
                return false;
            return true;
        }

        /// <summary>
        /// Removes every trajectory point whose TimeStamp is not exactly equal to a pair key. Keys
        /// are gathered first, because a dictionary cannot be changed while it is being enumerated.
        /// </summary>
        private static void RestrictIndexedTrajectoryPointsAtImagesToFilteredImagePairs(
            ref Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPointsAtImages,
            Dictionary<double, VisionBatchStitcher.ImagePair> imagePairs)
        {
            var keysToRemove = new Dictionary<int, RevoTrajectoryRPHPoint>();
            foreach (var trajectoryPoint in indexedTrajectoryPointsAtImages)
            {
                if (imagePairs.ContainsKey(trajectoryPoint.Value.TimeStamp))
                    continue;
                keysToRemove.Add(trajectoryPoint.Key, trajectoryPoint.Value);
            }

            foreach (var key in keysToRemove)
                indexedTrajectoryPointsAtImages.Remove(key.Key);
        }

        /// <summary>
        /// Stitches every found pair with no pose-based selection and no trajectory handling.
        /// </summary>
        public bool StitchImagesWithoutCreatingImagePoseFile(out int imageFilesThatCouldntBeDeleted, out int scriptsThatCouldntBeDeleted, out string errorMessage)
        {
            imageFilesThatCouldntBeDeleted = 0;
            scriptsThatCouldntBeDeleted = 0;
            if (!m_VisionBatchStitcher.GetImagePathsAndTimes(out var imagePairs, out errorMessage))
                return false;
            if (!m_VisionBatchStitcher.BatchStitch(ref imagePairs, out imageFilesThatCouldntBeDeleted, out scriptsThatCouldntBeDeleted, out errorMessage))
                return false;
            return true;
        }
    }
}
