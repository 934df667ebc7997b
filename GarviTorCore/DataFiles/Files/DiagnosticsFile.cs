/*
 * Reads a diagnostics file's events once through DiagnosticsFileHandler and keeps them in memory.
 * Queries are answered from that list, and GetUserEventTimestamps reads the file on first use, so
 * calling Read first is optional.
 */
using System.Collections.Generic;
using System.Linq;
using GarviTor.Zeb.FileHandling;

namespace GarviTor.DataFiles.Files
{
    /// <summary>The scanner's diagnostics file (read by DiagnosticsFileHandler).</summary>
    public class DiagnosticsFile
    {
        private List<(double Time, string Event, double? Value)> m_Events;

        public DiagnosticsFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public bool Read(out string errorMessage) => DiagnosticsFileHandler.ReadEvents(FilePath, out m_Events, out errorMessage);

        /// <summary>The times of the user events, in time order.</summary>
        public bool GetUserEventTimestamps(ref List<double> userEventTimestamps, ref string errorMessage)
        {
            // The file is read only when no events are held yet. Later calls reuse the stored
            // list.
            if (m_Events == null && !Read(out errorMessage))
            {
                return false;
            }
            // Events are filtered by the handler's user event name and sorted by time. Equal times
            // are all kept.
            userEventTimestamps = m_Events.Where(x => x.Event == DiagnosticsFileHandler.UserEventName).Select(x => x.Time).OrderBy(x => x).ToList();
            return true;
        }
    }
}
