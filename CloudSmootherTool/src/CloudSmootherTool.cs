/*
 * Console entry point that smooths a LAS/LAZ point cloud. Main parses the input and output paths
 * into m_CloudSmootherSettings, checks the licence, then hands those settings and the inherited
 * logger to CloudSmootherProcessor and reports the elapsed time. Each stage must succeed before
 * the next runs, and any failure ends the process through ExitWithError. ParseCommandLine has to
 * fill the settings before ProcessData reads them.
 */
using System;
using System.Reflection;
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Extensions;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.Tools.CloudSmoother.Common;
using McMaster.Extensions.CommandLineUtils;

namespace GarviTor.Tools.CloudSmoother.Tool
{
    public class CloudSmootherTool : LicensedConsole
    {
        private const string s_LaszFileInShortSwitch = "-i";
        private const string s_LaszFileInLongSwitch = "--laszFileIn";
        private const string s_LaszFileOutShortSwitch = "-o";
        private const string s_LaszFileOutLongSwitch = "--laszFileOut";
        /// <summary>
        /// Matches only all-lower or all-upper extensions: "scan.laz" and "scan.LAZ" pass, while
        /// "scan.Laz" fails validation.
        /// </summary>
        private const string s_LaszFileExtension = @".*\.(las|LAS|laz|LAZ)$";

        private readonly CloudSmootherSettings m_CloudSmootherSettings = new CloudSmootherSettings();

        public CloudSmootherTool() : base(new CloudSmootherToolInfo())
        {
        }

        private static void Main(string[] args)
        {
            var tool = new CloudSmootherTool();

            if (!tool.ParseCommandLine(args))
            {
                // A help request also ends here, because proceed stays false even though nothing
                // went wrong.
                tool.ExitWithError("");
                return;
            }

            if (!tool.CheckLicensing(out var errorMessage))
            {
                // The licensing detail has already gone to stderr, so the exit message is left
                // empty.
                tool.WriteToStdErr("Cannot process due to licensing issue: " + errorMessage);
                tool.ExitWithError("");
                return;
            }

            // Timing starts after parsing and licensing, so the reported time covers processing
            // only.
            var startTime = DateTime.Now;
            tool.WriteToStdOut("Starting cloud smoothing...");

            if (!tool.ProcessData(out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            tool.Exit($"Cloud smoothing complete. {startTime.FormatProcessingTime("Elapsed time")}");
        }

        private bool ParseCommandLine(string[] args)
        {
            // The release date is printed only when it is set. The fingerprint line is printed on
            // every run, even one whose arguments then fail.
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            var app = new CommandLineApplication();
            app.HelpOption();
            app.Name = Assembly.GetExecutingAssembly().GetName().Name;
            app.Description = "Cloud Smoother Version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly());

            // IsRequired(false, ...) makes the option mandatory and rejects an empty value. The
            // two Accepts validators then check the extension pattern and that the file exists.
            var optionLaszFileIn = app.Option($"{s_LaszFileInShortSwitch}|{s_LaszFileInLongSwitch} <LaszFileIn>", "The path of the point cloud to smooth (.las or .laz).", CommandOptionType.SingleValue)
                                      .IsRequired(false, "You must provide an input point cloud file path.")
                                      .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                                      .Accepts(x => x.ExistingFile());

            var optionLaszFileOut = app.Option($"{s_LaszFileOutShortSwitch}|{s_LaszFileOutLongSwitch} <LaszFileOut>", "The path of the smoothed point cloud output file (.las or .laz).", CommandOptionType.SingleValue)
                                       .IsRequired(false, "You must provide an output point cloud file path.")
                                       .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                                       .Accepts(x => x.LegalFilePath());

            var proceed = false;
            // OnExecute runs only after parsing and validation pass. A help request returns 0
            // without calling it, which is why proceed is checked along with the exit code.
            app.OnExecute(() =>
            {
                proceed = true;
                return 0;
            });

            try
            {
                if (app.Execute(args) != 0 || !proceed)
                {
                    return false;
                }

                // The validators have already accepted both raw strings by this point.
                m_CloudSmootherSettings.LaszFileInPath = optionLaszFileIn.Value();
                m_CloudSmootherSettings.LaszFileOutPath = optionLaszFileOut.Value();
            }
            catch (Exception e)
            {
                WriteToStdErr("Command Line argument error: " + e.Message);
                return false;
            }

            return true;
        }

        private bool CheckLicensing(out string errorMessage)
        {
            return CheckLicensing(AppLicensingProperties.ReleaseDate, out errorMessage);
        }

        private bool ProcessData(out string errorMessage)
        {
            // Failure comes back through the return value and errorMessage, which Main passes on
            // to ExitWithError.
            var processor = new CloudSmootherProcessor(m_CloudSmootherSettings, m_Logger);
            return processor.Run(out errorMessage);
        }
    }
}
