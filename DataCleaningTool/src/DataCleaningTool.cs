/*
 * Console entry point that runs a cleaning pipeline described by a JSON file. Main parses the
 * pipeline path, checks the licence, then passes the path to DataCleaningProcessor together with
 * WriteToStdOut as its progress callback, and reports the elapsed time. A failure at any stage
 * ends the process through ExitWithError. ParseCommandLine must set m_JsonFileIn before
 * ProcessData reads it.
 */
using System;
using System.Reflection;
using GarviTor.General.ConsoleApplications;
using GarviTor.General.Extensions;
using GarviTor.Licensing;
using GarviTor.Licensing.Utilities;
using GarviTor.Tools.DataCleaning.Common;
using McMaster.Extensions.CommandLineUtils;

namespace GarviTor.Tools.DataCleaning.Tool
{
    public class DataCleaningTool : LicensedConsole
    {
        private const string s_JsonFileInShortSwitch = "-j";
        private const string s_JsonFileInLongSwitch = "--jsonFileIn";

        private string m_JsonFileIn;

        public DataCleaningTool() : base(new DataCleaningToolInfo())
        {
        }

        private static void Main(string[] args)
        {
            var tool = new DataCleaningTool();

            if (!tool.ParseCommandLine(args))
            {
                tool.ExitWithError("");
                return;
            }

            if (!tool.CheckLicensing(out var errorMessage))
            {
                tool.WriteToStdErr("Cannot process due to licensing issue: " + errorMessage);
                tool.ExitWithError("");
                return;
            }

            var startTime = DateTime.Now;
            tool.WriteToStdOut("Starting data cleaning...");

            if (!tool.ProcessData(out errorMessage))
            {
                tool.ExitWithError(errorMessage);
                return;
            }

            tool.Exit($"Data cleaning complete. {startTime.FormatProcessingTime("Elapsed time")}");
        }

        private bool ParseCommandLine(string[] args)
        {
            if (!string.IsNullOrEmpty(AppLicensingProperties.ReleaseDate))
            {
                ProgressUpdater($"Binary version: {AppLicensingProperties.ReleaseDate}");
            }

            ProgressUpdater($"Binary licensing fingerprint: {GeneralLicensing.GetLicensingFingerprint()}");

            var app = new CommandLineApplication();
            app.HelpOption();
            app.Name = Assembly.GetExecutingAssembly().GetName().Name;
            app.Description = "Data Cleaning Version: " + ConsoleUtilites.TryGetInformationalVersion(Assembly.GetExecutingAssembly());

            // Only existence is checked; there is no extension pattern, so any existing file
            // passes at this point.
            var optionJsonFileIn = app.Option($"{s_JsonFileInShortSwitch}|{s_JsonFileInLongSwitch} <JsonFileIn>", "The path of the JSON cleaning pipeline file.", CommandOptionType.SingleValue)
                                      .IsRequired(false, "You must provide a JSON pipeline file path.")
                                      .Accepts(x => x.ExistingFile());

            var proceed = false;
            // proceed is set only by this handler. A help request returns 0 without reaching it,
            // so ParseCommandLine returns false and Main exits.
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

                m_JsonFileIn = optionJsonFileIn.Value();
            }
            catch (Exception e)
            {
                // Exceptions thrown during parsing, such as one for an unrecognised option, are
                // reported here instead of escaping Main.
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
            // WriteToStdOut is passed as a method group, so the processor's messages reach the
            // console through this tool.
            var processor = new DataCleaningProcessor(m_JsonFileIn, WriteToStdOut);
            return processor.Process(out errorMessage);
        }
    }
}
