using System;

namespace GarviTor.E57.CSWrapper {
    /// <summary>
    /// A collection of utility methods used by E57Writer.
    /// </summary>
    public static class E57PointDataUtilities {

        /// <summary>
        /// Generates row and column indices for the input points based on their altitude and azimuth.
        /// </summary>
        /// <param name="pointsX">The X values of the points from which to generate row and column indices.</param>
        /// <param name="pointsY">The Y values of the points from which to generate row and column indices.</param>
        /// <param name="pointsZ">The Z values of the points from which to generate row and column indices.</param>
        /// <param name="cellsPerRadian">How many cells equate to one radian.</param>
        /// <param name="rowIndices">The generated row indices for the input points.</param>
        /// <param name="columnIndices">The generated column indices for the input points.</param>
        public static void GenerateRowColumnIndices(double[] pointsX, double[] pointsY, double[] pointsZ, double cellsPerRadian, out int[] rowIndices, out int[] columnIndices) {
            rowIndices = new int[pointsX.Length];
            columnIndices = new int[pointsX.Length];
            // Starts at int.MaxValue so the first point always sets the minimum; with no points
            // the loops never run, both arrays are empty and this value is never used.
            int minimumRowIndex = int.MaxValue;
            int minimumColumnIndex = int.MaxValue;
            for (int pointIndex = 0; pointIndex < rowIndices.Length; ++pointIndex) {
                // Rows come from the polar angle measured from +Z, which lies in zero to pi
                // radians, or NaN for a point at the origin.
                double altitude = ComputeCameraFramePointAltitude(pointsX[pointIndex], pointsY[pointIndex], pointsZ[pointIndex]);
                int rowIndex = double.IsNaN(altitude) ? int.MinValue : CellIndexFromAngle(altitude, cellsPerRadian);
                rowIndices[pointIndex] = rowIndex;
                minimumRowIndex = rowIndex != int.MinValue && rowIndex < minimumRowIndex ? rowIndex : minimumRowIndex;
                // Columns come from pi minus atan2, which lies in zero to two pi radians.
                int columnIndex = CellIndexFromAngle(
                    ComputeCameraFramePointAzimuth(pointsX[pointIndex], pointsY[pointIndex]),
                    cellsPerRadian);
                columnIndices[pointIndex] = columnIndex;
                minimumColumnIndex = columnIndex < minimumColumnIndex ? columnIndex : minimumColumnIndex;
            }
            // The second pass can only run after the first has found both minima, so the smallest
            // row and column each become zero. For example, raw rows 5, 7 and 9 become 0, 2 and 4.
            // A point at the origin takes row zero.
            for (int pointIndex = 0; pointIndex < rowIndices.Length; ++pointIndex) {
                rowIndices[pointIndex] = rowIndices[pointIndex] == int.MinValue ? 0 : rowIndices[pointIndex] - minimumRowIndex;
                columnIndices[pointIndex] -= minimumColumnIndex;
            }
        }

        private static int CellIndexFromAngle(double angle, double cellsPerRadian) {
            // The cast truncates toward zero. With 100 cells per radian, an angle of 0.3149 gives
            // 31.49, which becomes cell 31; a NaN angle gives an unspecified integer.
            return (int)(angle * cellsPerRadian);
        }

        private static double ComputeCameraFramePointAltitude(double pointX, double pointY, double pointZ) {
            // A point at the origin gives zero over zero, which is NaN.
            return Math.Acos(pointZ / Math.Sqrt(pointX * pointX + pointY * pointY + pointZ * pointZ));
        }

        private static double ComputeCameraFramePointAzimuth(double pointX, double pointY) {
            // Flips the sign of the atan2 angle and shifts it by pi. A point on +X gives pi, +Y
            // gives pi/2, and -Y gives 3pi/2.
            return Math.PI - Math.Atan2(pointY, pointX);
        }
    }
}
