/*
 * Estimates the clock offset between two sampled signals by correlation. FindTimeOffset takes a
 * mean-removed window from the middle of values, slides it over every position in referenceValues
 * and keeps the position with the highest normalised score. Mean supplies the averages for both
 * sides. The inputs are checked first, and flat windows are refused or skipped, because their
 * score would divide by zero.
 */
using System;

namespace GarviTor.Utilities.DataProcessing
{
    public static class CrossCorrelation
    {
        /// <summary>
        /// Finds the time offset between two evenly sampled signals of the same sample rate. A
        /// window of pointsToMatch samples from the middle of values is slid along referenceValues;
        /// where the normalised correlation is highest, offset = reference time - time (so a time
        /// of values plus offset is a reference time) and percentageMatch is that correlation in percent.
        /// </summary>
        public static bool FindTimeOffset(double[] referenceValues, double[] values, double[] referenceTimes, double[] times,
                                          ref double offset, ref double percentageMatch, out string errorMessage, int pointsToMatch)
        {
            if (referenceValues == null || values == null || referenceTimes == null || times == null ||
                referenceValues.Length != referenceTimes.Length || values.Length != times.Length)
            {
                errorMessage = "The signals to correlate do not line up with their times.";
                return false;
            }
            if (pointsToMatch < 2 || pointsToMatch > values.Length)
            {
                errorMessage = $"Cannot match {pointsToMatch} points of a signal of {values.Length}.";
                return false;
            }
            if (referenceValues.Length < pointsToMatch)
            {
                errorMessage = "The reference signal is shorter than the window to match.";
                return false;
            }

            // The window is centred: with 10 values and pointsToMatch 4, start is 3 and samples 3
            // to 6 are copied.
            var start = (values.Length - pointsToMatch) / 2;
            var window = new double[pointsToMatch];
            Array.Copy(values, start, window, 0, pointsToMatch);
            var windowMean = Mean(window, 0, pointsToMatch);
            double windowNorm = 0;
            for (var i = 0; i < pointsToMatch; i++)
            {
                window[i] -= windowMean;
                windowNorm += window[i] * window[i];
            }
            // A zero norm means every sample in the window is equal, so no correlation can be
            // formed.
            if (windowNorm == 0)
            {
                errorMessage = "The signal to match is flat, so it cannot be correlated.";
                return false;
            }

            // -1 marks that no reference position has given a usable score yet; it is still -1
            // only if every position was flat.
            var bestLag = -1;
            var bestCorrelation = double.MinValue;
            // Lags run from 0 to referenceValues.Length - pointsToMatch, so the window never
            // reaches past the end. On a tie the earliest lag is kept, because only a strictly
            // higher score replaces the best.
            for (var lag = 0; lag + pointsToMatch <= referenceValues.Length; lag++)
            {
                var mean = Mean(referenceValues, lag, pointsToMatch);
                double sum = 0, norm = 0;
                for (var i = 0; i < pointsToMatch; i++)
                {
                    var r = referenceValues[lag + i] - mean;
                    sum += r * window[i];
                    norm += r * r;
                }
                if (norm == 0)
                {
                    continue;
                }
                // Dividing by both norms gives a score from -1 to 1 that does not depend on the
                // two signals' amplitudes.
                var correlation = sum / Math.Sqrt(norm * windowNorm);
                if (correlation > bestCorrelation)
                {
                    bestCorrelation = correlation;
                    bestLag = lag;
                }
            }
            if (bestLag < 0)
            {
                errorMessage = "The reference signal is flat, so it cannot be correlated.";
                return false;
            }

            // The reference time at the start of the best position is paired with the time of the
            // window's first sample.
            offset = referenceTimes[bestLag] - times[start];
            // A best score below zero is reported as 0 percent; for example, 0.87 becomes 87.
            percentageMatch = Math.Max(0, bestCorrelation) * 100.0;
            errorMessage = string.Empty;
            return true;
        }

        private static double Mean(double[] values, int start, int count)
        {
            double sum = 0;
            for (var i = start; i < start + count; i++)
            {
                sum += values[i];
            }
            return sum / count;
        }
    }
}
