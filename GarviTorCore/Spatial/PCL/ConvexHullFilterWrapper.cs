/*
 * Computes the 3-D convex hull of interleaved points by quickhull and returns the sorted indices
 * of the input points that are hull vertices. ApplyFilter validates the input and sets the shared
 * state: the coordinate array, the edge map and a tolerance scaled to the largest coordinate.
 * BuildHull then starts from a tetrahedron and gives each other point to one face it lies outside,
 * if any. It then repeatedly replaces every face the furthest outside point sees with a fan of
 * faces from that point to the horizon. Since this state lives on the instance, calls on one
 * instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// The 3-D convex hull (quickhull) of a point set, handing back which input points are hull
    /// vertices. Points within a small tolerance of a hull face count as inside. A set with no
    /// volume (fewer than four points, or all on one plane) is handed back whole.
    /// </summary>
    public class ConvexHullFilterWrapper
    {
        /// <summary>
        /// Vertices are ordered so the unit normal (B - A) × (C - A) points out of the hull, and
        /// Offset is set so Distance is signed, positive outside. Alive turns false when the face
        /// is replaced; Visible marks it while one eye is processed.
        /// </summary>
        private sealed class Face
        {
            public int A, B, C;
            public double NX, NY, NZ, Offset;
            public List<int> Outside = new List<int>();
            public bool Alive = true;
            public bool Visible;
        }

        private double[] m_P;
        private double m_Tolerance;
        /// <summary>
        /// Maps each directed edge (u, v) to the face holding it in that order; the face across
        /// that edge is stored under (v, u).
        /// </summary>
        private readonly Dictionary<(int, int), Face> m_Edges = new Dictionary<(int, int), Face>();

        /// <param name="interleavedXyz">x0, y0, z0, x1, … for pointCount points.</param>
        public bool ApplyFilter(double[] interleavedXyz, int pointCount, PCLFilter.MessageReporter progressReporter, PCLFilter.MessageReporter debugReporter,
            out int[] hullIndices, out int hullIndicesCount, out string errorMessage)
        {
            hullIndices = null;
            hullIndicesCount = 0;
            errorMessage = "";
            if (interleavedXyz == null || pointCount < 0 || interleavedXyz.Length < pointCount * 3)
            {
                errorMessage = "The convex hull needs three coordinates for each point.";
                return false;
            }

            m_P = interleavedXyz;
            m_Edges.Clear();
            var scale = 0.0;
            for (var i = 0; i < pointCount * 3; i++)
            {
                scale = Math.Max(scale, Math.Abs(interleavedXyz[i]));
            }
            // 3e-13 times the largest absolute coordinate: with coordinates up to 1000 it is
            // 3e-10. The 1e-300 floor keeps it above zero when every coordinate is 0.
            m_Tolerance = 1e-13 * Math.Max(scale, 1e-300) * 3;

            var faces = BuildHull(pointCount);
            if (faces == null)
            {
                hullIndices = Enumerable.Range(0, pointCount).ToArray();
                hullIndicesCount = pointCount;
                return true;
            }

            var vertices = new SortedSet<int>();
            // Dead faces stay in the list and are skipped; the sorted set merges shared vertices
            // and yields them in ascending order.
            foreach (var face in faces.Where(f => f.Alive))
            {
                vertices.Add(face.A);
                vertices.Add(face.B);
                vertices.Add(face.C);
            }

            hullIndices = vertices.ToArray();
            hullIndicesCount = hullIndices.Length;
            debugReporter?.Invoke($"Convex hull of {pointCount:n0} points has {hullIndicesCount:n0} vertices.");
            return true;
        }

        private double X(int i) => m_P[3 * i];
        private double Y(int i) => m_P[3 * i + 1];
        private double Z(int i) => m_P[3 * i + 2];

        private double Distance(Face f, int p) => f.NX * X(p) + f.NY * Y(p) + f.NZ * Z(p) - f.Offset;

        private List<Face> BuildHull(int n)
        {
            if (n < 4)
            {
                return null;
            }

            // Initial tetrahedron: the extremes in x, the point furthest from their line, then the
            // point furthest from the plane of those three.
            int a = 0, b = 0;
            for (var i = 1; i < n; i++)
            {
                if (X(i) < X(a)) a = i;
                if (X(i) > X(b)) b = i;
            }
            // When every x is equal, both stay at 0, so b moves to another point and the line test
            // below decides.
            if (a == b)
            {
                b = a == 0 ? 1 : 0;
            }

            int c = -1;
            var best = 0.0;
            for (var i = 0; i < n; i++)
            {
                var d = LineDistanceSquared(a, b, i);
                if (d > best) { best = d; c = i; }
            }
            // No point off the line through a and b means all points are collinear and there is no
            // volume.
            if (c < 0 || best <= m_Tolerance * m_Tolerance)
            {
                return null;
            }

            var plane = MakeFace(a, b, c);
            int d4 = -1;
            best = 0;
            for (var i = 0; i < n; i++)
            {
                var d = Math.Abs(Distance(plane, i));
                if (d > best) { best = d; d4 = i; }
            }
            if (d4 < 0 || best <= m_Tolerance)
            {
                return null;
            }

            var faces = new List<Face>();
            // Each face is listed with its opposite vertex; a face with that vertex on its
            // positive side is flipped, so all four normals point outwards.
            foreach (var (p, q, r, opposite) in new[] { (a, b, c, d4), (a, c, d4, b), (a, d4, b, c), (b, d4, c, a) })
            {
                var face = MakeFace(p, q, r);
                if (Distance(face, opposite) > 0)
                {
                    face = MakeFace(p, r, q);
                }
                AddFace(faces, face);
            }

            // A point inside all four faces is never assigned and never becomes a vertex.
            for (var i = 0; i < n; i++)
            {
                if (i == a || i == b || i == c || i == d4) continue;
                AssignOutside(faces, i);
            }

            var pending = new Stack<Face>(faces.Where(f => f.Outside.Count > 0));
            while (pending.Count > 0)
            {
                var face = pending.Pop();
                if (!face.Alive || face.Outside.Count == 0)
                {
                    continue;
                }

                // The eye is the outside point furthest from this face.
                var eye = face.Outside[0];
                var eyeDistance = Distance(face, eye);
                foreach (var p in face.Outside)
                {
                    var d = Distance(face, p);
                    if (d > eyeDistance) { eyeDistance = d; eye = p; }
                }

                // Faces the eye sees, found from this face across shared edges.
                var visible = new List<Face> { face };
                face.Visible = true;
                // The list grows while it is walked, a breadth-first search across edges; a
                // neighbour joins only if the eye lies beyond it by more than the tolerance.
                for (var k = 0; k < visible.Count; k++)
                {
                    var f = visible[k];
                    foreach (var (u, v) in Edges(f))
                    {
                        if (m_Edges.TryGetValue((v, u), out var neighbour) && neighbour.Alive && !neighbour.Visible && Distance(neighbour, eye) > m_Tolerance)
                        {
                            neighbour.Visible = true;
                            visible.Add(neighbour);
                        }
                    }
                }

                var horizon = new List<(int, int)>();
                foreach (var f in visible)
                {
                    foreach (var (u, v) in Edges(f))
                    {
                        // An edge whose neighbour is not visible is on the horizon; keeping its
                        // direction makes the new face (u, v, eye) face outwards.
                        if (!m_Edges.TryGetValue((v, u), out var neighbour) || !neighbour.Visible)
                        {
                            horizon.Add((u, v));
                        }
                    }
                }

                var orphans = new List<int>();
                foreach (var f in visible)
                {
                    f.Alive = false;
                    foreach (var edge in Edges(f))
                    {
                        if (m_Edges.TryGetValue(edge, out var owner) && owner == f)
                        {
                            m_Edges.Remove(edge);
                        }
                    }
                    // The eye becomes a vertex, so only the other points need a new face.
                    orphans.AddRange(f.Outside.Where(p => p != eye));
                    f.Outside = null;
                }

                var newFaces = new List<Face>();
                foreach (var (u, v) in horizon)
                {
                    var created = MakeFace(u, v, eye);
                    AddFace(faces, created);
                    newFaces.Add(created);
                }

                foreach (var p in orphans)
                {
                    // Orphans are tried only on the new faces; one outside none of them lies
                    // inside the grown hull.
                    AssignOutside(newFaces, p);
                }

                foreach (var f in newFaces.Where(f => f.Outside.Count > 0))
                {
                    pending.Push(f);
                }
            }

            return faces;
        }

        private static IEnumerable<(int, int)> Edges(Face f)
        {
            yield return (f.A, f.B);
            yield return (f.B, f.C);
            yield return (f.C, f.A);
        }

        private void AddFace(List<Face> faces, Face face)
        {
            faces.Add(face);
            foreach (var edge in Edges(face))
            {
                m_Edges[edge] = face;
            }
        }

        /// <summary>
        /// The point goes to the first live face it is beyond by more than the tolerance.
        /// </summary>
        private void AssignOutside(List<Face> faces, int p)
        {
            foreach (var f in faces)
            {
                if (f.Alive && Distance(f, p) > m_Tolerance)
                {
                    f.Outside.Add(p);
                    return;
                }
            }
        }

        private Face MakeFace(int a, int b, int c)
        {
            double ux = X(b) - X(a), uy = Y(b) - Y(a), uz = Z(b) - Z(a);
            double vx = X(c) - X(a), vy = Y(c) - Y(a), vz = Z(c) - Z(a);
            double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
            var length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            // Collinear vertices give a zero normal, so every Distance to that face is 0.
            if (length > 0)
            {
                nx /= length; ny /= length; nz /= length;
            }
            return new Face { A = a, B = b, C = c, NX = nx, NY = ny, NZ = nz, Offset = nx * X(a) + ny * Y(a) + nz * Z(a) };
        }

        /// <summary>
        /// Squared distance of p from the line through a and b, |u × w|² / |u|²: a = (0,0,0), b =
        /// (2,0,0) and p = (1,3,0) give u × w = (0,0,6) and 36 / 4 = 9. Coincident a and b give 0.
        /// </summary>
        private double LineDistanceSquared(int a, int b, int p)
        {
            double ux = X(b) - X(a), uy = Y(b) - Y(a), uz = Z(b) - Z(a);
            double wx = X(p) - X(a), wy = Y(p) - Y(a), wz = Z(p) - Z(a);
            double cx = uy * wz - uz * wy, cy = uz * wx - ux * wz, cz = ux * wy - uy * wx;
            var uu = ux * ux + uy * uy + uz * uz;
            return uu > 0 ? (cx * cx + cy * cy + cz * cz) / uu : 0;
        }
    }
}
