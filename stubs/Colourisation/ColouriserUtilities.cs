// Stand-in for the Colourisation library's tools (not available here): JPEG reading through
// OpenCvSharp and the projection of a camera-frame point onto an equirectangular panorama.
using System;
using OpenCvSharp;

namespace Colourisation.Tools
{
    public static class ColouriserUtilities
    {
        public static bool ReadJpeg(string filePath, Action<string> onProgressUpdate, out Mat image, out string errorMessage)
        {
            onProgressUpdate?.Invoke($"Reading image {filePath}...");
            image = System.IO.File.Exists(filePath) ? Cv2.ImRead(filePath, ImreadModes.Color) : new Mat();
            if (image.Empty())
            {
                errorMessage = $"The image could not be read: {filePath}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// The pixel of an equirectangular panorama that a camera-frame point falls on, and its
        /// range. Columns run from the -X direction through +Y, +X (the centre column) and -Y
        /// (azimuth π − atan2(y, x)); rows from the zenith (row 0) to the nadir.
        /// </summary>
        public static void DeriveImagePoints(double x, double y, double z, double columnsPerRadian, double rowsPerRadian,
            ref int column, ref int row, ref double range)
        {
            range = Math.Sqrt(x * x + y * y + z * z);
            var columns = (int)Math.Round(columnsPerRadian * 2 * Math.PI);
            var rows = (int)Math.Round(rowsPerRadian * Math.PI);
            var azimuth = Math.PI - Math.Atan2(y, x);
            var polar = range > 0 ? Math.Acos(z / range) : 0;
            column = Math.Clamp((int)(azimuth * columnsPerRadian), 0, columns - 1);
            row = Math.Clamp((int)(polar * rowsPerRadian), 0, rows - 1);
        }
    }
}
