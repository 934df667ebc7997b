using System;
using System.Globalization;
using System.IO;

namespace GarviTor.Zeb.FileHandling
{
    /// <summary>
    /// Reads the video timing file of a Horizon scan (horizon_video.yaml). Its plain form is two
    /// "key: value" lines:
    ///   video_start_time: 47122.25      (clock time of the video start, seconds since midnight)
    ///   trajectory_start_time: 12.5     (trajectory time at that moment, seconds)
    /// Other lines and "#" comments are ignored.
    /// </summary>
    public static class HorizonVideoYamlHandler
    {
        public const string HorizonVideoFileExtension = "yaml";

        public static bool GetVideoTimes(string filePath, out double videoTime, out double trajectoryTime, out string errorMessage)
        {
            videoTime = 0;
            trajectoryTime = 0;
            double? video = null, trajectory = null;
            try
            {
                foreach (var rawLine in File.ReadLines(filePath))
                {
                    var line = rawLine.Split('#')[0];
                    var colon = line.IndexOf(':');
                    if (colon < 0)
                    {
                        continue;
                    }
                    var key = line.Substring(0, colon).Trim();
                    if (!double.TryParse(line.Substring(colon + 1).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                    {
                        continue;
                    }
                    if (key == "video_start_time")
                    {
                        video = value;
                    }
                    else if (key == "trajectory_start_time")
                    {
                        trajectory = value;
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to read the video file: {ex.Message}";
                return false;
            }

            if (video == null || trajectory == null)
            {
                errorMessage = "The video file does not hold both video_start_time and trajectory_start_time.";
                return false;
            }
            videoTime = video.Value;
            trajectoryTime = trajectory.Value;
            errorMessage = string.Empty;
            return true;
        }
    }
}
