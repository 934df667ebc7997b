namespace GarviTor.Spatial
{
    /// <summary>
    /// Per-point arrays of a point cloud, all indexed by point. Arrays that were not read stay
    /// empty or null.
    /// </summary>
    public class PointCloudData
    {
        public double[] XValues { get; set; }
        public double[] YValues { get; set; }
        public double[] ZValues { get; set; }
        public ushort[] Intensity { get; set; }
        public double[] GpsTime { get; set; }
        public ushort[][] RGB { get; set; }
        public byte[] Classifications { get; set; }
    }
}
