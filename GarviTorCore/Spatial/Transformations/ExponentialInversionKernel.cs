using System;

namespace GarviTor.Spatial.Transformations
{
    /// <summary>
    /// The exponential inversion kernel of hidden point removal: a point at range d is moved along
    /// its direction to range d^γ, with γ (the hidden point removal operator) negative, so that
    /// nearer points end up further out. Visible points are then the vertices of the convex hull of
    /// the moved points and the viewpoint.
    /// </summary>
    public class ExponentialInversionKernel
    {
        private double m_Gamma = -0.0001;

        public void SetHiddenPointRemovalOperator(double gamma)
        {
            m_Gamma = gamma;
        }

        public double Apply(double range) => Math.Pow(range, m_Gamma);
    }
}
