using System;
using System.IO;
using GarviTor.Revo.DataProcessing;

namespace GarviTor.DataFiles.Files
{
    public static class GSTrajTrajectoryPoint
    {
        /// <summary>True for a .gs-traj file that reads as a trajectory of two or more samples.</summary>
        public static bool IsAValidTrajectoryFile(string filePath, out string errorMessage)
        {
            if (!string.Equals(Path.GetExtension(filePath), ".gs-traj", StringComparison.OrdinalIgnoreCase))
            {
                errorMessage = $"Not a .gs-traj file: {filePath}";
                return false;
            }
            var errors = string.Empty;
            var result = RevoTrajectoryPoint.IsAValidTrajectoryFile(filePath, ref errors);
            errorMessage = errors;
            return result;
        }
    }
}
