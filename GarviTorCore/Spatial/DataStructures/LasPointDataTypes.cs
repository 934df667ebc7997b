namespace GarviTor.Spatial.DataStructures
{
    /// <summary>
    /// Point attributes a processing step needs read from a LAS file. XYZ is the default value.
    /// </summary>
    public enum LasPointDataTypes
    {
        XYZ = 0,
        Classification,
        Intensity,
        GpsTime,
        RGB
    }
}
