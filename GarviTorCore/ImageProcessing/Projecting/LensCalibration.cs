using GarviTor.General.JsonUtilities;

namespace GarviTor.ImageProcessing.Projecting
{
    /// <summary>
    /// The calibrated lens models of a forward/rearward fisheye pair, read from the JSON camera
    /// calibration file (its "ForwardLens" and "RearwardLens" objects; other content is ignored).
    /// </summary>
    public class LensCalibration
    {
        /// <summary>
        /// An equidistant fisheye lens: a ray at angle theta from the optical axis lands at
        /// radius FocalLength * (theta + K1 theta^3 + K2 theta^5) pixels from the centre.
        /// Roll, Pitch and Heading (degrees) turn the lens axis away from the rig's forward axis.
        /// </summary>
        public class LensModel
        {
            public double CentreX { get; set; }
            public double CentreY { get; set; }
            public double FocalLength { get; set; }
            public double K1 { get; set; }
            public double K2 { get; set; }
            public double FieldOfView { get; set; } = 190;
            public double Roll { get; set; }
            public double Pitch { get; set; }
            public double Heading { get; set; }
        }

        public LensModel ForwardLens { get; set; }

        public LensModel RearwardLens { get; set; }

        public static LensCalibration ReadFromFile(string filePath, out string errorMessage)
        {
            var calibration = JsonFileIO<LensCalibration>.ReadFromFile(filePath, "lens calibration", out errorMessage);
            if (calibration == null)
                return null;
            if (!IsValid(calibration.ForwardLens) || !IsValid(calibration.RearwardLens))
            {
                errorMessage = $"The lens calibration file {filePath} needs a forward and a rearward lens, each with a positive focal length and field of view.";
                return null;
            }
            return calibration;
        }

        private static bool IsValid(LensModel lens)
        {
            return lens != null && lens.FocalLength > 0 && lens.FieldOfView > 0;
        }
    }
}
