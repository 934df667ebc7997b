/*
 * Tests the DataCleaning tools at two levels. Single stages (grid thinning and the range, noise
 * and transient filters) run on small clouds through the shared helpers. Whole pipeline JSON files
 * are read, verified, run stage by stage and written back. The pipeline tests share one input LAS
 * file and one pipeline layout in a per-instance temporary folder, so WriteCloudFile must run
 * before anything reads in.las. The error tests compare the exact messages from verification and
 * from the pipeline reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Tools.CloudThinning.Common;
using GarviTor.Tools.DataCleaning.Common;
using GarviTor.Tools.NoiseFilter.Common;
using GarviTor.Tools.RangeFiltering.Common;
using GarviTor.Tools.TransientFilter.Common;
using Xunit;
using static GarviTor.Tests.StageTestHelpers;

namespace GarviTor.Tests
{
    public class DataCleaningTests : IDisposable
    {
        private readonly string m_Folder = Directory.CreateTempSubdirectory("cleaning-tests").FullName;

        public void Dispose() => Directory.Delete(m_Folder, true);

        [Fact]
        public void GridThinning_KeepsThePointNearestEachCellCentre()
        {
            // Cells are 1 by 1 in X and Y, and Z does not split them. The first three points share
            // the cell centred on (0.5, 0.5), where (0.5, 0.6) is nearest despite its Z of 9, and
            // (3.2, 0.5) is alone in its cell, so indices 1 and 3 stay.
            var parameters = new Dictionary<string, string> { ["gridSize"] = "1", ["classifyOrRemove"] = "Remove" };
            var data = Cloud((0.1, 0.1, 0), (0.5, 0.6, 9), (0.9, 0.9, 0), (3.2, 0.5, 0));

            Assert.Equal(new[] { 1, 3 }, Run(CloudThinningProcessor.ThinByGrid(parameters, null), data, parameters).Active);
            // A grid size of 0 makes the factory return null.
            Assert.Null(CloudThinningProcessor.ThinByGrid(new Dictionary<string, string> { ["gridSize"] = "0" }, null));
        }

        [Fact]
        public void RangeFilter_ReclassifiesPointsOutsideTheRangesFromTheOrigin()
        {
            // The distances from (10, 0, 0) are 0.5, 2, 5 and 6; with a range of 1 to 5 that
            // includes 5, the first and last points get the default class 7.
            var parameters = new Dictionary<string, string> { ["minRange"] = "1", ["maxRange"] = "5", ["origin"] = "10,0,0", ["classifyOrRemove"] = "Classify" };
            var data = Cloud((10.5, 0, 0), (12, 0, 0), (10, 0, 5), (16, 0, 0));

            Assert.Equal(new byte[] { 7, 0, 0, 7 }, Run(RangeFilter.CreateRangeFilter(parameters, null), data, parameters).Classes);
            // An origin without a range does not pass verification.
            Assert.False(RangeFilter.RangeFilterParameterVerification(new Dictionary<string, string> { ["origin"] = "1,2,3" }));
        }

        [Fact]
        public void NoiseFilter_RemovesPointsWithFewNeighboursInTheSurroundingCubes()
        {
            // Cubes are 1 unit. (1.5, 0, 0) and (0.2, 1.2, 0) are 1.77 apart in diagonally
            // touching cubes, yet both count within the group, so neighbours come from the
            // surrounding cubes rather than from a distance. The pair and the single point are
            // removed.
            var parameters = new Dictionary<string, string> { ["step"] = "1", ["isolated"] = "2", ["classifyOrRemove"] = "Remove" };
            // Four points together (three others each), a pair, and a single point.
            var data = Cloud((0, 0, 0), (0.5, 0, 0), (1.5, 0, 0), (0.2, 1.2, 0), (10, 10, 10), (10.5, 10, 10), (20, 0, 0));

            Assert.Equal(new[] { 0, 1, 2, 3 }, Run(NoiseFilterProcessor.CreateNoiseFilter(parameters, null), data, parameters).Active);
        }

        [Fact]
        public void TransientFilter_ReclassifiesBriefPointsInALongObservedNeighbourhood()
        {
            var parameters = new Dictionary<string, string> { ["voxelSize"] = "1", ["timeWindow"] = "2", ["classifyOrRemove"] = "Classify" };
            var data = Cloud((0.5, 0.5, 0.5), (0.6, 0.5, 0.5), (1.5, 0.5, 0.5), (1.6, 0.5, 0.5), (8.5, 0.5, 0.5), (8.6, 0.5, 0.5));
            // A wall cube hit from 0 to 10 s, a person in the next cube for 0.5 s, and a cube seen
            // once, far from anything else.
            data.GpsTime = new double[] { 0, 10, 4, 4.5, 3, 3.2 };

            // Points 2 and 3 span only 0.5 s, under the 2 s window, beside a cube spanning 10 s,
            // so they get class 7. Points 4 and 5 span only 0.2 s but have no long-observed cube
            // beside them, so they keep their class.
            Assert.Equal(new byte[] { 0, 0, 7, 7, 0, 0 }, Run(TransientFilterProcessor.CreateTransientFilter(parameters, null), data, parameters).Classes);
        }

        /// <summary>
        /// This makes 12 points in all; only the pair at x 0 and 0.5 on z 1 exceeds an intensity of
        /// 500, and GpsTime is each point's index.
        /// </summary>
        private string WriteCloudFile()
        {
            // Ground (class 2), a cluster of class 1 with two bright points, an isolated class 1
            // point and a point beyond the extents.
            var points = new List<(double, double, double, ushort, byte)>();
            for (var i = 0; i < 4; i++) points.Add((i * 0.5, 0, 0, 10, 2));
            for (var i = 0; i < 6; i++) points.Add((i * 0.5, 0, 1, (ushort)(i < 2 ? 900 : 100), 1));
            points.Add((30, 30, 30, 100, 1));
            points.Add((500, 0, 0, 100, 1));
            var data = new PointCloudData
            {
                XValues = points.Select(p => p.Item1).ToArray(), YValues = points.Select(p => p.Item2).ToArray(), ZValues = points.Select(p => p.Item3).ToArray(),
                Intensity = points.Select(p => p.Item4).ToArray(), GpsTime = points.Select((p, i) => (double)i).ToArray(),
                Classifications = points.Select(p => p.Item5).ToArray()
            };
            var path = Path.Combine(m_Folder, "in.las");
            Assert.True(LASZFileReadWrite.WriteLASZFile(path, data, Enumerable.Range(0, points.Count).ToArray(), null, false, out var error, out _), error);
            return path;
        }

        /// <summary>
        /// The pipeline array holds the input path, the stage objects given as raw JSON text, and
        /// the output path in an out subfolder that does not exist yet.
        /// </summary>
        private string WritePipeline(string stages)
        {
            var path = Path.Combine(m_Folder, "pipeline.json");
            var input = Path.Combine(m_Folder, "in.las");
            var output = Path.Combine(m_Folder, "out", "cleaned.las");
            File.WriteAllText(path, $"{{ \"pipeline\": [ \"{input}\", {stages}, \"{output}\" ] }}");
            return path;
        }

        /// <summary>
        /// Extents of [-100, 100] on each axis drop (500, 0, 0). The noise stage with isolated 0
        /// then removes the lone point at (30, 30, 30), and the intensity stage gives the two class
        /// 1 points above 500 class 18. Both stages ignore class 2.
        /// </summary>
        private const string s_Stages =
            "{ \"type\": \"garvitor.cleaning.extents\", \"extents\": \"([-100, 100], [-100, 100], [-100, 100])\" }, " +
            "{ \"type\": \"garvitor.filters.noise\", \"step\": 1, \"isolated\": 0, \"ignoredClassifications\": \"2\", \"classifyOrRemove\": \"Remove\" }, " +
            "{ \"type\": \"garvitor.filters.intensity\", \"maxIntensity\": 500, \"ignoredClassifications\": \"2\", \"classifyOrRemove\": \"Classify\", \"removedClassification\": 18 }";

        /// <summary>
        /// The pipeline as DataCleaningProcessor.Process runs it, each stage entered behind its
        /// licence check.
        /// </summary>
        [Fact]
        public void Pipeline_IsReadAndVerified_AndTheKeptPointsAreWrittenWithTheirClassification()
        {
            WriteCloudFile();
            Assert.True(DataCleaningUtilities.ReadPipelineFile(WritePipeline(s_Stages), out var input, out var processes, out var output, out var error), error);
            Assert.True(DataCleaningUtilities.VerifyPipelineData(processes, out var requiredTypes, out var extents, out error), error);
            // The extents entry comes back as extents, not as a process, so only the two filter
            // stages remain.
            Assert.Equal(2, processes.Count);
            Assert.NotNull(extents);

            // The first stage's ignored classes apply at reading, and points outside the extents
            // are not loaded: 12 points were written and 11 are split between active and excluded.
            Assert.True(DataCleaningReadWrites.ReadPointCloud(input, requiredTypes, ClassifierParameters.GetIgnoredClassifications(processes[0].Value), extents,
                out var data, out var classifier, out error), error);
            Assert.Equal(11, classifier.ActiveIndicesCount + classifier.ExcludedIndicesCount);

            // Each stage gets the one shared classifier, so each works on what the stage before it
            // left.
            foreach (var process in processes)
            {
                var stage = LicensedCleaningClassifierFactory.CreateClassifier(DataCleaningUtilities.ProcessStageTypeIDs[process.Key], process.Value, null);
                stage.SetClassifier(classifier);
                Assert.True(RunBehindLicence(stage, ref data, out error), error);
            }

            // Combining brings the excluded ground points back so they are written with the rest.
            classifier.CombineActiveAndExcludedIndices();
            // The test creates the out folder itself before writing to it.
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            Assert.True(DataCleaningReadWrites.WritePointCloud(classifier, input, output, out error), error);

            var written = new DataCleanerPointReader { ReadXYZ = true };
            Assert.True(LASZFileReadWrite.ReadLASZFile(output, written, out _, out error), error);
            // Ten points come out in input order: the four ground points, then the six class 1
            // points, of which the first two now have class 18.
            Assert.Equal(new double[] { 0, 0.5, 1, 1.5, 0, 0.5, 1, 1.5, 2, 2.5 }, written.XValues);
            Assert.Equal(new byte[] { 2, 2, 2, 2, 18, 18, 1, 1, 1, 1 }, written.Classifications);
        }

        /// <summary>
        /// Stage 1 gives bright points class 9 and ignores classes 2 and 9; stage 2 ignores only 9:
        /// between them, as DataCleaningProcessor updates the classifier, class 2 comes back and the
        /// points just given class 9 leave the active list.
        /// </summary>
        [Fact]
        public void BetweenStages_PointsJustGivenAClassTheNextStageIgnoresAreExcluded()
        {
            // Classes 2 and 9 are ignored, so only indices 2, 3 and 4 are active; 2 and 4 are
            // above 500 and get class 9.
            var parameters = new Dictionary<string, string> { ["maxIntensity"] = "500", ["ignoredClassifications"] = "2,9", ["classifyOrRemove"] = "Classify", ["removedClassification"] = "9" };
            var data = Cloud((0, 0, 0), (1, 0, 0), (2, 0, 0), (3, 0, 0), (4, 0, 0));
            data.Intensity = new ushort[] { 900, 10, 900, 10, 900 };
            var classifier = CreateClassifier(new byte[] { 2, 2, 0, 0, 0 }, parameters);
            var stage = LicensedCleaningClassifierFactory.CreateClassifier(ProcessStage.IntensityFilter, parameters, null);
            stage.SetClassifier(classifier);
            Assert.True(RunBehindLicence(stage, ref data, out var error), error);

            // Called with this stage's ignored classes, the next stage's { 9 } and the class just
            // given, the update returns points 0 and 1 to the active list and excludes points 2
            // and 4, leaving 0, 1 and 3.
            classifier.UpdateExcludedIndicesByClassification(stage.ClassificationsIgnored, new byte[] { 9 }, stage.ReclassificationValue);

            // The list is sorted so the check does not depend on the order of the active list.
            Assert.Equal(new[] { 0, 1, 3 }, Active(classifier).OrderBy(i => i));
        }

        [Fact]
        public void Process_StopsAtTheLicenceCheck()
        {
            WriteCloudFile();
            // Run through Process rather than RunBehindLicence, the pipeline stops at the licence
            // check and no output file appears.
            Assert.False(new DataCleaningProcessor(WritePipeline(s_Stages), null).Process(out var error));
            Assert.Contains("No licence for DataCleaning", error);
            Assert.False(File.Exists(Path.Combine(m_Folder, "out", "cleaned.las")));
        }

        [Fact]
        public void Process_WritesToAnOutputFileNameWithoutAFolder()
        {
            var input = WriteCloudFile();
            // A bare file name resolves against the working directory rather than the test folder,
            // so the finally block deletes it, and the GUID keeps separate runs apart. With only
            // the extents crop and no filter stage, Process succeeds here, and extents on two axes
            // are accepted.
            var output = $"cleaned-{Guid.NewGuid():N}.las";
            var path = Path.Combine(m_Folder, "crop.json");
            File.WriteAllText(path, $"{{ \"pipeline\": [ \"{input}\", {{ \"type\": \"garvitor.cleaning.extents\", \"extents\": \"([-100, 100], [-100, 100])\" }}, \"{output}\" ] }}");
            try
            {
                Assert.True(new DataCleaningProcessor(path, null).Process(out var error), error);
                Assert.True(File.Exists(output));
            }
            finally
            {
                File.Delete(output);
            }
        }

        /// <summary>
        /// Type names match case-sensitively: lowercase sor is unknown, while SOR without
        /// neighbours fails its own check. A negative time window and extents whose minimum exceeds
        /// the maximum also fail, and each message is compared exactly.
        /// </summary>
        [Theory]
        [InlineData("{ \"type\": \"garvitor.filters.sor\", \"neighbours\": 8, \"threshold\": 1 }", "Unidentifed process type in processing file.")]
        [InlineData("{ \"type\": \"garvitor.filters.SOR\", \"threshold\": 1 }", "Invalid SOR Filter parameters.")]
        [InlineData("{ \"type\": \"garvitor.filters.transient\", \"timeWindow\": -1 }", "Invalid Transient Filter parameters.")]
        [InlineData("{ \"type\": \"garvitor.cleaning.extents\", \"extents\": \"([5, 1], [0, 1])\" }", "Invalid extents.")]
        public void Verification_ReportsABadStage(string stage, string expectedError)
        {
            // These files read without error, and only verification catches the bad stage.
            Assert.True(DataCleaningUtilities.ReadPipelineFile(WritePipeline(stage), out _, out var processes, out _, out var error), error);
            Assert.False(DataCleaningUtilities.VerifyPipelineData(processes, out _, out _, out error));
            Assert.Equal(expectedError, error);
        }

        /// <summary>
        /// A missing pipeline array, a first entry that is not a path string, a stage without a
        /// type and a parameter given as an array each fail at reading; each is matched by part of
        /// its message.
        /// </summary>
        [Theory]
        [InlineData("{ \"stages\": [] }", "\"pipeline\" array")]
        [InlineData("{ \"pipeline\": [ { \"type\": \"garvitor.filters.noise\" }, \"out.las\" ] }", "input file path")]
        [InlineData("{ \"pipeline\": [ \"in.las\", { \"step\": 2 }, \"out.las\" ] }", "no \"type\"")]
        [InlineData("{ \"pipeline\": [ \"in.las\", { \"type\": \"garvitor.filters.noise\", \"step\": [1] }, \"out.las\" ] }", "string, number or boolean")]
        public void PipelineReader_ReportsAFileItCannotRead(string json, string expectedError)
        {
            var path = Path.Combine(m_Folder, "bad.json");
            File.WriteAllText(path, json);
            Assert.False(DataCleaningUtilities.ReadPipelineFile(path, out _, out _, out _, out var error));
            Assert.Contains(expectedError, error);
        }
    }
}
