/*
 * Maps between the integers a LAS point stores and real coordinates, each axis as the header's
 * scale times the stored integer plus its offset, and back again.
 */
using laszip.net;

namespace GarviTor.Spatial.LASZ
{
    /// <summary>
    /// Conversions between a point's stored integer coordinates and real coordinates
    /// (scale * integer + offset).
    /// </summary>
    public static class LasLazUtilities
    {
        public static double XFromPoint(laszip_point point, laszip_header header) => header.x_scale_factor * point.X + header.x_offset;

        public static double YFromPoint(laszip_point point, laszip_header header) => header.y_scale_factor * point.Y + header.y_offset;

        public static double ZFromPoint(laszip_point point, laszip_header header) => header.z_scale_factor * point.Z + header.z_offset;

        public static void SetPointCoordinates(laszip_point point, laszip_header header, double x, double y, double z)
        {
            // Rounds to the nearest step of the scale, so reading back can differ by up to half a
            // step: with scale 0.01 and offset 1000, x = 1012.346 stores 1235 and reads back as
            // 1012.35.
            point.X = (int)System.Math.Round((x - header.x_offset) / header.x_scale_factor);
            point.Y = (int)System.Math.Round((y - header.y_offset) / header.y_scale_factor);
            point.Z = (int)System.Math.Round((z - header.z_offset) / header.z_scale_factor);
        }
    }
}
