/*
 * Runs a command-line tool that reads a ZEB trajectory, an image time file and a camera
 * calibration file, and writes a GarviTor Connect gs-vision image pose file, with optional Orbit
 * and TerraPhoto CSV outputs. Main runs three steps in a fixed order: ParseCommandLine validates
 * the switches and copies them into the m_ fields, the licence check runs, and then ProcessData
 * passes those fields to an ImagePoseFileProcessor. Each step that fails ends the run, so no file
 * is written without parsed options and a passing licence check.
 */
using System;
using System.IO;
using System.Linq;
using GarviTor.Connect;
using GarviTor.Connect.Viewer;
using GarviTor.General.Extensions;
using GarviTor.Tools.ImagePoseFileCreator.Common;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.General.Enumerations;
using McMaster.Extensions.CommandLineUtils;

namespace GarviTor.Tools.ImagePoseFileCreator.Tool
{
    public class ImagePoseFileTool : LicensedConsole
    {
        private const string s_ZebTrajectoryFileShortSwitch = "-j";
        private const string s_ZebTrajectoryFileLongSwitch = "--zebTrajIn";
        private const string s_ImageTimeFileShortSwitch = "-b";
        private const string s_ImageTimeFileLongSwitch = "--imageTimeFileIn";
        private const string s_CameraCalibrationFileShortSwitch = "-c";
        private const string s_CameraCalibrationFileLongSwitch = "--cameraCalibrationIn";
        private const string s_ConnectFileShortSwitch = "-g";
        private const string s_ConnectFileLongSwitch = "--garvitorFileOut";
        private const string s_DatasetNameShortSwitch = "-k";
        private const string s_DatasetNameLongSwitch = "--datasetName";
        private const string s_ScannerTypeShortSwitch = "-t";
        private const string s_ScannerTypeLongSwitch = "--scannerType";
        private const string s_TrajectoryIndexOffsetShortSwitch = "-f";
        private const string s_TrajectoryIndexOffsetLongSwitch = "--trajectoryOffset";
        private const string s_TimeOffsetShortSwitch = "-d";
        private const string s_TimeOffsetLongSwitch = "--timeOffset";
        private const string s_PanoRotationShortSwitch = "-r";
        private const string s_PanoRotationLongSwitch = "--panoRotation";
        private const string s_OrbitFileShortSwitch = "-o";
        private const string s_OrbitFileLongSwitch = "--orbitFileOut";
        private const string s_TerraFileShortSwitch = "-p";
        private const string s_TerraFileLongSwitch = "--terraFileOut";
        private const string s_ImageOutputSamplingShortSwitch = "-s";
        private const string s_ImageOutputSamplingLongSwitch = "--imagesOutSampling";
        private const string s_GsVisionVersionShortSwitch = "-v";
        private const string s_GsVisionVersionLongSwitch = "--gsVisionFileVersion";
        private const string s_TrustedStorageShortSwitch = "-n";
        private const string s_TrustedStorageLongSwitch = "--trustedStorage";
        /// <summary>
        /// Matches either an all-lowercase or an all-uppercase extension, so "poses.json" and
        /// "POSES.JSON" are accepted but "poses.Json" is rejected.
        /// </summary>
        private const string s_JsonFileExtension = @".*\.(json|JSON)$";
        private const string s_CSVFileExtension = @".*\.(csv|CSV)$";

        private string m_ZebTrajectoryFileIn;
        private string m_ImageTimingFileIn;
        private string m_CameraCalibrationFileIn;
        private string m_ConnectFileOut;
        private string m_DatasetName;
        /// <summary>
        /// Starts as the enum's default value. The scanner type help text prints this value as the
        /// default, so that text reflects the initial value rather than a parsed one.
        /// </summary>
        private ImagePoseFileProcessor.ScannerType m_ScannerType;
        /// <summary>
        /// Zero unless the offset switch is given. The parser limits the value to -10000..10000
        /// samples.
        /// </summary>
        private int m_TrajectoryIndexOffset;
        /// <summary>
        /// Seconds. The parser limits it to -10.0..10.0, and it stays 0 when the switch is absent.
        /// </summary>
        private double m_TimeOffset;
        /// <summary>
        /// Degrees, limited by the parser to -10000.0..10000.0, so values beyond one full turn can
        /// pass through to the processor.
        /// </summary>
        private double m_PanoRotation;
        /// <summary>
        /// Starts at 1 so that every image is written when the sampling switch is omitted. With N =
        /// 3, every third image is written.
        /// </summary>
        private int m_ImageOutputSampling = 1;
        /// <summary>
        /// Stays null when the switch is absent; the option help text describes that case as
        /// writing no Orbit file.
        /// </summary>
        private string m_OrbitFileOut;
        private string m_TerraFileOut;
        /// <summary>
        /// Used when the version switch is absent and also when the given description cannot be
        /// turned into a version.
        /// </summary>
        private ConnectImagePoseFile.FileVersion m_GsVisionFileVersion = ConnectImagePoseFile.FileVersion.VERSION_2;
        private string m_TrustedStorageFolder;

        public ImagePoseFileTool() : base(new ImagePoseFileToolInfo())
        {
            return;
        }

        private static void Main(string[] args)
        {
            var tool = new ImagePoseFileTool();

            // Parsing must come first because it also fills m_TrustedStorageFolder and the other
            // fields used later. An empty exit message is passed because parse errors have already
            // been written by the time false is returned.
            if (!tool.ParseCommandLine(args))
            {
                tool.ExitWithError("");
                return;
            }

            // Licensing is checked only after the arguments parse. A failed check stops the run
            // before any input file is read.
            if (!tool.CheckLicensing(out var errorMessage))
            {
                tool.WriteToStdErr("Cannot process due to licensing issue: " + errorMessage);
                tool.ExitWithError("");
                return;
            }

            tool.WriteToStdOut("Starting file creation...");

            if (!tool.ProcessData(out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            tool.Exit("File creation operation complete.");
        }

        /// <summary>
        /// Returns false when help was requested, when validation failed, or when copying the
        /// values threw. Only a true result means every m_ field holds the command-line value or
        /// its field default.
        /// </summary>
        private bool ParseCommandLine(string[] args)
        {
            // The release date doubles as the binary version shown to the user. It is printed only
            // when it is set.
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            var app = new CommandLineApplication();
            app.HelpOption();

            // IsRequired(false, ...) makes this switch mandatory and rejects empty strings. The
            // two Accepts calls require the extension to match and the file to already exist.
            var optionTrajectoryFileIn = app.Option($"{s_ZebTrajectoryFileShortSwitch}|{s_ZebTrajectoryFileLongSwitch} <ZEBTrajFileIn>", "The path of the ZEB trajectory file (.txt or .gs-traj).", CommandOptionType.SingleValue)
                                            .IsRequired(false, "You must provide a ZEB trajectory file path.")
                                            .Accepts(x => x.RegularExpression(@".*\.(txt|TXT|gs-traj|GS-TRAJ)$"))
                                            .Accepts(x => x.ExistingFile());

            var optionTimingFileIn = app.Option($"{s_ImageTimeFileShortSwitch}|{s_ImageTimeFileLongSwitch} <ImageTimeFileIn>", "The path of the image time file (.json).", CommandOptionType.SingleValue)
                                        .IsRequired(false, "You must provide an image time file path.")
                                        .Accepts(x => x.RegularExpression(s_JsonFileExtension))
                                        .Accepts(x => x.ExistingFile());

            var optionCameraCalibrationlIn = app.Option($"{s_CameraCalibrationFileShortSwitch}|{s_CameraCalibrationFileLongSwitch} <CameraCalFileIn>", "The path of the camera calibration file (.json).", CommandOptionType.SingleValue)
                                            .IsRequired(false, "You must provide a camera calibration file path.")
                                            .Accepts(x => x.RegularExpression(s_JsonFileExtension))
                                            .Accepts(x => x.ExistingFile());

            // The output path only has to be a legal path, not an existing file. The extension
            // pattern has no end anchor.
            var optionConnectFileOut = app.Option($"{s_ConnectFileShortSwitch}|{s_ConnectFileLongSwitch} <GarviTorFileOut>", "The path of the GarviTor Connect output file (.gs-vision).", CommandOptionType.SingleValue)
                                            .IsRequired(false, "You must provide a GarviTor Connect output file path.")
                                            .Accepts(x => x.RegularExpression(@".*\.gs-vision"))
                                            .Accepts(x => x.LegalFilePath());

            var optionDatasetName = app.Option($"{s_DatasetNameShortSwitch}|{s_DatasetNameLongSwitch} <DatasetName>", "[Optional] An identifying name for the data set.", CommandOptionType.SingleValue);

            // The accepted names and the regex are both built from the ScannerType enum, so every
            // value that passes validation is an enum name Enum.Parse can convert below.
            var optionScannerType = app.Option($"{s_ScannerTypeShortSwitch}|{s_ScannerTypeLongSwitch} <ScannerType>", $"[Optional] The scanner type ({EnumerationUtilities.NameOptionsText<ImagePoseFileProcessor.ScannerType>()}). Default {m_ScannerType.ToString()}.", CommandOptionType.SingleValue)
                                     .Accepts(x => x.RegularExpression(EnumerationUtilities.NameRegex<ImagePoseFileProcessor.ScannerType>()));

            var optionTrajectoryIndexOffset = app.Option<int>($"{s_TrajectoryIndexOffsetShortSwitch}|{s_TrajectoryIndexOffsetLongSwitch} <TrajectoryIndexOffset>", $"[Optional] The number of samples to offset the trajectory index by. Default {m_TrajectoryIndexOffset}.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.Range(-10000, 10000));

            var optionTimeOffset = app.Option<double>($"{s_TimeOffsetShortSwitch}|{s_TimeOffsetLongSwitch} <TimeOffset>", "[Optional] The additional time offset (in seconds) to subtract from the image times.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.Range(-10.0, 10.0));

            var optionPanoRotation = app.Option<double>($"{s_PanoRotationShortSwitch}|{s_PanoRotationLongSwitch} <PanoRotation>", "[Optional] The angle (in degrees) to rotate the panorama by to place the scanner forward position in the centre.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.Range(-10000.0, 10000.0));

            var optionOrbitFileOut = app.Option($"{s_OrbitFileShortSwitch}|{s_OrbitFileLongSwitch} <OrbitFileOut>", "[Optional] The path of the Orbit output file. Default is for no Orbit output file (.csv).", CommandOptionType.SingleValue)
                                        .Accepts(x => x.RegularExpression(s_CSVFileExtension))
                                        .Accepts(x => x.LegalFilePath());

            var optionTerraFileOut = app.Option($"{s_TerraFileShortSwitch}|{s_TerraFileLongSwitch} <TerraFileOut>", "[Optional] The path of the TerraPhoto output file. Default is for no TerraPhoto output file (.csv).", CommandOptionType.SingleValue)
                                        .Accepts(x => x.RegularExpression(s_CSVFileExtension))
                                        .Accepts(x => x.LegalFilePath());

            var imageOutSampling = app.Option<int>($"{s_ImageOutputSamplingShortSwitch}|{s_ImageOutputSamplingLongSwitch} <ImagesOutSampling>",
                                        "Sampling rate of the output images. Define N to write out every Nth image. Default is 1 (to write every image).", CommandOptionType.SingleValue)
                                        .Accepts(x => x.Range(1, 10000));

            // Builds the description text for each file version once. It feeds both the help text
            // and the regex, so only listed descriptions pass validation.
            var versionDescriptions = ((ConnectImagePoseFile.FileVersion[])Enum.GetValues(typeof(ConnectImagePoseFile.FileVersion))).Select(o => o.Description());
            // Declared as a double option, but the raw string value is read and matched against
            // version descriptions rather than parsed as a number.
            var optionGsVisionFileVersionOut = app.Option<double>($"{s_GsVisionVersionShortSwitch}|{s_GsVisionVersionLongSwitch} <GSVisionFileVersion>",
                                        $"The version number of the gs-vision file ({versionDescriptions.OptionsText()}). Default is {m_GsVisionFileVersion.Description()}.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.RegularExpression(versionDescriptions.OptionsRegex()));

            var optionTrustedStorage = app.Option($"{s_TrustedStorageShortSwitch}|{s_TrustedStorageLongSwitch} <TrustedStorageLocation>", "The location of the licensing trusted storage.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.ExistingDirectory());

            // OnExecute runs only when parsing and validation succeed and help was not requested.
            // Execute can return 0 when help is shown, so this flag separates a real run from a
            // help display.
            var proceed = false;
            app.OnExecute(() =>
            {
                proceed = true;
                return 0;
            });

            try
            {
                // A non-zero result means validation failed. A zero result without the callback
                // having run means help was shown; both cases stop processing.
                if (app.Execute(args) != 0 || !proceed)
                {
                    return false;
                }

                // The four required paths are read without HasValue checks because validation has
                // already ensured they are present.
                m_ZebTrajectoryFileIn = optionTrajectoryFileIn.Value();
                m_ImageTimingFileIn = optionTimingFileIn.Value();
                m_CameraCalibrationFileIn = optionCameraCalibrationlIn.Value();
                m_ConnectFileOut = optionConnectFileOut.Value();
                m_DatasetName = optionDatasetName.Value();

                if (optionScannerType.HasValue())
                {
                    // Enum.Parse is used with its default case-sensitive matching. The earlier
                    // regex check keeps the value to known names.
                    m_ScannerType = (ImagePoseFileProcessor.ScannerType)Enum.Parse(typeof(ImagePoseFileProcessor.ScannerType), optionScannerType.Value());
                }

                if (optionTrajectoryIndexOffset.HasValue())
                {
                    m_TrajectoryIndexOffset = optionTrajectoryIndexOffset.ParsedValue;
                }

                if (optionTimeOffset.HasValue())
                {
                    m_TimeOffset = optionTimeOffset.ParsedValue;
                }

                if (optionPanoRotation.HasValue())
                {
                    m_PanoRotation = optionPanoRotation.ParsedValue;
                }

                if (imageOutSampling.HasValue())
                {
                    m_ImageOutputSampling = imageOutSampling.ParsedValue;
                }

                if (optionGsVisionFileVersionOut.HasValue())
                {
                    // Seeded with VERSION_2 so the lookup has a value to overwrite through the ref
                    // parameter.
                    var version = ConnectImagePoseFile.FileVersion.VERSION_2;
                    try
                    {
                        // Any exception from the description lookup is swallowed. The field is
                        // assigned only after a successful lookup, so a failure leaves the
                        // previous version in place.
                        optionGsVisionFileVersionOut.Value().EnumValueFromDescription(ref version);
                        m_GsVisionFileVersion = version;
                    }
                    catch { }
                }

                // Optional outputs: a null value means the switch was absent, and the null is
                // passed on to the processor unchanged.
                m_OrbitFileOut = optionOrbitFileOut.Value();
                m_TerraFileOut = optionTerraFileOut.Value();

                m_TrustedStorageFolder = optionTrustedStorage.Value();
            }
            catch (Exception e)
            {
                // Only errors from reading or converting values reach this handler. The message is
                // written here so that Main can exit with an empty message.
                WriteToStdErr("Command Line argument error: " + e.Message);
                return false;
            }

            return true;
        }

        private bool CheckLicensing(out string errorMessage)
        {
            // Uses the same release date that ParseCommandLine printed. The base class's overload
            // decides the result and fills errorMessage.
            return CheckLicensing(AppLicensingProperties.ReleaseDate, out errorMessage);
        }

        private bool ProcessData(out string errorMessage)
        {
            // The constructor arguments follow the processor's own parameter order rather than the
            // order of the fields. WriteToStdOut is passed as the callback for progress output.
            var processor = new ImagePoseFileProcessor(m_DatasetName, m_ScannerType,
                                                        m_ImageTimingFileIn, m_ZebTrajectoryFileIn,
                                                        m_TrajectoryIndexOffset, m_TimeOffset, m_PanoRotation, m_CameraCalibrationFileIn,
                                                        m_ConnectFileOut, m_OrbitFileOut, m_TerraFileOut,
                                                        m_ImageOutputSampling,
                                                        m_GsVisionFileVersion,
                                                        WriteToStdOut);

            // The result and errorMessage come straight from CreateFiles. Main prints that message
            // on failure.
            return processor.CreateFiles(out errorMessage);
        }
    }
}
