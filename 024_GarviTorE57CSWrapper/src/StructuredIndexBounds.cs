namespace GarviTor.E57.CSWrapper {
    /// <summary>
    /// Defines the bounds of structured space within a scan.
    /// </summary>
    public class StructuredIndexBounds {
        /// <summary>
        /// Fixed at construction through private setters, so changing an override means building a
        /// new instance.
        /// </summary>
        public int RowMinimum { get; private set; }
        public int RowMaximum { get; private set; }
        public int ColumnMinimum { get; private set; }
        public int ColumnMaximum { get; private set; }

        /// <summary>
        /// Creates a new set of structured bounds.
        /// </summary>
        /// <param name="rowMinimum">The minimum row index of a point.</param>
        /// <param name="rowMaximum">The maximum row index of a point.</param>
        /// <param name="columnMinimum">The minimum column index of a point.</param>
        /// <param name="columnMaximum">The maximum column index of a point.</param>
        public StructuredIndexBounds(int rowMinimum, int rowMaximum, int columnMinimum, int columnMaximum) {
            // Indices are stored exactly as passed, with no check that minima are below maxima or
            // that any value is non-negative.
            RowMinimum = rowMinimum;
            RowMaximum = rowMaximum;
            ColumnMinimum = columnMinimum;
            ColumnMaximum = columnMaximum;
        }
    }
}
