/*
 * Groups points into DBSCAN clusters. It builds a k-d tree over their coordinates and grows each
 * cluster breadth-first from a core point not yet visited. Epsilon and MinimumPoints must be set
 * before Run is called. Each point carries two flags: visited means its neighbourhood has been
 * examined, and assigned means it already belongs to a cluster. Because of these flags, a border
 * point joins only the first cluster that reaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Spatial.PCL;

namespace GarviTor.Filters.ClusterExtraction
{
    /// <summary>
    /// Density clustering (DBSCAN): a point with at least MinimumPoints points (itself included)
    /// within Epsilon is a core point; clusters are the core points joined through each other's
    /// neighbourhoods, with the points they reach. Points reached by no core point are noise and
    /// belong to no cluster.
    /// </summary>
    public class ClusterSearch<T> where T : PointCloudPoint
    {
        private readonly List<T> m_Points;

        public ClusterSearch(List<T> points)
        {
            m_Points = points;
        }

        public double Epsilon { get; set; }

        public int MinimumPoints { get; set; }

        public bool Run(out List<List<T>> clusters, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            clusters = new List<List<T>>();
            // Both properties default to zero, so Run fails until they are set.
            if (Epsilon <= 0 || MinimumPoints < 1)
            {
                errorMessage = $"The clustering distance must be above 0 and the minimum number of points at least 1 (distance {Epsilon}, points {MinimumPoints}).";
                return false;
            }

            // Tree indices equal list indices, which Neighbours and both flag arrays rely on.
            var tree = new KdTree(m_Points.Select(p => p.X).ToArray(), m_Points.Select(p => p.Y).ToArray(), m_Points.Select(p => p.Z).ToArray(), null, m_Points.Count);

            onProgressUpdate?.Invoke($"Clustering {m_Points.Count:n0} points...");
            var visited = new bool[m_Points.Count];
            var assigned = new bool[m_Points.Count];
            for (var i = 0; i < m_Points.Count; i++)
            {
                if (visited[i])
                {
                    continue;
                }
                visited[i] = true;
                var neighbours = Neighbours(tree, i);
                // A non-core point is marked visited but left unassigned, so a later cluster can
                // still take it in as a border point.
                if (neighbours.Count < MinimumPoints)
                {
                    continue;
                }

                var cluster = new List<T> { m_Points[i] };
                assigned[i] = true;
                // The neighbourhood contains i itself. When i is dequeued it is already visited
                // and assigned, so nothing more happens for it.
                var queue = new Queue<int>(neighbours);
                while (queue.Count > 0)
                {
                    var j = queue.Dequeue();
                    if (!visited[j])
                    {
                        visited[j] = true;
                        var reach = Neighbours(tree, j);
                        // Only core points spread the cluster. For example, with MinimumPoints 3,
                        // suppose C has only B and itself within Epsilon. C joins B's cluster, but
                        // its own neighbours are not queued.
                        if (reach.Count >= MinimumPoints)
                        {
                            // A point can be queued many times. The flags make each repeat cost
                            // only a dequeue.
                            reach.ForEach(queue.Enqueue);
                        }
                    }
                    if (!assigned[j])
                    {
                        assigned[j] = true;
                        cluster.Add(m_Points[j]);
                    }
                }
                clusters.Add(cluster);
            }

            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Returns indices of points within Epsilon of the given point, found by the tree's radius
        /// search. The distances are discarded.
        /// </summary>
        private List<int> Neighbours(KdTree tree, int index)
        {
            var point = m_Points[index];
            var result = new List<int>();
            tree.RadiusSearch(point.X, point.Y, point.Z, Epsilon, result, new List<double>());
            return result;
        }
    }
}
