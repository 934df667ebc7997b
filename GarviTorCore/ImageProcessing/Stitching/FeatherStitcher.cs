using System;
using GarviTor.ImageProcessing.Projecting;
using Stitcher.Common;

namespace GarviTor.ImageProcessing.Stitching
{
    /// <summary>
    /// Where both lenses see a pixel, Feather averages them by their weights (the angular
    /// distance from each lens's field edge) and Seam takes the lens with the larger weight.
    /// </summary>
    public class BlendingStitcher : IImageStitcher
    {
        private readonly StitchingParameters.BlendingType m_Blending;

        public BlendingStitcher(StitchingParameters.BlendingType blending)
        {
            m_Blending = blending;
        }

        public bool Stitch(ProjectedImage forward, ProjectedImage rearward, out ProjectedImage stitched, out string errorMessage)
        {
            stitched = null;
            if (forward.Width != rearward.Width || forward.Height != rearward.Height)
            {
                errorMessage = "The projected forward and rearward images differ in size.";
                return false;
            }

            var result = new ProjectedImage(forward.Width, forward.Height);
            for (var i = 0; i < result.Weight.Length; i++)
            {
                double forwardWeight = forward.Weight[i];
                double rearwardWeight = rearward.Weight[i];
                if (m_Blending == StitchingParameters.BlendingType.Seam && forwardWeight > 0 && rearwardWeight > 0)
                {
                    if (forwardWeight >= rearwardWeight)
                        rearwardWeight = 0;
                    else
                        forwardWeight = 0;
                }
                var total = forwardWeight + rearwardWeight;
                if (total <= 0)
                    continue;
                for (var c = 0; c < 3; c++)
                    result.Colour[i * 3 + c] = (float)((forward.Colour[i * 3 + c] * forwardWeight + rearward.Colour[i * 3 + c] * rearwardWeight) / total);
                result.Weight[i] = (float)Math.Max(forwardWeight, rearwardWeight);
            }

            stitched = result;
            errorMessage = "";
            return true;
        }
    }
}
