/*
 * Checks the vision stitcher processor end to end inside a temporary folder. The constructor
 * writes a calibration for two 64 by 64 fisheye lenses and a video time file that links the camera
 * clock to trajectory time. The image helpers write single-colour forward and rearward JPEGs named
 * by index, camera time and lens. Each test builds the processor from a command line through
 * VisionStitcherOptions.ParseCommandLine, runs a stitch, and reads back the panoramas, lens
 * projections, time file or pose file to check names, times and pixel colours. Dispose removes the
 * folder and everything the runs wrote into it.
 */
extern alias VisionStitcher;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using GarviTor.General.Logging;
using GarviTor.ImageProcessing.Projecting;
using VisionStitcher::GarviTor.Tools.VisionStitcher.Common;
using GarviTor.Vision;
using VisionStitcher::Stitcher.Tool;
using Xunit;

namespace GarviTor.Tests
{
    /// <summary>
    /// VisionStitcherTool behind its licence check: the processor is built from the tool's own
    /// command line parser, as ProcessData builds it.
    /// </summary>
    public class VisionStitcherToolTests : IDisposable
    {
        // Equal channel sums, so the default brightness matching leaves both colours as they are.
        private static readonly byte[] s_Forward = { 200, 40, 40 };
        /// <summary>
        /// Forward is red-heavy and rearward blue-heavy, with sums of 280 each, so an even blend
        /// gives (200 + 40) / 2 = 120 for red and blue while green stays at 40.
        /// </summary>
        private static readonly byte[] s_Rearward = { 40, 40, 200 };

        /// <summary>
        /// xUnit builds a new instance for each test, so the GUID (32 hex digits in "N" format)
        /// gives every test its own folder.
        /// </summary>
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "vst-" + Guid.NewGuid().ToString("N"));
        private readonly string m_Images;
        private readonly string m_Out;

        public VisionStitcherToolTests()
        {
            // Only the raw image folder is created here; the panorama folder is left to the stitch
            // run, and the tests list it only after a run succeeds.
            m_Images = Directory.CreateDirectory(Path.Combine(m_Folder, "raw")).FullName;
            m_Out = Path.Combine(m_Folder, "panoramas");
            // 64 x 64 equidistant fisheyes of 190 degrees, the rearward one turned to look back.
            File.WriteAllText(Path.Combine(m_Folder, "camera.json"),
                "{ \"SystemCalibration\": { \"X\": 0, \"Y\": 0, \"Z\": 0.5, \"Roll\": 0, \"Pitch\": 0, \"Heading\": 0 },\n" +
                "  \"ForwardLens\":  { \"CentreX\": 31.5, \"CentreY\": 31.5, \"FocalLength\": 19.3, \"FieldOfView\": 190 },\n" +
                "  \"RearwardLens\": { \"CentreX\": 31.5, \"CentreY\": 31.5, \"FocalLength\": 19.3, \"FieldOfView\": 190, \"Heading\": 180 } }");
            // Camera clock 1000 s is trajectory time 10 s.
            File.WriteAllText(Path.Combine(m_Folder, "horizon_video.yaml"), "video_start_time: 1000\ntrajectory_start_time: 10\n");
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the outputs, including the forward,
            // rearward and out folders that some tests add.
            Directory.Delete(m_Folder, true);
        }

        private void MakeImage(int index, double cameraTime, char lens, byte[] colour)
        {
            // Four bytes per pixel, so 64 * 64 * 4 = 16384 bytes; each pixel gets the three colour
            // bytes plus an opaque alpha of 255.
            var rgba = new byte[64 * 64 * 4];
            for (var i = 0; i < 64 * 64; i++)
            {
                Array.Copy(colour, 0, rgba, i * 4, 3);
                rgba[i * 4 + 3] = 255;
            }
            // Index 7, time 1001.5 and lens F give "000007_1001.500_F.jpg"; the invariant culture
            // keeps the dot even on a comma-decimal machine.
            var name = $"{index:000000}_{cameraTime.ToString("0.000", CultureInfo.InvariantCulture)}_{lens}.jpg";
            Assert.True(ImageFileIO.Write(Path.Combine(m_Images, name), 64, 64, rgba, out var error), error);
        }

        private void MakePair(int index, double cameraTime)
        {
            MakeImage(index, cameraTime, 'F', s_Forward);
            MakeImage(index, cameraTime, 'R', s_Rearward);
        }

        /// <summary>
        /// The extra arguments are appended to the camera, video time, image and output arguments;
        /// parsing must succeed, and only the stitching and pose settings reach the processor.
        /// </summary>
        private VisionStitcherProcessor CreateProcessor(params string[] extra)
        {
            var args = new[]
            {
                "-c", Path.Combine(m_Folder, "camera.json"), "-v", Path.Combine(m_Folder, "horizon_video.yaml"),
                "-i", m_Images, "-s", m_Out
            }.Concat(extra).ToArray();
            Assert.True(VisionStitcherOptions.ParseCommandLine(args, new Logger(), out var stitchingSettings, out var poseSettings,
                out _, out _, out var error), error);
            return new VisionStitcherProcessor(new Logger(), stitchingSettings, poseSettings);
        }

        /// <summary>
        /// The pixel offset is (y * width + x) * 4 + c; each channel may differ by up to 20 to
        /// absorb JPEG loss and blending, and alpha is not checked.
        /// </summary>
        private static void AssertColour(byte[] rgba, int width, int x, int y, params int[] expected)
        {
            for (var c = 0; c < 3; c++)
                Assert.InRange(rgba[(y * width + x) * 4 + c], expected[c] - 20, expected[c] + 20);
        }

        [Fact]
        public void StitchOnly_WritesOnePanoramaPerPairAndTheImageTimes()
        {
            // Camera times minus the offset of 1000 - 10 = 990 give trajectory times 11.5, 12.0
            // and 12.5; the panoramas are numbered from 0 rather than by the source indices 7 to
            // 9.
            MakePair(7, 1001.5);
            MakePair(8, 1002.0);
            MakePair(9, 1002.5);
            var times = Path.Combine(m_Folder, "times.json");

            Assert.True(CreateProcessor("-t", times).StitchImagesWithoutCreatingImagePoseFile(out _, out _, out var error), error);

            Assert.Equal(new[] { "p000000.jpg", "p000001.jpg", "p000002.jpg" },
                Directory.GetFiles(m_Out).Select(Path.GetFileName).OrderBy(x => x));
            Assert.True(ImagePathAndTime.ReadFromFile(times, out ImagePathAndTime[] written, out error), error);
            Assert.Equal(new[] { 11.5, 12.0, 12.5 }, written.Select(x => x.Time).OrderBy(x => x));
            // The earliest pair, at 11.5, is the one written as p000000.
            Assert.Equal(Path.Combine(m_Out, "p000000.jpg"), written.Single(x => x.Time == 11.5).FilePath);

            // Forward in the middle, backwards at the edges, straight left and right both lenses
            // at the same angle, so blended half and half.
            Assert.True(ImageFileIO.Read(Path.Combine(m_Out, "p000001.jpg"), out var width, out var height, out var rgba, out error), error);
            Assert.Equal((4096, 2048), (width, height));
            AssertColour(rgba, width, width / 2, height / 2, 200, 40, 40);
            AssertColour(rgba, width, 2, height / 2, 40, 40, 200);
            // At a quarter and three quarters of the width, both lenses lie at the same angle, so
            // the expected colour is the even blend 120, 40, 120.
            AssertColour(rgba, width, width / 4, height / 2, 120, 40, 120);
            AssertColour(rgba, width, width * 3 / 4, height / 2, 120, 40, 120);
        }

        [Fact]
        public void ProjectedImageFolders_GetEachPairsLensProjections()
        {
            MakePair(4, 1001.0);
            MakePair(5, 1001.5);
            var forward = Path.Combine(m_Folder, "forward");
            var rearward = Path.Combine(m_Folder, "rearward");

            // Adding -f and -r writes each pair's per-lens projections into separate folders, with
            // f and r prefixes numbered from 0.
            Assert.True(CreateProcessor("-t", Path.Combine(m_Folder, "times.json"), "-f", forward, "-r", rearward)
                .StitchImagesWithoutCreatingImagePoseFile(out _, out _, out var error), error);

            Assert.Equal(new[] { "f000000.jpg", "f000001.jpg" }, Directory.GetFiles(forward).Select(Path.GetFileName).OrderBy(x => x));
            Assert.Equal(new[] { "r000000.jpg", "r000001.jpg" }, Directory.GetFiles(rearward).Select(Path.GetFileName).OrderBy(x => x));
            Assert.True(ImageFileIO.Read(Path.Combine(forward, "f000001.jpg"), out var width, out var height, out var rgba, out error), error);
            AssertColour(rgba, width, width / 2, height / 2, 200, 40, 40);
        }

        [Fact]
        public void PairsWithAMissingPartner_AreLeftOut()
        {
            MakeImage(1, 1001.0, 'F', s_Forward);
            MakeImage(2, 1002.0, 'R', s_Rearward);
            var times = Path.Combine(m_Folder, "times.json");

            // Index 1 has only a forward file and index 2 only a rearward one, so no pair forms
            // and the run fails with exactly this message.
            Assert.False(CreateProcessor("-t", times).StitchImagesWithoutCreatingImagePoseFile(out _, out _, out var error));
            Assert.Equal("No forward/rearward file pairs found in the folder.", error);

            MakePair(3, 1003.0);
            // Once a real pair exists, the unpaired files are skipped: one panorama, numbered from
            // 0, at 1003.0 - 990 = 13.0.
            Assert.True(CreateProcessor("-t", times).StitchImagesWithoutCreatingImagePoseFile(out _, out _, out error), error);
            Assert.Equal(new[] { "p000000.jpg" }, Directory.GetFiles(m_Out).Select(Path.GetFileName));
            Assert.True(ImagePathAndTime.ReadFromFile(times, out ImagePathAndTime[] written, out error), error);
            Assert.Equal(13.0, written.Single().Time);
        }

        [Fact]
        public void ImagesWithOtherNames_AreLeftOut()
        {
            // Other JPEGs lie among the lens files; whatever the folder's listing order, each
            // panorama still shows only its own pair's lenses.
            var rgba = Enumerable.Range(0, 64 * 64).SelectMany(_ => new byte[] { 40, 200, 40, 255 }).ToArray();
            // These green images do not follow the index_time_lens naming; green at 200 would push
            // the checked centre and edge pixels far outside the tolerance if one were mixed in.
            foreach (var name in new[] { "cover.jpg", "thumb.jpg", "preview.jpg" })
                Assert.True(ImageFileIO.Write(Path.Combine(m_Images, name), 64, 64, rgba, out var writeError), writeError);
            MakePair(1, 1001.0);
            MakePair(2, 1002.0);

            Assert.True(CreateProcessor("-t", Path.Combine(m_Folder, "times.json")).StitchImagesWithoutCreatingImagePoseFile(out _, out _, out var error), error);

            foreach (var panorama in new[] { "p000000.jpg", "p000001.jpg" })
            {
                Assert.True(ImageFileIO.Read(Path.Combine(m_Out, panorama), out var width, out var height, out var output, out error), error);
                AssertColour(output, width, width / 2, height / 2, 200, 40, 40);
                AssertColour(output, width, 2, height / 2, 40, 40, 200);
            }
        }

        [Fact]
        public void WithPoseFile_SelectsImagesByDistanceAndWritesTheirPoses()
        {
            // The scanner moves along X at 1 m/s; pairs every 0.5 s are 0.5 m apart, so with the
            // default 2 m spacing every fourth pair is kept.
            var trajectory = Path.Combine(m_Folder, "trajectory.txt");
            // Each line starts with the same value twice, i / 10, for 0 to 30 s in 0.1 s steps,
            // which the test reads as time and an X that advances at 1 m/s.
            File.WriteAllLines(trajectory, Enumerable.Range(0, 301).Select(i =>
                string.Format(CultureInfo.InvariantCulture, "{0} {0} 0 0 0 0 0", i / 10.0)));
            var diagnostics = Path.Combine(m_Folder, "diagnostics.txt");
            File.WriteAllText(diagnostics, "# no user events\n");
            // Ten pairs at camera times 1001.0 to 1005.5 map to trajectory times 11.0 to 15.5;
            // pairs 0, 4 and 8 (11, 13 and 15 s) are the ones 2 m apart.
            for (var i = 0; i < 10; i++)
                MakePair(i, 1001.0 + i * 0.5);
            var visionFile = Path.Combine(Directory.CreateDirectory(Path.Combine(m_Folder, "out")).FullName, "scan.gs-vision");

            Assert.True(CreateProcessor("--systemCalibrationFileIn", Path.Combine(m_Folder, "camera.json"),
                    "--zebTrajIn", trajectory, "--diagnosticsFileIn", diagnostics, "--gsVisionFileOut", visionFile)
                .StitchImagesAndCreateImagePoseFile(out _, out _, out var error), error);

            Assert.Equal(new[] { "p000000.jpg", "p000004.jpg", "p000008.jpg" },
                Directory.GetFiles(m_Out).Select(Path.GetFileName).OrderBy(x => x));
            // The time file is expected beside the gs-vision file in the out folder, since no -t
            // was given.
            Assert.True(ImagePathAndTime.ReadFromFile(Path.Combine(m_Folder, "out", "imageTimings.json"),
                out ImagePathAndTime[] written, out error), error);
            Assert.Equal(new[] { 11.0, 13.0, 15.0 }, written.Select(x => x.Time).OrderBy(x => x));

            using var document = JsonDocument.Parse(File.ReadAllText(visionFile));
            var poses = document.RootElement.GetProperty("ImagePoseData").EnumerateArray().ToList();
            Assert.Equal(new[] { 11.0, 13.0, 15.0 }, poses.Select(x => x.GetProperty("Time").GetDouble()));
            // At 1 m/s from X = 0 at time 0, each pose's X equals its time; Z of 0.5 matches the
            // calibration's Z, because the trajectory's other columns are all zero.
            Assert.Equal(new[] { 11.0, 13.0, 15.0 }, poses.Select(x => Math.Round(x.GetProperty("X").GetDouble(), 6)));
            Assert.All(poses, x => Assert.Equal(0.5, x.GetProperty("Z").GetDouble(), 6));
            Assert.Equal("p000004.jpg", Path.GetFileName(poses[1].GetProperty("FileName").GetString()));
        }

        [Fact]
        public void MissingInputs_AreReportedAsTheCodeSays()
        {
            var common = new[]
            {
                "-c", Path.Combine(m_Folder, "camera.json"), "-v", Path.Combine(m_Folder, "horizon_video.yaml"),
                "-i", m_Images, "-s", m_Out
            };
            // With neither an image time file nor a pose file output, parsing fails; only the
            // start of the message is checked.
            Assert.False(VisionStitcherOptions.ParseCommandLine(common, new Logger(), out _, out _, out _, out _, out var error));
            Assert.StartsWith("You must either provide a image time file path", error);

            // Asking for a gs-vision output sets shouldCreate even though parsing fails, because
            // -c does not count as the --systemCalibrationFileIn the pose file needs.
            Assert.False(VisionStitcherOptions.ParseCommandLine(common.Concat(new[] { "--gsVisionFileOut", Path.Combine(m_Folder, "a.gs-vision") }).ToArray(),
                new Logger(), out _, out _, out var shouldCreate, out _, out error));
            Assert.True(shouldCreate);
            Assert.Equal("Image pose file creation was selected, but no system calibration file was provided.", error);

            // A video time file without the two times gives no time offset.
            MakePair(1, 1001.0);
            // The video file loses trajectory_start_time, yet parsing still succeeds inside
            // CreateProcessor; the missing offset is reported only when the stitch runs.
            File.WriteAllText(Path.Combine(m_Folder, "horizon_video.yaml"), "video_start_time: 1000\n");
            Assert.False(CreateProcessor("-t", Path.Combine(m_Folder, "times.json"))
                .StitchImagesWithoutCreatingImagePoseFile(out _, out _, out error));
            Assert.Equal("Could not find the image time offset value from file.", error);
        }
    }
}
