/*
 * Pairs an image file with its capture time, and reads or writes whole lists of these as the
 * image-times JSON through JsonFileIO. The two ReadFromFile overloads differ only in how they hand
 * back the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using GarviTor.Connect.Viewer;
using GarviTor.General.JsonUtilities;

namespace GarviTor.Vision
{
    /// <summary>
    /// An image file and the time (trajectory time, seconds) it was taken.
    /// The image-times file is a JSON array of these:
    /// [ { "Time": 12.5, "FilePath": "/data/p000001.jpg", "ImageType": "FastStill" }, ... ]
    /// </summary>
    public class ImagePathAndTime
    {
        public const string PathAndTimeFileExtension = "json";

        public double Time { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// An entry with no "ImageType" in the JSON keeps this Traditional default, because the
        /// parameterless constructor is the one used when reading.
        /// </summary>
        public ConnectImagePoseFile.ImageType ImageType { get; set; } = ConnectImagePoseFile.ImageType.Traditional;

        /// <summary>
        /// Marks which of the three constructors the JSON reader uses; the properties are then set
        /// from the file.
        /// </summary>
        [JsonConstructor]
        public ImagePathAndTime()
        {
        }

        public ImagePathAndTime(double time, string filePath)
        {
            Time = time;
            FilePath = filePath;
        }

        public ImagePathAndTime(double time, string filePath, ConnectImagePoseFile.ImageType imageType)
            : this(time, filePath)
        {
            ImageType = imageType;
        }

        public static bool ReadFromFile(string filePath, ref List<ImagePathAndTime> imagePathsAndTimes, out string errorMessage)
        {
            var values = JsonFileIO<List<ImagePathAndTime>>.ReadFromFile(filePath, "image times", out errorMessage);
            if (values == null)
            {
                // On failure the caller's list stays as it was, because it is assigned only after
                // a successful read.
                return false;
            }
            imagePathsAndTimes = values;
            return true;
        }

        public static bool ReadFromFile(string filePath, out ImagePathAndTime[] imagePathsAndTimes, out string errorMessage)
        {
            // Here a failed read leaves the array null, and that null is what the return value
            // reports.
            imagePathsAndTimes = JsonFileIO<List<ImagePathAndTime>>.ReadFromFile(filePath, "image times", out errorMessage)?.ToArray();
            return imagePathsAndTimes != null;
        }

        public static bool WriteToFile(string filePath, IEnumerable<ImagePathAndTime> imagePathsAndTimes, out string errorMessage)
        {
            // The sequence is copied into a List because JsonFileIO is typed on
            // List<ImagePathAndTime>.
            return JsonFileIO<List<ImagePathAndTime>>.WriteToFile(filePath, imagePathsAndTimes.ToList(), "image times", out errorMessage);
        }
    }
}
