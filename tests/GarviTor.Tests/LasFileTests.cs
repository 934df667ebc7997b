/*
 * Round-trip tests for LASZFileReadWrite. A three-point cloud is written as LAS and read back
 * through an ILasPointReader that records each point. A subset is then copied while a callback
 * rewrites each point. Further cases check that .laz paths and a copy index beyond the file fail
 * with messages. Each test instance works in its own temporary folder, which is deleted
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.LASZFiles;
using laszip.net;
using Xunit;

namespace GarviTor.Tests
{
    public class LasFileTests : IDisposable
    {
        private readonly string m_Folder = Directory.CreateTempSubdirectory("las-tests").FullName;

        public void Dispose() => Directory.Delete(m_Folder, true);

        /// <summary>
        /// Keeps every point handed over, with coordinates already scaled and offset by the header.
        /// </summary>
        private class CollectingReader : ILasPointReader
        {
            public readonly List<(double X, double Y, double Z, laszip_point Point)> Points = new List<(double, double, double, laszip_point)>();

            public int Count => Points.Count;

            /// <summary>
            /// Nothing to prepare, since the list grows as points arrive.
            /// </summary>
            public void InitialisePointCollection(int size)
            {
            }

            public void Add(laszip_point point, laszip_header header)
            {
                // Stores its own copy of the compared fields, with rgb cloned, so the stored
                // values do not depend on whether the caller reuses the point object.
                var copy = new laszip_point
                {
                    classification = point.classification, intensity = point.intensity, gps_time = point.gps_time,
                    rgb = (ushort[])point.rgb.Clone(), return_number = point.return_number
                };
                // Coordinates are computed with the header that came with the point, so its scale
                // and offsets are applied.
                Points.Add((LasLazUtilities.XFromPoint(point, header), LasLazUtilities.YFromPoint(point, header), LasLazUtilities.ZFromPoint(point, header), copy));
            }
        }

        /// <summary>
        /// Values include negatives, a small Z of 0.001 and the ushort maximum 65535, for intensity
        /// and for one RGB channel.
        /// </summary>
        private static PointCloudData MadeCloud() => new PointCloudData
        {
            XValues = new[] { 1.5, 2.25, -3.125 },
            YValues = new[] { 10.0, 20.5, 30.75 },
            ZValues = new[] { 0.001, 5.5, -7.25 },
            Intensity = new ushort[] { 100, 200, 65535 },
            GpsTime = new[] { 1000.5, 1001.25, 1002.125 },
            RGB = new[] { new ushort[] { 1, 2, 3 }, new ushort[] { 400, 500, 600 }, new ushort[] { 65535, 0, 7 } },
            Classifications = new byte[] { 2, 5, 7 }
        };

        [Fact]
        public void WrittenFile_ReadsBackWithTheSamePointsAndFields_AndCopiesTheChosenPoints()
        {
            var path = Path.Combine(m_Folder, "cloud.las");
            var cloud = MadeCloud();
            // Non-zero x and z offsets mean coordinates only match if the offsets are applied on
            // both write and read.
            var header = new laszip_header { point_data_format = 1, point_data_record_length = 28, x_offset = 1, z_offset = -2 };

            Assert.True(LASZFileReadWrite.WriteLASZFile(path, cloud, new[] { 0, 1, 2 }, header, true, out var error, out var extents), error);
            // -7.25 is the third point's Z, the lowest of the three written.
            Assert.Equal(-7.25, extents.MinZ, 6);

            var reader = new CollectingReader();
            Assert.True(LASZFileReadWrite.ReadLASZFile(path, reader, out var readHeader, out error), error);
            // Format 3 carries both GPS time and RGB, which are compared below, although the
            // header passed in asked for format 1.
            Assert.Equal(3, readHeader.point_data_format);
            Assert.Equal(3u, readHeader.number_of_point_records);
            for (var i = 0; i < 3; i++)
            {
                var (x, y, z, point) = reader.Points[i];
                Assert.Equal(cloud.XValues[i], x, 6);
                Assert.Equal(cloud.YValues[i], y, 6);
                Assert.Equal(cloud.ZValues[i], z, 6);
                Assert.Equal(cloud.Intensity[i], point.intensity);
                Assert.Equal(cloud.GpsTime[i], point.gps_time);
                // Only the first three channels are compared.
                Assert.Equal(cloud.RGB[i], point.rgb.Take(3).ToArray());
                Assert.Equal(cloud.Classifications[i], point.classification);
            }

            var copyPath = Path.Combine(m_Folder, "copy.las");
            // Copies points 0 and 2; the callback ignores its index and sets classification 9 on
            // each copied point.
            Assert.True(LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(path, copyPath, new List<int> { 0, 2 },
                (i, p) => { p.classification = 9; return p; }, true, out error), error);
            var copy = new CollectingReader();
            Assert.True(LASZFileReadWrite.ReadLASZFile(copyPath, copy, out var copyHeader, out error), error);
            // GPS times 1000.5 and 1002.125 show that exactly points 0 and 2 were copied, in that
            // order.
            Assert.Equal(new[] { 1000.5, 1002.125 }, copy.Points.Select(p => p.Point.gps_time));
            Assert.All(copy.Points, p => Assert.Equal(9, p.Point.classification));
            Assert.Equal(2u, copyHeader.number_of_point_records);
            // Both copied points are counted in the first slot of the by-return table.
            Assert.Equal(2u, copyHeader.number_of_points_by_return[0]);
            // -3.125 is the X of point 2, the smaller of the two copied X values, so the bounds
            // are those of the subset.
            Assert.Equal(-3.125, copyHeader.min_x, 6);
        }

        [Fact]
        public void LazPaths_AreRefusedWithAClearMessage()
        {
            Assert.False(LASZFileReadWrite.ReadLASZFile(Path.Combine(m_Folder, "cloud.laz"), new CollectingReader(), out _, out var readError));
            Assert.Contains("LAZ", readError);
            // A null header is passed here; the failure is about the .laz path.
            Assert.False(LASZFileReadWrite.WriteLASZFile(Path.Combine(m_Folder, "cloud.laz"), MadeCloud(), new[] { 0 }, null, false, out var writeError, out _));
            Assert.Contains("no LASzip compression codec", writeError);
        }

        [Fact]
        public void CopyWithAnIndexBeyondTheFile_Fails()
        {
            var path = Path.Combine(m_Folder, "cloud.las");
            // Only points 0 and 1 are written, so the file holds two records.
            Assert.True(LASZFileReadWrite.WriteLASZFile(path, MadeCloud(), new[] { 0, 1 }, null, false, out var error, out _), error);
            // Index 1 is valid but 5 is beyond the two-point file, and the error text must name
            // that index.
            Assert.False(LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(path, Path.Combine(m_Folder, "copy.las"), new List<int> { 1, 5 }, out error));
            Assert.Contains("5", error);
        }
    }
}
