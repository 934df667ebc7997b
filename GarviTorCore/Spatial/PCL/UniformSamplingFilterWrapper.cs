/*
 * Thins a cloud to one point per occupied cubic voxel. The grid is anchored at the cloud's minimum
 * corner, and each point is binned by flooring its offset divided by the voxel size. The point
 * with the smallest squared distance to its voxel's centre is kept. The returned flags are indexed
 * by tree position; a null result comes with an error message.
 */
using System;
using System.Collections.Generic;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Uniform sampling: a voxel grid of the given size, keeping in each occupied voxel the point
    /// nearest the voxel's centre.
    /// </summary>
    public class UniformSamplingFilterWrapper : PCLFilter
    {
        private readonly double m_VoxelSize;

        public UniformSamplingFilterWrapper(double voxelSize)
        {
            m_VoxelSize = voxelSize;
        }

        public bool ApplyFilter(double[] x, double[] y, double[] z, int[] activeIndices, int activeIndicesCount,
            MessageReporter progressReporter, MessageReporter debugReporter, ref int[] retainedIndices, out int retainedIndicesCount, out string errorMessage) =>
            Run(x, y, z, activeIndices, activeIndicesCount, progressReporter, debugReporter, ref retainedIndices, out retainedIndicesCount, out errorMessage);

        protected override bool[] FindRetainedPositions(KdTree tree, MessageReporter progressReporter, out string errorMessage)
        {
            errorMessage = "";
            // The size divides every offset below, so zero or a negative size is rejected before
            // any binning.
            if (m_VoxelSize <= 0)
            {
                errorMessage = "The voxel size must be greater than zero.";
                return null;
            }

            // Anchoring at the minimum corner keeps every offset non-negative, so voxel indices
            // start at zero. For an empty tree the minima stay at MaxValue, but no loop body runs.
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            for (var i = 0; i < tree.Count; i++)
            {
                minX = Math.Min(minX, tree.X(i));
                minY = Math.Min(minY, tree.Y(i));
                minZ = Math.Min(minZ, tree.Z(i));
            }

            var nearest = new Dictionary<(long, long, long), (int Position, double Distance)>();
            for (var i = 0; i < tree.Count; i++)
            {
                // Example: size 0.5, minX 1.0, x 2.3 gives cx = floor(1.3 / 0.5) = 2, a voxel
                // centre of 1.0 + 2.5 · 0.5 = 2.25, and dx = 0.05.
                var cx = (long)Math.Floor((tree.X(i) - minX) / m_VoxelSize);
                var cy = (long)Math.Floor((tree.Y(i) - minY) / m_VoxelSize);
                var cz = (long)Math.Floor((tree.Z(i) - minZ) / m_VoxelSize);
                var dx = tree.X(i) - (minX + (cx + 0.5) * m_VoxelSize);
                var dy = tree.Y(i) - (minY + (cy + 0.5) * m_VoxelSize);
                var dz = tree.Z(i) - (minZ + (cz + 0.5) * m_VoxelSize);
                // Squared distance is enough for choosing the nearest, so no square root is taken.
                var distance = dx * dx + dy * dy + dz * dz;
                var key = (cx, cy, cz);
                // The strict comparison keeps the earlier tree position when two points tie.
                if (!nearest.TryGetValue(key, out var best) || distance < best.Distance)
                {
                    nearest[key] = (i, distance);
                }
            }

            // Positions never recorded as a voxel's nearest stay false.
            var keep = new bool[tree.Count];
            foreach (var voxel in nearest.Values)
            {
                keep[voxel.Position] = true;
            }
            return keep;
        }
    }
}
