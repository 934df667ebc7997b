using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace GarviTor.General.FileHandling
{
    /// <summary>
    /// File extensions (the image ones with their dot, for comparing with Path.GetExtension; the
    /// others without, for help texts) and checks on them.
    /// </summary>
    public static class FileTypeUtilities
    {
        public const string GsTrajFileExtension = "gs-traj";
        public const string GsVisionFileExtension = "gs-vision";
        public const string TextFileExtension = "txt";
        public const string JsonFileExtension = "json";
        public const string MP4FileExtension = "mp4";
        public const string JPGFileExtension = ".jpg";
        public const string PNGFileExtension = ".png";
        public const string JPGFileFilter = "JPEG images (*.jpg)|*.jpg";
        public const string PNGFileFilter = "PNG images (*.png)|*.png";

        /// <summary>
        /// True when the path ends in the extension, with or without its dot, in any case.
        /// </summary>
        public static bool HasFileExtension(this string filePath, string extension)
        {
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(extension))
            {
                return false;
            }
            return string.Equals(Path.GetExtension(filePath).TrimStart('.'), extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasFileExtension(this string filePath, IEnumerable<string> extensions)
        {
            return extensions != null && extensions.Any(x => filePath.HasFileExtension(x));
        }

        /// <summary>
        /// A regex matching paths with the extension in all-lower or all-upper case.
        /// </summary>
        public static string RegexFromExtension(string extension)
        {
            var e = Regex.Escape(extension.TrimStart('.'));
            return $@".*\.({e.ToLowerInvariant()}|{e.ToUpperInvariant()})$";
        }

        public static string RegexFromExtensions(List<string> extensions)
        {
            var parts = extensions.Select(x => Regex.Escape(x.TrimStart('.'))).SelectMany(x => new[] { x.ToLowerInvariant(), x.ToUpperInvariant() }).Distinct();
            return $@".*\.({string.Join("|", parts)})$";
        }

        /// <summary>
        /// The file's index: the last run of digits in its name (without extension), e.g. 12 for
        /// "VID_20240101_000012.mp4"; -1 when the name holds no digits.
        /// </summary>
        public static int GetFileIndexFromFilePath(this string filePath)
        {
            var match = Regex.Match(Path.GetFileNameWithoutExtension(filePath) ?? "", @"(\d+)(?!.*\d)");
            return match.Success && int.TryParse(match.Value, out var index) ? index : -1;
        }
    }
}
