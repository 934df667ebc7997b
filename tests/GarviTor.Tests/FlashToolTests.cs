/*
 * Runs the flash processors on synthetic scans and checks what they write. A single static scan of
 * a box-shaped room is flashed onto a grid of 120 columns by 60 rows. A mobile scan is also built:
 * a 100 Hz trajectory with two stops, a room scanned at each, moving ground points between them
 * and user events in a diagnostics file. FlashMultipleStaticExtraction cuts that scan into one
 * scan per stop, optionally flashing it and colouring it from a panorama. Outputs are read back as
 * LAS files, as the text E57 file parsed by E57Scans, and as the static-scans JSON and the
 * manifest.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using GarviTor.General.Logging;
using GarviTor.Maths.Statistics;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Tools.Flash.Common;
using laszip.net;
using MathNet.Numerics.LinearAlgebra;
using Xunit;

namespace GarviTor.Tests
{
    /// <summary>
    /// Flash behind the FlashTool's licence check: each processor's Run, as the tool calls it
    /// after CheckLicensing.
    /// </summary>
    public class FlashToolTests : IDisposable
    {
        /// <summary>
        /// 120 columns of 3° each; the grid has half as many rows, so a full sphere fills 120 × 60
        /// = 7200 cells, the point count the tests expect.
        /// </summary>
        private const int s_Width = 120;

        private readonly string m_Dir = Directory.CreateTempSubdirectory("flash").FullName;
        /// <summary>
        /// Shared by every Logger made below, so errors logged by any processor during a test
        /// collect here; normal output goes to TextWriter.Null.
        /// </summary>
        private readonly StringWriter m_Errors = new StringWriter();

        public void Dispose() => Directory.Delete(m_Dir, true);

        private string PathOf(string name) => Path.Combine(m_Dir, name);

        private Logger Logger => new Logger(TextWriter.Null, m_Errors);

        /// <summary>
        /// A static scan of an 8 × 6 × 3 m room centred on its scanner at (cx, cy, cz): one point where
        /// each ray of a 240 × 120 grid of directions (four to a 3° cell) meets the room, timed t0..t1.
        /// </summary>
        private static List<(double x, double y, double z, double t)> Room(double cx, double cy, double cz, double t0, double t1)
        {
            var points = new List<(double, double, double, double)>();
            for (var row = 0; row < 120; row++)
            {
                for (var column = 0; column < 240; column++)
                {
                    // Rows step 1.5° from 89.25° down to -89.25° and columns from 0.75° to
                    // 359.25°, each ray centred in its half-cell, giving 28800 rays with four in
                    // each 3° flash cell.
                    var altitude = (89.25 - row * 1.5) * Math.PI / 180;
                    var azimuth = (0.75 + column * 1.5) * Math.PI / 180;
                    var (dx, dy, dz) = (Math.Cos(altitude) * Math.Cos(azimuth), Math.Cos(altitude) * Math.Sin(azimuth), Math.Sin(altitude));
                    // The nearest of the three pairs of walls, 4, 3 and 1.5 m from the centre,
                    // sets the range: a ray straight along +X stops at 4 m, one straight up at 1.5
                    // m.
                    var range = new[] { 4 / Math.Abs(dx), 3 / Math.Abs(dy), 1.5 / Math.Abs(dz) }.Min();
                    // Times rise with the point index; the last of the 28800 points gets t0 + (t1
                    // - t0) * 28799 / 28800, just short of t1.
                    points.Add((cx + range * dx, cy + range * dy, cz + range * dz, t0 + (t1 - t0) * points.Count / 28800));
                }
            }
            return points;
        }

        private string WriteLas(string name, List<(double x, double y, double z, double t)> points)
        {
            var data = new PointCloudData
            {
                XValues = points.Select(p => p.x).ToArray(),
                YValues = points.Select(p => p.y).ToArray(),
                ZValues = points.Select(p => p.z).ToArray(),
                Intensity = points.Select((_, i) => (ushort)(i % 1000)).ToArray(),
                GpsTime = points.Select(p => p.t).ToArray()
            };
            var path = PathOf(name);
            // LAS point format 1 carries GPS time but no colour.
            Assert.True(LASZFileReadWrite.WriteLASZFile(path, data, Enumerable.Range(0, points.Count).ToArray(),
                new laszip_header { point_data_format = 1 }, false, out var error, out _), error);
            return path;
        }

        private static PointCloudData ReadLas(string path)
        {
            // Collects the points with their per-point fields, such as the GPS time and RGB the
            // tests read later.
            var reader = new AllDataPointReader();
            Assert.True(LASZFileReadWrite.ReadLASZFile(path, reader, out _, out var error), error);
            return reader.Points;
        }

        /// <summary>The (row, column) of every point of every scan in the E57 stand-in file, by scan name.</summary>
        private static Dictionary<string, List<(int row, int column)>> E57Scans(string path)
        {
            var scans = new Dictionary<string, List<(int, int)>>();
            var lines = File.ReadAllLines(path);
            // The first line must be this header, or the test fails before any scan is read.
            Assert.Equal("E57 stand-in", lines[0]);
            for (var i = 0; i < lines.Length; i++)
            {
                if (!lines[i].StartsWith("scan "))
                {
                    continue;
                }
                // Everything after "fields=" is taken as the field names, so that key must end the
                // scan line; the next points= lines are that scan's points, and row and column are
                // found by their position among those names.
                var fields = lines[i].Substring(lines[i].IndexOf("fields=") + 7).Split(' ');
                var name = lines[i].Split(' ').First(x => x.StartsWith("name=")).Substring(5);
                var count = int.Parse(lines[i].Split(' ').First(x => x.StartsWith("points=")).Substring(7));
                scans[name] = lines.Skip(i + 1).Take(count).Select(l => l.Split(' '))
                    .Select(v => (int.Parse(v[Array.IndexOf(fields, "row")]), int.Parse(v[Array.IndexOf(fields, "column")]))).ToList();
            }
            return scans;
        }

        [Fact]
        public void SingleStaticScan_FlashesToAStructuredCloudWithRowColumnIndicesAndTheE57File()
        {
            // The room is centred on the scanner position given below and timed 100 to 110 s.
            var input = WriteLas("static.las", Room(10, 20, 1.5, 100, 110));
            var output = PathOf("out/flash.las");
            var settings = new FlashProcessorSettings
            {
                PointCloudFileInPath = input,
                PointCloudFileOutPath = output,
                ScannerPosition = Vector<double>.Build.DenseOfArray(new[] { 10, 20, 1.5 }),
                WidthResolution = s_Width,
                WriteStructuredE57 = true
            };

            Assert.True(new FlashSingleStaticScanInput(settings, Logger).Run(out var error), error);

            var flashed = ReadLas(output);
            var count = flashed.XValues.Length;
            // The room surrounds the scanner, so every cell holds one point.
            Assert.Equal(s_Width * s_Width / 2, count);
            // The room spans x 6..14, y 17..23 and z 0..3; each point must lie within 0.3 m of
            // that box and within 0.3 m of one of its six planes.
            for (var i = 0; i < count; i++)
            {
                Assert.InRange(flashed.XValues[i], 5.7, 14.3);
                Assert.InRange(flashed.YValues[i], 16.7, 23.3);
                Assert.InRange(flashed.ZValues[i], -0.3, 3.3);
                var onASurface = new[] { flashed.XValues[i] - 6, 14 - flashed.XValues[i], flashed.YValues[i] - 17, 23 - flashed.YValues[i], flashed.ZValues[i], 3 - flashed.ZValues[i] }
                    .Min(d => Math.Abs(d)) < 0.3;
                Assert.True(onASurface, $"Point {i} lies off the room's surfaces.");
            }
            // Output points must keep a non-decreasing GPS time order.
            Assert.True(flashed.GpsTime.Zip(flashed.GpsTime.Skip(1), (a, b) => a <= b).All(x => x));

            // No temporary index file may be left beside the output once the E57 file is written.
            Assert.False(File.Exists(PathOf("out/flash_StrIndices.tmp")));
            // The E57 file holds exactly one scan, whose cells match the LAS count, are all
            // distinct and lie inside the 60-row by 120-column grid.
            var cells = Assert.Single(E57Scans(PathOf("out/flash.e57"))).Value;
            Assert.Equal(count, cells.Count);
            Assert.Equal(count, cells.Distinct().Count());
            Assert.All(cells, c => Assert.True(c.row >= 0 && c.row < s_Width / 2 && c.column >= 0 && c.column < s_Width));
        }

        [Fact]
        public void SingleStaticScan_WithoutAScannerPosition_FlashesFromTheScansOrigin()
        {
            // No scanner position is set and the room is centred on the origin, so the full count
            // below holds only if flashing starts from there.
            var settings = new FlashProcessorSettings
            {
                PointCloudFileInPath = WriteLas("static.las", Room(0, 0, 0, 100, 110)),
                PointCloudFileOutPath = PathOf("out/flash.las"),
                WidthResolution = s_Width,
                WriteStructuredE57 = true
            };

            Assert.True(new FlashSingleStaticScanInput(settings, Logger).Run(out var error), error);

            Assert.Equal(s_Width * s_Width / 2, ReadLas(PathOf("out/flash.las")).XValues.Length);
            Assert.Equal(s_Width * s_Width / 2, Assert.Single(E57Scans(PathOf("out/flash.e57"))).Value.Count);
        }

        /// <summary>
        /// A floor 1.5 m below the scanner out to 100 m, one point per 0.5° cell: edge filtering
        /// drops the far floor, seen within 2° of edge-on, and keeps the near floor.
        /// </summary>
        [Fact]
        public void SingleStaticScan_EdgeFiltering_DropsTheSurfaceSeenEdgeOn()
        {
            var floor = new List<(double x, double y, double z, double t)>();
            for (var row = 0; row < 180; row++)
            {
                for (var column = 0; column < 720; column++)
                {
                    // Altitudes run from -0.25° down to -89.75° in 0.5° steps, one ray per cell of
                    // a 720-column grid.
                    var (altitude, azimuth) = ((-0.25 - row * 0.5) * Math.PI / 180, (0.25 + column * 0.5) * Math.PI / 180);
                    // Horizontal distance to a floor 1.5 m down: -1.25° gives 68.7 m and -0.75°
                    // gives 114.6 m, so the cut below drops only the two shallowest rows.
                    var distance = 1.5 / Math.Tan(-altitude);
                    if (distance < 100)
                    {
                        // GPS time is the running index of the point.
                        floor.Add((distance * Math.Cos(azimuth), distance * Math.Sin(azimuth), -1.5, floor.Count));
                    }
                }
            }
            var input = WriteLas("floor.las", floor);

            double[] FlashedDistances(bool useEdgeFiltering)
            {
                var output = PathOf(useEdgeFiltering ? "filtered.las" : "unfiltered.las");
                var settings = new FlashProcessorSettings
                {
                    PointCloudFileInPath = input,
                    PointCloudFileOutPath = output,
                    ScannerPosition = Vector<double>.Build.Dense(3),
                    WidthResolution = 720,
                    UseGapFilling = false,
                    UseEdgeFiltering = useEdgeFiltering
                };
                Assert.True(new FlashSingleStaticScanInput(settings, Logger).Run(out var error), error);
                var flashed = ReadLas(output);
                // Horizontal distance of each flashed point from the scanner.
                return flashed.XValues.Select((x, i) => Math.Sqrt(x * x + flashed.YValues[i] * flashed.YValues[i])).ToArray();
            }

            var unfiltered = FlashedDistances(false);
            var filtered = FlashedDistances(true);
            // The unfiltered run keeps the 68.7 m row.
            Assert.True(unfiltered.Max() > 60);
            // Edge filtering must drop every row within 2° of horizontal, farther than 1.5 / tan
            // 2° ≈ 42.9 m: the rows at -1.25° and -1.75° (49.1 m) go, while -2.25° (38.2 m) may
            // stay.
            Assert.True(filtered.Max() < 1.5 / Math.Tan(2 * Math.PI / 180));
            // Within 30 m, about 2.9° below horizontal or steeper, filtering must not remove a
            // single point.
            Assert.Equal(unfiltered.Count(d => d < 30), filtered.Count(d => d < 30));
        }

        /// <summary>
        /// A mobile scan: trajectory at 100 Hz over 0..100 s, moving along X except at A = (0, 0, 1.5)
        /// from 10 to 35 s and at B = (20, 0, 1.5) from 50 to 75 s; a room is scanned at each stop and
        /// the user pressed the button at 15 s and 55 s.
        /// </summary>
        private FlashProcessorSettings MadeMobileScan(out StaticExtractionSettings staticSettings, params double[] userEvents)
        {
            // 10001 samples at 0.01 s steps from 0 to 100 s.
            File.WriteAllLines(PathOf("mobile.gs-traj"), Enumerable.Range(0, 10001).Select(k =>
            {
                var t = k / 100.0;
                // x climbs from -10 to 0 by 10 s, holds at 0 until 35 s, moves 20 m in 15 s to
                // reach 20 at 50 s, holds until 75 s, then climbs again to 45 at 100 s.
                var x = t < 10 ? t - 10 : t < 35 ? 0 : t < 50 ? (t - 35) * 20 / 15 : t < 75 ? 20 : t - 55;
                // Time, x, y = 0, z = 1.5 and zero roll, pitch and heading.
                return string.Format(CultureInfo.InvariantCulture, "{0} {1} 0 1.5 0 0 0", t, x);
            }));
            // One line per event time, so the file is empty when no times are passed.
            File.WriteAllLines(PathOf("diagnostics.txt"), userEvents.Select(t => string.Format(CultureInfo.InvariantCulture, "{0} UserEvent", t)));
            // A fixed seed keeps the moving points the same on every run.
            var random = new Random(3);
            // 2000 ground points at z = 0 over x -10..30 and y -3..3, their times cycled over the
            // three moving spans (0–10, 35–50 and 75–100 s), so none fall in a stop.
            var moving = Enumerable.Range(0, 2000).Select(k => (random.NextDouble() * 40 - 10, random.NextDouble() * 6 - 3, 0.0,
                new[] { random.NextDouble() * 10, 35 + random.NextDouble() * 15, 75 + random.NextDouble() * 25 }[k % 3]));
            // Room scans timed 12–33 s and 52–73 s lie inside the stops at A and B; everything is
            // sorted by time, giving 59600 points.
            var points = Room(0, 0, 1.5, 12, 33).Concat(Room(20, 0, 1.5, 52, 73)).Concat(moving).OrderBy(p => p.Item4).ToList();

            staticSettings = new StaticExtractionSettings { TrajectoryFileIn = PathOf("mobile.gs-traj"), DiagnosticsFileIn = PathOf("diagnostics.txt") };
            // Callers may still change PerformFlash or the range extents on the returned settings
            // before running.
            return new FlashProcessorSettings
            {
                ExtractStatics = true,
                PointCloudFileInPath = WriteLas("mobile.las", points),
                PointCloudFileOutPath = PathOf("out/mobile.las"),
                WidthResolution = s_Width,
                WriteStructuredE57 = true
            };
        }

        [Fact]
        public void MobileScan_GivesOneFlashedScanPerStatic_TheStaticScansFileAndTheManifest()
        {
            // Events at 15 and 55 s fall inside the two stops.
            var settings = MadeMobileScan(out var staticSettings, 15, 55);

            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, new ColouriserProcessorSettings { PerformColourise = false }, Logger).Run(out var error), error);

            // Each flashed static must fill all 7200 cells and stay within its room's 4 m
            // half-length along X, plus 0.3 m of slack.
            foreach (var (name, centreX) in new[] { ("mobile_SF01", 0.0), ("mobile_SF02", 20.0) })
            {
                var scan = ReadLas(PathOf($"out/{name}.las"));
                Assert.Equal(s_Width * s_Width / 2, scan.XValues.Length);
                Assert.All(scan.XValues, x => Assert.InRange(x, centreX - 4.3, centreX + 4.3));
            }

            using var staticFile = JsonDocument.Parse(File.ReadAllText(PathOf("out/mobile-static-scans.gs-static")));
            // Paths of the flashed scans are listed in stop order.
            Assert.Equal(new[] { PathOf("out/mobile_SF01.las"), PathOf("out/mobile_SF02.las") },
                staticFile.RootElement.EnumerateArray().Select(e => e.GetProperty("StaticScanFilePath").GetString()));

            using var manifest = JsonDocument.Parse(File.ReadAllText(PathOf("out/mobile.e57-manifest")));
            Assert.Equal(new[] { "mobile_SF01", "mobile_SF02" }, manifest.RootElement.EnumerateArray().Select(e => e.GetProperty("Name").GetString()));
            Assert.All(manifest.RootElement.EnumerateArray(), e => Assert.Equal("Static", e.GetProperty("ScanType").GetString()));
            // The E57 file names its scans as the manifest does.
            Assert.Equal(new[] { "mobile_SF01", "mobile_SF02" }, E57Scans(PathOf("out/mobile.e57")).Keys);
        }

        /// <summary>
        /// A vision file of one panorama, red above the horizon and blue below, taken hi-res at
        /// each stop (20 s at x = 0, 60 s at x = 20).
        /// </summary>
        private ColouriserProcessorSettings MadeVisionFile()
        {
            Directory.CreateDirectory(PathOf("images"));
            // OpenCV orders channels BGR, so (255, 0, 0) fills the 180 by 360 image with blue, and
            // the top 90 rows are then set to red.
            using (var panorama = new OpenCvSharp.Mat(180, 360, OpenCvSharp.MatType.CV_8UC3, new OpenCvSharp.Scalar(255, 0, 0)))
            {
                panorama.RowRange(0, 90).SetTo(new OpenCvSharp.Scalar(0, 0, 255));
                Assert.True(OpenCvSharp.Cv2.ImWrite(PathOf("images/pano.jpg"), panorama));
            }
            // Two hi-res poses use the same image, at 20 s on stop A and 60 s on stop B; the file
            // name is resolved against ImageBasePath.
            File.WriteAllText(PathOf("vision.gs-vision"), @"{ ""MetaData"": { ""FileInfo"": { ""ImageBasePath"": ""images"" } }, ""ImagePoseData"": [
                { ""FileName"": ""pano.jpg"", ""Time"": 20, ""ImageType"": ""Hires"", ""X"": 0, ""Y"": 0, ""Z"": 1.5 },
                { ""FileName"": ""pano.jpg"", ""Time"": 60, ""ImageType"": ""Hires"", ""X"": 20, ""Y"": 0, ""Z"": 1.5 } ] }");
            return new ColouriserProcessorSettings { VisionFileInPath = PathOf("vision.gs-vision") };
        }

        /// <summary>
        /// A panorama taken at each stop, red above the horizon and blue below, colours the
        /// flashed scans (SFC) and, without flash, the copied points (SC), though the input cloud's
        /// point format (1) holds no colour.
        /// </summary>
        [Theory]
        [InlineData(true, "mobile_SFC01")]
        [InlineData(false, "mobile_SC01")]
        public void MobileScan_WithImages_ColoursEachStaticFromItsPanorama(bool performFlash, string firstScanName)
        {
            var settings = MadeMobileScan(out var staticSettings, 15, 55);
            // Coloured flashed scans are named _SFC, coloured copies without flash _SC.
            settings.PerformFlash = performFlash;
            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, MadeVisionFile(), Logger).Run(out var error), error);

            var scan = ReadLas(PathOf($"out/{firstScanName}.las"));
            Assert.NotEmpty(scan.XValues);
            for (var i = 0; i < scan.XValues.Length; i++)
            {
                // Points within 0.2 m of scanner height sit near the panorama's colour boundary
                // and are not checked.
                if (Math.Abs(scan.ZValues[i] - 1.5) > 0.2)
                {
                    // Channels are swapped for points below the scanner, so in both cases the
                    // expected colour reads as red: red above, blue below.
                    var (red, blue) = scan.ZValues[i] > 1.5 ? (scan.RGB[i][0], scan.RGB[i][2]) : (scan.RGB[i][2], scan.RGB[i][0]);
                    Assert.True(red > 200 && blue < 60, $"Point {i} at height {scan.ZValues[i]} has the colour {string.Join(",", scan.RGB[i])}.");
                }
            }
            using var staticFile = JsonDocument.Parse(File.ReadAllText(PathOf("out/mobile-static-scans.gs-static")));
            // Every static record names the panorama by its full path.
            Assert.All(staticFile.RootElement.EnumerateArray(), e => Assert.Equal(PathOf("images/pano.jpg"), e.GetProperty("ImageFilePath").GetString()));
        }

        /// <summary>
        /// Coloured flashed scans that the range filter leaves empty are written nowhere, and the
        /// E57 file holds none of them.
        /// </summary>
        [Fact]
        public void MobileScan_WithImagesAndNoPointInRange_WritesTheE57FileWithoutTheEmptyScans()
        {
            var settings = MadeMobileScan(out var staticSettings, 15, 55);
            // Room points lie at most sqrt(4² + 3² + 1.5²) ≈ 5.2 m from their scanner, so none
            // falls between 50 and 120 m.
            settings.PointDistanceExtents = new OneDRange { Minimum = 50, Maximum = 120 };
            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, MadeVisionFile(), Logger).Run(out var error), error);

            // The emptied scan is not written, while the E57 file is still written but holds no
            // scan.
            Assert.False(File.Exists(PathOf("out/mobile_SFC01.las")));
            Assert.Empty(E57Scans(PathOf("out/mobile.e57")));
        }

        [Fact]
        public void MobileScan_WithoutFlash_CopiesEachStaticsPointsAndTheRemainingPoints()
        {
            var settings = MadeMobileScan(out var staticSettings, 15, 55);
            // Without flash, each stop's points are copied as they are, and the points outside the
            // stops go to a _Remaining file.
            settings.PerformFlash = false;

            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, new ColouriserProcessorSettings { PerformColourise = false }, Logger).Run(out var error), error);

            var first = ReadLas(PathOf("out/mobile_S01.las"));
            var second = ReadLas(PathOf("out/mobile_S02.las"));
            var remaining = ReadLas(PathOf("out/mobile_Remaining.las"));
            // The three files together hold as many points as the input.
            Assert.Equal(ReadLas(settings.PointCloudFileInPath).XValues.Length, first.XValues.Length + second.XValues.Length + remaining.XValues.Length);
            // Each static holds at least its room's 28800 points, and only points timed within its
            // stop.
            Assert.True(first.XValues.Length >= 28800 && second.XValues.Length >= 28800);
            Assert.All(first.GpsTime, t => Assert.InRange(t, 10, 35));
            Assert.All(second.GpsTime, t => Assert.InRange(t, 50, 75));
        }

        /// <summary>
        /// A user event before the trajectory begins is dropped; each stop's scan still holds the
        /// points of its own stop.
        /// </summary>
        [Fact]
        public void MobileScan_WithAUserEventBeforeTheTrajectory_CopiesEachStopsOwnPoints()
        {
            // The event at -20 s lies before the trajectory's first sample at 0 s.
            var settings = MadeMobileScan(out var staticSettings, -20, 15, 55);
            settings.PerformFlash = false;

            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, new ColouriserProcessorSettings { PerformColourise = false }, Logger).Run(out var error), error);

            // _S01 must still be stop A and _S02 stop B.
            Assert.All(ReadLas(PathOf("out/mobile_S01.las")).GpsTime, t => Assert.InRange(t, 10, 35));
            Assert.All(ReadLas(PathOf("out/mobile_S02.las")).GpsTime, t => Assert.InRange(t, 50, 75));
        }

        [Fact]
        public void MobileScan_WithoutUserEvents_EndsWithoutOutput()
        {
            // No event times are passed, so the diagnostics file is empty.
            var settings = MadeMobileScan(out var staticSettings);

            Assert.True(new FlashMultipleStaticExtraction(settings, staticSettings, new ColouriserProcessorSettings { PerformColourise = false }, Logger).Run(out var error), error);

            // Run still succeeds; the output folder exists but holds no file, and the logged
            // errors say why.
            Assert.Empty(Directory.GetFiles(PathOf("out")));
            Assert.Contains("No static user events", m_Errors.ToString());
        }

        [Fact]
        public void Run_WithAMissingInputCloud_FailsAndSaysSo()
        {
            // Only the paths and a zero scanner position are set.
            var settings = new FlashProcessorSettings
            {
                PointCloudFileInPath = PathOf("missing.las"),
                PointCloudFileOutPath = PathOf("out/flash.las"),
                ScannerPosition = Vector<double>.Build.Dense(3)
            };

            // The run fails, names the missing file in its error and never creates the output
            // folder.
            Assert.False(new FlashSingleStaticScanInput(settings, Logger).Run(out var error));
            Assert.Contains("missing.las", error);
            Assert.False(Directory.Exists(PathOf("out")));
        }
    }
}
