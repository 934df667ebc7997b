using System;
using System.Collections.Generic;

namespace GarviTor.Maths.Statistics
{
    /// <summary>
    /// Two-dimensional histogram of azimuth/altitude pairs over evenly spaced edges.
    /// </summary>
    public static class HistCounts2
    {
        /// <summary>
        /// binnedIndices[altitudeBin, azimuthBin] lists the positions (in the input arrays) of the
        /// values falling in that cell; empty cells stay null. Edges may run up or down. Azimuths
        /// are wrapped by 360° into the azimuth edges' range; values on the last edge go in the
        /// last cell.
        /// </summary>
        public static void Run(double[] azimuths, double[] altitudes, double[] altitudeEdges, double[] azimuthEdges,
            double degreesPerPixel, out List<int>[,] binnedIndices, Action<string> onProgressUpdate = null)
        {
            var rows = altitudeEdges.Length - 1;
            var columns = azimuthEdges.Length - 1;
            binnedIndices = new List<int>[rows, columns];

            var altitudeStep = altitudeEdges[1] > altitudeEdges[0] ? degreesPerPixel : -degreesPerPixel;
            var azimuthStep = azimuthEdges[1] > azimuthEdges[0] ? degreesPerPixel : -degreesPerPixel;
            var azimuthLow = Math.Min(azimuthEdges[0], azimuthEdges[columns]);

            for (var i = 0; i < azimuths.Length; i++)
            {
                var azimuth = azimuths[i];
                while (azimuth < azimuthLow) azimuth += 360;
                while (azimuth > azimuthLow + 360) azimuth -= 360;

                var row = Clamp((int)Math.Floor((altitudes[i] - altitudeEdges[0]) / altitudeStep), rows);
                var column = Clamp((int)Math.Floor((azimuth - azimuthEdges[0]) / azimuthStep), columns);

                (binnedIndices[row, column] ??= new List<int>()).Add(i);
            }

            onProgressUpdate?.Invoke($"Binned {azimuths.Length:n0} points into a {rows} x {columns} raster.");
        }

        private static int Clamp(int index, int count) => index < 0 ? 0 : index >= count ? count - 1 : index;
    }
}
