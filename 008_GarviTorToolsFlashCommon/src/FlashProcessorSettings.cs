/*
 * Holds the options for a FLASH run, with paths and sensor metadata for the LAZ, debug and E57
 * outputs. Defaults are set in the property initialisers.
 */
using GarviTor.Maths.Statistics;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Tools.Flash.Common
{
    public class FlashProcessorSettings
    {
        public bool PerformFlash { get; set; } = true;
        
        public bool ExtractStatics { get; set; }
        /// <summary>
        /// Sets the point count of FlashProcessor as WidthResolution × (WidthResolution / 2).
        /// </summary>
        public int WidthResolution { get; set; } = 6928;
        public double InterpolationEdgeThreshold { get; set; } = 0.05;
        public double ResamplingEdgeThreshold { get; set; } = 0.05;
        public int ResamplingWindowSize { get; set; } = 4;
        
        public bool UseGapFilling { get; set; } = true;

        /// <summary>
        /// Path to the main scan that requires flashing.
        /// </summary>
        public string PointCloudFileInPath { get; set; }

        /// <summary>
        /// The output folder comes from this path. The LAZ outputs replace its file name and the
        /// E57 output replaces its extension.
        /// </summary>
        public string PointCloudFileOutPath { get; set; }
        /// <summary>
        /// Only its folder and extension are kept: debug writes replace the file name with scan and
        /// stage names.
        /// </summary>
        public string DebugPointCloudFileOutPath { get; set; }
        
        /// <summary>
        /// Path to an optional scan that will be flashed in addition to the primary scan. This is useful for structured vs. non-structured dataset testing    
        /// </summary>
        public string FullPointCloudFileInPath { get; set; }

        public double PlanarRMSToleranceForInterpolation { get; set; } = 0.01;
        public int MaxInterpolationWindowSize { get; set; } = 3;
        public bool OutputDebugRasters { get; set; }
        public bool OutputDebugPointClouds { get; set; }
        public Vector<double> ScannerPosition { get; set; }
        public bool UsePlanarInterpolation { get; set; }
        public bool UseEdgeFiltering { get; set; }
        
        /// <summary>
        /// Fixed at 0 to 120 and not settable. PointDistanceExtents has no default and stays null
        /// until it is assigned.
        /// </summary>
        public OneDRange DefaultPointDistanceExtents { get; } = new OneDRange {Minimum = 0, Maximum = 120};
        public OneDRange PointDistanceExtents { get; set; }

        public string SensorVendor { get; set; } = string.Empty;
        public string SensorModel { get; set; } = string.Empty;
        public string SensorSerialNumber { get; set; } = string.Empty;

        public bool WriteStructuredE57 { get; set; }

        /// <summary>
        /// Empty means no full scan goes into the E57 file.
        /// </summary>
        public string E57AdditionalPointCloudFileIn { get; set; } = string.Empty;
        public bool E57AttachImagesToAdditionalCloud { get; set; }
    }


}
