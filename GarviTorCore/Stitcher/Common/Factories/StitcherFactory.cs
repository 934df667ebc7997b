/*
 * Checks that the blending value is a defined member of BlendingType, logs it, and returns a
 * feather stitcher. Every defined value gets the same stitcher.
 */
using System;
using GarviTor.ImageProcessing.Stitching;

namespace Stitcher.Common.Factories
{
    public static class StitcherFactory
    {
        public static IImageStitcher CreateStitcher(StitchingParameters.BlendingType blending, Action<string> logger,
            out string errorMessage)
        {
            // Integers cast to the enum without a matching member end here with null and a
            // message.
            if (!Enum.IsDefined(typeof(StitchingParameters.BlendingType), blending))
            {
                errorMessage = $"Unknown blending type: {blending}";
                return null;
            }
            logger?.Invoke($"Blending: {blending}.");
            errorMessage = "";
            return new FeatherStitcher();
        }
    }
}
