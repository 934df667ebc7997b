/*
 * Console entry point that extracts targets from a point cloud. ParseCommandLine turns the
 * switches into private fields, and Main checks the licence by passing the release date straight
 * to the inherited check. ProcessData then passes every field, in a fixed positional order, to
 * ExtractTargetsProcessor along with WriteToStdOut for progress. The fields start at their
 * initializer defaults and are overwritten only for options the user gave. Any failed stage ends
 * the process through ExitWithError, and the final message carries no elapsed time.
 */
using System;
using System.IO;
using System.Reflection;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.Tools.ExtractTargets.Common;
using McMaster.Extensions.CommandLineUtils;

namespace GarviTor.Tools.ExtractTargets.Tool
{
    public class ExtractTargetsTool : LicensedConsole
    {
        private string m_LAZFileIn;
        /// <summary>
        /// Starts at 0, which the option's help describes as keeping every bright point.
        /// </summary>
        private int m_SubsampleRate;
        private string m_OutputFolder;
        /// <summary>
        /// These initializer values are the defaults. Each one appears in its option's help text
        /// and is replaced only when that option is given.
        /// </summary>
        private double m_LaserThreshold = 0.8;
        private int m_MinimumPoints = 10;
        private double m_ClusteringEpsilon = 0.05;
        private int m_ClusteringMinPoints = 5;
        private double m_MinimumCircularity = 0.5;
        private double m_MinimumSpread = 0.01;
        private double m_MaximumSpread = 0.2;
        private string m_DatasetName;
        private bool m_DebugMode;

        public ExtractTargetsTool() : base(new ExtractTargetsToolInfo())
        {
        }

        /// <summary>
        /// Parse the arguments, then check the licence, then process.
        /// </summary>
        private static void Main(string[] args)
        {
            var tool = new ExtractTargetsTool();

            if (!tool.ParseCommandLine(args))
            {
                tool.ExitWithError("");
                return;
            }

            // Calls the inherited CheckLicensing overload directly with the release date; no
            // private wrapper is used here.
            if (!tool.CheckLicensing(AppLicensingProperties.ReleaseDate, out var errorMessage))
            {
                tool.WriteToStdErr("Cannot process due to licensing issue: " + errorMessage);
                tool.ExitWithError("");
                return;
            }

            tool.WriteToStdOut("Starting target extraction...");

            if (!tool.ProcessData(out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            tool.Exit("Target extraction complete.");
        }

        private bool ParseCommandLine(string[] args)
        {
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            var app = new CommandLineApplication();
            app.Name = Assembly.GetExecutingAssembly().GetName().Name;
            app.HelpOption();

            // Mandatory and must name an existing file. No extension pattern is enforced, so any
            // file name passes this check.
            var optionLAZFileIn = app.Option("-i|--lazFileIn <LAZFileIn>", "The path of the point cloud file (.las or .laz).", CommandOptionType.SingleValue)
                                     .IsRequired(false, "You must provide a point cloud file path.")
                                     .Accepts(x => x.ExistingFile());
            // The folder must already exist; nothing here creates it.
            var optionOutputFolder = app.Option("-o|--outputFolder <OutputFolder>", "[Optional] The folder to write the results to. Default is the folder of the point cloud file.", CommandOptionType.SingleValue)
                                        .Accepts(x => x.ExistingDirectory());
            var optionDatasetName = app.Option("-k|--datasetName <DatasetName>", "[Optional] An identifying name for the data set, used to name the output files.", CommandOptionType.SingleValue);
            // The help text is interpolated now, from the field's initial value, so changing an
            // initializer also changes the default shown. Range accepts 0 through 10000 inclusive.
            var optionSubsampleRate = app.Option<int>("-s|--subsampleRate <SubsampleRate>", $"[Optional] Keep every Nth bright point; 0 keeps them all. Default {m_SubsampleRate}.", CommandOptionType.SingleValue)
                                         .Accepts(x => x.Range(0, 10000));
            var optionLaserThreshold = app.Option<double>("-l|--laserThreshold <LaserThreshold>", $"[Optional] The target reflectivity, as a fraction of the maximum intensity. Default {m_LaserThreshold}.", CommandOptionType.SingleValue)
                                          .Accepts(x => x.Range(0.0, 1.0));
            // Range(1, int.MaxValue) rules out zero and negative counts.
            var optionMinimumPoints = app.Option<int>("-m|--minimumPoints <MinimumPoints>", $"[Optional] The minimum number of points of a target. Default {m_MinimumPoints}.", CommandOptionType.SingleValue)
                                         .Accepts(x => x.Range(1, int.MaxValue));
            // Epsilon and the two spread options have no Range validator, so any value that parses
            // as a double is accepted.
            var optionEpsilon = app.Option<double>("-e|--clusteringEpsilon <Epsilon>", $"[Optional] The distance threshold of the clustering. Default {m_ClusteringEpsilon}.", CommandOptionType.SingleValue);
            var optionClusteringMinPoints = app.Option<int>("-p|--clusteringMinPoints <MinPoints>", $"[Optional] The minimum number of points to form a cluster. Default {m_ClusteringMinPoints}.", CommandOptionType.SingleValue)
                                               .Accepts(x => x.Range(1, int.MaxValue));
            var optionMinimumCircularity = app.Option<double>("-c|--minimumCircularity <Circularity>", $"[Optional] The minimum circularity of a target. Default {m_MinimumCircularity}.", CommandOptionType.SingleValue)
                                              .Accepts(x => x.Range(0.0, 1.0));
            var optionMinimumSpread = app.Option<double>("--minimumSpread <Spread>", $"[Optional] The minimum spread of a target. Default {m_MinimumSpread}.", CommandOptionType.SingleValue);
            var optionMaximumSpread = app.Option<double>("--maximumSpread <Spread>", $"[Optional] The maximum spread of a target. Default {m_MaximumSpread}.", CommandOptionType.SingleValue);
            // A NoValue flag: HasValue() reports only whether the switch appeared.
            var optionDebug = app.Option("-d|--debug", "[Optional] Write the clusters file and print each target's dimensions.", CommandOptionType.NoValue);

            var proceed = false;
            // A help request returns 0 without running this handler, so proceed separates a real
            // run from help output.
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

                m_LAZFileIn = optionLAZFileIn.Value();
                // Without -o, output goes beside the input. GetFullPath resolves a relative path
                // first, so data/scan.laz run from /work gives /work/data.
                m_OutputFolder = optionOutputFolder.HasValue() ? optionOutputFolder.Value() : Path.GetDirectoryName(Path.GetFullPath(m_LAZFileIn));
                m_DatasetName = optionDatasetName.Value();
                // ParsedValue is read only when HasValue() is true, so absent options keep their
                // initializers. For example, with -l 0.9 only m_LaserThreshold changes from 0.8.
                if (optionSubsampleRate.HasValue()) m_SubsampleRate = optionSubsampleRate.ParsedValue;
                if (optionLaserThreshold.HasValue()) m_LaserThreshold = optionLaserThreshold.ParsedValue;
                if (optionMinimumPoints.HasValue()) m_MinimumPoints = optionMinimumPoints.ParsedValue;
                if (optionEpsilon.HasValue()) m_ClusteringEpsilon = optionEpsilon.ParsedValue;
                if (optionClusteringMinPoints.HasValue()) m_ClusteringMinPoints = optionClusteringMinPoints.ParsedValue;
                if (optionMinimumCircularity.HasValue()) m_MinimumCircularity = optionMinimumCircularity.ParsedValue;
                if (optionMinimumSpread.HasValue()) m_MinimumSpread = optionMinimumSpread.ParsedValue;
                if (optionMaximumSpread.HasValue()) m_MaximumSpread = optionMaximumSpread.ParsedValue;
                m_DebugMode = optionDebug.HasValue();
            }
            catch (Exception e)
            {
                // Parse exceptions are written to stderr and turn into a false return instead of
                // escaping Main.
                WriteToStdErr("Command Line argument error: " + e.Message);
                return false;
            }

            return true;
        }

        private bool ProcessData(out string errorMessage)
        {
            // The arguments are positional and must match ExtractTargetsProcessor's parameter
            // order. The circularity and the two spread values are adjacent doubles, so swapping
            // them would still compile.
            var processor = new ExtractTargetsProcessor(m_LAZFileIn, m_SubsampleRate, m_OutputFolder, m_LaserThreshold, m_MinimumPoints,
                                                         m_ClusteringEpsilon, m_ClusteringMinPoints, m_MinimumCircularity, m_MinimumSpread,
                                                         m_MaximumSpread, m_DatasetName, m_DebugMode, WriteToStdOut);
            return processor.DoProcessing(out errorMessage);
        }
    }
}
