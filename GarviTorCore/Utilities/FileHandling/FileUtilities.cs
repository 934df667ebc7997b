/*
 * Checks file paths before a program reads or writes them, turning each problem into a message
 * instead of an exception. Both checks return false with a message, or true with an empty message.
 * Reading needs the file to exist and to open, while writing needs only a usable path whose folder
 * exists.
 */
using System;
using System.IO;

namespace GarviTor.Utilities.FileHandling
{
    public static class FileUtilities
    {
        /// <summary>
        /// True when the path names an existing file that can be opened for reading.
        /// </summary>
        public static bool ValidateFileForReading(string filePath, string fileDescription, out string errorMessage)
        {
            // Set first so that every successful return leaves the message empty.
            errorMessage = "";
            if (string.IsNullOrWhiteSpace(filePath))
            {
                errorMessage = $"No {fileDescription} file path was given.";
                return false;
            }

            if (!File.Exists(filePath))
            {
                errorMessage = $"The {fileDescription} file '{filePath}' does not exist.";
                return false;
            }

            try
            {
                // Opening and closing the file at once shows it can be read now, for example that
                // access is not denied, which File.Exists alone cannot show.
                using (File.OpenRead(filePath))
                {
                }
            }
            catch (Exception e)
            {
                errorMessage = $"The {fileDescription} file '{filePath}' cannot be read: {e.Message}";
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when the path is a legal file path whose folder exists and which is not a folder
        /// itself. The file is not created.
        /// </summary>
        public static bool ValidateFileForWriting(string filePath, string fileDescription, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // A path naming an existing folder is rejected, since no file can be written
                // there.
                if (string.IsNullOrWhiteSpace(filePath) || Directory.Exists(filePath))
                {
                    errorMessage = $"The {fileDescription} output file path '{filePath}' is not a file path.";
                    return false;
                }

                // Resolving the full path first gives a bare name such as "out.txt" the current
                // folder; GetDirectoryName("out.txt") alone would return "", which
                // Directory.Exists reports as missing.
                var folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
                if (!Directory.Exists(folder))
                {
                    errorMessage = $"The folder of the {fileDescription} output file '{filePath}' does not exist.";
                    return false;
                }
            }
            catch (Exception e)
            {
                errorMessage = $"The {fileDescription} output file path '{filePath}' is invalid: {e.Message}";
                return false;
            }

            return true;
        }
    }
}
