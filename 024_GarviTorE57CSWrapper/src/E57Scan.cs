using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.E57.CSWrapper {
    /// <summary>
    /// Defines the state of Cartesian or spherical coordinates contained in an E57 file.
    /// </summary>
    public enum E57CoordinateInvalidState : byte {
        Valid = 0,
        InvalidMagnitude = 1,
        Invalid = 2
    }

    /// <summary>
    /// Defines the state of intensity, colour or time data contained in an E57 file.
    /// </summary>
    public enum E57DataInvalidState : byte {
        Valid = 0,
        Invalid = 1
    }

    /// <summary>
    /// A container representing a point cloud scan to be written to an E57 file.
    /// The description of this scan will be stored in the accompanying header of the scan.
    /// </summary>
    public class E57Scan {
        /// <summary>
        /// The underlying point cloud data.
        /// </summary>
        public PointCloudData PointCloudData { get; private set; }

        /// <summary>
        /// The number of points in the point cloud to store.
        /// </summary>
        public int PointCount { get; private set; }

        /// <summary>
        /// Indices to the points to be written from the point cloud data.
        /// </summary>
        public int[] PointIndicesToWrite { get; private set; }

        /// <summary>
        /// Overridden spherical minima and maxima.
        /// </summary>
        public SphericalBounds OverriddenSphericalBounds { get; private set; }

        /// <summary>
        /// Overridden structured row/column index minima and maxima.
        /// </summary>
        public StructuredIndexBounds OverriddenStructuredRowColumnIndexBounds { get; private set; }

        /// <summary>
        /// The defaults cover the full ushort range for intensity and a 0 to 255 range for colour,
        /// until SetIntensityBounds or SetColourBounds is called.
        /// </summary>
        public ushort MaximumIntensity { get; private set; } = 65535;
        public ushort MinimumIntensity { get; private set; } = 0;
        public ushort MaximumColour { get; private set; } = 255;
        public ushort MinimumColour { get; private set; } = 0;

        /// <summary>
        /// Whether or not to write cartesian point data i.e. X/Y/Z.
        /// </summary>
        public bool WriteCartesianPoints { get; set; }

        /// <summary>
        /// Whether or not to write spherical point data i.e. Range/Azimuth/Altitude.
        /// </summary>
        public bool WriteSphericalPoints { get; set; }

        /// <summary>
        /// Whether or not to write intensity data.
        /// </summary>
        public bool WriteIntensity { get; set; }

        /// <summary>
        /// Whether or not to write structured index points.
        /// This is a combination of row/column indices.
        /// </summary>
        public bool WriteStructuredIndices { get; set; }

        /// <summary>
        /// Whether or not to write normal data.
        /// </summary>
        public bool WriteNormals { get; set; }

        /// <summary>
        /// Whether or not to write colour data.
        /// </summary>
        public bool WriteRGB { get; set; }

        /// <summary>
        /// Whether or not to write time data.
        /// </summary>
        public bool WriteGPSTime { get; set; }

        /// <summary>
        /// The class does not check that these arrays match PointCount, and they are null unless a
        /// caller sets them.
        /// </summary>
        public E57CoordinateInvalidState[] CartesianInvalidStates { get; set; }
        public E57CoordinateInvalidState[] SphericalInvalidStates { get; set; }
        public E57DataInvalidState[] IntensityInvalidStates { get; set; }
        public E57DataInvalidState[] ColourInvalidStates { get; set; }
        public E57DataInvalidState[] TimeInvalidStates { get; set; }
        /// <summary>
        /// Defaults to 0.0001; how the writer applies it is not defined in this class.
        /// </summary>
        public double ScalarValue { get; set; } = 0.0001;

        /// <summary>
        /// Assists in naming the scan in GarviTor Connect/3D.
        /// </summary>
        public string ScanName { get; set; }

        /// <summary>
        /// The 3D pose of the sensor itself.
        /// </summary>
        public PoseData Pose { get; set; }

        /// <summary>
        /// Whether or not to include invalid timestamps in the calculations for things like E57 header timestamps.
        /// E.g. Use the minimum and maximum timestamps as recorded in the E57 header.
        /// </summary>
        public bool IncludeInvalidTimeStampsInBounds { get; set; }

        /// <summary>
        /// Creates a new E57 scan from the provided point cloud data.
        /// </summary>
        /// <param name="pointCloudData">The points cloud data to write to the E57 file.</param>
        /// <param name="indicesToWrite">The indices of the points in the point cloud to write to the E57 file.</param>
        public E57Scan(PointCloudData pointCloudData, int[] indicesToWrite) : this(pointCloudData, indicesToWrite, indicesToWrite.Length) { }

        /// <summary>
        /// PointCount comes from indiceCount, not from indicesToWrite.Length, so a shorter count
        /// writes only a prefix of the array.
        /// </summary>
        public E57Scan(PointCloudData pointCloudData, int[] indicesToWrite, int indiceCount) : this(pointCloudData, indiceCount) {
            PointIndicesToWrite = indicesToWrite;
        }

        /// <summary>
        /// Reads XValues.Length directly, so a cloud without X values throws NullReferenceException
        /// here.
        /// </summary>
        public E57Scan(PointCloudData pointCloudData) : this(pointCloudData, pointCloudData.XValues.Length) { }

        /// <summary>
        /// PointIndicesToWrite stays null through this constructor.
        /// </summary>
        public E57Scan(PointCloudData pointCloudData, int pointCount) {
            PointCloudData = pointCloudData;
            PointCount = pointCount;
            // Each Write flag is switched on only when its data exists; flags stay public, so
            // callers can switch them off after construction.
            if (pointCloudData.XValues != null) {
                WriteCartesianPoints = true;
            }
            if (pointCloudData.SphericalRange != null) {
                WriteSphericalPoints = true;
            }
            if (pointCloudData.Intensity != null) {
                WriteIntensity = true;
            }
            // Structured indices need both the row and the column arrays.
            if (pointCloudData.RowIndices != null && pointCloudData.ColumnIndices != null) {
                WriteStructuredIndices = true;
            }
            // Only NormalX is checked, so NormalY and NormalZ are assumed to be present with it.
            if (pointCloudData.NormalX != null) {
                WriteNormals = true;
            }
            if (pointCloudData.RGB != null) {
                WriteRGB = true;
            }
            if (pointCloudData.GpsTime != null) {
                WriteGPSTime = true;
            }
        }

        /// <summary>
        /// Sets the minimum and maximum intensity bounds for the scan.
        /// </summary>
        /// <param name="minimum">The minimum intensity value.</param>
        /// <param name="maximum">The maximum intensity value.</param>
        public void SetIntensityBounds(ushort minimum, ushort maximum) {
            // The order of minimum and maximum is not checked, so a reversed pair is stored as
            // given.
            MaximumIntensity = maximum;
            MinimumIntensity = minimum;
        }

        /// <summary>
        /// Sets the minimum and maximum colour bounds for the scan.
        /// </summary>
        /// <param name="minimum">The minimum colour value.</param>
        /// <param name="maximum">The maximum colour value.</param>
        public void SetColourBounds(ushort minimum, ushort maximum) {
            MaximumColour = maximum;
            MinimumColour = minimum;
        }

        /// <summary>
        /// Assigns an override for the E57 header spherical bounds.
        /// i.e. Replaces the calculated bounds with these overridden bounds.
        /// </summary>
        /// <param name="rangeMinimum">The minimum range of a point.</param>
        /// <param name="rangeMaximum">The maximum range of a point.</param>
        /// <param name="elevationMinimum">The minimum elevation of a point.</param>
        /// <param name="elevationMaximum">The maximum elevation of a point.</param>
        /// <param name="azimuthStart">The minimum azimuth of a point.</param>
        /// <param name="azimuthEnd">The maximum azimuth of a point.</param>
        public void OverrideSphericalBounds(double rangeMinimum, double rangeMaximum, double elevationMinimum, double elevationMaximum, double azimuthStart, double azimuthEnd) {
            // Each call replaces any earlier override with a new instance; until a call is made,
            // this stays null.
            OverriddenSphericalBounds = new SphericalBounds(rangeMinimum, rangeMaximum, elevationMinimum, elevationMaximum, azimuthStart, azimuthEnd);
        }

        /// <summary>
        /// Assigns an override for the E57 header structured index bounds.
        /// i.e. Replaces the calculated bounds with these overridden bounds.
        /// </summary>
        /// <param name="rowMinimum">The minimum row index of a point.</param>
        /// <param name="rowMaximum">The maximum row index of a point.</param>
        /// <param name="columnMinimum">The minimum column index of a point.</param>
        /// <param name="columnMaximum">The maximum column index of a point.</param>
        public void OverrideStructuredRowColumnIndexBounds(int rowMinimum, int rowMaximum, int columnMinimum, int columnMaximum) {
            // Each call replaces any earlier override; it stays null until this is called.
            OverriddenStructuredRowColumnIndexBounds = new StructuredIndexBounds(rowMinimum, rowMaximum, columnMinimum, columnMaximum);
        }
    }
}
