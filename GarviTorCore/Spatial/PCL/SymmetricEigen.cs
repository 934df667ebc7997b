using System;

namespace GarviTor.Spatial.PCL
{
    /// <summary>
    /// Eigen decomposition of a symmetric 3x3 matrix by Jacobi rotations.
    /// </summary>
    public static class SymmetricEigen
    {
        /// <summary>
        /// Eigenvalues in ascending order, with the unit eigenvectors as the matching columns.
        /// </summary>
        public static void Decompose(double[,] matrix, out double[] eigenvalues, out double[,] eigenvectors)
        {
            var a = (double[,])matrix.Clone();
            var v = new double[3, 3] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (var sweep = 0; sweep < 50; sweep++)
            {
                var offDiagonal = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
                if (offDiagonal < 1e-300)
                {
                    break;
                }
                for (var p = 0; p < 2; p++)
                {
                    for (var q = p + 1; q < 3; q++)
                    {
                        if (a[p, q] == 0)
                        {
                            continue;
                        }
                        var theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        var t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        var c = 1 / Math.Sqrt(t * t + 1);
                        var s = t * c;
                        for (var k = 0; k < 3; k++)
                        {
                            var akp = a[k, p];
                            var akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (var k = 0; k < 3; k++)
                        {
                            var apk = a[p, k];
                            var aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (var k = 0; k < 3; k++)
                        {
                            var vkp = v[k, p];
                            var vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
                }
            }

            var order = new[] { 0, 1, 2 };
            var values = new[] { a[0, 0], a[1, 1], a[2, 2] };
            Array.Sort((double[])values.Clone(), order);
            eigenvalues = new double[3];
            eigenvectors = new double[3, 3];
            for (var i = 0; i < 3; i++)
            {
                eigenvalues[i] = values[order[i]];
                for (var k = 0; k < 3; k++)
                {
                    eigenvectors[k, i] = v[k, order[i]];
                }
            }
        }

        public static double[] SmallestEigenvector(double[,] matrix)
        {
            Decompose(matrix, out _, out var vectors);
            return new[] { vectors[0, 0], vectors[1, 0], vectors[2, 0] };
        }
    }
}
