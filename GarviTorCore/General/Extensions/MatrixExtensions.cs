using System.Linq;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.General.Extensions
{
    public static class MatrixExtensions
    {
        /// <summary>True for a square matrix equal to the identity within the tolerance.</summary>
        public static bool IsIdentity(this Matrix<double> matrix, double tolerance = 1e-12) =>
            matrix.RowCount == matrix.ColumnCount &&
            matrix.Subtract(Matrix<double>.Build.DenseIdentity(matrix.RowCount)).Enumerate().All(x => System.Math.Abs(x) <= tolerance);
    }
}
