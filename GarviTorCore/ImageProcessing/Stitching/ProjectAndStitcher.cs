using System;
using System.IO;
using GarviTor.ImageProcessing.Projecting;

namespace GarviTor.ImageProcessing.Stitching
{
    /// <summary>
    /// Projects one forward/rearward image pair, matches the lens exposures, optionally writes
    /// the projected lens images and stitches them into one panorama.
    /// </summary>
    public class ProjectAndStitcher
    {
        private readonly ImageProjector m_Projector;
        private readonly IImageStitcher m_Stitcher;
        private readonly string m_ForwardFilePath;
        private readonly string m_RearwardFilePath;
        private readonly string m_ProcessingFolder;

        public ProjectAndStitcher(ImageProjector projector, IImageStitcher stitcher, string forwardFilePath,
            string rearwardFilePath, string processingFolder)
        {
            m_Projector = projector;
            m_Stitcher = stitcher;
            m_ForwardFilePath = forwardFilePath;
            m_RearwardFilePath = rearwardFilePath;
            m_ProcessingFolder = processingFolder;
        }

        /// <summary>
        /// An empty stitched path projects only. The panorama is written to a temporary file in
        /// the processing folder and then moved to its name, so a failed write never leaves a
        /// partial panorama; a temporary file that cannot be removed is counted. No scripts are
        /// written in this form, so that count is always 0.
        /// </summary>
        public bool ProcessFilePair(string stitchedFilePath, string projectedForwardFilePath,
            string projectedRearwardFilePath, out int imageFilesThatCouldntBeDeleted,
            out int scriptsThatCouldntBeDeleted, out string errorMessage)
        {
            imageFilesThatCouldntBeDeleted = 0;
            scriptsThatCouldntBeDeleted = 0;
            if (!m_Projector.ProjectForwardImage(m_ForwardFilePath, out var forward, out errorMessage))
                return false;
            if (!m_Projector.ProjectRearwardImage(m_RearwardFilePath, out var rearward, out errorMessage))
                return false;
            m_Projector.CorrectExposure(forward, rearward);

            if (!string.IsNullOrEmpty(projectedForwardFilePath) && !forward.WriteToFile(projectedForwardFilePath, out errorMessage))
                return false;
            if (!string.IsNullOrEmpty(projectedRearwardFilePath) && !rearward.WriteToFile(projectedRearwardFilePath, out errorMessage))
                return false;
            if (string.IsNullOrEmpty(stitchedFilePath))
                return true;

            if (!m_Stitcher.Stitch(forward, rearward, out var stitched, out errorMessage))
                return false;

            var temporaryFilePath = Path.Combine(m_ProcessingFolder, Guid.NewGuid().ToString("N") + Path.GetExtension(stitchedFilePath));
            var written = stitched.WriteToFile(temporaryFilePath, out errorMessage);
            if (written)
            {
                try
                {
                    File.Move(temporaryFilePath, stitchedFilePath, true);
                }
                catch (Exception e)
                {
                    errorMessage = $"Could not write the stitched image {stitchedFilePath}: {e.Message}";
                    written = false;
                }
            }
            if (!written && File.Exists(temporaryFilePath))
            {
                try
                {
                    File.Delete(temporaryFilePath);
                }
                catch (Exception)
                {
                    imageFilesThatCouldntBeDeleted++;
                }
            }
            return written;
        }
    }
}
