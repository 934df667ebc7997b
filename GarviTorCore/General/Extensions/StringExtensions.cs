using System.IO;

namespace GarviTor.General.Extensions
{
    /// <summary>
    /// File path edits that keep the path's folder.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>"dir/a.laz" with "b" gives "dir/b.laz".</summary>
        public static string ReplaceFileName(this string filePath, string fileNameWithoutExtension) =>
            Path.Combine(Path.GetDirectoryName(filePath) ?? "", fileNameWithoutExtension + Path.GetExtension(filePath));

        /// <summary>"dir/a.laz" with "e57" gives "dir/a.e57".</summary>
        public static string ReplaceFileExtension(this string filePath, string extension) =>
            Path.ChangeExtension(filePath, extension);

        /// <summary>"dir/a.laz" with "_b" gives "dir/a_b.laz".</summary>
        public static string AppendToFileName(this string filePath, string postfix) =>
            filePath.ReplaceFileName(Path.GetFileNameWithoutExtension(filePath) + postfix);

        /// <summary>"dir/a.laz" with "_b" and "tmp" gives "dir/a_b.tmp".</summary>
        public static string AppendToFileNameAndReplaceExtension(this string filePath, string postfix, string extension) =>
            filePath.AppendToFileName(postfix).ReplaceFileExtension(extension);
    }
}
