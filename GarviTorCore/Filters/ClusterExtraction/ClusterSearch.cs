using System;
using System.Collections.Generic;
using GarviTor.Spatial;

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
            if (Epsilon <= 0 || MinimumPoints < 1)
            {
                errorMessage = $"The clustering distance must be above 0 and the minimum number of points at least 1 (distance {Epsilon}, points {MinimumPoints}).";
                return false;
            }

            var grid = new Dictionary<(long, long, long), List<int>>();
            for (var i = 0; i < m_Points.Count; i++)
            {
                var cell = Cell(m_Points[i]);
                if (!grid.TryGetValue(cell, out var members))
                {
                    grid[cell] = members = new List<int>();
                }
                members.Add(i);
            }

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
                var neighbours = Neighbours(grid, i);
                if (neighbours.Count < MinimumPoints)
                {
                    continue;
                }

                var cluster = new List<T> { m_Points[i] };
                assigned[i] = true;
                var queue = new Queue<int>(neighbours);
                while (queue.Count > 0)
                {
                    var j = queue.Dequeue();
                    if (!visited[j])
                    {
                        visited[j] = true;
                        var reach = Neighbours(grid, j);
                        if (reach.Count >= MinimumPoints)
                        {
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

        private (long, long, long) Cell(T point) =>
            ((long)Math.Floor(point.X / Epsilon), (long)Math.Floor(point.Y / Epsilon), (long)Math.Floor(point.Z / Epsilon));

        private List<int> Neighbours(Dictionary<(long, long, long), List<int>> grid, int index)
        {
            var point = m_Points[index];
            var (cx, cy, cz) = Cell(point);
            var result = new List<int>();
            var epsilonSquared = Epsilon * Epsilon;
            for (var dx = -1; dx <= 1; dx++)
            for (var dy = -1; dy <= 1; dy++)
            for (var dz = -1; dz <= 1; dz++)
            {
                if (!grid.TryGetValue((cx + dx, cy + dy, cz + dz), out var members))
                {
                    continue;
                }
                foreach (var j in members)
                {
                    var other = m_Points[j];
                    var x = other.X - point.X;
                    var y = other.Y - point.Y;
                    var z = other.Z - point.Z;
                    if (x * x + y * y + z * z <= epsilonSquared)
                    {
                        result.Add(j);
                    }
                }
            }
            return result;
        }
    }
}
