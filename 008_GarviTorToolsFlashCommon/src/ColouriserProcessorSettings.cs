namespace GarviTor.Tools.Flash.Common
{
    public class ColouriserProcessorSettings
    {
        /// <summary>
        /// If false we don't run the colourise process. For testing.
        /// </summary>
        public bool PerformColourise { get; set; } = true;
        /// <summary>
        /// The path to the vision file to use in determining pixel colours.
        /// </summary>
        public string VisionFileInPath { get; set; } = string.Empty;

        /// <summary>
        /// Empty by default. This class does not check whether a path has been given.
        /// </summary>
        public string CameraCalibrationFilePath { get; set; } = string.Empty;

        /// <summary>
        /// We remove uncoloured points if requested.
        /// </summary>
        public bool RemoveUncolouredPoints { get; set; }

        /// <summary>
        /// If true then we use the ColouriserWithHiRes algorithm, if false we use the ColouriserWithRegLctn algorithm.
        /// </summary>
        public bool ColouriserWithHiRes { get; set; }
        
        /// <summary>
        /// This defines a custom mask to use for this process, useful for AOIs.
        /// </summary>
        public string MaskName { get; set; } = string.Empty;

    }
}
