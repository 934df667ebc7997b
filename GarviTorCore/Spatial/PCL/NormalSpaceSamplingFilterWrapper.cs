/*
 * Draws a sample of points spread evenly across surface-normal directions. FindRetainedPositions
 * receives a k-d tree over the active points from the base Run. It estimates each point's normal
 * with EstimateNormal, from either a radius search or a k-nearest search. Bin maps that normal to
 * a cell of an X×Y×Z grid over [-1, 1]. Each non-empty bin is then shuffled with a fixed seed, and
 * the bins give up one point each in turn until the sample size is reached.
 */
using System;
using System.Collections.Generic;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Normal space sampling: surface normals are estimated from each point's neighbours (within a
    /// search radius, or its k nearest), binned by their X, Y and Z components, and the sample is
    /// drawn from the bins in turn, so that every normal direction is represented evenly.
    /// </summary>
    public class NormalSpaceSamplingFilterWrapper : PCLFilter
    {
        /// <summary>
        /// Exactly one of this and m_NeighboursToFind must be set; it picks the neighbour search
        /// used for normals.
        /// </summary>
        private readonly double? m_SearchRadius;
        private readonly int? m_NeighboursToFind;
        private readonly int m_SampleSize;
        private readonly int m_XBins;
        private readonly int m_YBins;
        private readonly int m_ZBins;

        public NormalSpaceSamplingFilterWrapper(double? searchRadius, int? neighboursToFind, int sampleSize, int xBins, int yBins, int zBins)
        {
            m_SearchRadius = searchRadius;
            m_NeighboursToFind = neighboursToFind;
            m_SampleSize = sampleSize;
            m_XBins = xBins;
            m_YBins = yBins;
            m_ZBins = zBins;
        }

        public bool ApplyFilter(double[] x, double[] y, double[] z, int[] activeIndices, int activeIndicesCount,
            MessageReporter progressReporter, MessageReporter debugReporter, ref int[] retainedIndices, ref int retainedIndicesCount, out string errorMessage) =>
            Run(x, y, z, activeIndices, activeIndicesCount, progressReporter, debugReporter, ref retainedIndices, out retainedIndicesCount, out errorMessage);

        protected override bool[] FindRetainedPositions(KdTree tree, MessageReporter progressReporter, out string errorMessage)
        {
            errorMessage = "";
            // Both set or both unset fails with null, so the base Run reports the error.
            if (m_SearchRadius.HasValue == m_NeighboursToFind.HasValue)
            {
                errorMessage = "Normals need either a search radius or a number of neighbours.";
                return null;
            }

            var keep = new bool[tree.Count];
            // A sample at least as large as the cloud keeps every point and skips normal
            // estimation.
            if (m_SampleSize >= tree.Count)
            {
                Array.Fill(keep, true);
                return keep;
            }

            progressReporter?.Invoke("Estimating normals...");
            var binCount = m_XBins * m_YBins * m_ZBins;
            // Points whose normal cannot be estimated share one extra bin.
            var bins = new List<int>[binCount + 1];
            var positions = new List<int>();
            var distances = new List<double>();
            for (var i = 0; i < tree.Count; i++)
            {
                if (m_SearchRadius.HasValue)
                {
                    tree.RadiusSearch(tree.X(i), tree.Y(i), tree.Z(i), m_SearchRadius.Value, positions, distances);
                }
                else
                {
                    tree.NearestKSearch(tree.X(i), tree.Y(i), tree.Z(i), m_NeighboursToFind.Value, positions, distances);
                }

                // Normals that cannot be estimated go to index binCount, the extra last slot of
                // bins.
                var bin = EstimateNormal(tree, i, positions, out var normal) ? Bin(normal) : binCount;
                (bins[bin] ??= new List<int>()).Add(i);
            }

            // Each bin is shuffled, then the bins give up one point each in turn.
            var random = new Random(0);
            var queues = new List<Queue<int>>();
            foreach (var bin in bins)
            {
                if (bin == null)
                {
                    continue;
                }
                // Fisher–Yates shuffle; seed 0 makes the same cloud and settings always yield the
                // same sample.
                for (var i = bin.Count - 1; i > 0; i--)
                {
                    var j = random.Next(i + 1);
                    (bin[i], bin[j]) = (bin[j], bin[i]);
                }
                queues.Add(new Queue<int>(bin));
            }

            var sampled = 0;
            // The sample size is below tree.Count here, so the queues hold enough points for this
            // loop to end; the inner check stops it partway through a round.
            while (sampled < m_SampleSize)
            {
                foreach (var queue in queues)
                {
                    if (sampled < m_SampleSize && queue.Count > 0)
                    {
                        keep[queue.Dequeue()] = true;
                        sampled++;
                    }
                }
            }
            return keep;
        }

        private int Bin(double[] normal)
        {
            // Maps a component in [-1, 1] onto bins equal slices, clamping the ends. With 4 bins,
            // 0.3 gives floor(1.3 × 4 / 2) = 2, and 1.0 gives 4, clamped to 3.
            int Component(double value, int bins) => Math.Min(bins - 1, Math.Max(0, (int)Math.Floor((value + 1.0) * bins / 2.0)));
            // X varies fastest: index = x + XBins × (y + YBins × z), which runs from 0 to binCount
            // - 1.
            return Component(normal[0], m_XBins) + m_XBins * (Component(normal[1], m_YBins) + m_YBins * Component(normal[2], m_ZBins));
        }

        /// <summary>
        /// The normal of the plane fitted to the neighbours (the eigenvector of the smallest
        /// eigenvalue of their covariance), turned to face the viewpoint at the origin. False when
        /// fewer than three neighbours were found.
        /// </summary>
        private static bool EstimateNormal(KdTree tree, int position, List<int> neighbours, out double[] normal)
        {
            normal = null;
            // Fewer than three points cannot fix a plane.
            if (neighbours.Count < 3)
            {
                return false;
            }

            double mx = 0, my = 0, mz = 0;
            foreach (var n in neighbours)
            {
                mx += tree.X(n);
                my += tree.Y(n);
                mz += tree.Z(n);
            }
            mx /= neighbours.Count;
            my /= neighbours.Count;
            mz /= neighbours.Count;

            var covariance = new double[3, 3];
            foreach (var n in neighbours)
            {
                var d = new[] { tree.X(n) - mx, tree.Y(n) - my, tree.Z(n) - mz };
                for (var r = 0; r < 3; r++)
                {
                    for (var c = 0; c < 3; c++)
                    {
                        // The sum is not divided by the count; scaling does not change the
                        // eigenvectors, so the normal is the same.
                        covariance[r, c] += d[r] * d[c];
                    }
                }
            }

            normal = SymmetricEigen.SmallestEigenvector(covariance);
            // This is the dot product of the normal with the vector from the point to the origin.
            // When it is negative the normal is flipped so that it faces the origin; a point at
            // the origin is left as is.
            if (normal[0] * -tree.X(position) + normal[1] * -tree.Y(position) + normal[2] * -tree.Z(position) < 0)
            {
                normal[0] = -normal[0];
                normal[1] = -normal[1];
                normal[2] = -normal[2];
            }
            return true;
        }
    }
}
