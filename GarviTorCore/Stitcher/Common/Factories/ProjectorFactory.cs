/*
 * Builds the image projector from a calibration file. The path's extension must be one of the two
 * calibration types, and the file is then read as a lens calibration. The projector gets the
 * output size, exposure and correction reference image from the stitching parameters, plus the two
 * per-lens exposures. On failure it returns null, with errorMessage set by the extension check or
 * by the reader.
 */
using System;
using System.IO;
using GarviTor.General.FileHandling;
using GarviTor.ImageProcessing.Projecting;
using GarviTor.Vision.Calibration;
using PhotoCore.LensCal.CSWrapper;

namespace Stitcher.Common.Factories
{
    public static class ProjectorFactory
    {
        /// <summary>
        /// Creates the projector for a camera calibration file or a lens calibration file; both
        /// hold the JSON lens calibration. Returns null, with the reason, when it cannot.
        /// </summary>
        public static ImageProjector CreateProjector(StitchingParameters stitchingParameters, string calibrationFilePath,
            double forwardLensExposure, double rearwardLensExposure, Action<string> logger, out string errorMessage)
        {
            // Only the extension is checked here; problems with the content surface from the
            // reader.
            if (!calibrationFilePath.HasFileExtension(new[] { CameraCalibrationFile.CameraCalFileExtension, PhotoCoreConstants.CalibrationFileExtension }))
            {
                errorMessage = $"Unknown calibration file type: {calibrationFilePath}";
                return null;
            }

            // From here errorMessage is whatever ReadFromFile returned, on success as well as
            // failure.
            var calibration = LensCalibration.ReadFromFile(calibrationFilePath, out errorMessage);
            if (calibration == null)
                return null;

            // The logger is optional; a null logger skips the message.
            logger?.Invoke($"Projecting to {stitchingParameters.OutputWidth} x {stitchingParameters.OutputHeight} panoramas using {Path.GetFileName(calibrationFilePath)}.");
            return new ImageProjector(calibration, stitchingParameters.OutputWidth, stitchingParameters.OutputHeight,
                forwardLensExposure, rearwardLensExposure, stitchingParameters.Exposure,
                stitchingParameters.CorrectionReferenceImage);
        }
    }
}
