/*
 * Runs four point-cloud cleaning stages (uniform space, SOR, radius outlier and normal space)
 * behind their licence check through StageTestHelpers.Run. Each test then checks the surviving
 * indices and the classes on small clouds whose expected result can be worked out by hand. A
 * theory checks that bad parameter sets fail both verification and creation.
 */
using System.Collections.Generic;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Tools.NormalSpaceFilter.Common;
using GarviTor.Tools.RadiusOutlierFilter.Common;
using GarviTor.Tools.SORFilter.Common;
using GarviTor.Tools.UniformSpaceFilter.Common;
using Xunit;
using static GarviTor.Tests.StageTestHelpers;

namespace GarviTor.Tests
{
    public class PclStageTests
    {
        /// <summary>
        /// Points in i-major order, so point (i, j) has index i * ny + j; a 5 x 5 grid puts (2, 2)
        /// at 12.
        /// </summary>
        private static IEnumerable<(double, double, double)> Grid(int nx, int ny, System.Func<int, int, (double, double, double)> at) =>
            Enumerable.Range(0, nx).SelectMany(i => Enumerable.Range(0, ny).Select(j => at(i, j)));

        [Fact]
        public void UniformSpace_KeepsThePointNearestEachVoxelCentre()
        {
            var parameters = new Dictionary<string, string> { ["voxelSize"] = "1", ["classifyOrRemove"] = "Remove" };
            // The first three points share the voxel [0, 1)³ with centre 0.5. Their distances to
            // it are 0.866, 0.173 and 0.693, so index 1 is kept. Point 3 is alone in its voxel and
            // kept.
            var data = Cloud((0, 0, 0), (0.4, 0.4, 0.4), (0.9, 0.9, 0.9), (5.2, 5.2, 5.2));

            var (active, _) = Run(UniformSpaceFilterProcessor.CreateUniformSpaceFilter(parameters, _ => { }), data, parameters);

            Assert.Equal(new[] { 1, 3 }, active);
        }

        [Fact]
        public void UniformSpace_RunsWithoutAProgressCallback()
        {
            var parameters = new Dictionary<string, string> { ["voxelSize"] = "1", ["classifyOrRemove"] = "Remove" };
            var data = Cloud((0, 0, 0), (0.4, 0.4, 0.4), (5.2, 5.2, 5.2));

            // A null progress callback must not break the run.
            Assert.Equal(new[] { 1, 2 }, Run(UniformSpaceFilterProcessor.CreateUniformSpaceFilter(parameters, null), data, parameters).Active);
        }

        [Fact]
        public void SOR_ReclassifiesTheStatisticalOutlierOnly()
        {
            var parameters = new Dictionary<string, string> { ["neighbours"] = "4", ["threshold"] = "1", ["classifyOrRemove"] = "Classify" };
            // A flat 5 x 5 grid (indices 0 to 24) plus one point 10 above its centre at index 25.
            var data = Cloud(Grid(5, 5, (i, j) => (i, j, 0)).Append((2, 2, 10)).ToArray());

            var (active, classes) = Run(SORFilterProcessor.CreateSORFilter(parameters, null), data, parameters);

            // Classify mode removes nothing, so all 26 points stay active.
            Assert.Equal(26, active.Length);
            // Only the lifted point, the last index, gets class 7.
            Assert.Equal(Enumerable.Repeat((byte)0, 25).Append((byte)7), classes);
        }

        [Fact]
        public void RadiusOutlier_KeepsPointsWithAtLeastTheNeededNeighbours()
        {
            var parameters = new Dictionary<string, string> { ["radius"] = "0.5", ["neighbours"] = "2", ["classifyOrRemove"] = "Remove" };
            // Points 0 to 2 each have two others within 0.5 (0.3 and 0.42 apart). Points 3 and 4
            // have only each other, and point 5 has none, so only the first three keep two
            // neighbours.
            var data = Cloud((0, 0, 0), (0.3, 0, 0), (0, 0.3, 0), (5, 5, 5), (5.3, 5, 5), (9, 9, 9));

            var (active, _) = Run(RadiusOutlierFilterProcessor.CreateRadiusOutlierFilter(parameters, null), data, parameters);

            Assert.Equal(new[] { 0, 1, 2 }, active);
        }

        [Fact]
        public void RadiusOutlier_ReadsAPointDecimalRadiusOnACommaDecimalMachine()
        {
            // Under de-DE, '.' is a group separator, so reading "0.5" with the current culture
            // would give 5. Point 3 at distance 3 would then gain neighbours and stay, so this
            // test passes only when the radius is read as 0.5.
            OnACommaDecimalMachine(() =>
            {
                var parameters = new Dictionary<string, string> { ["radius"] = "0.5", ["neighbours"] = "2", ["classifyOrRemove"] = "Remove" };
                var data = Cloud((0, 0, 0), (0.3, 0, 0), (0, 0.3, 0), (3, 0, 0));

                Assert.Equal(new[] { 0, 1, 2 }, Run(RadiusOutlierFilterProcessor.CreateRadiusOutlierFilter(parameters, null), data, parameters).Active);
            });
        }

        [Fact]
        public void NormalSpace_SamplesEvenlyAcrossNormalDirections()
        {
            var parameters = new Dictionary<string, string> { ["neighbours"] = "5", ["sampleSize"] = "18", ["classifyOrRemove"] = "Remove" };
            var floor = Grid(10, 10, (i, j) => (i, j, -5));
            var wall = Grid(3, 3, (i, j) => (20, i, j));
            // Indices 0 to 99 are the flat floor at Z -5, and 100 to 108 are a 3 x 3 wall in the
            // plane X = 20.
            var data = Cloud(floor.Concat(wall).ToArray());

            var (active, _) = Run(NormalSpaceFilterProcessor.CreateNormalSpaceFilter(parameters, null), data, parameters);

            Assert.Equal(18, active.Length);
            // All nine wall points must be among the 18 kept, so the other nine come from the
            // floor.
            Assert.Equal(Enumerable.Range(100, 9), active.Where(i => i >= 100));
        }

        [Theory]
        [InlineData("uniform", "voxelSize", "0", "classifyOrRemove", "Remove")]
        [InlineData("sor", "neighbours", "4", "classifyOrRemove", "Remove")]
        [InlineData("sor", "neighbours", "0", "threshold", "1")]
        [InlineData("radius", "radius", "0", "neighbours", "2")]
        [InlineData("radius", "radius", "1", "classifyOrRemove", "Remove")]
        [InlineData("normal", "searchRadius", "1", "neighbours", "5")]
        [InlineData("normal", "xBins", "0", "sampleSize", "10")]
        public void BadParameters_AreRejectedByVerificationAndCreation(string stage, string key1, string value1, string key2, string value2)
        {
            // Each case gives two parameters, with either a zero value or a parameter the working
            // tests supply left out.
            var parameters = new Dictionary<string, string> { [key1] = value1, [key2] = value2 };
            switch (stage)
            {
                case "uniform":
                    Assert.False(UniformSpaceFilterProcessor.UniformSpaceFilterParameterVerification(parameters));
                    Assert.Null(UniformSpaceFilterProcessor.CreateUniformSpaceFilter(parameters, null));
                    break;
                case "sor":
                    Assert.False(SORFilterProcessor.SORFilterParameterVerification(parameters));
                    Assert.Null(SORFilterProcessor.CreateSORFilter(parameters, null));
                    break;
                case "radius":
                    Assert.False(RadiusOutlierFilterProcessor.RadiusOutlierFilterParameterVerification(parameters));
                    Assert.Null(RadiusOutlierFilterProcessor.CreateRadiusOutlierFilter(parameters, null));
                    break;
                default:
                    Assert.False(NormalSpaceFilterProcessor.NormalSpaceFilterParameterVerification(parameters));
                    Assert.Null(NormalSpaceFilterProcessor.CreateNormalSpaceFilter(parameters, null));
                    break;
            }
        }
    }
}
