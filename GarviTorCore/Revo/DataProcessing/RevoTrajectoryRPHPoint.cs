using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using GarviTor.Maths.Quaternions;
using GarviTor.Types;

namespace GarviTor.Revo.DataProcessing
{
    /// <summary>
    /// One trajectory sample: time, position, and attitude as roll, pitch, heading (degrees) and
    /// as a quaternion.
    /// Trajectory files (.txt or .gs-traj) are plain text, one sample a line:
    /// "Time X Y Z Roll Pitch Heading" separated by spaces, tabs or commas, angles in degrees.
    /// Blank lines and lines that do not start with a number (headers, comments) are skipped.
    /// </summary>
    public class RevoTrajectoryRPHPoint
    {
        /// <summary>
        /// The tilt of the Horizon (and Orbis, Mapper, Velo) scanner head about Y. Their
        /// trajectories are read as they are; the pose files carry this rotation as the
        /// trajectory-to-scanner transform.
        /// </summary>
        public const double HorizonRotationAroundYDegrees = 90.0;

        public static Quaternion HorizonRotation => Quaternion.CreateFromAxisAngle(Vector3.UnitY, (float)(HorizonRotationAroundYDegrees * Math.PI / 180.0));

        public double TimeStamp { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Roll { get; set; }
        public double Pitch { get; set; }
        public double Heading { get; set; }
        public double QW { get; set; }
        public double QX { get; set; }
        public double QY { get; set; }
        public double QZ { get; set; }

        public RevoTrajectoryRPHPoint()
        {
        }

        public RevoTrajectoryRPHPoint(double timeStamp, double x, double y, double z, double roll, double pitch, double heading)
        {
            TimeStamp = timeStamp;
            X = x;
            Y = y;
            Z = z;
            Roll = roll;
            Pitch = pitch;
            Heading = heading;
            QuaternionConversions.QuaternionFromRPH(roll, pitch, heading, out var q);
            QW = q.W;
            QX = q.X;
            QY = q.Y;
            QZ = q.Z;
        }

        /// <summary>
        /// Reads a trajectory of the given scanner type. Mapper and Velo trajectories are read as
        /// Horizon trajectories.
        /// </summary>
        public static bool CreateFromFile(ScannerType scannerType, string filePath, out RevoTrajectoryRPHPoint[] points, out string errorMessage)
        {
            if (scannerType == ScannerType.Mapper || scannerType == ScannerType.Velo)
            {
                return CreateFromFileForHorizon(filePath, out points, out errorMessage);
            }
            return CreateFromFile(filePath, out points, out errorMessage);
        }

        public static bool CreateFromFileForHorizon(string filePath, out RevoTrajectoryRPHPoint[] points, out string errorMessage)
        {
            return CreateFromFile(filePath, out points, out errorMessage);
        }

        public static bool CreateFromFile(string filePath, out RevoTrajectoryRPHPoint[] points, out string errorMessage)
        {
            points = null;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                errorMessage = $"Trajectory file not found: {filePath}";
                return false;
            }

            var list = new List<RevoTrajectoryRPHPoint>();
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
                    var values = new double[7];
                    values[0] = time;
                    if (parts.Length < 7)
                    {
                        errorMessage = $"Trajectory file line {lineNumber} has fewer than 7 values.";
                        return false;
                    }
                    for (var i = 1; i < 7; i++)
                    {
                        if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                        {
                            errorMessage = $"Trajectory file line {lineNumber} holds a value that is not a number.";
                            return false;
                        }
                    }
                    list.Add(new RevoTrajectoryRPHPoint(values[0], values[1], values[2], values[3], values[4], values[5], values[6]));
                }
            }
            catch (Exception ex)
            {
                errorMessage = $"Error reading trajectory file: {ex.Message}";
                return false;
            }

            if (list.Count == 0)
            {
                errorMessage = "No trajectory points found in the trajectory file.";
                return false;
            }

            list.Sort((a, b) => a.TimeStamp.CompareTo(b.TimeStamp));
            points = list.ToArray();
            errorMessage = string.Empty;
            return true;
        }
    }
}
