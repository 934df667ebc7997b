namespace Stitcher.Common
{
    /// <summary>
    /// What the vision stitcher reads and writes, and how it stitches.
    /// </summary>
    public class ImageStitchingSettings
    {
        public string CameraCalibrationFileIn { get; set; }

        public string VideoTimeFileIn { get; set; }

        public string ImagesFolderIn { get; set; }

        public string StitchedImagesFolderOut { get; set; }

        public string ImageTimeFileOut { get; set; }

        /// <summary>Where each pair's projected forward lens image goes; none when empty.</summary>
        public string ProjectedForwardImagesFolderOut { get; set; }

        /// <summary>Where each pair's projected rearward lens image goes; none when empty.</summary>
        public string ProjectedRearwardImagesFolderOut { get; set; }

        public StitchingParameters StitchingParameters { get; set; } = new StitchingParameters();

        /// <summary>Exposure (EV) applied to the forward lens image.</summary>
        public double ForwardLensExposure { get; set; }

        /// <summary>Exposure (EV) applied to the rearward lens image.</summary>
        public double RearwardLensExposure { get; set; }

        /// <summary>Every Nth pair is stitched.</summary>
        public int ImageSampling { get; set; } = 1;

        /// <summary>0 means one worker per logical processor.</summary>
        public int MaxParallelProcesses { get; set; }
    }
}
