/*
 * Holds a path and an object of type T, and writes the object to that path as JSON through
 * JsonFileIO. The subclass supplies the description used in error texts. FileContents must be set
 * before Write is called.
 */
using GarviTor.General.JsonUtilities;

namespace GarviTor.DataFiles.Files.Abstracts
{
    /// <summary>
    /// A data file at a path whose contents are one JSON object of type T.
    /// </summary>
    public abstract class JsonDataFile<T> where T : class
    {
        protected JsonDataFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public T FileContents { get; set; }

        protected abstract string FileDescription { get; }

        /// <summary>
        /// errorMessage is a ref that is changed only on failure, so on success the caller's
        /// earlier text is kept.
        /// </summary>
        public bool Write(ref string errorMessage)
        {
            if (FileContents == null)
            {
                errorMessage = $"The {FileDescription} file has no contents to write: {FilePath}";
                return false;
            }
            var result = JsonFileIO<T>.WriteToFile(FilePath, FileContents, FileDescription, out var writeError);
            if (!result)
            {
                errorMessage = writeError;
            }
            return result;
        }
    }
}
