using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Eigen decomposition of a symmetric 3x3 matrix.
    /// </summary>
    public static class SymmetricEigen
    {
        /// <summary>
        /// The unit eigenvector of the smallest eigenvalue.
        /// </summary>
        public static double[] SmallestEigenvector(double[,] matrix)
        {
            var evd = Matrix<double>.Build.DenseOfArray(matrix).Evd(Symmetricity.Symmetric);
            var smallest = 0;
            for (var i = 1; i < 3; i++)
            {
                if (evd.EigenValues[i].Real < evd.EigenValues[smallest].Real)
                {
                    smallest = i;
                }
            }

            return evd.EigenVectors.Column(smallest).ToArray();
        }
    }
}
