/*
 * Writes in-memory points to a LAS/LAZ file through laszip, one point per list entry in list
 * order. Each point's bounds are gathered as it is written and go into the writer's header only
 * after the last point, just before the writer is closed.
 */
using System;
using System.Collections.Generic;
using laszip.net;

namespace GarviTor.Spatial.LASZ
{
    public static partial class LASZFileReadWrite
    {
        /// <summary>
        /// Writes the points, in order, with the header's scale, offset and point format; each
        /// point keeps its intensity, classification, return number, GPS time, colour and source id.
        /// The header's bounds are those of the points written.
        /// </summary>
        public static bool WriteLASZFile(string filePath, List<PointCloudPoint> points, laszip_header header, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            errorMessage = "";
            var writer = laszip_dll.laszip_create();
            // A null header falls back to a default laszip header; otherwise the writer is given
            // header.Clone().
            writer.laszip_set_header(header?.Clone() ?? new laszip_header());
            if (writer.laszip_open_writer(filePath, false) != 0)
            {
                errorMessage = writer.laszip_get_error();
                return false;
            }

            onProgressUpdate?.Invoke($"Writing {points.Count:n0} points to {filePath}...");
            var extents = new ExtentsAccumulator();
            foreach (var source in points)
            {
                var point = new laszip_point
                {
                    intensity = source.Intensity,
                    classification = (byte)source.Classification,
                    return_number = (byte)source.ReturnNumber,
                    number_of_returns = (byte)source.ReturnNumber,
                    gps_time = source.GpsTime,
                    point_source_ID = source.SourceID
                };
                LasLazUtilities.SetPointCoordinates(point, writer.header, source.X, source.Y, source.Z);
                if (source.RGB != null)
                {
                    // At most three colour values are copied, so a shorter array fills only its
                    // leading channels.
                    Array.Copy(source.RGB, point.rgb, Math.Min(3, source.RGB.Length));
                }
                writer.point = point;
                extents.Add(point, writer.header);
                writer.laszip_write_point();
            }

            // With an empty list the accumulator has no range and the header's bounds are left as
            // they were.
            extents.SetHeader(writer.header);
            writer.laszip_close_writer();
            return true;
        }
    }
}
