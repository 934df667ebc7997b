/*
 * Builds the stitcher tool's command line and turns the arguments into two settings objects: one
 * for image stitching and one for optional image pose file creation. ParseCommandLine declares
 * every switch, with its validators, on a CommandLineApplication and runs it. It copies parsed
 * values into the settings only after the run has reached the execute callback. Whether the
 * .gs-vision output switch is present picks between two modes and decides which other switches
 * must be given. Any failure in parsing, validation or these mode checks returns false, with the
 * reason in errorMessage or written to the logger.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Enumerations;
using GarviTor.General.FileHandling;
using GarviTor.General.Logging;
using GarviTor.ImageProcessing.Stitching;
using GarviTor.Tools.ImagePoseFileCreator.Common;
using GarviTor.Vision;
using GarviTor.Vision.Calibration;
using GarviTor.Zeb.FileHandling;
using McMaster.Extensions.CommandLineUtils;
using PhotoCore.LensCal.CSWrapper;
using Stitcher.Common;

namespace Stitcher.Tool
{
    /// <summary>
    /// Stateless holder of switch names and the parse routine, so each call builds its own parser
    /// and fresh settings objects.
    /// </summary>
    public static class VisionStitcherOptions
    {
        /// <summary>
        /// Each short and long pair is joined with a '|' in the option templates below, so either
        /// spelling selects the same option.
        /// </summary>
        private const string s_VerbosityShortSwitch                       = "-vb";
        private const string s_VerbosityLongSwitch                        = "--verbose";

        private const string s_CameraCalibrationFileShortSwitch           = "-c";
        private const string s_CameraCalibrationFileLongSwitch            = "--cameraCalibrationFileIn";

        private const string s_VideoTimeFileShortSwitch                   = "-v";
        private const string s_VideoTimeFileLongSwitch                    = "--videoTimeFileIn";

        private const string s_ImagesInFolderShortSwitch                  = "-i";
        private const string s_ImagesInFolderLongSwitch                   = "--imagesInFolder";

        private const string s_StitchedImagesOutFolderShortSwitch         = "-s";
        private const string s_StitchedImagesOutFolderLongSwitch          = "--stitchedImagesOutFolder";

        private const string s_ImageTimeFileShortSwitch                   = "-t";
        private const string s_ImageTimeFileLongSwitch                    = "--imageTimeFileOut";

        private const string s_ProjectedForwardImagesOutFolderShortSwitch = "-f";
        private const string s_ProjectedForwardImagesOutFolderLongSwitch  = "--forwardImageFolder ";

        private const string s_ProjectedRearwardImagesOutFolderShortSwitch = "-r";
        private const string s_ProjectedRearwardImagesOutFolderLongSwitch  = "--rearwardImageFolder ";

        private const string s_CorrectionLensShortSwitch                  = "-l";
        private const string s_CorrectionLensLongSwitch                   = "--correctionLens";

        private const string s_ForwardLensExposureShortSwitch             = "-a";
        private const string s_ForwardLensExposureLongSwitch              = "--forwardExposure";

        private const string s_RearwardLensExposureShortSwitch            = "-b";
        private const string s_RearwardLensExposureLongSwitch             = "--rearwardExposure";

        private const string s_ImageSamplingShortSwitch                   = "-d";
        private const string s_ImageSamplingLongSwitch                    = "--imageSampling";

        private const string s_OutputImageExposureShortSwitch             = "-e";
        private const string s_OutputImageExposureLongSwitch              = "--outputImageExposure";

        private const string s_MaxParallelProcessesShortSwitch            = "-p";
        private const string s_MaxParallelProcessesLongSwitch             = "--parallel";

        private const string s_OutputImageWidthShortSwitch                = "-x";
        private const string s_OutputImageWidthLongSwitch                 = "--outputImageWidth";

        private const string s_OutputImageHeightShortSwitch               = "-y";
        private const string s_OutputImageHeightLongSwitch                = "--outputImageHeight";

        // Image pose file creation
        private const string s_SystemCalibrationFileInSwitch              = "--systemCalibrationFileIn";
        /// <summary>
        /// The pose file switches have only long forms; of these, only the .gs-vision output switch
        /// changes the mode, and the rest are read in either mode.
        /// </summary>
        private const string s_ZebTrajectoryFileInSwitch                  = "--zebTrajIn";
        private const string s_DiagnosticsFileInSwitch                    = "--diagnosticsFileIn";
        private const string s_GSVisionFileOutSwitch                      = "--gsVisionFileOut";
        private const string s_OrbitFileOutSwitch                         = "--orbitFileOut";
        private const string s_TerraFileOutSwitch                         = "--terraFileOut";
        private const string s_DatasetNameSwitch                          = "--datasetName";
        private const string s_ScannerTypeSwitch                          = "--scannerType";
        private const string s_TrajectoryIndexOffsetSwitch                = "--trajectoryOffset";
        private const string s_ImageLinearSpeedLowerThresholdSwitch       = "--imageLinearSpeedLowerThreshold";
        private const string s_ImageAngularSpeedLowerThresholdSwitch      = "--imageAngularSpeedLowerThreshold";
        private const string s_DistanceBetweenImagesUpperThresholdSwitch  = "--distanceBetweenImagesUpperThreshold";

        private const string s_TrustedStorageShortSwitch                  = "-n";
        private const string s_TrustedStorageLongSwitch                   = "--trustedStorage";

        /// <summary>
        /// Accepts names ending in lower-case or upper-case csv, so "out.csv" and "OUT.CSV" pass
        /// while "out.Csv" fails the RegularExpression validator.
        /// </summary>
        private const string s_CSVFileExtensionRegex = ".*\\.(csv|CSV)$";

        /// <summary>
        /// Returns true only when parsing ran to the execute callback and the mode checks passed.
        /// On a false result the out values may be partly filled, and errorMessage is set only by
        /// the mode checks; parser and validation failures leave it empty. Optional switches that
        /// are absent leave the defaults of the freshly built settings untouched.
        /// </summary>
        public static bool ParseCommandLine(string[]                    args,
                                            Logger                      logger,
                                            out ImageStitchingSettings  imageStitchingSettings,
                                            out ImagePoseFileCreatorSettings imagePoseFileCreatorSettings,
                                            out bool                    shouldCreateImagePoseFile,
                                            out bool                    verbose,
                                            out string                  errorMessage)
        {
            // Every out parameter is assigned before any early return. Creating the settings
            // objects this early also lets their default values appear in the help texts built
            // below.
            imageStitchingSettings = new();
            imagePoseFileCreatorSettings = new();
            shouldCreateImagePoseFile = false;
            verbose      = false;
            errorMessage = string.Empty;

            CommandLineApplication commandLineApplication = new();
            // With the help switch, Execute prints usage and returns without invoking the
            // OnExecute callback, which leaves gotValues false and makes the method return false.
            commandLineApplication.HelpOption();

            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            commandLineApplication.Name        = name.Name;
            // The description carries the executing assembly's version, so help output shows which
            // build is running.
            commandLineApplication.Description = "Vision Stitcher Version: " + ConsoleUtilites.FormatVersion(name.Version);

            // The camera calibration switch accepts either of two extensions, but the system
            // calibration switch accepts only the first of them.
            string cameraCalFileRegex = FileTypeUtilities.RegexFromExtensions(new List<string> { CameraCalibrationFile.CameraCalFileExtension, PhotoCoreConstants.CalibrationFileExtension });
            string systemCalFileRegex = FileTypeUtilities.RegexFromExtensions(new List<string> { CameraCalibrationFile.CameraCalFileExtension});

            // A NoValue switch takes no argument; its mere presence is what the verbose result
            // records.
            CommandOption<bool> verbosityOption = commandLineApplication.Option<bool>($"{s_VerbosityShortSwitch}|{s_VerbosityLongSwitch} <VerboseMessages>", "[Optional] Use this switch for more verbose message reporting.", CommandOptionType.NoValue);

            // IsRequired makes the switch mandatory and rejects empty strings, reporting the given
            // message. Both the extension pattern and the existing-file check must pass.
            CommandOption cameraCalibrationFileInPathOption = commandLineApplication.Option($"{s_CameraCalibrationFileShortSwitch}|{s_CameraCalibrationFileLongSwitch} <CameraCalibrationFileIn>", "The path of the camera calibration file.", CommandOptionType.SingleValue).IsRequired(false, "You must provide a camera calibration file path.").Accepts(x => x.RegularExpression(cameraCalFileRegex)).Accepts(x => x.ExistingFile());
            CommandOption videoTimeFileInPathOption        = commandLineApplication.Option($"{s_VideoTimeFileShortSwitch}|{s_VideoTimeFileLongSwitch} <VideoTimeFileIn>", "The path of the video time file (horizon_video.yaml).", CommandOptionType.SingleValue).IsRequired(false, "You must provide a video time file path.").Accepts(x => x.RegularExpression(FileTypeUtilities.RegexFromExtension(HorizonVideoYamlHandler.HorizonVideoFileExtension))).Accepts(x => x.ExistingFile());
            // The input folder must already exist, unlike the output folders below, which need
            // only be legal paths.
            CommandOption imagesFolderInPathOption         = commandLineApplication.Option($"{s_ImagesInFolderShortSwitch}|{s_ImagesInFolderLongSwitch} <ImagesFolderIn>", "The path of the folder containing the images to stitch.", CommandOptionType.SingleValue).IsRequired(false, "You must provide the path of the folder containing the images to stitch.").Accepts(x => x.ExistingDirectory());
            CommandOption stitchedImagesFolderOutPathOption = commandLineApplication.Option($"{s_StitchedImagesOutFolderShortSwitch}|{s_StitchedImagesOutFolderLongSwitch} <StitchedImagesFolderOut>", "The path of the folder to write the stitched images to.", CommandOptionType.SingleValue).IsRequired(false, "You must provide the path of the folder to write the stitched images to.").Accepts(x => x.LegalFilePath());
            // Not marked required, because whether this file is needed depends on the mode chosen
            // after parsing.
            CommandOption imageTimeFileOutPathOption = commandLineApplication.Option($"{s_ImageTimeFileShortSwitch}|{s_ImageTimeFileLongSwitch} <ImageTimeFileOut>", "The path of the image time file.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(FileTypeUtilities.RegexFromExtension(ImagePathAndTime.PathAndTimeFileExtension))).Accepts(x => x.LegalFilePath());

            CommandOption projectedForwardImagesFolderOutPathOption = commandLineApplication.Option($"{s_ProjectedForwardImagesOutFolderShortSwitch}|{s_ProjectedForwardImagesOutFolderLongSwitch} <ForwardImageFolder>", "[Optional] The path of the folder to write the projected forward lens images to. Default is to not create projected images.", CommandOptionType.SingleValue).Accepts(x => x.LegalFilePath());
            CommandOption projectedRearwardImagesFolderOutPathOption = commandLineApplication.Option($"{s_ProjectedRearwardImagesOutFolderShortSwitch}|{s_ProjectedRearwardImagesOutFolderLongSwitch} <RearwardImageFolder>", "[Optional] The path of the folder to write the projected rearward lens images to. Default is to not create projected images.", CommandOptionType.SingleValue).Accepts(x => x.LegalFilePath());

            // Restricting the value to the enum's names filters input before the Enum.Parse in the
            // assignment step; anything that still fails to convert throws and is caught below.
            string correctionTypeRegex = EnumerationUtilities.NameRegex<StitchingParameters.CorrectionType>();

            // Help label built from the upper-cased camera calibration extension, used to tag the
            // options whose help marks them for that calibration file type only.
            string calFileOnlyText = CameraCalibrationFile.CameraCalFileExtension.ToUpper() + " Cal File Only";
            CommandOption correctionPathOption = commandLineApplication.Option($"{s_CorrectionLensShortSwitch}|{s_CorrectionLensLongSwitch} <CorrectionLens>", $"[Optional][{calFileOnlyText}] The lens to use for photometric correction ({EnumerationUtilities.NameOptionsText<StitchingParameters.CorrectionType>()}). Default is {imageStitchingSettings.StitchingParameters.CorrectionReferenceImage}.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(correctionTypeRegex));
            // The range bounds are inclusive, so "-a 2.5" or "-a 10" pass while "-a 12" fails
            // validation and makes Execute return non-zero.
            CommandOption<double> forwardLensExposurePathOption   = commandLineApplication.Option<double>($"{s_ForwardLensExposureShortSwitch}|{s_ForwardLensExposureLongSwitch} <ForwardLensExposure>", $"[Optional][{calFileOnlyText}] The exposure (in Ev) for the forward lens image. Default is 0.", CommandOptionType.SingleValue).Accepts(x => x.Range(-10.0, 10.0));
            CommandOption<double> rearwardLensExposurePathOption  = commandLineApplication.Option<double>($"{s_RearwardLensExposureShortSwitch}|{s_RearwardLensExposureLongSwitch} <RearwardLensExposure>", $"[Optional][{calFileOnlyText}] The exposure (in Ev) for the rearward lens image. Default is 0.", CommandOptionType.SingleValue).Accepts(x => x.Range(-10.0, 10.0));

            // The lower bound of 1 rejects 0, so the sampling value handed on is always at least
            // 1.
            CommandOption<int> imageSamplingOption = commandLineApplication.Option<int>($"{s_ImageSamplingShortSwitch}|{s_ImageSamplingLongSwitch} <ImageSampling>", "[Optional] Define N to stitch every Nth image. Default is 1 (to stitch every image).", CommandOptionType.SingleValue).Accepts(x => x.Range(1, 10000));
            CommandOption<double> outputImageExposureOption = commandLineApplication.Option<double>($"{s_OutputImageExposureShortSwitch}|{s_OutputImageExposureLongSwitch} <OutputImageExposure>", $"[Optional][{calFileOnlyText}] The exposure (in EV) of the output image. Default is {imageStitchingSettings.StitchingParameters.Exposure}", CommandOptionType.SingleValue).Accepts(x => x.Range(-10.0, 10.0));

            // 0 is inside the accepted range and is passed through unchanged; the help text gives
            // it the meaning of the host's thread count.
            CommandOption<int> maxParallelProcessesOption = commandLineApplication.Option<int>($"{s_MaxParallelProcessesShortSwitch}|{s_MaxParallelProcessesLongSwitch} <MaxParallelProcesses>", "[Optional] The maximum number of images to process in parallel. The default value (0) is the number of threads the host machine is capable of supporting.", CommandOptionType.SingleValue).Accepts(x => x.Range(0, 100));
            // Width and height are validated independently, each from 1 to 100000 pixels.
            CommandOption<int> outputImageWidthOption = commandLineApplication.Option<int>($"{s_OutputImageWidthShortSwitch}|{s_OutputImageWidthLongSwitch} <OutputImageWidth>", $"[Optional][{calFileOnlyText}] The width (in pixels) of the output image. Default is {imageStitchingSettings.StitchingParameters.OutputWidth}", CommandOptionType.SingleValue).Accepts(x => x.Range(1, 100000));
            CommandOption<int> outputImageHeightOption = commandLineApplication.Option<int>($"{s_OutputImageHeightShortSwitch}|{s_OutputImageHeightLongSwitch} <OutputImageHeight>", $"[Optional][{calFileOnlyText}] The height (in pixels) of the output image. Default is {imageStitchingSettings.StitchingParameters.OutputHeight}", CommandOptionType.SingleValue).Accepts(x => x.Range(1, 100000));

            //Vision pose file creation
            CommandOption systemCalibrationFileInPathOption = commandLineApplication.Option($"{s_SystemCalibrationFileInSwitch} <SystemCalibrationFileIn>", "[Optional][Required for Image Pose File] The path of the system calibration file.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(systemCalFileRegex)).Accepts(x => x.ExistingFile());
            // Extension patterns for the trajectory, diagnostics and .gs-vision files come from
            // shared console utilities, and input files must also exist.
            CommandOption zebTrajFileInPathOption           = commandLineApplication.Option($"{s_ZebTrajectoryFileInSwitch} <ZEBTrajFileIn>", "[Optional][Required for Image Pose File] The path of the ZEB trajectory file (.txt or .gs-traj).", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(ConsoleUtilites.TrajFileExtensionRegex)).Accepts(x => x.ExistingFile());
            CommandOption diagnosticsFileInPathOption       = commandLineApplication.Option($"{s_DiagnosticsFileInSwitch} <DiagnosticsFileIn>", "[Optional][Required for Image Pose File] The path of the diagnostics file (potentially) containing user events.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(ConsoleUtilites.TextFileExtensionRegex)).Accepts(x => x.ExistingFile());
            // Only a legal path is required here, but giving this switch at all switches the run
            // into pose file mode after parsing.
            CommandOption gsVisionFileOutPathOption         = commandLineApplication.Option($"{s_GSVisionFileOutSwitch} <GSVisionFileOut>", "[Optional][Required for Image Pose File] The path of the output .gs-vision file.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(ConsoleUtilites.GSVisionFileExtensionRegex)).Accepts(x => x.LegalFilePath());
            CommandOption orbitFileOutPathOption            = commandLineApplication.Option($"{s_OrbitFileOutSwitch} <OrbitFileOut>", "[Optional] The path of the Orbit output file. Default is for no Orbit output file (.csv).", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(s_CSVFileExtensionRegex)).Accepts(x => x.LegalFilePath());
            CommandOption terraFileOutPathOption            = commandLineApplication.Option($"{s_TerraFileOutSwitch} <TerraFileOut>", "[Optional] The path of the TerraPhoto output file. Default is for no TerraPhoto output file (.csv).", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(s_CSVFileExtensionRegex)).Accepts(x => x.LegalFilePath());
            // No validator is attached, so any string, including one with spaces, becomes the
            // dataset name.
            CommandOption datasetNameOption                 = commandLineApplication.Option($"{s_DatasetNameSwitch} <DatasetName>", $"[Optional] An identifying name for the data set.", CommandOptionType.SingleValue);
            CommandOption scannerTypeOption                 = commandLineApplication.Option($"{s_ScannerTypeSwitch} <ScannerType>", $"[Optional] The scanner type ({EnumerationUtilities.NameOptionsText<ImagePoseFileProcessor.ScannerType>()}). Default {imagePoseFileCreatorSettings.ScannerType}.", CommandOptionType.SingleValue).Accepts(x => x.RegularExpression(EnumerationUtilities.NameRegex<ImagePoseFileProcessor.ScannerType>()));
            // The offset is counted in samples and may be negative, from -10000 to 10000.
            CommandOption<int>    trajectoryIndexOffsetOption         = commandLineApplication.Option<int>($"{s_TrajectoryIndexOffsetSwitch} <TrajectoryIndexOffset>", $"[Optional] The number of samples to offset the trajectory index by. Default {imagePoseFileCreatorSettings.TrajectoryIndexOffset}.", CommandOptionType.SingleValue).Accepts(x => x.Range(-10000, 10000));
            // Both speed thresholds share the range 0.001 to 0.100; values outside it fail
            // validation rather than being clamped.
            CommandOption<double> imageLinearSpeedLowerThresholdOption   = commandLineApplication.Option<double>($"{s_ImageLinearSpeedLowerThresholdSwitch} <ImageLinearSpeedLowerThreshold>", $"[Optional] Linear speed below which to consider the scanner stationary for the purpose of selecting the best image in a stationary period. Default is {imagePoseFileCreatorSettings.ImageLinearSpeedLowerThreshold}", CommandOptionType.SingleValue).Accepts(x => x.Range(0.001, 0.100));
            CommandOption<double>  imageAngularSpeedLowerThresholdOption = commandLineApplication.Option<double>($"{s_ImageAngularSpeedLowerThresholdSwitch} <ImageAngularSpeedLowerThreshold>", $"[Optional] Angular speed below which to consider the scanner stationary for the purpose of selecting the best image in a stationary period. Default is {imagePoseFileCreatorSettings.ImageAngularSpeedLowerThreshold}", CommandOptionType.SingleValue).Accepts(x => x.Range(0.001, 0.100));
            // Unlike the speed thresholds, 0 is accepted for the distance threshold.
            CommandOption<double>  distanceBetweenImagesUpperThresholdOption = commandLineApplication.Option<double>($"{s_DistanceBetweenImagesUpperThresholdSwitch} <DistanceBetweenImagesUpperThreshold>", $"[Optional] The (approximate) distance from previous retained image to travel along the trajectory before taking another image. Default is {imagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold}", CommandOptionType.SingleValue).Accepts(x => x.Range(0.0, 5.0));

            // The location must be an existing directory to pass validation.
            CommandOption trustedStorageOption = commandLineApplication.Option($"{s_TrustedStorageShortSwitch}|{s_TrustedStorageLongSwitch} <TrustedStorageLocation>", "The location of the licensing trusted storage.", CommandOptionType.SingleValue).Accepts(x => x.ExistingDirectory());

            bool gotValues = false;
            // The callback runs only after every validator has passed, so the flag separates a
            // completed parse from a help request, which also yields 0.
            commandLineApplication.OnExecute(() => { gotValues = true; return 0; });

            try
            {
                // Execute reports validation errors itself and returns non-zero; in both failure
                // cases the method returns false with errorMessage still empty.
                if (commandLineApplication.Execute(args) != 0 || !gotValues)
                {
                    return false;
                }

                // Mode selection: asking for a .gs-vision output means pose file creation, and its
                // three inputs then become mandatory.
                if (gsVisionFileOutPathOption.HasValue())
                {
                    // Set before the input checks, so the out flag stays true even when a missing
                    // input makes the method return false.
                    shouldCreateImagePoseFile = true;
                    // The checks run in a fixed order and only the first missing input is
                    // reported. For example, giving --gsVisionFileOut and --zebTrajIn without
                    // --systemCalibrationFileIn reports the system calibration message.
                    if (!systemCalibrationFileInPathOption.HasValue())
                    {
                        errorMessage = "Image pose file creation was selected, but no system calibration file was provided.";
                        return false;
                    }

                    if (!zebTrajFileInPathOption.HasValue())
                    {
                        errorMessage = "Image pose file creation was selected, but no trajectory file was provided.";
                        return false;
                    }

                    if (!diagnosticsFileInPathOption.HasValue())
                    {
                        errorMessage = "Image pose file creation was selected, but no diagnostics file was provided.";
                        return false;
                    }
                }
                else if (!imageTimeFileOutPathOption.HasValue())
                {
                    // Without the .gs-vision switch the image time file is the only remaining
                    // output, so its path is mandatory; in pose file mode it may be left out.
                    errorMessage = "You must either provide a image time file path if no image pose file is required, or the appropriate flag and parameters if an image pose file is required.";
                    return false;
                }

                // Set values
                imageStitchingSettings.CameraCalibrationFileIn          = cameraCalibrationFileInPathOption.Value();
                // Value() yields null for an absent switch, so the camera calibration, video time,
                // input folder and output folder settings are non-null here, since they are
                // required.
                imageStitchingSettings.CameraCalibrationFileIn          = cameraCalibrationFileInPathOption.Value();
                imageStitchingSettings.VideoTimeFileIn                  = videoTimeFileInPathOption.Value();
                imageStitchingSettings.ImagesFolderIn                   = imagesFolderInPathOption.Value();
                imageStitchingSettings.StitchedImagesFolderOut          = stitchedImagesFolderOutPathOption.Value();
                imageStitchingSettings.ImageTimeFileOut                 = imageTimeFileOutPathOption.Value();
                // The projected image folders stay null when their switches are absent.
                imageStitchingSettings.ProjectedForwardImagesFolderOut  = projectedForwardImagesFolderOutPathOption.Value();
                imageStitchingSettings.ProjectedRearwardImagesFolderOut = projectedRearwardImagesFolderOutPathOption.Value();

                // Enum.Parse throws if the text does not match a member name exactly; the catch
                // below logs that and returns false.
                if (correctionPathOption.HasValue())
                {
                    imageStitchingSettings.StitchingParameters.CorrectionReferenceImage = (StitchingParameters.CorrectionType)Enum.Parse(typeof(StitchingParameters.CorrectionType), correctionPathOption.Value());
                }

                // Only values actually given overwrite the defaults, and ParsedValue has already
                // been range-checked by the validators.
                if (forwardLensExposurePathOption.HasValue())
                {
                    imageStitchingSettings.ForwardLensExposure = forwardLensExposurePathOption.ParsedValue;
                }

                if (rearwardLensExposurePathOption.HasValue())
                {
                    imageStitchingSettings.RearwardLensExposure = rearwardLensExposurePathOption.ParsedValue;
                }

                // The sampling value reaches the settings only when given, so an unset switch
                // keeps the settings object's own default.
                if (imageSamplingOption.HasValue())
                {
                    imageStitchingSettings.ImageSampling = imageSamplingOption.ParsedValue;
                }

                if (outputImageExposureOption.HasValue())
                {
                    imageStitchingSettings.StitchingParameters.Exposure = outputImageExposureOption.ParsedValue;
                }

                // A value of 0 is stored as given; the settings receive no host thread count here.
                if (maxParallelProcessesOption.HasValue())
                {
                    imageStitchingSettings.MaxParallelProcesses = maxParallelProcessesOption.ParsedValue;
                }

                if (outputImageWidthOption.HasValue())
                {
                    // Width and height are set separately, so giving only one keeps the other at
                    // its default, which can change the output aspect ratio.
                    imageStitchingSettings.StitchingParameters.OutputWidth = outputImageWidthOption.ParsedValue;
                }

                if (outputImageHeightOption.HasValue())
                {
                    imageStitchingSettings.StitchingParameters.OutputHeight = outputImageHeightOption.ParsedValue;
                }

                //Pose file
                imagePoseFileCreatorSettings.SystemCalibrationFileIn                            = systemCalibrationFileInPathOption.Value();
                // The pose file paths are copied in both modes, so outside pose file mode they
                // hold whatever was given, or null.
                imagePoseFileCreatorSettings.ZebTrajectoryFileIn                                = zebTrajFileInPathOption.Value();
                imagePoseFileCreatorSettings.DiagnosticsFileIn                                  = diagnosticsFileInPathOption.Value();
                imagePoseFileCreatorSettings.GSVisionFileOut                                    = gsVisionFileOutPathOption.Value();
                imagePoseFileCreatorSettings.OrbitFileOut                                       = orbitFileOutPathOption.Value();
                imagePoseFileCreatorSettings.TerraFileOut                                       = terraFileOutPathOption.Value();
                imagePoseFileCreatorSettings.DatasetName                                        = datasetNameOption.Value();

                // The scanner type keeps the settings default unless given, and its conversion can
                // throw like the correction type above.
                if (scannerTypeOption.HasValue())
                {
                    imagePoseFileCreatorSettings.ScannerType                                    = (ImagePoseFileProcessor.ScannerType)Enum.Parse(typeof(ImagePoseFileProcessor.ScannerType), scannerTypeOption.Value());
                }

                if (trajectoryIndexOffsetOption.HasValue())
                {
                    // A negative offset passes straight through, since the validator allows down
                    // to -10000 samples.
                    imagePoseFileCreatorSettings.TrajectoryIndexOffset                          = trajectoryIndexOffsetOption.ParsedValue;
                }

                if (imageLinearSpeedLowerThresholdOption.HasValue())
                {
                    // The lower-threshold values are stored only when supplied, within 0.001 to
                    // 0.100.
                    imagePoseFileCreatorSettings.ImageLinearSpeedLowerThreshold                 = imageLinearSpeedLowerThresholdOption.ParsedValue;
                }

                if (imageAngularSpeedLowerThresholdOption.HasValue())
                {
                    imagePoseFileCreatorSettings.ImageAngularSpeedLowerThreshold                = imageAngularSpeedLowerThresholdOption.ParsedValue;
                }

                if (distanceBetweenImagesUpperThresholdOption.HasValue())
                {
                    // A distance of 0 is a valid stored value, accepted by its validator.
                    imagePoseFileCreatorSettings.DistanceBetweenImagesUpperThreshold            = distanceBetweenImagesUpperThresholdOption.ParsedValue;
                }

                // True whenever the switch appeared on the command line, in either mode.
                verbose = verbosityOption.HasValue();

                return true;
            }
            catch (Exception e)
            {
                // Unrecognised switches and failed enum conversions end here. The message goes
                // only to the logger, and errorMessage stays empty.
                logger.Error($"Command Line argument error: {e.Message}");
                return false;
            }
        }
    }
}
