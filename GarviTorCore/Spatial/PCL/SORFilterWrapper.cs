using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Statistical outlier removal: each point's mean distance to its k nearest neighbours is
    /// compared with the mean μ and standard deviation σ of those means over all points; points
    /// whose mean exceeds μ + multiplier·σ are outliers.
    /// </summary>
    public class SORFilterWrapper : PCLFilter
    {
        private readonly int m_NeighboursToFind;
        private readonly double m_StandardDeviationMultiplier;

        public SORFilterWrapper(int neighboursToFind, double standardDeviationMultiplier)
        {
            m_NeighboursToFind = neighboursToFind;
            m_StandardDeviationMultiplier = standardDeviationMultiplier;
        }

        public bool ApplyFilter(double[] x, double[] y, double[] z, int[] activeIndices, int activeIndicesCount,
            MessageReporter progressReporter, MessageReporter debugReporter, ref int[] retainedIndices, ref int retainedIndicesCount, ref string errorMessage) =>
            Run(x, y, z, activeIndices, activeIndicesCount, progressReporter, debugReporter, ref retainedIndices, out retainedIndicesCount, out errorMessage);

        protected override bool[] FindRetainedPositions(KdTree tree, MessageReporter progressReporter, out string errorMessage)
        {
            errorMessage = "";
            if (m_NeighboursToFind < 1)
            {
                errorMessage = "At least one neighbour is needed.";
                return null;
            }

            var positions = new List<int>();
            var distances = new List<double>();
            var meanDistances = new double[tree.Count];
            for (var i = 0; i < tree.Count; i++)
            {
                // The nearest result is the point itself, so one more is asked for and it is skipped.
                tree.NearestKSearch(tree.X(i), tree.Y(i), tree.Z(i), m_NeighboursToFind + 1, positions, distances);
                var sum = 0.0;
                var found = 0;
                for (var j = 0; j < positions.Count; j++)
                {
                    if (positions[j] == i)
                    {
                        continue;
                    }
                    sum += Math.Sqrt(distances[j]);
                    found++;
                }
                meanDistances[i] = found > 0 ? sum / found : 0;
            }

            var mean = meanDistances.Average();
            var variance = tree.Count > 1 ? meanDistances.Sum(d => (d - mean) * (d - mean)) / (tree.Count - 1) : 0;
            var threshold = mean + m_StandardDeviationMultiplier * Math.Sqrt(variance);
            return meanDistances.Select(d => d <= threshold).ToArray();
        }
    }
}
