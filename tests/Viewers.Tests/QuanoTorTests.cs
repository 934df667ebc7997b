/*
 * Checks that the QuanoTor viewer loads a five-point cloud from an ASCII PLY file and from a
 * binary PLY file, and colours it by height. It also checks that the PLY loader refuses a file
 * with no PLY header. Both writer helpers emit the shared Points, so one table of Expected colours
 * serves both formats.
 */
using System;
using System.IO;
using System.Text;
using Kitware.VTK;
using PriveTro;
using Q_PclSharp;
using Xunit;

namespace Viewers.Tests
{
    public class QuanoTorTests
    {
        // Heights 0..10: the ramp runs blue, blue-green, green, green-red, red.
        static readonly float[][] Points =
        {
            new float[] { 0, 0, 0 }, new float[] { 1, 0, 2.5f }, new float[] { 0, 1, 5 },
            new float[] { 1, 1, 7.5f }, new float[] { 0.5f, 0.5f, 10 },
        };
        /// <summary>
        /// Each row is the ramp colour at height z out of 10. For example, z 2.5 lies halfway from
        /// blue to green, giving (0, 127.5, 127.5), and 7.5 lies halfway from green to red, giving
        /// (127.5, 127.5, 0). The test accepts the floor or the ceiling of each value, so 127 and
        /// 128 both pass.
        /// </summary>
        static readonly double[][] Expected =
        {
            new double[] { 0, 0, 255 }, new double[] { 0, 127.5, 127.5 }, new double[] { 0, 255, 0 },
            new double[] { 127.5, 127.5, 0 }, new double[] { 255, 0, 0 },
        };

        static string WriteAsciiPly()
        {
            var text = new StringBuilder("ply\nformat ascii 1.0\ncomment made by the test\nelement vertex 5\n"
                + "property float x\nproperty float y\nproperty float z\nproperty uchar intensity\nend_header\n");
            // InvariantCulture keeps 2.5 from being written as 2,5 under a locale that uses a
            // decimal comma. Every vertex gets the same intensity, 7.
            foreach (var p in Points) text.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} 7\n", p[0], p[1], p[2]);
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text.ToString());
            return path;
        }

        // Binary little-endian with a property before x, doubles for z and a face element after the vertices.
        static string WriteBinaryPly()
        {
            string path = Path.GetTempFileName();
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("ply\r\nformat binary_little_endian 1.0\r\nelement vertex 5\r\nproperty uchar flag\r\n"
                    + "property float x\r\nproperty float y\r\nproperty double z\r\nelement face 1\r\nproperty list uchar int vertex_indices\r\nend_header\r\n"));
                // BinaryWriter writes little-endian, matching the header: one flag byte, two
                // 4-byte floats for x and y, then z widened to an 8-byte double.
                foreach (var p in Points) { w.Write((byte)1); w.Write(p[0]); w.Write(p[1]); w.Write((double)p[2]); }
                // The single face record is a count byte of 3 followed by three 4-byte int
                // indices, as its list property declares.
                w.Write((byte)3); w.Write(0); w.Write(1); w.Write(2);
            }
            return path;
        }

        [Fact]
        public void ShowCloud_ColoursPointsFromBlueToRedByHeight_AsciiAndBinary()
        {
            var control = new QuanoTor();
            foreach (string path in new[] { WriteAsciiPly(), WriteBinaryPly() })
            {
                // The same control is reused, so the single actor asserted below shows that the
                // second ShowCloud replaced the first cloud rather than adding to it. The file is
                // deleted straight away, so ShowCloud has finished reading it by the time it
                // returns.
                control.ShowCloud(path);
                File.Delete(path);

                vtkRenderer renderer = control.renderWindowControl1.RenderWindow.GetRenderers().GetFirstRenderer();
                Assert.Equal(1, renderer.GetActors().GetNumberOfItems());
                var actor = (vtkActor)renderer.GetActors().GetItemAsObject(0);
                vtkDataSet shown = actor.GetMapper().GetInput();
                Assert.Equal(Points.Length, shown.GetNumberOfPoints());
                vtkDataArray colours = shown.GetPointData().GetScalars();
                for (int i = 0; i < Points.Length; i++)
                {
                    Assert.Equal(Points[i][2], shown.GetPoint(i)[2], 5);
                    double[] rgb = colours.GetTuple(i);
                    for (int c = 0; c < 3; c++) Assert.InRange(rgb[c], Math.Floor(Expected[i][c]), Math.Ceiling(Expected[i][c]));
                }
            }
        }

        [Fact]
        public void LoadPlyFile_RejectsAFileThatIsNoPly()
        {
            string text = Path.GetTempFileName();
            File.WriteAllText(text, "x y z\n1 2 3\n");
            var cloud = new PointCloudXYZ();
            Assert.Throws<InvalidDataException>(() => Q_PclSharp.IO.loadPlyFile(text, cloud.PointCloudXYZPointer));
            File.Delete(text);
        }
    }
}
