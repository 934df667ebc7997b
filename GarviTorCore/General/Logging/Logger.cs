using System;
using System.IO;

namespace GarviTor.General.Logging
{
    /// <summary>
    /// Console logger: information and trace lines go to standard output, warnings and errors to
    /// standard error. Trace lines are written only when VerbosityLevel is above zero.
    /// </summary>
    public class Logger
    {
        private readonly TextWriter m_Out;
        private readonly TextWriter m_Error;

        public int VerbosityLevel { get; set; }

        public Logger() : this(null, null)
        {
        }

        public Logger(TextWriter output, TextWriter error)
        {
            m_Out = output;
            m_Error = error;
        }

        private TextWriter OutWriter => m_Out ?? Console.Out;

        private TextWriter ErrorWriter => m_Error ?? Console.Error;

        public void Info(string message) => OutWriter.WriteLine(message);

        public void Trace(string message)
        {
            if (VerbosityLevel > 0)
            {
                OutWriter.WriteLine(message);
            }
        }

        public void Warning(string message) => ErrorWriter.WriteLine("Warning: " + message);

        public void Error(string message) => ErrorWriter.WriteLine("Error: " + message);

        public void SkipLine() => OutWriter.WriteLine();
    }
}
