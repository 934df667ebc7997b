/*
 * Runs CloudSmootherProcessor end to end on a LAS file written to a per-test temporary folder. A
 * noisy flat grid goes in, and the output is read back twice: through LASZFileReadWrite to check
 * the heights, and point by point through the laszip reader to check that the count, the order and
 * the other fields survived.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.General.Logging;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Tools.CloudSmoother.Common;
using laszip.net;
using Xunit;

namespace GarviTor.Tests
{
    public class CloudSmootherTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, and Dispose deletes it along with everything the
        /// smoother wrote.
        /// </summary>
        private readonly string m_Folder = Directory.CreateTempSubdirectory("smoother-tests").FullName;

        public void Dispose() => Directory.Delete(m_Folder, true);

        /// <summary>
        /// Population standard deviation, dividing by the count rather than by the count less one.
        /// </summary>
        private static double StandardDeviation(double[] values) => Math.Sqrt(values.Select(v => (v - values.Average()) * (v - values.Average())).Average());

        [Fact]
        public void Run_FlattensANoisyPlane_KeepingEveryPointAndItsOtherFields()
        {
            // A fixed seed makes the noise, and so the assertions, repeatable.
            var random = new Random(1);
            // This gives 41 by 41 points 5 mm apart, 1681 in all, covering 0.2 m on each side.
            var grid = Enumerable.Range(0, 41).SelectMany(i => Enumerable.Range(0, 41).Select(j => (X: 100 + i * 0.005, Y: 200 + j * 0.005))).ToArray();
            var count = grid.Length;
            // Heights vary by up to 2 mm either side of 50, while intensity and time are unique
            // per index and classes cycle 0 to 7, so any point that is moved or rewritten shows up
            // below.
            var cloud = new PointCloudData
            {
                XValues = grid.Select(p => p.X).ToArray(),
                YValues = grid.Select(p => p.Y).ToArray(),
                ZValues = grid.Select(_ => 50 + (random.NextDouble() - 0.5) * 0.004).ToArray(),
                Intensity = Enumerable.Range(0, count).Select(i => (ushort)i).ToArray(),
                GpsTime = Enumerable.Range(0, count).Select(i => 1000.0 + i).ToArray(),
                Classifications = Enumerable.Range(0, count).Select(i => (byte)(i % 8)).ToArray()
            };
            var input = Path.Combine(m_Folder, "noisy.las");
            // A scale of 1e-5 with offsets at the grid's corner stores the 2 mm noise as about 200
            // units, far above rounding.
            var header = new laszip_header { point_data_format = 1, x_scale_factor = 1e-5, y_scale_factor = 1e-5, z_scale_factor = 1e-5, x_offset = 100, y_offset = 200, z_offset = 50 };
            Assert.True(LASZFileReadWrite.WriteLASZFile(input, cloud, Enumerable.Range(0, count).ToArray(), header, false, out var error, out _), error);
            var output = Path.Combine(m_Folder, "smoothed.las");

            var processor = new CloudSmootherProcessor(new CloudSmootherSettings { LaszFileInPath = input, LaszFileOutPath = output }, new Logger(TextWriter.Null, TextWriter.Null));
            Assert.True(processor.Run(out error), error);

            Assert.True(LASZFileReadWrite.ReadLASZFile(output, out var x, out _, out var z, out _, out error), error);
            Assert.Equal(count, z.Length);
            // The smoother must at least halve the spread of the heights, while X stays within 1
            // mm.
            Assert.True(StandardDeviation(z) < StandardDeviation(cloud.ZValues) / 2);
            Assert.Equal(cloud.XValues, x, (a, b) => Math.Abs(a - b) < 1e-3);
            var reader = laszip_dll.laszip_create();
            var compressed = false;
            // A return of 0 means the file opened; points are then read in file order and compared
            // by index, so the smoother must keep the input order.
            Assert.Equal(0, reader.laszip_open_reader(output, ref compressed));
            for (var i = 0; i < count; i++)
            {
                reader.laszip_read_point();
                Assert.Equal(cloud.Intensity[i], reader.point.intensity);
                Assert.Equal(cloud.GpsTime[i], reader.point.gps_time);
                Assert.Equal(cloud.Classifications[i], reader.point.classification);
            }
            reader.laszip_close_reader();
            // No Temp-Block-Storage folder may remain in the test folder after the run.
            Assert.False(Directory.Exists(Path.Combine(m_Folder, "Temp-Block-Storage")));
        }
    }
}
