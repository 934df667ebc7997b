using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GarviTor.Zeb.FileHandling
{
    /// <summary>
    /// Reads the scanner's diagnostics file. Its plain form is text, one event a line:
    /// "Time Event [Value]", separated by spaces, tabs or commas, Time in trajectory seconds.
    /// Events read here: "VideoStart" with the clock time of the video start (seconds since
    /// midnight) as its value, and "UserEvent" (the user's button press).
    /// Lines that do not start with a number are skipped.
    /// </summary>
    public static class DiagnosticsFileHandler
    {
        public const string VideoStartEvent = "VideoStart";
        public const string UserEventName = "UserEvent";

        public static bool GetVideoTimes(string filePath, out double videoTime, out double trajectoryTime, out string errorMessage)
        {
            videoTime = 0;
            trajectoryTime = 0;
            if (!ReadEvents(filePath, out var events, out errorMessage))
            {
                return false;
            }
            foreach (var e in events)
            {
                if (e.Event == VideoStartEvent && e.Value.HasValue)
                {
                    trajectoryTime = e.Time;
                    videoTime = e.Value.Value;
                    return true;
                }
            }
            errorMessage = "No video start found in the diagnostics file.";
            return false;
        }

        public static bool ReadEvents(string filePath, out List<(double Time, string Event, double? Value)> events, out string errorMessage)
        {
            events = new List<(double, string, double?)>();
            try
            {
                foreach (var line in File.ReadLines(filePath))
                {
                    var parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var time))
                    {
                        continue;
                    }
                    double? value = null;
                    if (parts.Length > 2 && double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
                    {
                        value = v;
                    }
                    events.Add((time, parts[1], value));
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to read the diagnostics file: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
