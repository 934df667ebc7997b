/*
 * Runs a licensed console tool that reads command-line options into fields and settings objects,
 * checks the licence, and then passes everything to a camera-data image processor. Main drives a
 * fixed order of steps: ParseCommandLine fills the fields, CheckLicensing runs next, and
 * ProcessData builds the processor from those fields. The order matters because ProcessData reads
 * only what ParseCommandLine stored. When a step fails, Main calls ExitWithError and returns
 * without running the later steps.
 */
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Enumerations;
using GarviTor.General.FileHandling;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.PoseFileProcessing;
using GarviTor.Types;
using InstaProcessor.Common;
using McMaster.Extensions.CommandLineUtils;
using System;
using System.Reflection;

namespace InstaProcessor.Tool
{
    /// <summary>
    /// The class keeps the parsed option values as instance fields, so they can be passed from the
    /// parsing step to the processing step.
    /// </summary>
    public class InstaProcessorTool : LicensedConsole
    {
        #region Command Line Switches
        /// <summary>
        /// Each short/long pair is joined with "|" into one option template when the option is
        /// registered, so either spelling sets the same option.
        /// </summary>
        const string s_DotGarvitorFileInShortSwitch = "-g";
        const string s_DotGarvitorFileInLongSwitch = "--dotGarvitorIn";

        const string s_CameraDataFolderPathInShortSwitch = "-d";
        const string s_CameraDataFolderPathInLongSwitch = "--cameraDataFolderIn";

        const string s_ScannerTrajectoryFilePathInShortSwitch = "-j";
        const string s_ScannerTrajectoryFilePathInLongSwitch = "--scannerTrajectoryFileIn";

        const string s_GSVisionFilePathOutShortSwitch = "-v";
        const string s_GSVisionFilePathOutLongSwitch = "--gsvisionFileOut";

        /// <summary>
        /// Short switches such as "-to" and "-ti" have more than one character, which keeps them
        /// apart from the single-letter "-o" and "-t..." forms.
        /// </summary>
        const string s_ImageTimesFileOutShortSwitch = "-to";
        const string s_ImageTimesFileOutLongSwitch = "--imageTimesFileOut";

        const string s_TimeOffsetShortSwitch = "-o";
        const string s_TimeOffsetLongSwitch = "--timeOffset";

        const string s_ScannerTypeShortSwitch = "-s";
        const string s_ScannerTypeLongSwitch = "--scannerType";

        const string s_DatasetNameShortSwitch = "-k";
        const string s_DatasetNameLongSwitch = "--datasetName";

        const string s_ImageTimesFileInShortSwitch = "-ti";
        const string s_ImageTimesFileInLongSwitch = "--imageTimesFileIn";

        const string s_CameraCalFilePathInShortSwitch = "-c";
        const string s_CameraCalFilePathInLongSwitch = "--cameraCalibrationFileIn";

        const string s_OrbitFileOutShortSwitch = "-or";
        const string s_OrbitFileOutLongSwitch = "--orbitFileOut";

        const string s_TerraFileOutShortSwitch = "-tr";
        const string s_TerraFileOutLongSwitch = "--terraFileOut";

        const string s_AllImagesRetainedShortSwitch = "-a";
        const string s_AllImagesRetainedLongSwitch = "--all";

        /// <summary>
        /// The three filtering thresholds have only a long switch and no short one.
        /// </summary>
        const string s_ImageLinearSpeedLowerThresholdSwitch = "--imageLinearSpeedLowerThreshold";

        const string s_ImageAngularSpeedLowerThresholdSwitch = "--imageAngularSpeedLowerThreshold";

        const string s_DistanceBetweenImagesUpperThresholdSwitch = "--distanceBetweenImagesUpperThreshold";
        #endregion Command Line Switches

        /// <summary>
        /// The tool's info object goes to the LicensedConsole base constructor.
        /// </summary>
        public InstaProcessorTool()
            : base(new Common.InstaProcessorToolInfo())
        {
        }
        /// <summary>
        /// The steps run in a fixed order: parse, then licence, then process. ProcessData depends
        /// on fields that only ParseCommandLine sets.
        /// </summary>
        private static void Main(string[] args)
        {
            var caller = new InstaProcessorTool();
            if (!caller.ParseCommandLine(args))
            {
                caller.ExitWithError(""); // The error has already been logged
                return;
            }

            string errorMessage;
            if (!caller.CheckLicensing(out errorMessage))
            {
                // The licensing reason goes to stderr here, so ExitWithError receives an empty
                // message.
                caller.WriteToStdErr("Cannot process due to licensing issue: " + errorMessage);
                caller.ExitWithError(""); // The error has already been logged
                return;
            }

            if (!caller.ProcessData(out errorMessage))
            {
                // Unlike the two earlier failures, the processor's own error text is handed
                // straight to ExitWithError.
                caller.ExitWithError(errorMessage);
                return;
            }
        }

        /// <summary>
        /// Wraps the base licence check, supplying the build's release date as the value to check
        /// against.
        /// </summary>
        private bool CheckLicensing(out string errorMessage)
        {
            return base.CheckLicensing(GarviTor.Licensing.AppLicensingProperties.ReleaseDate, out errorMessage);
        }

        /// <summary>
        /// Returns true only when the parser both returned 0 and invoked the OnExecute handler. Any
        /// parse, validation or conversion error, whether returned or thrown, gives false.
        /// </summary>
        private bool ParseCommandLine(string[] args)
        {
            // The binary version line is printed only when a release date is present. The
            // fingerprint line is always printed.
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }
            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");
            var commandLine = new CommandLineApplication();
            commandLine.HelpOption();
            commandLine.Name = Assembly.GetExecutingAssembly().GetName().Name;
            commandLine.Description = "Insta Image Processor Version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly());

            // In this library, IsRequired(false, ...) makes the option mandatory and also rejects
            // an empty string; the text is the error shown when the option is missing. Accepts
            // then requires the directory to exist.
            var cameraDataFolderPathIn = commandLine.Option($"{s_CameraDataFolderPathInShortSwitch}|{s_CameraDataFolderPathInLongSwitch} <CameraDataFolderIn>", "The path of the folder containing the unzipped camera data files.", CommandOptionType.SingleValue)
                .IsRequired(false, "You must provide the path of the camera data folder.")
                .Accepts(x => x.ExistingDirectory());
            // Both Accepts validators must pass: the path needs a matching trajectory extension
            // and must name an existing file.
            var scannerTrajectoryFilePathIn = commandLine.Option($"{s_ScannerTrajectoryFilePathInShortSwitch}|{s_ScannerTrajectoryFilePathInLongSwitch} <TrajectoryFileIn>", $"The path of scanner trajectory data file. (.{FileTypeUtilities.GsTrajFileExtension} or  .{FileTypeUtilities.TextFileExtension})", CommandOptionType.SingleValue)
                .IsRequired(false, "You must provide a trajectory data file path.")
                .Accepts(x => x.RegularExpression(ConsoleUtilites.TrajFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            var gsVisionFilePathOut = commandLine.Option($"{s_GSVisionFilePathOutShortSwitch}|{s_GSVisionFilePathOutLongSwitch} <GSVisionFileOut>", $"The path of the .{FileTypeUtilities.GsVisionFileExtension} pose output file. (.{FileTypeUtilities.GsVisionFileExtension})", CommandOptionType.SingleValue)
                .IsRequired(false, "You must provide a " + FileTypeUtilities.GsVisionFileExtension + " output file path.")
                .Accepts(x => x.RegularExpression(ConsoleUtilites.GSVisionFileExtensionRegex))
                .Accepts(x => x.LegalFilePath());
            // This option is not marked required even though its help text says it is needed for
            // stitching and filtering, so nothing here enforces it.
            var dotGarvitorFileIn = commandLine.Option($"{s_DotGarvitorFileInShortSwitch}|{s_DotGarvitorFileInLongSwitch} <DotGarvitorFileIn>", "[Required for stitching and filtering]: The .garvitor data file.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.DotGarviTorFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            var imageTimesOut = commandLine.Option($"{s_ImageTimesFileOutShortSwitch}|{s_ImageTimesFileOutLongSwitch} <ImageTimesOut>", "[Required for stitching]: The path of the image times output file.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.JsonFileExtensionRegex))
                .Accepts(x => x.LegalFilePath());
            var imageTimesIn = commandLine.Option($"{s_ImageTimesFileInShortSwitch}|{s_ImageTimesFileInLongSwitch} <ImageTimesIn>", "[Required for pose creation only]: The path of the image times input file.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.JsonFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            // Range(-10.0, 10.0) bounds the offset in seconds. When the option is omitted, the
            // field keeps its default of 0.
            var timeOffset = commandLine.Option<double>($"{s_TimeOffsetShortSwitch}|{s_TimeOffsetLongSwitch} <TimeOffset>", "[Optional] The additional time offset (in seconds) to subtract from the image times.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(-10.0, 10.0));
            var datasetName = commandLine.Option($"{s_DatasetNameShortSwitch}|{s_DatasetNameLongSwitch} <DatasetName>", "[Optional] An identifying name for the data set.", CommandOptionType.SingleValue);
            // The help text shows the default from the current settings object, and the regex
            // admits only the base ScannerType names.
            var scannerType = commandLine.Option($"{s_ScannerTypeShortSwitch}|{s_ScannerTypeLongSwitch} <ScannerType>", $"[Optional] The scanner type ({EnumerationUtilities.NameOptionsText<ScannerType>(ScannerTypeUtilities.GetBaseOptions())}). Default {m_ImagePoseFileCreatorSettings.ScannerType.ToString()}.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(EnumerationUtilities.NameRegex<ScannerType>(ScannerTypeUtilities.GetBaseOptions())));
            var cameraCalFileIn = commandLine.Option($"{s_CameraCalFilePathInShortSwitch}|{s_CameraCalFilePathInLongSwitch} <CameraCalFileIn>", "[Optional] The path of the camera calibration file to read. (." + FileTypeUtilities.JsonFileExtension + ") The file in the camera data folder will be used by default.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.JsonFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            var orbitFileOut = commandLine.Option($"{s_OrbitFileOutShortSwitch}|{s_OrbitFileOutLongSwitch} <OrbitFileOut>", "[Optional] The path of the Orbit output file. Default is for no Orbit output file (.csv).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.CSVFileExtensionRegex))
                .Accepts(x => x.LegalFilePath());
            var terraFileOut = commandLine.Option($"{s_TerraFileOutShortSwitch}|{s_TerraFileOutLongSwitch} <TerraFileOut>", "[Optional] The path of the TerraPhoto output file. Default is for no TerraPhoto output file (.csv).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.CSVFileExtensionRegex))
                .Accepts(x => x.LegalFilePath());
            // A NoValue flag takes no argument, so only its presence is checked later, through
            // HasValue.
            var retainAll = commandLine.Option<bool>($"{s_AllImagesRetainedShortSwitch}|{s_AllImagesRetainedLongSwitch}", "[Optional] Retain all images (no image filtering).", CommandOptionType.NoValue);
            // Speed thresholds outside 0.001 to 0.1 fail validation. The defaults shown in the
            // help come from the filtering settings object.
            var imageLinearSpeedLowerThreshold = commandLine.Option<double>($"{s_ImageLinearSpeedLowerThresholdSwitch} <ImageLinearSpeedLowerThreshold>", $"[Optional] Linear speed below which to consider the scanner stationary for the purpose of selecting the best image in a stationary period. Default is {m_ImagePoseFilteringSettings.ImageLinearSpeedLowerThreshold}", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(0.001, 0.1));
            var imageAngularSpeedLowerThreshold = commandLine.Option<double>($"{s_ImageAngularSpeedLowerThresholdSwitch} <ImageAngularSpeedLowerThreshold>", $"[Optional] Angular speed below which to consider the scanner stationary for the purpose of selecting the best image in a stationary period. Default is {m_ImagePoseFilteringSettings.ImageAngularSpeedLowerThreshold}", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(0.001, 0.1));
            // A distance of 0 is accepted, and it turns filtering off at the m_FilterImages
            // assignment below.
            var distanceBetweenImagesUpperThreshold = commandLine.Option<double>($"{s_DistanceBetweenImagesUpperThresholdSwitch} <DistanceBetweenImagesUpperThreshold>", $"[Optional] The (approximate) distance from previous retained image to travel along the trajectory before taking another image. Default is {m_ImagePoseFilteringSettings.DistanceBetweenImagesUpperThreshold}", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(0, 5));

            // The OnExecute handler runs only after the arguments parse and validate. A help
            // request or a validation failure leaves gotValues false, so ParseCommandLine returns
            // false.
            bool gotValues = false;
            commandLine.OnExecute(() =>
            {
                gotValues = true;
                return 0;
            });

            try
            {
                // A nonzero result, or a run where the handler never fired, stops parsing before
                // any field is assigned.
                if (commandLine.Execute(args) != 0 || !gotValues)
                {
                    return false;
                }
                // Value() gives null for an option that was not supplied, so optional paths arrive
                // as null in the fields and settings.
                m_CameraDataFolderPathIn = cameraDataFolderPathIn.Value();
                
                m_DotGarvitorFileIn = dotGarvitorFileIn.Value();

                m_ImagePoseFileCreatorSettings.TrajectoryFileIn = scannerTrajectoryFilePathIn.Value();
                m_ImagePoseFileCreatorSettings.GSVisionFileOut = gsVisionFilePathOut.Value();
                // The HasValue guards keep the existing defaults when an option is absent, instead
                // of overwriting them with the parsed type's default.
                if (timeOffset.HasValue())
                {
                    m_AdditionalTimeOffset = timeOffset.ParsedValue;
                }
                m_ImagePoseFileCreatorSettings.DatasetName = datasetName.Value();
                if (scannerType.HasValue())
                {
                    // Enum.Parse is case-sensitive and throws for a name that is not a member; the
                    // catch below turns that into a logged error and a false result. The regex has
                    // already limited input to the base option names.
                    m_ImagePoseFileCreatorSettings.ScannerType = (ScannerType)Enum.Parse(typeof(ScannerType), scannerType.Value());
                }
                m_ImageTimesFileOut = imageTimesOut.Value();
                m_ImageTimesFileIn = imageTimesIn.Value();
                m_ImagePoseFileCreatorSettings.CameraCalibrationFileIn = cameraCalFileIn.Value();
                m_ImagePoseFileCreatorSettings.OrbitFileOut = orbitFileOut.Value();
                m_ImagePoseFileCreatorSettings.TerraFileOut = terraFileOut.Value();
                if (imageLinearSpeedLowerThreshold.HasValue())
                {
                    m_ImagePoseFilteringSettings.ImageLinearSpeedLowerThreshold = imageLinearSpeedLowerThreshold.ParsedValue;
                }
                if (imageAngularSpeedLowerThreshold.HasValue())
                {
                    m_ImagePoseFilteringSettings.ImageAngularSpeedLowerThreshold = imageAngularSpeedLowerThreshold.ParsedValue;
                }

                if (distanceBetweenImagesUpperThreshold.HasValue())
                {
                    m_ImagePoseFilteringSettings.DistanceBetweenImagesUpperThreshold = distanceBetweenImagesUpperThreshold.ParsedValue;
                }

                // Filtering is on only when --all is absent and the distance threshold is
                // positive. For example, "--distanceBetweenImagesUpperThreshold 0" without -a
                // still gives false, while omitting both leaves filtering on when the default
                // threshold is above 0.
                m_FilterImages = !retainAll.HasValue() && (m_ImagePoseFilteringSettings.DistanceBetweenImagesUpperThreshold > 0);
            }
            catch (Exception ex)
            {
                // Exceptions from Execute, value conversion or enum parsing all end here: the
                // message is logged and the method returns false.
                m_Logger.Error("Command Line argument error: " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The processor receives every field gathered during parsing, plus the logger's Info and
        /// Warning methods as callbacks for its messages. Success and the error text come straight
        /// from ProcessCameraData.
        /// </summary>
        private bool ProcessData(out string errorMessage)
        {
            ProgressUpdater("Application version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly()));
                    var processor = new Common.ImageProcessor(
                        m_CameraDataFolderPathIn,
                        m_DotGarvitorFileIn,
                        m_ImagePoseFileCreatorSettings,
                        m_ImagePoseFilteringSettings,
                        m_FilterImages,
                        m_AdditionalTimeOffset,
                        m_ImageTimesFileOut,
                        m_ImageTimesFileIn,
                        m_Logger.Info, 
                        m_Logger.Warning);

            return processor.ProcessCameraData(out errorMessage);
        }

        /// <summary>
        /// The paths stay null when their options are not given on the command line.
        /// </summary>
        string m_CameraDataFolderPathIn;
        string m_DotGarvitorFileIn;

        /// <summary>
        /// Both settings objects are created with the instance, so their defaults exist before
        /// parsing and can appear in the help text.
        /// </summary>
        ImagePoseFileCreatorSettings m_ImagePoseFileCreatorSettings = new ImagePoseFileCreatorSettings();
        ImagePoseFilteringSettings m_ImagePoseFilteringSettings = new ImagePoseFilteringSettings();
        /// <summary>
        /// Set only at the end of a successful ParseCommandLine, from the --all flag and the
        /// distance threshold.
        /// </summary>
        bool m_FilterImages;
        /// <summary>
        /// Holds seconds to subtract from image times. It defaults to 0 and is bounded to ±10 when
        /// supplied.
        /// </summary>
        double m_AdditionalTimeOffset;
        string m_ImageTimesFileOut;
        string m_ImageTimesFileIn;
    }
}
