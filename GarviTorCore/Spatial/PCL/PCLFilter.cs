using System;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Base of the point cloud filters. A filter works on the active points (the first count
    /// entries of the active index array) and hands back the positions in that active list of the
    /// points it keeps, in ascending order.
    /// </summary>
    public abstract class PCLFilter : IDisposable
    {
        public delegate void MessageReporter(string message);

        public void Dispose()
        {
        }

        /// <summary>
        /// Checks the inputs, then lets FindRetainedPositions fill the retained positions.
        /// </summary>
        protected bool Run(double[] x, double[] y, double[] z, int[] activeIndices, int activeIndicesCount,
            MessageReporter progressReporter, MessageReporter debugReporter, ref int[] retainedIndices, out int retainedIndicesCount, out string errorMessage)
        {
            errorMessage = "";
            retainedIndicesCount = 0;
            if (x == null || y == null || z == null || x.Length != y.Length || x.Length != z.Length)
            {
                errorMessage = "The point cloud needs X, Y and Z values of equal length.";
                return false;
            }
            if (activeIndices == null || activeIndicesCount < 0 || activeIndicesCount > activeIndices.Length)
            {
                errorMessage = "Invalid active point indices.";
                return false;
            }

            if (retainedIndices == null || retainedIndices.Length < activeIndicesCount)
            {
                retainedIndices = new int[activeIndicesCount];
            }

            if (activeIndicesCount == 0)
            {
                return true;
            }

            var tree = new KdTree(x, y, z, activeIndices, activeIndicesCount);
            debugReporter?.Invoke($"Neighbour search built over {activeIndicesCount:n0} points.");
            var keep = FindRetainedPositions(tree, progressReporter, out errorMessage);
            if (keep == null)
            {
                return false;
            }

            for (var i = 0; i < keep.Length; i++)
            {
                if (keep[i])
                {
                    retainedIndices[retainedIndicesCount++] = i;
                }
            }

            progressReporter?.Invoke($"{retainedIndicesCount:n0} of {activeIndicesCount:n0} points retained by the filter.");
            return true;
        }

        /// <summary>
        /// One flag per tree position, true where the point is kept; null on failure.
        /// </summary>
        protected abstract bool[] FindRetainedPositions(KdTree tree, MessageReporter progressReporter, out string errorMessage);
    }
}
