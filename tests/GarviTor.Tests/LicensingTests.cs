/*
 * Calls the public, licence-checked DoProcessing without a licence and expects it to refuse,
 * naming the tool and the licence error code. It also checks that the classifier is untouched, so
 * the refusal comes before any filtering.
 */
using System.Collections.Generic;
using GarviTor.Spatial;
using GarviTor.Tools.ElevationFilter.Common;
using Xunit;

namespace GarviTor.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void LicensedDoProcessing_RefusesWithTheRuntimeMessage_AndLeavesThePointsAlone()
        {
            var parameters = new Dictionary<string, string> { ["minElevation"] = "5", ["classifyOrRemove"] = "Remove" };
            var data = new PointCloudData { ZValues = new double[] { 0, 10 } };
            var classifier = StageTestHelpers.CreateClassifier(new byte[2], parameters);
            var stage = ElevationFilterProcessor.CreateElevationFilter(parameters, null);
            stage.SetClassifier(classifier);
            var error = "";

            Assert.False(stage.DoProcessing(null, "2024-06-01", ref data, ref error));
            Assert.Contains("No licence for ElevationFilter_CLI", error);
            Assert.Contains("CodeMeter error 200", error);
            // Both points stay active, although minElevation 5 with Remove could otherwise have
            // acted on the point at Z 0.
            Assert.Equal(2, classifier.ActiveIndicesCount);
        }
    }
}
