/*
 * Reads LAS/LAZ point files through laszip and writes copies or new files from them. Every reader
 * goes through ReadPoints, which hands the header to one callback and each point, in file order,
 * to another that can stop the read early; an exception in either callback becomes a false result
 * with its message. The copying methods open the writer inside the header callback, then match
 * file indices against an ascending index list as points stream past, so the input is read once
 * and only as far as the last wanted index. ExtentsAccumulator gathers the bounds of the points
 * written, which are set on the writer's header before it is closed.
 */
using System;
using System.Collections.Generic;
using GarviTor.General.Logging;
using GarviTor.Spatial.LASZFiles;
using laszip.net;

namespace GarviTor.Spatial.LASZ
{
    /// <summary>
    /// Reads and writes LAS point files through laszip. Writers copy the input file's header
    /// (scale, offset, point format and variable length records); the point counts are those of the
    /// points written.
    /// </summary>
    public static partial class LASZFileReadWrite
    {
        public static bool ReadLASZFile(string filePath, ILasPointReader pointReader, out laszip_header header, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            // Stays null when the file cannot be opened, so the out header is then null too.
            var readHeader = (laszip_header)null;
            var result = ReadPoints(filePath, h =>
            {
                readHeader = h;
                pointReader.InitialisePointCollection((int)h.number_of_point_records);
                onProgressUpdate?.Invoke($"Reading {h.number_of_point_records:n0} points...");
            }, (i, point, h) =>
            {
                pointReader.Add(point, h);
                return true;
            }, out errorMessage);
            header = readHeader;
            return result;
        }

        public static bool ReadLASZFileXValues(string filePath, out double[] xValues, out laszip_header header, out string errorMessage)
        {
            var values = new double[0];
            laszip_header readHeader = null;
            var result = ReadPoints(filePath, h =>
            {
                readHeader = h;
                // Sized from the header's point count; the point at file position i goes to slot
                // i.
                values = new double[h.number_of_point_records];
            }, (i, point, h) =>
            {
                values[i] = LasLazUtilities.XFromPoint(point, h);
                return true;
            }, out errorMessage);
            header = readHeader;
            xValues = values;
            return result;
        }

        public static bool ReadLASZFile(string filePath, out double[] xValues, out double[] yValues, out double[] zValues, out laszip_header header, out string errorMessage)
        {
            // Empty arrays come back if the file cannot be opened; otherwise each has one slot per
            // point record, filled in file order.
            double[] x = new double[0], y = new double[0], z = new double[0];
            laszip_header readHeader = null;
            var result = ReadPoints(filePath, h =>
            {
                readHeader = h;
                x = new double[h.number_of_point_records];
                y = new double[h.number_of_point_records];
                z = new double[h.number_of_point_records];
            }, (i, point, h) =>
            {
                x[i] = LasLazUtilities.XFromPoint(point, h);
                y[i] = LasLazUtilities.YFromPoint(point, h);
                z[i] = LasLazUtilities.ZFromPoint(point, h);
                return true;
            }, out errorMessage);
            header = readHeader;
            xValues = x;
            yValues = y;
            zValues = z;
            return result;
        }

        /// <summary>
        /// Copies the input points at the sorted indices with their coordinates replaced by the
        /// values at the same indices; every other field is kept. The header's bounds are those of
        /// the points written.
        /// </summary>
        public static bool ReadThenReplaceXYZAndWriteSortedIndicesToLASZFile(Logger logger, string inputFilePath, string outputFilePath,
            double[] xValues, double[] yValues, double[] zValues, int[] sortedIndices, out string errorMessage)
        {
            // The coordinate arrays are indexed by input-file index, not output position: with
            // sortedIndices [4, 9], the two points written get xValues[4] and xValues[9]. Bounds
            // are always recomputed because the coordinates change, and a null logger means no
            // progress messages.
            return CopySortedPoints(inputFilePath, outputFilePath, new List<int>(sortedIndices), (i, point, header) =>
            {
                LasLazUtilities.SetPointCoordinates(point, header, xValues[i], yValues[i], zValues[i]);
                return point;
            }, true, out errorMessage, logger == null ? null : logger.Info);
        }

        /// <summary>
        /// Copies the points unchanged and keeps the bounds from the input header.
        /// </summary>
        public static bool ReadAndWriteSortedPointsToLASZFile(string inputFilePath, string outputFilePath, List<int> sortedIndices, out string errorMessage, Action<string> onProgressUpdate = null) =>
            ReadAndWriteSortedPointsToLASZFile(inputFilePath, outputFilePath, sortedIndices, null, false, out errorMessage, onProgressUpdate);

        /// <summary>
        /// Copies the input points at the sorted indices, in that order, to the output file. Each
        /// point passes through the update function (index, point) first, when one is given. With
        /// updateExtents the output header's bounds are those of the points written; when the update
        /// colours the points (isColoured), they are written in a point format that holds RGB.
        /// </summary>
        public static bool ReadAndWriteSortedPointsToLASZFile(string inputFilePath, string outputFilePath, List<int> sortedIndices,
            Func<int, laszip_point, laszip_point> updatePoint, bool updateExtents, out string errorMessage, Action<string> onProgressUpdate = null, bool isColoured = false) =>
            CopySortedPoints(inputFilePath, outputFilePath, sortedIndices, updatePoint == null ? null : (i, point, header) => updatePoint(i, point),
                updateExtents, out errorMessage, onProgressUpdate, isColoured);

        /// <summary>
        /// Streams the input once with a cursor next into sortedIndices; a point is written only
        /// when its file index equals sortedIndices[next], which then advances. With [2, 5] in an
        /// eight-point file, points 0, 1, 3 and 4 are skipped, 2 and 5 written, and reading stops
        /// at point 6. Indices must be ascending and distinct: with [5, 2] or [2, 2] the second is
        /// never met, so an error follows after the first is written.
        /// </summary>
        private static bool CopySortedPoints(string inputFilePath, string outputFilePath, List<int> sortedIndices,
            Func<int, laszip_point, laszip_header, laszip_point> updatePoint, bool updateExtents, out string errorMessage, Action<string> onProgressUpdate,
            bool isColoured = false)
        {
            var writer = laszip_dll.laszip_create();
            var extents = new ExtentsAccumulator();
            var next = 0;
            var writerOpen = false;

            var result = ReadPoints(inputFilePath, header =>
            {
                // The writer is opened here because its header is built from the input header,
                // known only once the reader has opened the file.
                writer.laszip_set_header(isColoured ? ColouredHeader(header) : header);
                writerOpen = writer.laszip_open_writer(outputFilePath, false) == 0;
                if (!writerOpen)
                {
                    // ReadPoints catches this and returns false with the message; writerOpen stays
                    // false, so nothing is finished or closed below.
                    throw new InvalidOperationException(writer.laszip_get_error());
                }
                onProgressUpdate?.Invoke($"Writing {sortedIndices.Count:n0} points to {outputFilePath}...");
            }, (i, point, header) =>
            {
                if (next >= sortedIndices.Count)
                {
                    // Every wanted index is written, so returning false stops reading the rest of
                    // the file.
                    return false;
                }
                if (sortedIndices[next] != i)
                {
                    return true;
                }

                // Bounds are taken from the point as it is after the update.
                writer.point = updatePoint != null ? updatePoint(i, point, header) : point;
                extents.Add(writer.point, header);
                writer.laszip_write_point();
                next++;
                return true;
            }, out errorMessage);

            // An opened writer is always finished and closed, even when reading failed partway,
            // leaving a file with the points written so far.
            if (writerOpen)
            {
                // The file ended before every index was met: an index at or past the point count,
                // or indices out of order or repeated.
                if (result && next < sortedIndices.Count)
                {
                    result = false;
                    errorMessage = $"Point index {sortedIndices[next]} is not in the input file, or the indices are not sorted.";
                }
                // Without updateExtents the output keeps the bounds copied from the input header.
                if (updateExtents)
                {
                    extents.SetHeader(writer.header);
                }
                writer.laszip_close_writer();
            }

            return result;
        }

        /// <summary>
        /// Writes the measured points, copied from the input file with their classification taken
        /// from the point cloud data, then the interpolated points built from the point cloud
        /// data. The header's bounds are the given extents.
        /// </summary>
        public static bool ReadWriteReclassifyPointsToLASZFile(string inputFilePath, string outputFilePath, PointCloudData pointCloudData, ThreeDRange overallExtents,
            int[] measuredDataIndices, int[] interpolatedDataIndices, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            // Matched against file order as in CopySortedPoints, so these indices must be
            // ascending.
            var indices = new List<int>(measuredDataIndices);
            var writer = laszip_dll.laszip_create();
            var next = 0;
            var writerOpen = false;

            var result = ReadPoints(inputFilePath, header =>
            {
                var outputHeader = header.Clone();
                // No bounds are computed from the points here; a null range keeps the input
                // header's bounds.
                if (overallExtents != null)
                {
                    SetHeaderExtents(outputHeader, overallExtents);
                }
                writer.laszip_set_header(outputHeader);
                writerOpen = writer.laszip_open_writer(outputFilePath, false) == 0;
                if (!writerOpen)
                {
                    throw new InvalidOperationException(writer.laszip_get_error());
                }
                onProgressUpdate?.Invoke($"Writing {indices.Count + interpolatedDataIndices.Length:n0} points to {outputFilePath}...");
            }, (i, point, header) =>
            {
                if (next >= indices.Count)
                {
                    return false;
                }
                if (indices[next] != i)
                {
                    return true;
                }

                // Classifications is indexed by input-file index, so it needs an entry for every
                // measured index; a missing one throws and ReadPoints turns that into a false
                // result.
                point.classification = pointCloudData.Classifications[i];
                writer.point = point;
                writer.laszip_write_point();
                next++;
                return true;
            }, out errorMessage);

            if (!writerOpen)
            {
                return false;
            }

            // Interpolated points follow all measured points and are added only when reading
            // succeeded; the file is closed either way.
            if (result)
            {
                foreach (var index in interpolatedDataIndices)
                {
                    // Built from the point cloud data alone, with coordinates set against the
                    // output header.
                    writer.point = CreatePoint(pointCloudData, index, writer.header);
                    writer.laszip_write_point();
                }
            }

            writer.laszip_close_writer();
            return result;
        }

        /// <summary>
        /// Writes the points at the indices, in that order, with the header's scale, offset and
        /// point format; a coloured cloud is written in a point format that holds RGB. The extents
        /// are those of the points written.
        /// </summary>
        public static bool WriteLASZFile(string filePath, PointCloudData pointCloudData, int[] indicesToWrite, laszip_header header, bool isColoured,
            out string errorMessage, out ThreeDRange extents)
        {
            errorMessage = "";
            extents = null;
            // Without colour the given header's Clone() is used, or a default header when it is
            // null; ColouredHeader handles null the same way.
            var outputHeader = isColoured ? ColouredHeader(header) : header?.Clone() ?? new laszip_header();

            var writer = laszip_dll.laszip_create();
            writer.laszip_set_header(outputHeader);
            if (writer.laszip_open_writer(filePath, false) != 0)
            {
                errorMessage = writer.laszip_get_error();
                return false;
            }

            var accumulator = new ExtentsAccumulator();
            foreach (var index in indicesToWrite)
            {
                writer.point = CreatePoint(pointCloudData, index, writer.header);
                accumulator.Add(writer.point, writer.header);
                writer.laszip_write_point();
            }

            accumulator.SetHeader(writer.header);
            writer.laszip_close_writer();
            // Null when indicesToWrite is empty, in which case the header also keeps its copied
            // bounds.
            extents = accumulator.ToRange();
            return true;
        }

        /// <summary>A copy of the header in the point format that adds RGB to formats 0 and 1.</summary>
        private static laszip_header ColouredHeader(laszip_header header)
        {
            // Formats 0 and 1 become 2 and 3, the LAS formats that add RGB to them; any other
            // format is kept as is.
            var outputHeader = header?.Clone() ?? new laszip_header();
            if (outputHeader.point_data_format == 0 || outputHeader.point_data_format == 1)
            {
                outputHeader.point_data_format += 2;
            }
            return outputHeader;
        }

        private static laszip_point CreatePoint(PointCloudData data, int index, laszip_header header)
        {
            // A new point is a single return; any field whose source array is null or too short
            // for the index keeps its laszip_point default.
            var point = new laszip_point { return_number = 1, number_of_returns = 1 };
            LasLazUtilities.SetPointCoordinates(point, header, data.XValues[index], data.YValues[index], data.ZValues[index]);
            if (data.Classifications != null && data.Classifications.Length > index)
            {
                point.classification = data.Classifications[index];
            }
            if (data.Intensity != null && data.Intensity.Length > index)
            {
                point.intensity = data.Intensity[index];
            }
            if (data.GpsTime != null && data.GpsTime.Length > index)
            {
                point.gps_time = data.GpsTime[index];
            }
            if (data.RGB != null && data.RGB.Length > index && data.RGB[index] != null)
            {
                Array.Copy(data.RGB[index], point.rgb, 3);
            }
            return point;
        }

        private static void SetHeaderExtents(laszip_header header, ThreeDRange extents)
        {
            header.min_x = extents.MinX;
            header.max_x = extents.MaxX;
            header.min_y = extents.MinY;
            header.max_y = extents.MaxY;
            header.min_z = extents.MinZ;
            header.max_z = extents.MaxZ;
        }

        /// <summary>
        /// Opens the file, hands its header to onHeader, then each point in file order to onPoint
        /// until it returns false or the points run out.
        /// </summary>
        private static bool ReadPoints(string filePath, Action<laszip_header> onHeader, Func<int, laszip_point, laszip_header, bool> onPoint, out string errorMessage)
        {
            errorMessage = "";
            var reader = laszip_dll.laszip_create();
            var isCompressed = false;
            if (reader.laszip_open_reader(filePath, ref isCompressed) != 0)
            {
                errorMessage = reader.laszip_get_error();
                return false;
            }

            try
            {
                var header = reader.header;
                onHeader(header);
                // Runs over the header's point count; a failed read stops with laszip's message
                // and a false result, while onPoint returning false stops with success.
                for (var i = 0; i < header.number_of_point_records; i++)
                {
                    if (reader.laszip_read_point() != 0)
                    {
                        errorMessage = reader.laszip_get_error();
                        return false;
                    }
                    if (!onPoint(i, reader.point, header))
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return false;
            }
            finally
            {
                // Runs on every path after a successful open, including early returns and caught
                // exceptions.
                reader.laszip_close_reader();
            }

            return true;
        }

        private class ExtentsAccumulator
        {
            /// <summary>
            /// Minimums start at double.MaxValue and maximums at double.MinValue, so the first
            /// point added sets every bound; m_Any marks that at least one point was added, and
            /// without a point ToRange gives null.
            /// </summary>
            private double m_MinX = double.MaxValue, m_MinY = double.MaxValue, m_MinZ = double.MaxValue;
            private double m_MaxX = double.MinValue, m_MaxY = double.MinValue, m_MaxZ = double.MinValue;
            private bool m_Any;

            public void Add(laszip_point point, laszip_header header)
            {
                // Bounds come from the coordinates as stored in the point, read back through the
                // header, not from the source values passed to the writer.
                var x = LasLazUtilities.XFromPoint(point, header);
                var y = LasLazUtilities.YFromPoint(point, header);
                var z = LasLazUtilities.ZFromPoint(point, header);
                m_MinX = Math.Min(m_MinX, x);
                m_MaxX = Math.Max(m_MaxX, x);
                m_MinY = Math.Min(m_MinY, y);
                m_MaxY = Math.Max(m_MaxY, y);
                m_MinZ = Math.Min(m_MinZ, z);
                m_MaxZ = Math.Max(m_MaxZ, z);
                m_Any = true;
            }

            public ThreeDRange ToRange() => m_Any ? new ThreeDRange(m_MinX, m_MaxX, m_MinY, m_MaxY, m_MinZ, m_MaxZ) : null;

            public void SetHeader(laszip_header header)
            {
                var range = ToRange();
                if (range != null)
                {
                    SetHeaderExtents(header, range);
                }
            }
        }
    }
}
