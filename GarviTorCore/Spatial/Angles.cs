namespace GarviTor.Spatial
{
    /// <summary>
    /// Angle helpers; angles are in degrees.
    /// </summary>
    public static class Angles
    {
        /// <summary>
        /// Wraps an angle into the range (-180, 180], e.g. 190 becomes -170.
        /// </summary>
        public static double CoerceAngleTo180(this double angle)
        {
            var a = angle % 360.0;
            if (a > 180.0)
            {
                a -= 360.0;
            }
            else if (a <= -180.0)
            {
                a += 360.0;
            }
            return a;
        }
    }
}
