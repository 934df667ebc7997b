/*
 * Tests the time, intensity and elevation cleaning stages one at a time, each in the same order: a
 * parameter dictionary of strings, a PointCloudData holding only the field the stage reads, a
 * classifier from CreateClassifier over the starting classes and the same parameters, the stage
 * from its processor's factory, SetClassifier, then RunBehindLicence. Results are read back as the
 * classifier's active indices after Remove and as its Classifications array after Classify. The
 * last theory checks that both parameter verification and the factory refuse the same bad
 * dictionaries.
 */
using System.Collections.Generic;
using GarviTor.Spatial;
using GarviTor.Tools.ElevationFilter.Common;
using GarviTor.Tools.IntensityFilter.Common;
using GarviTor.Tools.TimeFilter.Common;
using Xunit;
using static GarviTor.Tests.StageTestHelpers;

namespace GarviTor.Tests
{
    public class CleaningStageTests
    {
        [Fact]
        public void TimeFilter_In_RemovesPointsOutsideTheWindow()
        {
            // Both bounds are inclusive: of the times 10 to 15, only 11, 12 and 13 stay in the
            // active list, and 10, 14 and 15 are removed.
            var parameters = new Dictionary<string, string> { ["minTime"] = "11", ["maxTime"] = "13", ["segmentationType"] = "In", ["classifyOrRemove"] = "Remove" };
            var data = new PointCloudData { GpsTime = new double[] { 10, 11, 12, 13, 14, 15 } };
            var classifier = CreateClassifier(new byte[6], parameters);
            var stage = TimeFilterProcessor.CreateTimeFilter(parameters, null);
            // The classifier is set before the run because the results are read from it
            // afterwards, not from the stage.
            stage.SetClassifier(classifier);

            Assert.True(RunBehindLicence(stage, ref data, out _));
            Assert.Equal(new[] { 1, 2, 3 }, Active(classifier));
        }

        [Fact]
        public void TimeFilter_OutRelative_ReclassifiesPointsInsideTheShiftedWindow()
        {
            // With Relative the window counts from the cloud's starting time, 10 (its first and
            // lowest), so 1 to 2 becomes 11 to 12, and Out marks the points inside it, indices 1
            // and 2, with class 9.
            var parameters = new Dictionary<string, string>
            {
                ["minTime"] = "1", ["maxTime"] = "2", ["segmentationType"] = "Out", ["timeType"] = "Relative",
                ["classifyOrRemove"] = "Classify", ["removedClassification"] = "9"
            };
            var data = new PointCloudData { GpsTime = new double[] { 10, 11, 12, 13 } };
            var classifier = CreateClassifier(new byte[4], parameters);
            var stage = TimeFilterProcessor.CreateTimeFilter(parameters, null);
            stage.SetClassifier(classifier);

            Assert.True(RunBehindLicence(stage, ref data, out _));
            Assert.Equal(new byte[] { 0, 9, 9, 0 }, classifier.Classifications);
            // Classify only changes classes, so all four points stay active.
            Assert.Equal(4, classifier.ActiveIndicesCount);
        }

        [Fact]
        public void IntensityFilter_LeavesIgnoredClassificationsAlone()
        {
            // Class 2 is held out of the active list before the stage runs; of the class 1
            // intensities only 150 lies in 100 to 200, so indices 0 and 2 are removed and index 1
            // stays.
            var parameters = new Dictionary<string, string> { ["minIntensity"] = "100", ["maxIntensity"] = "200", ["ignoredClassifications"] = "2", ["classifyOrRemove"] = "Remove" };
            var data = new PointCloudData { Intensity = new ushort[] { 50, 150, 250, 150, 300 } };
            var classifier = CreateClassifier(new byte[] { 1, 1, 1, 2, 2 }, parameters);
            var stage = IntensityFilterProcessor.CreateIntensityFilter(parameters, null);
            stage.SetClassifier(classifier);

            Assert.True(RunBehindLicence(stage, ref data, out _));
            Assert.Equal(new[] { 1 }, Active(classifier));
            // Combining brings back the excluded class 2 points 3 and 4 untouched, even though 300
            // at index 4 is outside the range.
            classifier.CombineActiveAndExcludedIndices();
            Assert.Equal(new[] { 1, 3, 4 }, Active(classifier));
        }

        [Fact]
        public void ElevationFilter_ClassifiesPointsBelowTheMinimumWithTheDefaultClass()
        {
            // No removedClassification is given, so the point at 0, below 5, gets the default
            // class 7, while the point at exactly 5 keeps class 1, so the minimum is inclusive.
            var parameters = new Dictionary<string, string> { ["minElevation"] = "5", ["classifyOrRemove"] = "Classify" };
            var data = new PointCloudData { ZValues = new double[] { 0, 5, 10 } };
            var classifier = CreateClassifier(new byte[] { 1, 1, 1 }, parameters);
            var stage = ElevationFilterProcessor.CreateElevationFilter(parameters, null);
            stage.SetClassifier(classifier);

            Assert.True(RunBehindLicence(stage, ref data, out _));
            Assert.Equal(new byte[] { 7, 1, 1 }, classifier.Classifications);
        }

        [Fact]
        public void ElevationFilter_ReadsAPointDecimalLimitOnACommaDecimalMachine()
        {
            // The limit 1.5 must be read with a point decimal whatever the current culture; only
            // then is Z 1 below it and Z 2 above it, giving { 7, 1, 1 }.
            OnACommaDecimalMachine(() =>
            {
                var parameters = new Dictionary<string, string> { ["minElevation"] = "1.5", ["classifyOrRemove"] = "Classify" };
                var data = new PointCloudData { ZValues = new double[] { 1, 2, 10 } };
                var classifier = CreateClassifier(new byte[] { 1, 1, 1 }, parameters);
                var stage = ElevationFilterProcessor.CreateElevationFilter(parameters, null);
                stage.SetClassifier(classifier);

                Assert.True(RunBehindLicence(stage, ref data, out _));
                Assert.Equal(new byte[] { 7, 1, 1 }, classifier.Classifications);
            });
        }

        [Fact]
        public void Stage_WithNoActivePoints_ReportsAnError()
        {
            // Ignoring class 1 when every point has class 1 leaves the active list empty, and the
            // run reports this message and returns false.
            var parameters = new Dictionary<string, string> { ["minElevation"] = "5", ["ignoredClassifications"] = "1" };
            var data = new PointCloudData { ZValues = new double[] { 0, 10 } };
            var stage = ElevationFilterProcessor.CreateElevationFilter(parameters, null);
            stage.SetClassifier(CreateClassifier(new byte[] { 1, 1 }, parameters));

            Assert.False(RunBehindLicence(stage, ref data, out var error));
            Assert.Equal("No cloud points to process.", error);
        }

        /// <summary>
        /// Each row holds one value the stage must refuse: equal minimum and maximum times, a
        /// segmentation type spelt Inside, a maximum intensity of 70000, past the ushort range, an
        /// unknown classifyOrRemove value, a minimum elevation above the maximum, a class of 300, a
        /// non-numeric ignored class and an unknown key.
        /// </summary>
        [Theory]
        [InlineData("time", "minTime", "5", "maxTime", "5")]
        [InlineData("time", "segmentationType", "Inside", "maxTime", "5")]
        [InlineData("intensity", "minIntensity", "5", "maxIntensity", "70000")]
        [InlineData("intensity", "minIntensity", "5", "classifyOrRemove", "Delete")]
        [InlineData("elevation", "minElevation", "10", "maxElevation", "5")]
        [InlineData("elevation", "minElevation", "1", "removedClassification", "300")]
        [InlineData("elevation", "minElevation", "1", "ignoredClassifications", "2,x")]
        [InlineData("elevation", "minElevation", "1", "unknownKey", "1")]
        public void BadParameters_AreRejectedByVerificationAndCreation(string stage, string key1, string value1, string key2, string value2)
        {
            var parameters = new Dictionary<string, string> { [key1] = value1, [key2] = value2 };
            switch (stage)
            {
                case "time":
                    Assert.False(TimeFilterProcessor.TimeFilterParameterVerification(parameters));
                    Assert.Null(TimeFilterProcessor.CreateTimeFilter(parameters, null));
                    break;
                case "intensity":
                    Assert.False(IntensityFilterProcessor.IntensityFilterParameterVerification(parameters));
                    Assert.Null(IntensityFilterProcessor.CreateIntensityFilter(parameters, null));
                    break;
                default:
                    Assert.False(ElevationFilterProcessor.ElevationFilterParameterVerification(parameters));
                    Assert.Null(ElevationFilterProcessor.CreateElevationFilter(parameters, null));
                    break;
            }
        }
    }
}
