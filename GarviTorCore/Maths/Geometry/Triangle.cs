namespace GarviTor.Maths.Geometry
{
    public static class Triangle
    {
        /// <summary>
        /// True when the point lies inside the triangle (a, b, c) and on none of its edges; a
        /// degenerate triangle holds no point.
        /// </summary>
        public static bool PointLiesStrictlyWithinTriangle((int x, int y) a, (int x, int y) b, (int x, int y) c, (int x, int y) point)
        {
            long Cross((int x, int y) p, (int x, int y) q, (int x, int y) r) =>
                (long)(q.x - p.x) * (r.y - p.y) - (long)(q.y - p.y) * (r.x - p.x);

            var d1 = Cross(a, b, point);
            var d2 = Cross(b, c, point);
            var d3 = Cross(c, a, point);
            return (d1 > 0 && d2 > 0 && d3 > 0) || (d1 < 0 && d2 < 0 && d3 < 0);
        }
    }
}
