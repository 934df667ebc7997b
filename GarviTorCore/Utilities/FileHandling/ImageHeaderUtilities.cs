/*
 * Recognises JPEG and PNG files by their leading bytes. Each public class holds its signature and
 * passes it to ImageHeader.StartsWith, which reads exactly that many bytes and compares them.
 */
using System.IO;
using System.Linq;

namespace GarviTor.Utilities.FileHandling
{
    public static class JpegFileUtilites
    {
        private static readonly byte[] s_Header = { 0xFF, 0xD8, 0xFF };

        public static bool HasJpegHeader(string filePath)
        {
            return ImageHeader.StartsWith(filePath, s_Header);
        }
    }

    public static class PngFileUtilites
    {
        private static readonly byte[] s_Header = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        public static bool HasPngHeader(string filePath)
        {
            return ImageHeader.StartsWith(filePath, s_Header);
        }
    }

    internal static class ImageHeader
    {
        internal static bool StartsWith(string filePath, byte[] header)
        {
            try
            {
                using (var stream = File.OpenRead(filePath))
                {
                    var start = new byte[header.Length];
                    // A file shorter than the signature reads fewer bytes than asked for, so the
                    // result is false.
                    return stream.Read(start, 0, start.Length) == start.Length && start.SequenceEqual(header);
                }
            }
            catch (IOException)
            {
                // An IOException, such as a missing file, is reported as no match instead of being
                // thrown.
                return false;
            }
        }
    }
}
