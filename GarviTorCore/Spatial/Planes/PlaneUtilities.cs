using System.Collections.Generic;
using MathNet.Spatial.Euclidean;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Spatial.Planes
{
    public static class PlaneUtilities
    {
        /// <summary>
        /// The normal of the least-squares plane through the given 3×1 points: the eigenvector of
        /// the scatter matrix of the points about their centroid with the smallest eigenvalue.
        /// </summary>
        public static UnitVector3D GetBestFitPlaneNormal(List<Matrix<double>> points)
        {
            var centroid = Matrix<double>.Build.Dense(3, 1);
            foreach (var point in points)
            {
                centroid += point / points.Count;
            }

            var scatter = Matrix<double>.Build.Dense(3, 3);
            foreach (var point in points)
            {
                scatter += (point - centroid) * (point - centroid).Transpose();
            }

            var evd = scatter.Evd(Symmetricity.Symmetric);
            var smallest = 0;
            for (var i = 1; i < 3; i++)
            {
                if (evd.EigenValues[i].Real < evd.EigenValues[smallest].Real)
                {
                    smallest = i;
                }
            }

            var normal = evd.EigenVectors.Column(smallest);
            return UnitVector3D.Create(normal[0], normal[1], normal[2]);
        }
    }
}
