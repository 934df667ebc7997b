/*
 * Exercises the tool's ParseCommandLine and ProcessData by reflection, on scanner and camera data
 * made in a temporary folder. ScannerData writes a trajectory text file and a zip-based .garvitor
 * that holds an IMU velocity signal and one event. Each camera folder gets a calibration JSON and
 * a VID_0001.txt that starts with a header line. The pose-only tests pass image times in with -ti
 * and check each pose against the trajectory and the 0.5 m lever arm. The stitch test makes videos
 * with the ffmpeg executable and writes camera G samples that are the IMU signal shifted by
 * s_Shift. It then checks that frame times come back on the scanner clock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using InstaProcessor.Tool;
using Xunit;

namespace GarviTor.Tests
{
    /// <summary>
    /// InstaProcessor.Tool behind its licence check: the tool's own command-line parsing, then the
    /// processing Main reaches only after CheckLicensing.
    /// </summary>
    public class InstaProcessorToolTests : IDisposable
    {
        /// <summary>Scanner time = camera time + this shift.</summary>
        private const double s_Shift = 7.25;

        /// <summary>
        /// Each test gets a fresh directory with the prefix "ipt", because xUnit builds a new class
        /// instance for every test, so tests never see each other's files.
        /// </summary>
        private readonly string m_Dir = Directory.CreateTempSubdirectory("ipt").FullName;

        /// <summary>
        /// A recursive delete removes everything the test and the tool wrote, including scan/images
        /// and any folders the tool created.
        /// </summary>
        public void Dispose() => Directory.Delete(m_Dir, true);

        /// <summary>
        /// Joins the parts under m_Dir without creating anything, e.g. PathOf("scan", "traj.txt")
        /// gives m_Dir/scan/traj.txt.
        /// </summary>
        private string PathOf(params string[] parts) => Path.Combine(new[] { m_Dir }.Concat(parts).ToArray());

        private string Write(string path, string text)
        {
            // Creates the parent folder first so callers can write into nested paths like
            // camera/cal.json that do not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            // Returns the path so a call can be used inline as an argument.
            return path;
        }

        /// <summary>
        /// Round-trip "R" format with the invariant culture, so values always use '.' and parse
        /// back to the same double on any machine culture.
        /// </summary>
        private static string F(double v) => v.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>
        /// The made heading velocity: a seeded random walk with knots every 0.05 s, linear between.
        /// </summary>
        private static Func<double, double> Signal()
        {
            // A fixed seed makes every Signal() call produce the same walk, so the scanner IMU and
            // the camera samples in the stitch test see one function.
            var random = new Random(1);
            // 2000 knots at 0.05 s cover 80 s up to just under 180 s; knot 0 stays 0.
            var knots = new double[2000];
            for (var i = 1; i < knots.Length; i++)
            {
                // Each step adds a uniform value in [-0.5, 0.5).
                knots[i] = knots[i - 1] + random.NextDouble() - 0.5;
            }
            return t =>
            {
                // Maps time to a fractional knot index: t = 85.03 gives k = 100.6 and i = 100, so
                // the value is 60% of the way from knots[100] to knots[101]. t must stay in [80,
                // 179.95) or knots[i + 1] is out of range; the largest time used here is 129.99 +
                // 7.25 = 137.24.
                var k = (t - 80) / 0.05;
                var i = (int)Math.Floor(k);
                return knots[i] + (k - i) * (knots[i + 1] - knots[i]);
            };
        }

        /// <summary>
        /// Trajectory 85..155 s at 10 Hz, heading 0: standing at the origin until 110 s, then
        /// moving along X at 1 m/s. The .garvitor holds the scanner IMU (the made signal on the
        /// scanner clock) and one user event at 108 s.
        /// </summary>
        private (string traj, string garvitor) ScannerData()
        {
            var traj = new StringBuilder("Time X Y Z Roll Pitch Heading\n");
            // 701 rows, from 85.0 to 155.0 inclusive.
            for (var k = 0; k <= 700; k++)
            {
                // Time comes from k rather than being summed step by step, so 0.1 does not pile up
                // rounding error.
                var t = 85 + k * 0.1;
                // X is 0 while standing and grows 1 m/s after 110 s, e.g. t = 112 gives X = 2.
                traj.AppendLine($"{F(t)} {F(Math.Max(0, t - 110))} 0 0 0 0 0");
            }
            var signal = Signal();
            var imu = new StringBuilder("TimeS VelocityX VelocityY VelocityZ\n");
            // 7000 samples at 100 Hz from 85.00 to 154.99; only VelocityY carries the signal.
            for (var k = 0; k < 7000; k++)
            {
                var t = 85 + k * 0.01;
                imu.AppendLine($"{F(t)} 0 {F(signal(t))} 0");
            }
            var garvitor = PathOf("scan.garvitor");
            using (var zip = ZipFile.Open(garvitor, ZipArchiveMode.Create))
            {
                // Disposing each writer closes its entry stream before the next CreateEntry, which
                // Create mode needs because it allows only one open entry at a time.
                using (var w = new StreamWriter(zip.CreateEntry("imu.txt").Open()))
                {
                    w.Write(imu.ToString());
                }
                using (var w = new StreamWriter(zip.CreateEntry("diagnostics.txt").Open()))
                {
                    // The event at 108 s lies in the standing period, before motion starts at 110
                    // s.
                    w.Write("108.0 UserEvent\n");
                }
            }
            // The trajectory sits in the scan folder, next to the outputs the tests ask for.
            return (Write(PathOf("scan", "traj.txt"), traj.ToString()), garvitor);
        }

        /// <summary>
        /// Lever arm 0.5 m straight up with all angles 0, which is why every expected pose Z is 0.5
        /// while the trajectory Z is 0.
        /// </summary>
        private void WriteCalibration(string folder) =>
            Write(Path.Combine(folder, "cal.json"), "{\"SystemCalibration\":{\"X\":0,\"Y\":0,\"Z\":0.5,\"Roll\":0,\"Pitch\":0,\"Heading\":0}}");

        private static void Ffmpeg(params string[] args)
        {
            // Runs ffmpeg from PATH; stderr is redirected so a failure can be reported.
            var start = new ProcessStartInfo("ffmpeg") { RedirectStandardError = true, UseShellExecute = false };
            // Overwrite without asking and print errors only, then the caller's arguments.
            foreach (var a in new[] { "-hide_banner", "-loglevel", "error", "-y" }.Concat(args))
            {
                start.ArgumentList.Add(a);
            }
            using var process = Process.Start(start);
            // Stderr is read to the end before WaitForExit, so a full pipe cannot stall ffmpeg
            // while the test waits.
            var error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            // A non-zero exit fails the test with ffmpeg's error text as the message.
            Assert.True(process.ExitCode == 0, error);
        }

        /// <summary>
        /// Does what Main does after its licence check: parse the arguments, then process.
        /// </summary>
        private static bool Run(string[] args, out string errorMessage)
        {
            var tool = new InstaProcessorTool();
            var type = typeof(InstaProcessorTool);
            // Parsing must succeed, or the test fails here before any processing.
            Assert.True((bool)type.GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, new object[] { args }));
            // ProcessData's single out string parameter; reflection writes the returned error text
            // back into this array.
            var parameters = new object[] { null };
            var ok = (bool)type.GetMethod("ProcessData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, parameters);
            errorMessage = (string)parameters[0];
            return ok;
        }

        /// <summary>
        /// Reads the ImagePoseData array from the written JSON output.
        /// </summary>
        private static List<JsonElement> ReadPoses(string gsVision) =>
            JsonDocument.Parse(File.ReadAllText(gsVision)).RootElement.GetProperty("ImagePoseData").EnumerateArray().ToList();

        [Fact]
        public void PoseOnly_WritesOnePosePerImageAtTheMatchedTrajectoryPose()
        {
            var (traj, garvitor) = ScannerData();
            var camera = PathOf("camera");
            // Only a header line, with no videos and no F lines, so poses can only come from the
            // -ti file.
            Write(Path.Combine(camera, "VID_0001.txt"), "INSTA-ALPHA\n");
            WriteCalibration(camera);
            var times = Write(PathOf("times.json"), "[" + string.Join(",", new[] { 112.0, 100.0, 115.5 }
                .Select(t => $"{{\"Time\":{F(t)},\"FilePath\":\"/img/{F(t)}.jpg\",\"ImageType\":\"FastStill\"}}")) + "]");
            var output = PathOf("scan", "poses.gs-vision");

            Assert.True(Run(new[] { "-d", camera, "-j", traj, "-v", output, "-g", garvitor, "-ti", times, "-a" }, out var error), error);

            var poses = ReadPoses(output);
            // Rounding to 6 places keeps tiny floating differences from failing the comparison.
            Assert.Equal(new[] { 100.0, 112.0, 115.5 }, poses.Select(p => Math.Round(p.GetProperty("Time").GetDouble(), 6)));
            // X = max(0, t - 110): 100 gives 0, 112 gives 2 and 115.5 gives 5.5, so the given
            // times are used as scanner times unchanged.
            Assert.Equal(new[] { 0.0, 2.0, 5.5 }, poses.Select(p => Math.Round(p.GetProperty("X").GetDouble(), 4)));
            // The lever arm is 0.5 m up and the scanner is level.
            Assert.All(poses, p => Assert.Equal(0.5, p.GetProperty("Z").GetDouble(), 4));
            // The ImageType from the input times is carried through to every pose.
            Assert.All(poses, p => Assert.Equal("FastStill", p.GetProperty("ImageType").GetString()));
        }

        [Fact]
        public void PoseOnly_CalibrationWithoutAngles_CountsThemAsZero()
        {
            var (traj, garvitor) = ScannerData();
            var camera = PathOf("camera");
            Write(Path.Combine(camera, "VID_0001.txt"), "INSTA-ALPHA\n");
            // Only the lever arm, with no Roll, Pitch or Heading keys.
            Write(Path.Combine(camera, "cal.json"), "{\"SystemCalibration\":{\"X\":0,\"Y\":0,\"Z\":0.5}}");
            // No ImageType here; the run must still succeed.
            var times = Write(PathOf("times.json"), "[{\"Time\":112,\"FilePath\":\"/img/112.jpg\"}]");
            var output = PathOf("scan", "poses.gs-vision");

            Assert.True(Run(new[] { "-d", camera, "-j", traj, "-v", output, "-g", garvitor, "-ti", times, "-a" }, out var error), error);

            var pose = Assert.Single(ReadPoses(output));
            Assert.Equal(2.0, pose.GetProperty("X").GetDouble(), 4);
            // With the missing angles read as 0, the 0.5 m lever arm stays vertical, giving the
            // same Z as the full calibration.
            Assert.Equal(0.5, pose.GetProperty("Z").GetDouble(), 4);
        }

        [Fact]
        public void Stitch_FindsFilesExtractsFramesFindsTheShiftSelectsImagesAndWritesThePoseFile()
        {
            var (traj, garvitor) = ScannerData();
            var camera = PathOf("camera");
            // Created up front because ffmpeg does not create the folder it writes into.
            Directory.CreateDirectory(camera);
            WriteCalibration(camera);
            // A front/rear lens pair of 60 frames at 10 fps, and one still.
            Ffmpeg("-f", "lavfi", "-i", "testsrc=size=32x32:rate=10", "-frames:v", "60", "-pix_fmt", "yuv420p", Path.Combine(camera, "VID_00_0001.mp4"));
            Ffmpeg("-f", "lavfi", "-i", "testsrc=size=32x32:rate=10", "-frames:v", "60", "-pix_fmt", "yuv420p", Path.Combine(camera, "VID_10_0001.mp4"));
            // A single 64x32 still, next to its own time file below.
            Ffmpeg("-f", "lavfi", "-i", "testsrc=size=64x32", "-frames:v", "1", Path.Combine(camera, "IMG_0002.jpg"));
            var signal = Signal();
            var text = new StringBuilder("INSTA-BETA\n");
            // 60 F lines at 100.0 to 105.9, one per frame of the 60-frame videos.
            for (var i = 0; i < 60; i++)
            {
                text.AppendLine($"F {F(100 + i * 0.1)}");
            }
            // 4000 G samples at camera times 90.00 to 129.99. Each holds the signal at t + 7.25,
            // i.e. the scanner's value 7.25 s later on its clock. Matching the two recovers the
            // shift, and 137.24 still lies inside the IMU's 85 to 154.99.
            for (var k = 0; k < 4000; k++)
            {
                var t = 90 + k * 0.01;
                text.AppendLine($"G {F(t)} {F(signal(t + s_Shift))}");
            }
            Write(Path.Combine(camera, "VID_0001.txt"), text.ToString());
            // The still's camera time is 103 s.
            Write(Path.Combine(camera, "IMG_0002.txt"), "INSTA-BETA\nF 103\n");
            var output = PathOf("scan", "poses.gs-vision");
            var timesOut = PathOf("scan", "times.json");

            // No -a and no -ti, so frames are extracted and selected, and the chosen times are
            // written to -to.
            Assert.True(Run(new[] { "-d", camera, "-j", traj, "-v", output, "-g", garvitor, "-to", timesOut }, out var error), error);

            var panoramas = PathOf("scan", "images", "panoramas");
            // One panorama per video frame, 60 in all.
            Assert.Equal(60, Directory.GetFiles(panoramas, "p*.jpg").Length);
            Assert.True(File.Exists(Path.Combine(panoramas, "sh000000.jpg")));
            // No stitched-videos folder and no Export_* folder may be left after the run.
            Assert.False(Directory.Exists(PathOf("scan", "images", "stitched-videos")));
            Assert.Empty(Directory.GetDirectories(m_Dir, "Export_*"));

            // Keys are file names, so frames and the still can be looked up by name.
            var times = JsonDocument.Parse(File.ReadAllText(timesOut)).RootElement.EnumerateArray()
                .ToDictionary(x => Path.GetFileName(x.GetProperty("FilePath").GetString()), x => x.GetProperty("Time").GetDouble());
            // The first frame (camera 100 s) and the still (camera 103 s) come back on the scanner clock.
            Assert.Equal(100 + s_Shift, times["p000000.jpg"], 2);
            Assert.Equal(103 + s_Shift, times["sh000000.jpg"], 2);
            // Of the 28 frames standing still one is kept, then one about every 2 m of travel.
            Assert.InRange(times.Count, 3, 10);

            var poses = ReadPoses(output);
            // Exactly one pose for each selected image.
            Assert.Equal(times.Count, poses.Count);
            // Each pose's X matches the trajectory at that pose's scanner time, e.g. time 112
            // gives X = 2.
            Assert.All(poses, p => Assert.Equal(Math.Max(0, p.GetProperty("Time").GetDouble() - 110), p.GetProperty("X").GetDouble(), 4));
        }

        [Fact]
        public void Stitch_ReportsACameraFolderWithNoVideos()
        {
            var (traj, garvitor) = ScannerData();
            var camera = PathOf("camera");
            // An F line but no .mp4 in the folder.
            Write(Path.Combine(camera, "VID_0001.txt"), "INSTA-ALPHA\nF 100\n");
            WriteCalibration(camera);

            Assert.False(Run(new[] { "-d", camera, "-j", traj, "-v", PathOf("scan", "poses.gs-vision"), "-g", garvitor, "-to", PathOf("scan", "t.json") }, out var error));
            // The exact message is compared, so any change to its wording breaks this test.
            Assert.Equal("No video files found in the camera data folder.", error);
        }
    }
}
