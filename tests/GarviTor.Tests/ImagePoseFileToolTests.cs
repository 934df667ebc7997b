/*
 * Drives ImagePoseFileTool without its entry point: the tool's non-public ParseCommandLine reads
 * the arguments, and its non-public ProcessData then writes the output. Both are called by
 * reflection on one tool instance, in that order. Inputs writes a small trajectory, an image-time
 * list and a calibration, and returns the matching arguments; RunAndRead appends optional switches
 * and reads back the JSON the tool writes under out/. The tests check which images are kept and
 * the pose each one gets. They also check the metadata written for versions 2 and 3, the optional
 * CSV outputs, and the arguments that are rejected.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using GarviTor.Tools.ImagePoseFileCreator.Tool;
using Xunit;

namespace GarviTor.Tests
{
    /// <summary>
    /// ImagePoseFileTool behind its licence check: the tool's own command-line parsing builds the
    /// processor, then its processing runs (the step Main reaches only after CheckLicensing).
    /// </summary>
    public class ImagePoseFileToolTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, deleted with its contents by Dispose.
        /// </summary>
        private readonly string m_Dir = Directory.CreateTempSubdirectory("ipft").FullName;

        public void Dispose() => Directory.Delete(m_Dir, true);

        private string Write(string name, string text)
        {
            var path = Path.Combine(m_Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Trajectory 0..10 s at 1 Hz along X at 1 m/s, heading 90; calibration lever arm 1 m
        /// forward (X) and heading +10.
        /// </summary>
        private string[] Inputs()
        {
            // A header line, then 11 samples: time t, x = t, y = z = 0, roll and pitch 0, heading
            // 90.
            var traj = Write("traj.txt", "Time X Y Z Roll Pitch Heading\n" +
                string.Join("\n", Enumerable.Range(0, 11).Select(t => string.Format(CultureInfo.InvariantCulture, "{0} {0} 0 0 0 0 90", t))));
            // Six image times, out of order and with 20 s past the trajectory's end; {{ and }}
            // give literal braces in string.Format.
            var times = Write("times.json", "[" + string.Join(",", new[] { 5.0, 0.9, 2.1, 3.0, 4.0, 20.0 }
                .Select(t => string.Format(CultureInfo.InvariantCulture, "{{\"Time\":{0},\"FilePath\":\"/img/p{0}.jpg\"}}", t))) + "]");
            var cal = Write("cal.json", "{\"SystemCalibration\":{\"X\":1,\"Y\":0,\"Z\":0,\"Roll\":0,\"Pitch\":0,\"Heading\":10}," +
                                        "\"MetaData\":{\"Hardware\":{\"CameraType\":\"X3\",\"CameraVersion\":\"1\"}}}");
            // Elements 4 and 5 are -c and its path, which the last test removes; the out/ folder
            // does not exist yet, so the tool must create it.
            return new[] { "-j", traj, "-b", times, "-c", cal, "-g", Path.Combine(m_Dir, "out", "poses.gs-vision") };
        }

        private static bool Parse(ImagePoseFileTool tool, string[] args) =>
            (bool)typeof(ImagePoseFileTool).GetMethod("ParseCommandLine", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, new object[] { args });

        private static bool Process(ImagePoseFileTool tool, out string errorMessage)
        {
            // The out parameter travels in the argument array; reflection writes its value back
            // into element 0 once the call returns.
            var parameters = new object[] { null };
            var ok = (bool)typeof(ImagePoseFileTool).GetMethod("ProcessData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tool, parameters);
            errorMessage = (string)parameters[0];
            return ok;
        }

        private JsonElement RunAndRead(params string[] extra)
        {
            var tool = new ImagePoseFileTool();
            Assert.True(Parse(tool, Inputs().Concat(extra).ToArray()));
            Assert.True(Process(tool, out var error), error);
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(m_Dir, "out", "poses.gs-vision"))).RootElement;
        }

        [Fact]
        public void WritesOnePosePerKeptImageAtTheMatchedPoseWithLeverArmAndCalibration_AndTheCsvs()
        {
            var orbit = Path.Combine(m_Dir, "csv", "orbit.csv");
            var terra = Path.Combine(m_Dir, "csv", "terra.csv");
            // -s 2 keeps every second image; the CSV paths lie in a csv folder that does not exist
            // yet.
            var file = RunAndRead("-s", "2", "-o", orbit, "-p", terra);

            Assert.Equal("2", file.GetProperty("MetaData").GetProperty("FileInfo").GetProperty("Version").GetString());
            Assert.Equal("X3", file.GetProperty("MetaData").GetProperty("Hardware").GetProperty("CameraType").GetString());
            // Sorted times 0.9, 2.1, 3, 4, 5, 20; every 2nd kept: 0.9, 3, 5 (20 would be off the trajectory anyway).
            var poses = file.GetProperty("ImagePoseData").EnumerateArray().ToList();
            Assert.Equal(new[] { "/img/p0.9.jpg", "/img/p3.jpg", "/img/p5.jpg" }, poses.Select(p => p.GetProperty("FileName").GetString()));
            // The time written is that of the trajectory sample the image was matched to, so 0.9 s
            // becomes 1.
            Assert.Equal(new[] { 1.0, 3.0, 5.0 }, poses.Select(p => p.GetProperty("Time").GetDouble()));
            foreach (var p in poses)
            {
                // The forward lever arm turned by heading 90 points along +Y.
                Assert.Equal(p.GetProperty("Time").GetDouble(), p.GetProperty("X").GetDouble(), 4);
                Assert.Equal(1.0, p.GetProperty("Y").GetDouble(), 4);
                // Trajectory heading 90 plus calibration heading 10.
                Assert.Equal(100.0, p.GetProperty("Heading").GetDouble(), 3);
            }

            var orbitLines = File.ReadAllLines(orbit);
            // One header line and one line per kept image.
            Assert.Equal(4, orbitLines.Length);
            // File name without its folder, the time, then x, y and z of the first pose.
            Assert.StartsWith("p0.9.jpg,1.000000,1.0000,1.0000,0.0000,", orbitLines[1]);
            var terraLine = File.ReadAllLines(terra)[2].Split(',');
            Assert.Equal("p3.jpg", terraLine[0]);
            // The sixth field of the second image's line holds 350 for a pose whose heading in the
            // vision file is 100.
            Assert.Equal(350.0, double.Parse(terraLine[5], CultureInfo.InvariantCulture), 3);
        }

        [Fact]
        public void Version3_TimeOffset_TrajectoryOffset_AndPanoRotation()
        {
            var file = RunAndRead("-v", "3", "-d", "0.7", "-f", "1", "-r", "90");

            var meta = file.GetProperty("MetaData");
            Assert.Equal("3", meta.GetProperty("FileInfo").GetProperty("Version").GetString());
            // Version 3 writes transforms into the metadata; the calibration heading of 10 appears
            // under ImageImage.
            Assert.Equal(90.0, meta.GetProperty("Transforms").GetProperty("TrajectoryScanner").GetProperty("Pitch").GetDouble());
            Assert.Equal(10.0, meta.GetProperty("Transforms").GetProperty("ImageImage").GetProperty("Heading").GetDouble());

            // Times less 0.7: 0.2, 1.4, 2.3, 3.3, 4.3 match samples 0 to 4, each moved one sample
            // on (without the offset they would match 1 to 5); 19.3 is off the trajectory.
            var poses = file.GetProperty("ImagePoseData").EnumerateArray().ToList();
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0, 5.0 }, poses.Select(p => p.GetProperty("Time").GetDouble()));
            // Heading 90 turned 90 more by the pano rotation, plus 10, wraps to -170.
            Assert.All(poses, p => Assert.Equal(-170.0, p.GetProperty("Heading").GetDouble(), 3));
        }

        [Fact]
        public void CalibrationWithoutRollAndPitch_CountsThemAsZero()
        {
            // Rewrites cal.json at the path Inputs already placed in the arguments, before the
            // tool runs.
            var args = Inputs();
            Write("cal.json", "{\"SystemCalibration\":{\"X\":1,\"Y\":0,\"Z\":0,\"Heading\":10}," +
                              "\"MetaData\":{\"Hardware\":{\"CameraType\":\"X3\",\"CameraVersion\":\"1\"}}}");
            var tool = new ImagePoseFileTool();
            Assert.True(Parse(tool, args));
            Assert.True(Process(tool, out var error), error);

            var poses = JsonDocument.Parse(File.ReadAllText(Path.Combine(m_Dir, "out", "poses.gs-vision"))).RootElement
                .GetProperty("ImagePoseData").EnumerateArray().ToList();
            // Without -s every image on the trajectory is kept: 0.9, 2.1, 3, 4 and 5 s.
            Assert.Equal(5, poses.Count);
            Assert.All(poses, p => Assert.Equal(0.0, p.GetProperty("Roll").GetDouble(), 3));
            // Trajectory heading 90 plus calibration heading 10.
            Assert.All(poses, p => Assert.Equal(100.0, p.GetProperty("Heading").GetDouble(), 3));
        }

        [Fact]
        public void RejectsMissingCalibrationAndOutOfRangeOffset()
        {
            var args = Inputs();
            // Dropping -c and its path leaves no calibration, so parsing fails.
            Assert.False(Parse(new ImagePoseFileTool(), args.Where((x, i) => i != 4 && i != 5).ToArray()));
            // A time offset of 20 is refused at parse time.
            Assert.False(Parse(new ImagePoseFileTool(), args.Concat(new[] { "-d", "20" }).ToArray()));
        }
    }
}
