using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GarviTor.Revo.DataProcessing
{
    /// <summary>
    /// One raw IMU sample of the scanner's data logger: time (s) and angular velocities (deg/s).
    /// </summary>
    public class DataloggerRawIMUItem
    {
        public double TimeS { get; set; }
        public double VelocityX { get; set; }
        public double VelocityY { get; set; }
        public double VelocityZ { get; set; }
    }

    /// <summary>
    /// Reads the scanner's raw IMU text file: one sample a line, "TimeS VelocityX VelocityY VelocityZ"
    /// separated by spaces, tabs or commas. Lines that do not start with a number are skipped.
    /// </summary>
    public class ScannerIMUDataFile
    {
        public bool ParseRawImuFile(string filePath, out List<DataloggerRawIMUItem> items, out string errorMessage)
        {
            items = new List<DataloggerRawIMUItem>();
            try
            {
                var lineNumber = 0;
                foreach (var line in File.ReadLines(filePath))
                {
                    lineNumber++;
                    var parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var time))
                    {
                        continue;
                    }
                    var v = new double[3];
                    if (parts.Length < 4 ||
                        !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v[0]) ||
                        !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out v[1]) ||
                        !double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out v[2]))
                    {
                        errorMessage = $"IMU file line {lineNumber} does not hold a time and three velocities.";
                        return false;
                    }
                    items.Add(new DataloggerRawIMUItem { TimeS = time, VelocityX = v[0], VelocityY = v[1], VelocityZ = v[2] });
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to read the IMU file: {ex.Message}";
                return false;
            }

            if (items.Count == 0)
            {
                errorMessage = "No IMU samples found in the IMU file.";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
