/*
 * Resamples linearly onto an evenly spaced grid. ResampleOnFixedX checks the inputs and sizes the
 * grid from the first and last x. It then walks the grid and the input segments together in one
 * forward pass, so each grid point is interpolated from the segment it falls in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Utilities.DataProcessing
{
    public static class Interpolation
    {
        /// <summary>
        /// Resamples y(x) onto a grid that starts at the first x and steps by xStep up to the last
        /// x, interpolating linearly. x must be in increasing order.
        /// </summary>
        public static bool ResampleOnFixedX(IEnumerable<double> x, IEnumerable<double> y, double xStep,
                                            out IEnumerable<double> resampledX, out IEnumerable<double> resampledY, out string errorMessage)
        {
            resampledX = null;
            resampledY = null;
            var xs = x?.ToArray();
            var ys = y?.ToArray();
            if (xs == null || ys == null || xs.Length != ys.Length)
            {
                errorMessage = "The values to resample do not line up.";
                return false;
            }
            if (xs.Length < 2)
            {
                errorMessage = "At least two values are needed to resample.";
                return false;
            }
            if (xStep <= 0)
            {
                errorMessage = "The resampling step must be positive.";
                return false;
            }

            // The small tolerance stops rounding from losing the last grid point: for x from 0 to
            // 0.3 with step 0.1, the division gives 2.9999999999999996, which would floor to 2.
            // With the tolerance it floors to 3, which gives 4 points.
            var count = (int)Math.Floor((xs[xs.Length - 1] - xs[0]) / xStep + 1e-9) + 1;
            var newX = new double[count];
            var newY = new double[count];
            var j = 0;
            for (var i = 0; i < count; i++)
            {
                var xi = xs[0] + i * xStep;
                // j only moves forward and stops at xs.Length - 2, so xs[j + 1] always exists. For
                // xs {0, 1, 3} and xi 2, j stops at 1, and y comes from the segment between 1 and
                // 3.
                while (j < xs.Length - 2 && xs[j + 1] < xi)
                {
                    j++;
                }
                if (xs[j + 1] < xs[j])
                {
                    errorMessage = "The values to resample are not in increasing order.";
                    return false;
                }
                var span = xs[j + 1] - xs[j];
                // Two equal neighbouring x values give a zero span, and then the left y is used.
                // The clamp keeps y within the segment when xi lands a rounding step past the last
                // x.
                var f = span > 0 ? (xi - xs[j]) / span : 0;
                newX[i] = xi;
                newY[i] = ys[j] + Math.Clamp(f, 0, 1) * (ys[j + 1] - ys[j]);
            }

            resampledX = newX;
            resampledY = newY;
            errorMessage = string.Empty;
            return true;
        }
    }
}
