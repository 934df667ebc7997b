/*
 * Builds a small synthetic scene, writes it to a LAS file in a per-test temporary folder and runs
 * the edge filter stage over it in Classify mode, then checks the class each point ends with.
 * MadeScene lays the points out in three contiguous blocks and returns where each block starts, so
 * the assertions can slice the result array by block. Parameters writes the cloud and returns the
 * string settings the stage factory reads. The second test checks that a trajectory the stage
 * cannot read stops both creation and parameter verification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Tools.EdgeFilter.Common;
using laszip.net;
using Xunit;
using static GarviTor.Tests.StageTestHelpers;

namespace GarviTor.Tests
{
    public class EdgeFilterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose removes it with everything written into it.
        /// </summary>
        private readonly string m_Folder = Directory.CreateTempSubdirectory("edge-tests").FullName;

        public void Dispose() => Directory.Delete(m_Folder, true);

        /// <summary>
        /// The count is rounded from the span, and each value is from + i * step rather than a
        /// running sum, so the end point is kept despite floating error: Steps(-1, 1, 0.5) gives
        /// -1, -0.5, 0, 0.5, 1.
        /// </summary>
        private static IEnumerable<double> Steps(double from, double to, double step) =>
            Enumerable.Range(0, (int)Math.Round((to - from) / step) + 1).Select(i => from + i * step);

        /// <summary>
        /// Five ignored (class 2) points first, then a wall facing the trajectory 10 m away, then a
        /// shelf 5 cm above the scanner seen edge-on from 4 to 9 m.
        /// </summary>
        private static (PointCloudData Cloud, byte[] Classes, int WallStart, int ShelfStart) MadeScene()
        {
            var points = new List<(double, double, double)>();
            points.AddRange(Steps(-1, 1, 0.5).Select(y => (10.0, y, -3.0)));
            var wallStart = points.Count;
            // 61 by 41 points at 10 cm spacing across y -3..3 and z -2..2, all at x = 10.
            points.AddRange(Steps(-3, 3, 0.1).SelectMany(y => Steps(-2, 2, 0.1).Select(z => (10.0, y, z))));
            var shelfStart = points.Count;
            // 101 by 41 points at 5 cm spacing across x 4..9 and y -1..1, all at z = 0.05.
            points.AddRange(Steps(4, 9, 0.05).SelectMany(x => Steps(-1, 1, 0.05).Select(y => (x, y, 0.05))));

            var cloud = new PointCloudData
            {
                XValues = points.Select(p => p.Item1).ToArray(),
                YValues = points.Select(p => p.Item2).ToArray(),
                ZValues = points.Select(p => p.Item3).ToArray()
            };
            // Only the first five points get class 2, the class listed as ignored below; wall and
            // shelf start at class 1.
            var classes = Enumerable.Range(0, points.Count).Select(i => i < wallStart ? (byte)2 : (byte)1).ToArray();
            return (cloud, classes, wallStart, shelfStart);
        }

        private Dictionary<string, string> Parameters(string trajectoryFile, PointCloudData cloud)
        {
            var lasPath = Path.Combine(m_Folder, "scene.las");
            Assert.True(LASZFileReadWrite.WriteLASZFile(lasPath, cloud, Enumerable.Range(0, cloud.XValues.Length).ToArray(),
                new laszip_header { point_data_format = 1, point_data_record_length = 28 }, false, out var error, out _), error);
            // All values are strings; the ignored class 2 matches the first block of MadeScene,
            // and Classify mode marks points with a class instead of dropping them, so indices
            // still line up with the blocks.
            return new Dictionary<string, string>
            {
                ["laszFilePath"] = lasPath, ["trajectoryFilePath"] = trajectoryFile, ["rasterWidth"] = "720",
                ["characteristicPointDistanceThreshold"] = "0.25", ["ignoredClassifications"] = "2", ["classifyOrRemove"] = "Classify"
            };
        }

        [Fact]
        public void EdgeFilter_KeepsTheWall_AndReclassifiesTheSurfaceSeenEdgeOn()
        {
            var trajectory = Path.Combine(m_Folder, "trajectory.txt");
            // Two samples ten seconds apart keep the scanner within 0.2 m of the origin, so the
            // wall at x = 10 faces it and the shelf lies 5 cm above it.
            File.WriteAllText(trajectory, "0 0 -0.2 0 0 0 0\n10 0 0.2 0 0 0 0\n");
            var (cloud, classes, wallStart, shelfStart) = MadeScene();
            var parameters = Parameters(trajectory, cloud);

            var stage = EdgeFilterProcessor.CreateEdgeFilter(parameters, null);
            // The stage writes its decisions into this classifier, which is read back after the
            // run.
            var classifier = CreateClassifier(classes, parameters);
            stage.SetClassifier(classifier);

            Assert.True(RunBehindLicence(stage, ref cloud, out var error), error);
            var result = classifier.Classifications;
            // Ignored points keep class 2 and the wall keeps class 1, while at least a third of
            // the shelf must have moved to class 7.
            Assert.All(result.Take(wallStart), c => Assert.Equal(2, c));
            Assert.All(result.Skip(wallStart).Take(shelfStart - wallStart), c => Assert.Equal(1, c));
            // The shelf points hidden behind nearer shelf points are never tested, so they stay.
            Assert.True(result.Skip(shelfStart).Count(c => c == 7) > (result.Length - shelfStart) / 3);
        }

        [Fact]
        public void EdgeFilter_IsNotCreated_WithoutAReadableTrajectory()
        {
            var (cloud, _, _, _) = MadeScene();
            var parameters = Parameters(Path.Combine(m_Folder, "missing.txt"), cloud);
            // With no trajectory file the factory returns null, and verification of the same
            // parameters fails as well.
            Assert.Null(EdgeFilterProcessor.CreateEdgeFilter(parameters, null));
            Assert.False(EdgeFilterProcessor.EdgeFilterParameterVerification(parameters));

            // A file with a .csv extension and seven-column lines still fails verification.
            var unknownType = Path.Combine(m_Folder, "trajectory.csv");
            File.WriteAllText(unknownType, "0 0 0 0 0 0 0\n10 0 1 0 0 0 0\n");
            Assert.False(EdgeFilterProcessor.EdgeFilterParameterVerification(Parameters(unknownType, cloud)));
        }
    }
}
