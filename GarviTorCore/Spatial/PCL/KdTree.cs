/*
 * Builds an implicit k-d tree by reordering an array of subset positions. Each range's median
 * holds the split node, its lower half the left subtree and its upper half the right, with the
 * split axis stored at the median. Coordinates are read through the optional index array on every
 * access, so the arrays passed in must not change while the tree is in use. NearestKSearch and
 * RadiusSearch descend the same layout, pruning a side when its splitting plane is further than
 * the current bound.
 */
using System;
using System.Collections.Generic;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// A 3-D k-d tree over a chosen subset of points, the neighbour search shared by the filters.
    /// Results are positions within that subset (0 to count - 1), ordered by distance.
    /// </summary>
    public class KdTree
    {
        private readonly double[] m_X;
        private readonly double[] m_Y;
        private readonly double[] m_Z;
        private readonly int[] m_Indices;
        /// <summary>
        /// Subset positions in tree order, a permutation of 0 to count - 1.
        /// </summary>
        private readonly int[] m_Nodes;
        /// <summary>
        /// Split axis per median slot (0 x, 1 y, 2 z); unused at leaves.
        /// </summary>
        private readonly byte[] m_Axes;
        /// <summary>
        /// Scratch keys for sorting a range by its split axis.
        /// </summary>
        private readonly double[] m_Keys;

        /// <summary>
        /// Builds the tree over the points indices[0] to indices[count - 1]; a null index array
        /// takes the first count points.
        /// </summary>
        public KdTree(double[] x, double[] y, double[] z, int[] indices, int count)
        {
            m_X = x;
            m_Y = y;
            m_Z = z;
            m_Indices = indices;
            m_Nodes = new int[count];
            m_Axes = new byte[count];
            m_Keys = new double[count];
            for (var i = 0; i < count; i++)
            {
                m_Nodes[i] = i;
            }
            Build(0, count);
        }

        public int Count => m_Nodes.Length;

        public double X(int position) => m_X[PointIndex(position)];

        public double Y(int position) => m_Y[PointIndex(position)];

        public double Z(int position) => m_Z[PointIndex(position)];

        /// <summary>
        /// Maps a subset position to its index in the coordinate arrays.
        /// </summary>
        private int PointIndex(int position) => m_Indices == null ? position : m_Indices[position];

        private double Coordinate(int position, int axis) => axis == 0 ? X(position) : axis == 1 ? Y(position) : Z(position);

        private void Build(int start, int end)
        {
            // Ranges of one point or none are leaves and need no split.
            if (end - start < 2)
            {
                return;
            }

            // Split on the axis of widest spread, at the median.
            var axis = WidestAxis(start, end);
            for (var i = start; i < end; i++)
            {
                m_Keys[i] = Coordinate(m_Nodes[i], axis);
            }
            // Sorting positions by their coordinate puts the median at the middle: for start 0 and
            // end 5 the split node is slot 2, with slots 0 to 1 on the left and 3 to 4 on the
            // right.
            Array.Sort(m_Keys, m_Nodes, start, end - start);
            var middle = (start + end) / 2;
            m_Axes[middle] = (byte)axis;
            Build(start, middle);
            Build(middle + 1, end);
        }

        private int WidestAxis(int start, int end)
        {
            var best = 0;
            var bestSpread = -1.0;
            for (var axis = 0; axis < 3; axis++)
            {
                double min = double.MaxValue, max = double.MinValue;
                for (var i = start; i < end; i++)
                {
                    var c = Coordinate(m_Nodes[i], axis);
                    min = Math.Min(min, c);
                    max = Math.Max(max, c);
                }
                // The strict comparison keeps the earlier axis on a tie, so equal spreads split on
                // x before y.
                if (max - min > bestSpread)
                {
                    bestSpread = max - min;
                    best = axis;
                }
            }
            return best;
        }

        /// <summary>
        /// The k nearest points to the query point (fewer when the tree holds fewer), nearest first.
        /// </summary>
        public void NearestKSearch(double x, double y, double z, int k, List<int> positions, List<double> squaredDistances)
        {
            positions.Clear();
            squaredDistances.Clear();
            if (k > 0)
            {
                // SearchK keeps its lists ordered as it goes, so no sort follows.
                SearchK(0, m_Nodes.Length, x, y, z, k, positions, squaredDistances);
            }
        }

        /// <summary>
        /// Every point within the radius of the query point, boundary included, nearest first.
        /// </summary>
        public void RadiusSearch(double x, double y, double z, double radius, List<int> positions, List<double> squaredDistances)
        {
            positions.Clear();
            squaredDistances.Clear();
            // Matches are collected unordered, then sorted once at the end.
            SearchRadius(0, m_Nodes.Length, x, y, z, radius * radius, positions, squaredDistances);
            SortByDistance(positions, squaredDistances);
        }

        private double SquaredDistance(int position, double x, double y, double z)
        {
            var dx = X(position) - x;
            var dy = Y(position) - y;
            var dz = Z(position) - z;
            return dx * dx + dy * dy + dz * dz;
        }

        private void SearchK(int start, int end, double x, double y, double z, int k, List<int> positions, List<double> distances)
        {
            if (start >= end)
            {
                return;
            }

            var middle = (start + end) / 2;
            var node = m_Nodes[middle];
            var d = SquaredDistance(node, x, y, z);
            // distances stays sorted and at most k long; once the list is full, a node equal to
            // the current worst does not enter.
            if (distances.Count < k || d < distances[distances.Count - 1])
            {
                var at = distances.BinarySearch(d);
                // BinarySearch returns the complement of the insertion point when the value is
                // absent.
                at = at < 0 ? ~at : at;
                distances.Insert(at, d);
                positions.Insert(at, node);
                if (distances.Count > k)
                {
                    distances.RemoveAt(k);
                    positions.RemoveAt(k);
                }
            }

            if (end - start == 1)
            {
                return;
            }

            var axis = m_Axes[middle];
            var delta = (axis == 0 ? x : axis == 1 ? y : z) - Coordinate(node, axis);
            var (nearStart, nearEnd, farStart, farEnd) = delta < 0 ? (start, middle, middle + 1, end) : (middle + 1, end, start, middle);
            SearchK(nearStart, nearEnd, x, y, z, k, positions, distances);
            // The far side can hold a closer point only when the squared gap to the splitting
            // plane is below the current worst, or the list is not yet full.
            if (distances.Count < k || delta * delta < distances[distances.Count - 1])
            {
                SearchK(farStart, farEnd, x, y, z, k, positions, distances);
            }
        }

        private void SearchRadius(int start, int end, double x, double y, double z, double squaredRadius, List<int> positions, List<double> distances)
        {
            if (start >= end)
            {
                return;
            }

            var middle = (start + end) / 2;
            var node = m_Nodes[middle];
            var d = SquaredDistance(node, x, y, z);
            if (d <= squaredRadius)
            {
                positions.Add(node);
                distances.Add(d);
            }

            if (end - start == 1)
            {
                return;
            }

            var axis = m_Axes[middle];
            var delta = (axis == 0 ? x : axis == 1 ? y : z) - Coordinate(node, axis);
            // A query on the splitting plane (delta 0) descends both sides; otherwise the far side
            // is visited only when the plane lies within the radius.
            if (delta <= 0 || delta * delta <= squaredRadius)
            {
                SearchRadius(start, middle, x, y, z, squaredRadius, positions, distances);
            }
            if (delta >= 0 || delta * delta <= squaredRadius)
            {
                SearchRadius(middle + 1, end, x, y, z, squaredRadius, positions, distances);
            }
        }

        /// <summary>
        /// Array.Sort reorders the positions along with their distances; it is not stable, so
        /// points at equal distance come back in no fixed order.
        /// </summary>
        private static void SortByDistance(List<int> positions, List<double> distances)
        {
            var keys = distances.ToArray();
            var values = positions.ToArray();
            Array.Sort(keys, values);
            distances.Clear();
            distances.AddRange(keys);
            positions.Clear();
            positions.AddRange(values);
        }
    }
}
