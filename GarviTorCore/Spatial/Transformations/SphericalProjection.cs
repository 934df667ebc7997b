using System;

namespace GarviTor.Spatial.Transformations
{
    /// <summary>
    /// Moves a viewpoint-relative point along its direction to the range its kernel gives.
    /// </summary>
    public class SphericalProjection
    {
        private readonly ExponentialInversionKernel m_Kernel;

        public SphericalProjection(ExponentialInversionKernel kernel)
        {
            m_Kernel = kernel;
        }

        /// <summary>A point at the viewpoint itself stays there.</summary>
        public void Process(GeoXYZDataPoint point, ref double x, ref double y, ref double z)
        {
            var range = Math.Sqrt(point.X * point.X + point.Y * point.Y + point.Z * point.Z);
            var scale = range > 0 ? m_Kernel.Apply(range) / range : 0;
            x = point.X * scale;
            y = point.Y * scale;
            z = point.Z * scale;
        }
    }
}
