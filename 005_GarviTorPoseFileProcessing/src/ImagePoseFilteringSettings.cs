/*
 * Holds the speed and distance thresholds used by the image pose filter, with defaults of 0.02
 * m/s, 0.03 rad/s and 2 m.
 */
namespace GarviTor.PoseFileProcessing
{
    public class ImagePoseFilteringSettings
    {
        public double ImageLinearSpeedLowerThreshold { get; set; } = 0.02; // m/s

        public double ImageAngularSpeedLowerThreshold { get; set; } = 0.03; // radians/s

        public double DistanceBetweenImagesUpperThreshold { get; set; } = 2; // metres

        /// <summary>
        /// Copies all three values, so later changes to newSettings do not affect this instance.
        /// </summary>
        public void Update(ImagePoseFilteringSettings newSettings)
        {
            ImageLinearSpeedLowerThreshold = newSettings.ImageLinearSpeedLowerThreshold;
            ImageAngularSpeedLowerThreshold = newSettings.ImageAngularSpeedLowerThreshold;
            DistanceBetweenImagesUpperThreshold = newSettings.DistanceBetweenImagesUpperThreshold;
        }
    }
}
