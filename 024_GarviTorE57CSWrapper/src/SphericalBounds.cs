namespace GarviTor.E57.CSWrapper {
    /// <summary>
    /// Defines the bounds of spherical coordinate space for a scan.
    /// </summary>
    public class SphericalBounds {
        /// <summary>
        /// All six values are fixed at construction through private setters; a new instance
        /// replaces old bounds instead of editing them.
        /// </summary>
        public double RangeMinimum { get; private set; }
        public double RangeMaximum { get; private set; }
        public double ElevationMinimum { get; private set; }
        public double ElevationMaximum { get; private set; }
        /// <summary>
        /// The azimuth pair is named start and end rather than minimum and maximum, so a caller may
        /// pass a start above the end.
        /// </summary>
        public double AzimuthStart { get; private set; }
        public double AzimuthEnd { get; private set; }

        /// <summary>
        /// Creates a new set of spherical bounds.
        /// </summary>
        /// <param name="rangeMinimum">The minimum range of a point.</param>
        /// <param name="rangeMaximum">The maximum range of a point.</param>
        /// <param name="elevationMinimum">The minimum elevation of a point.</param>
        /// <param name="elevationMaximum">The maximum elevation of a point.</param>
        /// <param name="azimuthStart">The minimum azimuth of a point.</param>
        /// <param name="azimuthEnd">The maximum azimuth of a point.</param>
        public SphericalBounds(double rangeMinimum, double rangeMaximum, double elevationMinimum, double elevationMaximum, double azimuthStart, double azimuthEnd) {
            // Values are stored as given; nothing checks that each minimum is below its maximum,
            // so reversed or NaN bounds pass through unchanged.
            RangeMinimum = rangeMinimum;
            RangeMaximum = rangeMaximum;
            ElevationMinimum = elevationMinimum;
            ElevationMaximum = elevationMaximum;
            AzimuthStart = azimuthStart;
            AzimuthEnd = azimuthEnd;
        }
    }
}
