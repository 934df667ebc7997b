namespace GarviTor.Spatial
{
    /// <summary>
    /// One point of a cloud with the LAS fields the tools carry: position, intensity, GPS time,
    /// colour, and the source id that groups points (e.g. by cluster) in a written file.
    /// </summary>
    public class PointCloudPoint
    {
        public PointCloudPoint(double x, double y, double z, ushort intensity, int classification, int returnNumber, double gpsTime, ushort[] rgb = null)
        {
            X = x;
            Y = y;
            Z = z;
            Intensity = intensity;
            Classification = classification;
            ReturnNumber = returnNumber;
            GpsTime = gpsTime;
            RGB = rgb;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public ushort Intensity { get; }
        public int Classification { get; }
        public int ReturnNumber { get; }
        public double GpsTime { get; }
        public ushort[] RGB { get; }
        public ushort SourceID { get; set; }
    }
}
