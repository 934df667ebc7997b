/*
 * Writes a flat, dim wall with bright round patches to a LAS file, runs the reflective-target
 * extractor on it and inspects the JSON reference file it writes, whose name starts with the
 * "site" prefix. One test expects a target per patch at the patch centre, one expects a wall
 * without bright points to fail with a fixed message and write nothing, and one expects a missing
 * output folder to be reported as a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Tools.ExtractTargets.Common;
using laszip.net;
using Xunit;

namespace GarviTor.Tests
{
    public class ExtractTargetsTests
    {
        // A dim wall in the plane y = 0, 2 m by 2 m at 2 cm spacing, with bright round patches.
        private static string MakeWall(string folder, params (double x, double z)[] patches)
        {
            var x = new List<double>();
            var y = new List<double>();
            var z = new List<double>();
            var intensity = new List<ushort>();
            // 101 by 101 points at 2 cm spacing, x and z running from 0 to 2 m.
            for (var i = 0; i <= 100; i++)
            for (var k = 0; k <= 100; k++)
            {
                double px = i * 0.02, pz = k * 0.02;
                x.Add(px);
                y.Add(0);
                z.Add(pz);
                // A patch is every point within 0.1 m of its centre, about 80 grid points, at
                // intensity 60000 against 1000 for the rest of the wall.
                intensity.Add(patches.Any(p => Math.Pow(px - p.x, 2) + Math.Pow(pz - p.z, 2) <= 0.1 * 0.1) ? (ushort)60000 : (ushort)1000);
            }
            var data = new PointCloudData { XValues = x.ToArray(), YValues = y.ToArray(), ZValues = z.ToArray(), Intensity = intensity.ToArray() };
            var path = Path.Combine(folder, "wall.las");
            Assert.True(LASZFileReadWrite.WriteLASZFile(path, data, Enumerable.Range(0, x.Count).ToArray(), new laszip_header(), false, out var error, out _), error);
            return path;
        }

        /// <summary>
        /// Every setting except the input file, the output folder and the debug flag is fixed here,
        /// so the tests differ only in those three.
        /// </summary>
        private static ExtractTargetsProcessor Processor(string las, string folder, bool debug) =>
            new ExtractTargetsProcessor(las, 0, folder, 0.8, 10, 0.05, 5, 0.5, 0.01, 0.2, "site", debug, null);

        [Fact]
        public void ThreeBrightPatchesGiveThreeTargetsAtTheirCentres()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var patches = new[] { (0.4, 0.4), (1.0, 1.4), (1.6, 0.6) };
            var las = MakeWall(folder, patches);

            Assert.True(Processor(las, folder, true).DoProcessing(out var error), error);

            using var json = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "site_reflective.gs-ref")));
            var targets = json.RootElement.GetProperty("Targets");
            // Targets are named R1, R2 and R3 in that order, one per patch.
            Assert.Equal(new[] { "R1", "R2", "R3" }, targets.EnumerateObject().Select(t => t.Name).ToArray());
            foreach (var (px, pz) in patches)
            {
                // Each patch centre must be matched by some target within 5 mm in both X and Z;
                // which name goes with which patch is not checked.
                Assert.Contains(targets.EnumerateObject(), t =>
                    Math.Abs(t.Value.GetProperty("X").GetDouble() - px) < 0.005 && Math.Abs(t.Value.GetProperty("Z").GetDouble() - pz) < 0.005);
            }
        }

        [Fact]
        public void AWallWithNoBrightPatchGivesNoTargets()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var las = MakeWall(folder);

            Assert.False(Processor(las, folder, false).DoProcessing(out var error));
            // Without bright points no cluster forms, so processing fails with exactly this
            // message and no reference file appears.
            Assert.Equal("Failed to find control points. No clusters of high intensity points were found", error);
            Assert.False(File.Exists(Path.Combine(folder, "site_reflective.gs-ref")));
        }

        [Fact]
        public void AnOutputFolderThatDoesNotExistIsReportedAsAFailure()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var las = MakeWall(folder, (1.0, 1.0));

            // The output folder is not created for the caller; writing into it fails and the error
            // says so.
            Assert.False(Processor(las, Path.Combine(folder, "missing"), false).DoProcessing(out var error));
            Assert.StartsWith("Unable to write the reference file", error);
        }
    }
}
