using System;
using System.IO;

namespace GarviTor.Utilities.FileHandling
{
    public static class FolderUtilities
    {
        /// <summary>
        /// Creates the folder (and its parents) unless it exists already.
        /// </summary>
        public static bool CreateFolder(string folderPath, ref string errorMessage)
        {
            try
            {
                Directory.CreateDirectory(folderPath);
            }
            catch (Exception e)
            {
                errorMessage = $"Cannot create the folder '{folderPath}': {e.Message}";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the folder that the file is to be written into, unless it exists already.
        /// </summary>
        public static bool CreateFolderForFile(string filePath, string fileDescription, ref string errorMessage)
        {
            string folder;
            try
            {
                folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            }
            catch (Exception e)
            {
                errorMessage = $"The {fileDescription} file path '{filePath}' is invalid: {e.Message}";
                return false;
            }

            return CreateFolder(folder, ref errorMessage);
        }
    }
}
