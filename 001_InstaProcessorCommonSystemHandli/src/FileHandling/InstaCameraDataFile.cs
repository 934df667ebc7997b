using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace InstaProcessor.Common.FileHandling
{
    /// <summary>
    /// The camera's text file for one recording (a video, a lens pair of videos or a still),
    /// numbered like the recording's files. Its first line names the camera system
    /// ("INSTA-ALPHA" or "INSTA-BETA"); then one item a line, separated by spaces, tabs or commas:
    ///   F time            the time (camera clock, s) of the next frame, in frame order
    ///   G time velocity   a gyro sample: the camera's heading angular velocity (deg/s)
    /// Other lines are ignored.
    /// </summary>
    public static class InstaCameraDataFile
    {
        public const string AlphaSystemHeader = "INSTA-ALPHA";
        public const string BetaSystemHeader = "INSTA-BETA";

        public static bool ContainsSystemFile(IEnumerable<string> textFiles, string systemHeader)
        {
            return textFiles.Any(x => string.Equals(ReadHeader(x), systemHeader, StringComparison.Ordinal));
        }

        public static bool Read(string filePath, out double[] frameTimes, out double[] gyroTimes, out double[] gyroHeadingVelocities, out string errorMessage)
        {
            frameTimes = null;
            gyroTimes = null;
            gyroHeadingVelocities = null;
            var frames = new List<double>();
            var times = new List<double>();
            var velocities = new List<double>();
            try
            {
                foreach (var line in File.ReadLines(filePath))
                {
                    var parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2 && parts[0] == "F" && TryParse(parts[1], out var frameTime))
                    {
                        frames.Add(frameTime);
                    }
                    else if (parts.Length >= 3 && parts[0] == "G" && TryParse(parts[1], out var time) && TryParse(parts[2], out var velocity))
                    {
                        times.Add(time);
                        velocities.Add(velocity);
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to read the camera data file {Path.GetFileName(filePath)}: {ex.Message}";
                return false;
            }

            if (frames.Count == 0)
            {
                errorMessage = $"No frame times found in the camera data file {Path.GetFileName(filePath)}.";
                return false;
            }
            frameTimes = frames.ToArray();
            gyroTimes = times.ToArray();
            gyroHeadingVelocities = velocities.ToArray();
            errorMessage = string.Empty;
            return true;
        }

        private static string ReadHeader(string filePath)
        {
            try
            {
                return File.ReadLines(filePath).FirstOrDefault()?.Trim();
            }
            catch
            {
                return null;
            }
        }

        private static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
