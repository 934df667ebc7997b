/*
 * Chooses a trajectory file reader from the file's extension and reads the file before handing it
 * back. The caller gets either a fully read TrajectoryDataFile or null with an error message. The
 * file is first checked with FileUtilities.ValidateFileForReading. The extension test ignores
 * case, so ".GS-TRAJ" and ".Txt" are also accepted.
 */
using System;
using System.IO;
using GarviTor.DataFiles.Files;
using GarviTor.Utilities.FileHandling;

namespace GarviTor.DataFiles.DataFileUtilities
{
    public static class TrajectoryFileHandlerFactory
    {
        /// <summary>
        /// The handler for a trajectory file, chosen by its extension (.gs-traj, or .txt for a
        /// scanner's own trajectory), once the file has been read.
        /// </summary>
        public static bool ConstructHandler(string filePath, out TrajectoryDataFile handler, out string errorMessage)
        {
            // handler stays null on every failure path.
            handler = null;
            if (!FileUtilities.ValidateFileForReading(filePath, "trajectory", out errorMessage))
            {
                return false;
            }

            var extension = Path.GetExtension(filePath);
            TrajectoryDataFile file;
            // .gs-traj maps to GSTrajFile and .txt to RevoTrajFile. Any other extension, including
            // none, fails.
            if (string.Equals(extension, ".gs-traj", StringComparison.OrdinalIgnoreCase))
            {
                file = new GSTrajFile(filePath);
            }
            else if (string.Equals(extension, ".txt", StringComparison.OrdinalIgnoreCase))
            {
                file = new RevoTrajFile(filePath);
            }
            else
            {
                errorMessage = $"The trajectory file '{filePath}' is not of a known type (.gs-traj or .txt).";
                return false;
            }

            // A file that fails to read is not returned, and its read error becomes errorMessage.
            if (!file.Read(out errorMessage))
            {
                return false;
            }

            handler = file;
            return true;
        }
    }
}
