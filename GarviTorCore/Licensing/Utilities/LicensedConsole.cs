using System;
using GarviTor.General.Logging;

namespace GarviTor.Licensing.Utilities
{
    /// <summary>
    /// Base of the licensed console tools: output, exit codes and the licence check.
    /// </summary>
    public abstract class LicensedConsole
    {
        protected readonly ApplicationLicenceInfo m_ApplicationLicenceInfo;
        protected Logger m_Logger = new Logger();

        protected LicensedConsole(ApplicationLicenceInfo applicationLicenceInfo)
        {
            m_ApplicationLicenceInfo = applicationLicenceInfo;
        }

        /// <summary>Above zero, trace lines are written too.</summary>
        public int VerbosityLevel
        {
            get => m_Logger.VerbosityLevel;
            set => m_Logger.VerbosityLevel = value;
        }

        protected void ProgressUpdater(string message) => m_Logger.Info(message);

        public void WriteToStdOut(string message) => Console.Out.WriteLine(message);

        public void WriteToStdErr(string message) => Console.Error.WriteLine(message);

        /// <summary>Writes the message, if any, and ends the process with exit code 0.</summary>
        public void Exit(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                WriteToStdOut(message);
            }
            Environment.Exit(0);
        }

        /// <summary>Writes the message, if any, to standard error and ends the process with exit code 1.</summary>
        public void ExitWithError(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                WriteToStdErr(message);
            }
            Environment.Exit(1);
        }

        protected bool CheckLicensing(string releaseDate, out string errorMessage) =>
            GeneralLicensing.CheckLicence(m_ApplicationLicenceInfo, null, releaseDate, out errorMessage);
    }
}
