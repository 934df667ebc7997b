/*
 * Forms the common base for FLASH runs. It keeps the settings, the logger and a point count fixed
 * at construction. Run checks that the input files exist and creates the output folder before it
 * hands over to the subclass's Process.
 */
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.General.Logging;
using GarviTor.Tools.Flash.Common.Flash;
using GarviTor.Utilities.FileHandling;

namespace GarviTor.Tools.Flash.Common
{
    public abstract class FlashProcessor
    {
        protected readonly FlashProcessorSettings m_FlashProcessorSettings;
        protected readonly Logger m_Logger;
        protected readonly int m_Resolution;
        
        public FlashProcessor(FlashProcessorSettings flashProcessorSettings, Logger logger)
        {
            m_FlashProcessorSettings = flashProcessorSettings;
            m_Logger = logger;
            // Uses integer division, so the default 6928 gives 6928 × 3464 = 23,998,592. Later
            // changes to WidthResolution do not update this value.
            m_Resolution = m_FlashProcessorSettings.WidthResolution * (m_FlashProcessorSettings.WidthResolution / 2);
        }

        public bool Run(out string errorMessage)
        {
            if (!FileUtilities.ValidateFileForReading(m_FlashProcessorSettings.PointCloudFileInPath, "input point cloud", out errorMessage))
            {
                return false;
            }

            // The full input is checked only when it is set.
            if (!string.IsNullOrEmpty(m_FlashProcessorSettings.FullPointCloudFileInPath) &&
                !FileUtilities.ValidateFileForReading(m_FlashProcessorSettings.FullPointCloudFileInPath, "full input point cloud", out errorMessage))
            {
                return false;
            }

            if (!FolderUtilities.CreateFolderForFile(m_FlashProcessorSettings.PointCloudFileOutPath, "FLASH point cloud", ref errorMessage))
            {
                return false;
            }

            // Process runs only after every check has passed.
            return Process(out errorMessage);
        }
        
        protected abstract bool Process(out string errorMessage);
    }
}
