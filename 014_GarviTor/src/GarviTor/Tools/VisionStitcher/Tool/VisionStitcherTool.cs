/*
 * Runs the vision stitcher console tool from start to finish: it parses the command line, checks
 * licensing, runs the stitching and then exits. Parsing fills the private settings fields, which
 * ProcessData later reads, so parsing must run first. A parse or licensing failure ends the tool
 * before any processing starts. After processing, a message is printed if any image files or
 * scripts could not be deleted, and the run ends with the elapsed time.
 */
using Core.LoggerHandler;
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Extensions;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.Tools.VisionStitcher.Common;
using Stitcher.Common;
using Stitcher.Tool;
using System;

namespace GarviTor.Tools.VisionStitcher.Tool
{
    public class VisionStitcherTool : LicensedConsole
    {
        /// <summary>
        /// These four fields are set only through the out parameters in ParseCommandLine, so they
        /// hold nothing meaningful until parsing has succeeded.
        /// </summary>
        private ImageStitchingSettings m_ImageStitchingSettings;
        private ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings;
        private bool m_ShouldCreateImagePoseFile;
        private bool m_Verbose;

        public VisionStitcherTool()
            : base(new VisionStitcherToolInfo())
        {
        }

        private static void Main(string[] args)
        {
            var tool = new VisionStitcherTool();
            string errorMessage;
            if (!tool.ParseCommandLine(args, out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            // On a licensing failure the reason goes to stderr, and ExitWithError gets an empty
            // string instead of the reason.
            if (!tool.CheckLicensing(out errorMessage))
            {
                tool.WriteToStdErr($"Cannot process due to licensing issue: {errorMessage}");
                tool.ExitWithError("");
                return;
            }

            // The start time is taken after parsing and licensing, so the elapsed time covers the
            // version message and the processing only.
            var startTime = DateTime.Now;

            tool.WriteToStdOut(
                $"Application version: {ConsoleUtilites.FormatVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)}");
            tool.WriteToStdOut("Starting Vision stitcher processing...");

            int imageFilesThatCouldntBeDeleted, scriptsThatCouldntBeDeleted;
            if (!tool.ProcessData(out imageFilesThatCouldntBeDeleted, out scriptsThatCouldntBeDeleted,
                out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            // Files left behind are reported only when either count is above zero, and the run
            // still ends through the normal Exit path.
            if ((imageFilesThatCouldntBeDeleted > 0) || (scriptsThatCouldntBeDeleted > 0))
            {
                tool.WriteToStdOut(StitcherUtilities.FilesCouldntBeDeletedMessage(imageFilesThatCouldntBeDeleted,
                    scriptsThatCouldntBeDeleted));
            }

            tool.Exit($"Vision stitcher processing complete. {startTime.FormatProcessingTime("Elapsed time")}");
        }

        private bool ParseCommandLine(string[] args, out string errorMessage)
        {
            // The release date is printed only when it is non-empty, but the fingerprint is
            // printed in every case.
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            return VisionStitcherOptions.ParseCommandLine(args, m_Logger, out m_ImageStitchingSettings,
                out m_ImagePoseFileCreatorSettings,
                out m_ShouldCreateImagePoseFile, out m_Verbose, out errorMessage);
        }

        private bool CheckLicensing(out string errorMessage)
        {
            // This calls the two-argument CheckLicensing, which is not defined in this class,
            // passing the release date.
            return CheckLicensing(AppLicensingProperties.ReleaseDate, out errorMessage);
        }

        private bool ProcessData(out int imageFilesThatCouldntBeDeleted, out int scriptsThatCouldntBeDeleted,
            out string errorMessage)
        {
            if (m_Verbose)
            {
                // Verbosity is only ever raised to 1 here and is otherwise left at its current
                // value.
                VerbosityLevel = 1;
            }

            var xVisionStitcherProcessor =
                new VisionStitcherProcessor(m_Logger, m_ImageStitchingSettings, m_ImagePoseFileCreatorSettings);
            // The parsed flag chooses between the two processor methods, and both return the same
            // deletion counts and error message.
            if (m_ShouldCreateImagePoseFile)
            {
                return xVisionStitcherProcessor.StitchImagesAndCreateImagePoseFile(out imageFilesThatCouldntBeDeleted,
                    out scriptsThatCouldntBeDeleted, out errorMessage);
            }

            return xVisionStitcherProcessor.StitchImagesWithoutCreatingImagePoseFile(out imageFilesThatCouldntBeDeleted,
                out scriptsThatCouldntBeDeleted, out errorMessage);
        }
    }
}
