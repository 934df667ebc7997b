using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Spatial.Interpolants
{
    /// <summary>
    /// Cubic Hermite interpolation of values of T (handled as vectors of doubles) over an
    /// increasing input such as time. Tangents are finite differences (one-sided at the ends,
    /// central inside), so the curve passes through every sample.
    /// </summary>
    public class CubicHermiteSpline<T>
    {
        private readonly double[] m_Inputs;
        private readonly double[][] m_Values;
        private readonly double[][] m_Tangents;
        private readonly Func<double[], T> m_FromValues;

        public CubicHermiteSpline(IList<double> inputs, IList<T> outputs, Func<T, double[]> toValues, Func<double[], T> fromValues)
        {
            if (inputs.Count < 2 || inputs.Count != outputs.Count)
            {
                throw new ArgumentException("A spline needs at least two samples, one output per input.");
            }

            m_Inputs = inputs.ToArray();
            m_Values = outputs.Select(toValues).ToArray();
            m_FromValues = fromValues;

            var n = m_Inputs.Length;
            m_Tangents = new double[n][];
            for (var i = 0; i < n; i++)
            {
                var a = Math.Max(i - 1, 0);
                var b = Math.Min(i + 1, n - 1);
                var dt = m_Inputs[b] - m_Inputs[a];
                m_Tangents[i] = m_Values[i].Select((_, k) => dt > 0 ? (m_Values[b][k] - m_Values[a][k]) / dt : 0).ToArray();
            }
        }

        public double InputRangeStart => m_Inputs[0];

        public double InputRangeEnd => m_Inputs[m_Inputs.Length - 1];

        /// <summary>
        /// Interpolates every input. Inputs outside the range fail unless clampToRange is true, in
        /// which case they take the value at the nearer end.
        /// </summary>
        public bool InterpolateList(List<double> inputs, ref List<T> outputs, ref string errorMessage, bool clampToRange)
        {
            var results = new List<T>(inputs.Count);
            foreach (var input in inputs)
            {
                if (!clampToRange && (input < InputRangeStart || input > InputRangeEnd))
                {
                    errorMessage = $"The value {input} lies outside the spline's range {InputRangeStart} to {InputRangeEnd}.";
                    return false;
                }

                results.Add(m_FromValues(Interpolate(Math.Min(Math.Max(input, InputRangeStart), InputRangeEnd))));
            }

            outputs = results;
            return true;
        }

        private double[] Interpolate(double input)
        {
            var i = Array.BinarySearch(m_Inputs, input);
            if (i < 0)
            {
                i = ~i - 1;
            }
            i = Math.Min(Math.Max(i, 0), m_Inputs.Length - 2);

            var h = m_Inputs[i + 1] - m_Inputs[i];
            var t = h > 0 ? (input - m_Inputs[i]) / h : 0;
            var t2 = t * t;
            var t3 = t2 * t;
            var h00 = 2 * t3 - 3 * t2 + 1;
            var h10 = t3 - 2 * t2 + t;
            var h01 = -2 * t3 + 3 * t2;
            var h11 = t3 - t2;

            return m_Values[i].Select((_, k) => h00 * m_Values[i][k] + h10 * h * m_Tangents[i][k]
                                                + h01 * m_Values[i + 1][k] + h11 * h * m_Tangents[i + 1][k]).ToArray();
        }
    }
}
