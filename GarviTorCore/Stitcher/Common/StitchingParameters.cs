namespace Stitcher.Common
{
    /// <summary>
    /// How a forward/rearward fisheye pair is projected, corrected and blended into one
    /// equirectangular panorama.
    /// </summary>
    public class StitchingParameters
    {
        /// <summary>How the two projected lens images are joined where both see the scene.</summary>
        public enum BlendingType
        {
            /// <summary>Each pixel is the average of both lenses, weighted by the distance from each lens's field edge.</summary>
            Feather,
        }

        public enum ProcessingType
        {
            Sequential,
            Parallel,
        }

        /// <summary>The lens whose brightness the other lens is matched to in the overlap.</summary>
        public enum CorrectionType
        {
            None,
            Forward,
            Rearward,
        }

        public BlendingType SelectedBlending { get; set; } = BlendingType.Feather;

        public ProcessingType SelectedProcessing { get; set; } = ProcessingType.Parallel;

        public CorrectionType CorrectionReferenceImage { get; set; } = CorrectionType.Forward;

        /// <summary>Exposure (EV) applied to the output image.</summary>
        public double Exposure { get; set; }

        public int OutputWidth { get; set; } = 4096;

        public int OutputHeight { get; set; } = 2048;
    }
}
