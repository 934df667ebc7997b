using System;

namespace GarviTor.Spatial.Rasters
{
    /// <summary>
    /// An equirectangular (panoramic) raster: Width cells across 360° of azimuth and Width/2 rows
    /// across 180° of altitude, so each cell spans DegreesPerPixel in both directions.
    /// </summary>
    public class PanoramicRasterProperties
    {
        /// <param name="width">Number of azimuth cells.</param>
        /// <param name="azimuthCentredOnZero">Azimuth edges run from -180° to 180°; otherwise from 0° to 360°.</param>
        /// <param name="altitudeFromTop">Row 0 is the zenith (edges from 90° down to -90°); otherwise row 0 is the nadir.</param>
        public PanoramicRasterProperties(int width, bool azimuthCentredOnZero, bool altitudeFromTop)
        {
            Width = (uint)width;
            Height = (uint)(width / 2);
            DegreesPerPixel = 360d / width;

            var azimuthStart = azimuthCentredOnZero ? -180d : 0d;
            AzimuthEdges = new double[Width + 1];
            for (var i = 0; i <= Width; i++)
            {
                AzimuthEdges[i] = azimuthStart + i * DegreesPerPixel;
            }

            AltitudeEdges = new double[Height + 1];
            for (var i = 0; i <= Height; i++)
            {
                AltitudeEdges[i] = altitudeFromTop ? 90d - i * DegreesPerPixel : -90d + i * DegreesPerPixel;
            }
        }

        public uint Width { get; }

        public uint Height { get; }

        public double DegreesPerPixel { get; }

        public double[] AltitudeEdges { get; }

        public double[] AzimuthEdges { get; }

        /// <summary>
        /// The point at the given range along the centre direction of cell (verticalIndex, horizontalIndex).
        /// </summary>
        public void ReconstructPoint(double depth, int verticalIndex, int horizontalIndex, out double x, out double y, out double z)
        {
            var altitude = (AltitudeEdges[verticalIndex] + AltitudeEdges[verticalIndex + 1]) / 2 * Math.PI / 180;
            var azimuth = (AzimuthEdges[horizontalIndex] + AzimuthEdges[horizontalIndex + 1]) / 2 * Math.PI / 180;
            x = depth * Math.Cos(altitude) * Math.Cos(azimuth);
            y = depth * Math.Cos(altitude) * Math.Sin(azimuth);
            z = depth * Math.Sin(altitude);
        }
    }
}
