/*
 * Blends two equally sized projected images pixel by pixel. Colours are averaged with the lens
 * weights, and each result pixel keeps the larger weight so later steps still treat it as seen.
 * Pixels that neither lens saw stay black with weight 0.
 */
using System;
using GarviTor.ImageProcessing.Projecting;

namespace GarviTor.ImageProcessing.Stitching
{
    /// <summary>
    /// Feather blending: where both lenses see a pixel, it is their average weighted by each
    /// lens's angular distance from its field edge.
    /// </summary>
    public class FeatherStitcher : IImageStitcher
    {
        public bool Stitch(ProjectedImage forward, ProjectedImage rearward, out ProjectedImage stitched, out string errorMessage)
        {
            stitched = null;
            // Both images are indexed with the same i, so the sizes must match.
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
                var total = forwardWeight + rearwardWeight;
                // Neither lens sees this pixel, so it keeps its zero colour and weight.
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
