/*
 * Gives a fixed English label for each ESystemLog value, written in code rather than taken from
 * Resources, so the label does not change with the interface language.
 */
using System;

namespace Electre_Terra
{
    public static class ExtensionSystemLog
    {
        /// <summary>
        /// Although declared with this, a call written as sysLog.ToString() binds to the enum's own
        /// ToString, because instance members win over extension methods. Use
        /// ExtensionSystemLog.ToString(sysLog) to get these labels.
        /// </summary>
        public static string ToString(this ESystemLog sysLog)
        {
            switch (sysLog)
            {
                case ESystemLog.CPlusPLus: return "C++";
                case ESystemLog.MainWindow: return "MainWindow";
                case ESystemLog.Monitoring: return "Monitoring";
                case ESystemLog.FullwaveConfig: return "Fullwave config";
                case ESystemLog.TabCreation2D: return "Tab creation 2D";
                case ESystemLog.TabViewSheet2D: return "Tab view sheet 2D";
                case ESystemLog.TabConfiguration2D: return "Tab configuration 2D";
                case ESystemLog.Page2D: return "Page 2D";
                case ESystemLog.TabGraph2D: return "Tab graph 2D";
                case ESystemLog.GraphData: return "Graph Data";
                case ESystemLog.Tutorial: return "Tutorial";
                case ESystemLog.GraphUserControl: return "Graph user control";
                case ESystemLog.TabRollAlong: return "Tab Roll Along";
                case ESystemLog.WindowSP: return "Window Monitoring SP";
                case ESystemLog.ProgressViewModel: return "Progress View Model";
                default:
                    // Throws ArgumentOutOfRangeException, not the ArgumentException used by the
                    // other label helpers.
                    throw new ArgumentOutOfRangeException(nameof(sysLog), "ESystemLog enum value not reconized.");
            }
        }
    }
}
