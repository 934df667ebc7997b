/*
 * Console entry point for flashing point clouds. ParseCommandLine declares every switch, then
 * copies the given values into three settings objects (flash, static extraction and
 * colourisation), leaving each object's own default wherever an option is absent. Main checks the
 * licence, and ProcessData picks the processor. With -x it builds FlashMultipleStaticExtraction,
 * which takes all three settings objects; otherwise it builds FlashSingleStaticScanInput, which
 * takes only the flash settings. So the extraction and colourisation options have an effect only
 * with -x. Any failed stage stops the run through ExitWithError, and success reports the elapsed
 * time.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Extensions;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.Maths.Statistics;
using GarviTor.Tools.Flash.Common;
using MathNet.Numerics.LinearAlgebra;
using McMaster.Extensions.CommandLineUtils;

namespace GarviTor.Tools.Flash.Tool
{
    public class FlashTool : LicensedConsole
    {
        /// <summary>
        /// Accepts only all-lower or all-upper extensions: "a.laz" and "a.LAS" pass, while "a.Laz"
        /// does not.
        /// </summary>
        private const string s_LaszFileExtension = @".*\.(las|LAS|laz|LAZ)$";
        /// <summary>
        /// Checks only the shape: three comma-separated tokens made of digits, '.', 'e', 'E', '+'
        /// and '-', with optional spaces. For example, " 1.5, -2 ,3e1 " passes, and double.Parse
        /// does the actual conversion later.
        /// </summary>
        private const string s_ScannerPositionRegex = @"^\s*-?[0-9.eE+-]+\s*,\s*-?[0-9.eE+-]+\s*,\s*-?[0-9.eE+-]+\s*$";

        /// <summary>
        /// Each object starts with its own defaults. Parsing overwrites only what the user gave,
        /// and ProcessData hands these objects to the chosen processor.
        /// </summary>
        private readonly FlashProcessorSettings m_FlashProcessorSettings = new FlashProcessorSettings();
        private readonly StaticExtractionSettings m_StaticExtractionSettings = new StaticExtractionSettings();
        private readonly ColouriserProcessorSettings m_ColouriserProcessorSettings = new ColouriserProcessorSettings();

        public FlashTool() : base(new FlashToolInfo())
        {
        }

        private static void Main(string[] args)
        {
            var tool = new FlashTool();

            if (!tool.ParseCommandLine(args))
            {
                // A help request also ends here, because proceed stays false without any error.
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

            // Timing covers only ProcessData, including its version message.
            var startTime = DateTime.Now;
            if (!tool.ProcessData(out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            tool.Exit($"Flash processing complete. {startTime.FormatProcessingTime("Elapsed time")}");
        }

        private bool CheckLicensing(out string errorMessage)
        {
            return CheckLicensing(AppLicensingProperties.ReleaseDate, out errorMessage);
        }

        /// <summary>
        /// Returns false for help, for a validation or parse error, or when a single static scan
        /// has no scanner position. A true result means all three settings objects have been
        /// filled.
        /// </summary>
        private bool ParseCommandLine(string[] args)
        {
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            // Printed before any argument is examined, so it appears even when parsing fails.
            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            var app = new CommandLineApplication();
            app.HelpOption();
            app.Name = Assembly.GetExecutingAssembly().GetName().Name;
            app.Description = "Flash Version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly());

            // The help defaults below are read from these objects now, before any option has been
            // applied.
            var f = m_FlashProcessorSettings;
            var s = m_StaticExtractionSettings;
            var c = m_ColouriserProcessorSettings;

            // Point clouds
            var pointCloudIn = app.Option("-i|--pointCloudIn <PointCloudIn>", "The point cloud to flash: one static scan, or the mobile scan to extract static scans from (.las or .laz).", CommandOptionType.SingleValue)
                .IsRequired(false, "You must provide an input point cloud file path.")
                .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                .Accepts(x => x.ExistingFile());
            // Mandatory; the path must be legal and carry a LAS/LAZ extension but need not exist
            // yet.
            var pointCloudOut = app.Option("-o|--pointCloudOut <PointCloudOut>", "The output point cloud (.las or .laz); extracted static scans are named after it.", CommandOptionType.SingleValue)
                .IsRequired(false, "You must provide an output point cloud file path.")
                .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                .Accepts(x => x.LegalFilePath());
            // Optional, but when given it must exist and carry a LAS/LAZ extension.
            var fullPointCloudIn = app.Option("-f|--fullPointCloudIn <FullPointCloudIn>", "[Optional] A full mobile point cloud flashed with the static scan as its template (.las or .laz).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                .Accepts(x => x.ExistingFile());
            // Optional as far as the parser is concerned; the check at the end of parsing makes it
            // mandatory when -x is absent.
            var scannerPosition = app.Option("-p|--scannerPosition <X,Y,Z>", "[Required for a single static scan] The scanner position (point of view) of the static scan.", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(s_ScannerPositionRegex));
            // Both range options are bounded by the default extents, so a user can only narrow the
            // distance window, never widen it.
            var minimumRange = app.Option<double>("--minimumRange <Metres>", $"[Optional] Points nearer than this to the point of view are left out. Default {f.DefaultPointDistanceExtents.Minimum}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(f.DefaultPointDistanceExtents.Minimum, f.DefaultPointDistanceExtents.Maximum));
            var maximumRange = app.Option<double>("--maximumRange <Metres>", $"[Optional] Points farther than this from the point of view are left out. Default {f.DefaultPointDistanceExtents.Maximum}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(f.DefaultPointDistanceExtents.Minimum, f.DefaultPointDistanceExtents.Maximum));

            // Flash
            var extractStatics = app.Option("-x|--extractStatics", "[Optional] Extract the static scans of a mobile scan (needs the trajectory and diagnostics files).", CommandOptionType.NoValue);
            // This and the other "no" switches are stored negated below, so the matching setting
            // is true unless the switch appears.
            var noFlash = app.Option("--noFlash", "[Optional] Copy the points of each extracted static scan out without flashing them.", CommandOptionType.NoValue);
            // The integer and double options from here to the debug options have no Range check;
            // any value that parses is stored.
            var widthResolution = app.Option<int>("-w|--widthResolution <Cells>", $"[Optional] The flash raster's width in cells (its height is half). Default {f.WidthResolution}.", CommandOptionType.SingleValue);
            var interpolationEdgeThreshold = app.Option<double>("--interpolationEdgeThreshold <Value>", $"[Optional] Range spread taken as an edge when filling gaps. Default {f.InterpolationEdgeThreshold}.", CommandOptionType.SingleValue);
            var resamplingEdgeThreshold = app.Option<double>("--resamplingEdgeThreshold <Value>", $"[Optional] Range spread taken as an edge when resampling. Default {f.ResamplingEdgeThreshold}.", CommandOptionType.SingleValue);
            var resamplingWindowSize = app.Option<int>("--resamplingWindowSize <Cells>", $"[Optional] Half width of the resampling window. Default {f.ResamplingWindowSize}.", CommandOptionType.SingleValue);
            var noGapFilling = app.Option("--noGapFilling", "[Optional] Do not fill gaps in the flash raster.", CommandOptionType.NoValue);
            var planarInterpolation = app.Option("--planarInterpolation", "[Optional] Fill gaps from planes fitted to the neighbouring cells.", CommandOptionType.NoValue);
            var planarRMSTolerance = app.Option<double>("--planarRMSTolerance <Metres>", $"[Optional] RMS tolerance of the planar gap filling. Default {f.PlanarRMSToleranceForInterpolation}.", CommandOptionType.SingleValue);
            var maxInterpolationWindowSize = app.Option<int>("--maxInterpolationWindowSize <Cells>", $"[Optional] Largest window used to fill a gap. Default {f.MaxInterpolationWindowSize}.", CommandOptionType.SingleValue);
            var edgeFiltering = app.Option("--edgeFiltering", "[Optional] Remove surfaces seen almost edge-on after gap filling.", CommandOptionType.NoValue);
            // Only a naming base for debug output. It is stored even when neither debug flag is
            // given.
            var debugOut = app.Option("-d|--debugOut <DebugPointCloudOut>", "[Required for debug output] The path the debug point clouds are named after (.las or .laz).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                .Accepts(x => x.LegalFilePath());
            var debugRasters = app.Option("--debugRasters", "[Optional] Write each stage's raster as a point cloud.", CommandOptionType.NoValue);
            var debugPointClouds = app.Option("--debugPointClouds", "[Optional] Write each stage's point cloud.", CommandOptionType.NoValue);

            // E57
            var writeE57 = app.Option("-e|--e57", "[Optional] Also write the structured scans to an E57 file next to the output.", CommandOptionType.NoValue);
            // Like the other optional clouds, it must exist and carry a LAS/LAZ extension if
            // given.
            var e57AdditionalCloudIn = app.Option("--e57AdditionalCloudIn <PointCloudIn>", "[Optional] A full mobile point cloud written to the E57 file before the static scans (.las or .laz).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(s_LaszFileExtension))
                .Accepts(x => x.ExistingFile());
            var e57AttachImages = app.Option("--e57AttachImages", "[Optional] Attach every image of the vision file to the additional E57 point cloud.", CommandOptionType.NoValue);
            // The three sensor strings are free text with no validation.
            var sensorVendor = app.Option("--sensorVendor <Vendor>", "[Optional] The sensor vendor written to the E57 file.", CommandOptionType.SingleValue);
            var sensorModel = app.Option("--sensorModel <Model>", "[Optional] The sensor model written to the E57 file.", CommandOptionType.SingleValue);
            var sensorSerialNumber = app.Option("--sensorSerialNumber <SerialNumber>", "[Optional] The sensor serial number written to the E57 file.", CommandOptionType.SingleValue);

            // Static extraction
            var trajectoryIn = app.Option("-t|--trajectoryIn <TrajectoryFileIn>", "[Required for extraction] The trajectory of the mobile scan (.gs-traj or .txt).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.TrajFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            // The parser does not require the extraction inputs; it only checks that a given file
            // exists.
            var diagnosticsIn = app.Option("-g|--diagnosticsIn <DiagnosticsFileIn>", "[Required for extraction] The diagnostics file holding the user events.", CommandOptionType.SingleValue)
                .Accepts(x => x.ExistingFile());
            // The bounds come from StaticExtractionSettings constants, while the help default
            // comes from the instance being filled.
            var velocityThreshold = app.Option<double>("--velocityThreshold <MetresPerSecond>", $"[Optional] Speed below which the scanner is static. Default {s.VelocityThreshold}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(StaticExtractionSettings.MinimumVelocityThreshold, StaticExtractionSettings.MaximumVelocityThreshold));
            var minimumStaticDuration = app.Option<int>("--minimumStaticDuration <Seconds>", $"[Optional] Shortest static period. Default {s.MinimumStaticDurationS}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(StaticExtractionSettings.MinimumStaticDuration, StaticExtractionSettings.MaximumStaticDuration));
            var windowBefore = app.Option<double>("--windowBeforeUserEvent <Seconds>", $"[Optional] How long before a user event to look for its image. Default {s.WindowExtentBeforeUserEvent}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(StaticExtractionSettings.MinimumWindowExtentBeforeUserEvent, StaticExtractionSettings.MaximumWindowExtentBeforeUserEvent));
            var windowAfter = app.Option<double>("--windowAfterUserEvent <Seconds>", $"[Optional] How long after a user event to look for its image. Default {s.WindowExtentAfterUserEvent}.", CommandOptionType.SingleValue)
                .Accepts(x => x.Range(StaticExtractionSettings.MinimumWindowExtentAfterUserEvent, StaticExtractionSettings.MaximumWindowExtentAfterUserEvent));
            var includeAtStart = app.Option("--includeAtStart", "[Optional] Include a static period at the start of the trajectory.", CommandOptionType.NoValue);
            var includeAtEnd = app.Option("--includeAtEnd", "[Optional] Include a static period at the end of the trajectory.", CommandOptionType.NoValue);
            var requireStationaryScanner = app.Option("--requireStationaryScanner", "[Optional] Keep only the user events made while the scanner was static.", CommandOptionType.NoValue);

            // Colourisation
            var visionIn = app.Option("-v|--visionIn <GSVisionFileIn>", $"[Optional] The image pose file used to colour the static scans (.{GarviTor.General.FileHandling.FileTypeUtilities.GsVisionFileExtension}).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.GSVisionFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            // Optional; when given it must be an existing file matching the JSON extension
            // pattern.
            var cameraCalibrationIn = app.Option("-c|--cameraCalibrationIn <CameraCalFileIn>", "[Optional] The camera calibration file holding the masks (.json).", CommandOptionType.SingleValue)
                .Accepts(x => x.RegularExpression(ConsoleUtilites.JsonFileExtensionRegex))
                .Accepts(x => x.ExistingFile());
            var noColourise = app.Option("--noColourise", "[Optional] Do not colour the static scans.", CommandOptionType.NoValue);
            var removeUncoloured = app.Option("--removeUncoloured", "[Optional] Remove the points that get no colour.", CommandOptionType.NoValue);
            var hiRes = app.Option("--hiRes", "[Optional] Colour from high resolution images where there are some.", CommandOptionType.NoValue);
            // The mask name is not validated during parsing.
            var maskName = app.Option("--mask <MaskName>", "[Optional] The mask to apply to the images (\"Custom\" reads it from the camera calibration file).", CommandOptionType.SingleValue);

            var proceed = false;
            app.OnExecute(() =>
            {
                proceed = true;
                return 0;
            });

            try
            {
                // OnExecute has not run after a help request, so proceed is still false here.
                if (app.Execute(args) != 0 || !proceed)
                {
                    return false;
                }

                // The required input and output paths are always set here. The optional full-cloud
                // and debug paths stay null when absent.
                f.PointCloudFileInPath = pointCloudIn.Value();
                f.PointCloudFileOutPath = pointCloudOut.Value();
                f.FullPointCloudFileInPath = fullPointCloudIn.Value();
                f.DebugPointCloudFileOutPath = debugOut.Value();
                if (scannerPosition.HasValue())
                {
                    // Splits on commas and parses each token with the invariant culture. For
                    // example, "1.5, -2, 3e1" becomes the vector (1.5, -2, 30).
                    f.ScannerPosition = Vector<double>.Build.DenseOfArray(scannerPosition.Value().Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray());
                }
                // If only one bound is given, the other keeps its default. For example,
                // --maximumRange 50 alone gives the default minimum up to 50.
                if (minimumRange.HasValue() || maximumRange.HasValue())
                {
                    f.PointDistanceExtents = new OneDRange
                    {
                        Minimum = minimumRange.HasValue() ? minimumRange.ParsedValue : f.DefaultPointDistanceExtents.Minimum,
                        Maximum = maximumRange.HasValue() ? maximumRange.ParsedValue : f.DefaultPointDistanceExtents.Maximum
                    };
                }
                // NoValue flags map straight to booleans; -x also decides which processor
                // ProcessData builds.
                f.ExtractStatics = extractStatics.HasValue();
                f.PerformFlash = !noFlash.HasValue();
                // A numeric setting is overwritten only when its option was given; otherwise the
                // object's default, shown in the help, remains.
                if (widthResolution.HasValue()) f.WidthResolution = widthResolution.ParsedValue;
                if (interpolationEdgeThreshold.HasValue()) f.InterpolationEdgeThreshold = interpolationEdgeThreshold.ParsedValue;
                if (resamplingEdgeThreshold.HasValue()) f.ResamplingEdgeThreshold = resamplingEdgeThreshold.ParsedValue;
                if (resamplingWindowSize.HasValue()) f.ResamplingWindowSize = resamplingWindowSize.ParsedValue;
                // Gap filling is on unless --noGapFilling appears, while planar interpolation and
                // edge filtering are on only when their own switches appear.
                f.UseGapFilling = !noGapFilling.HasValue();
                f.UsePlanarInterpolation = planarInterpolation.HasValue();
                if (planarRMSTolerance.HasValue()) f.PlanarRMSToleranceForInterpolation = planarRMSTolerance.ParsedValue;
                if (maxInterpolationWindowSize.HasValue()) f.MaxInterpolationWindowSize = maxInterpolationWindowSize.ParsedValue;
                f.UseEdgeFiltering = edgeFiltering.HasValue();
                f.OutputDebugRasters = debugRasters.HasValue();
                f.OutputDebugPointClouds = debugPointClouds.HasValue();
                f.WriteStructuredE57 = writeE57.HasValue();
                // Value() is null for an absent option. These strings get an empty string instead,
                // unlike the optional paths set above.
                f.E57AdditionalPointCloudFileIn = e57AdditionalCloudIn.Value() ?? string.Empty;
                f.E57AttachImagesToAdditionalCloud = e57AttachImages.HasValue();
                f.SensorVendor = sensorVendor.Value() ?? string.Empty;
                f.SensorModel = sensorModel.Value() ?? string.Empty;
                f.SensorSerialNumber = sensorSerialNumber.Value() ?? string.Empty;

                // Stored even when -x is absent, but only the extraction processor receives this
                // object.
                s.TrajectoryFileIn = trajectoryIn.Value();
                s.DiagnosticsFileIn = diagnosticsIn.Value();
                if (velocityThreshold.HasValue()) s.VelocityThreshold = velocityThreshold.ParsedValue;
                // The Range validator has already bounded the int before it is cast to uint.
                if (minimumStaticDuration.HasValue()) s.MinimumStaticDurationS = (uint)minimumStaticDuration.ParsedValue;
                if (windowBefore.HasValue()) s.WindowExtentBeforeUserEvent = windowBefore.ParsedValue;
                if (windowAfter.HasValue()) s.WindowExtentAfterUserEvent = windowAfter.ParsedValue;
                s.IncludeAtStart = includeAtStart.HasValue();
                s.IncludeAtEnd = includeAtEnd.HasValue();
                s.RequireStationaryScanner = requireStationaryScanner.HasValue();

                // The colourisation strings follow the same rule, with an empty string when
                // absent.
                c.VisionFileInPath = visionIn.Value() ?? string.Empty;
                c.CameraCalibrationFilePath = cameraCalibrationIn.Value() ?? string.Empty;
                c.PerformColourise = !noColourise.HasValue();
                c.RemoveUncolouredPoints = removeUncoloured.HasValue();
                c.ColouriserWithHiRes = hiRes.HasValue();
                c.MaskName = maskName.Value() ?? string.Empty;

                // Without -x the run flashes a single static scan, and this check rejects the run
                // when ScannerPosition is still null.
                if (!f.ExtractStatics && f.ScannerPosition == null)
                {
                    // Errors found after parsing go to the logger rather than to stderr.
                    m_Logger.Error("You must provide the scanner position of a single static scan.");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Parse exceptions are logged and fail the parse. This includes a FormatException
                // from double.Parse on a token the regex let through, such as "1e".
                m_Logger.Error("Command Line argument error: " + e.Message);
                return false;
            }

            return true;
        }

        private bool ProcessData(out string errorMessage)
        {
            // Logged at the start of processing, after licensing has passed.
            ProgressUpdater("Application version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly()));
            // -x chooses multi-scan extraction with all three settings objects. Otherwise only the
            // flash settings are passed, so the static extraction and colouriser settings go
            // unused.
            FlashProcessor processor = m_FlashProcessorSettings.ExtractStatics
                ? new FlashMultipleStaticExtraction(m_FlashProcessorSettings, m_StaticExtractionSettings, m_ColouriserProcessorSettings, m_Logger)
                : new FlashSingleStaticScanInput(m_FlashProcessorSettings, m_Logger);
            // Both processors share FlashProcessor's Run, which reports failure through its return
            // value and errorMessage.
            return processor.Run(out errorMessage);
        }
    }
}
