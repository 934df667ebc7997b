using System.Collections.Generic;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Radius outlier removal: a point is kept when at least the minimum number of other points lie
    /// within the search radius of it.
    /// </summary>
    public class RadiusOutlierFilterWrapper : PCLFilter
    {
        private readonly double m_SearchRadius;
        private readonly int m_MinimumNeighbours;

        public RadiusOutlierFilterWrapper(double searchRadius, int minimumNeighbours)
        {
            m_SearchRadius = searchRadius;
            m_MinimumNeighbours = minimumNeighbours;
        }

        public bool ApplyFilter(double[] x, double[] y, double[] z, int[] activeIndices, int activeIndicesCount,
            MessageReporter progressReporter, MessageReporter debugReporter, ref int[] retainedIndices, ref int retainedIndicesCount, out string errorMessage) =>
            Run(x, y, z, activeIndices, activeIndicesCount, progressReporter, debugReporter, ref retainedIndices, out retainedIndicesCount, out errorMessage);

        protected override bool[] FindRetainedPositions(KdTree tree, MessageReporter progressReporter, out string errorMessage)
        {
            errorMessage = "";
            var positions = new List<int>();
            var distances = new List<double>();
            var keep = new bool[tree.Count];
            for (var i = 0; i < tree.Count; i++)
            {
                tree.RadiusSearch(tree.X(i), tree.Y(i), tree.Z(i), m_SearchRadius, positions, distances);
                // The search finds the point itself too.
                keep[i] = positions.Count - 1 >= m_MinimumNeighbours;
            }
            return keep;
        }
    }
}
