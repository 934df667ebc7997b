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
        /// <summary>The raster row and column of each point of a structured (gridded) cloud.</summary>
        public int[] RowIndices { get; set; }
        public int[] ColumnIndices { get; set; }
        public double[] SphericalRange { get; set; }
        public double[] NormalX { get; set; }

        /// <summary>Cuts or extends every array that is set to the given point count.</summary>
        public void ResizeArrays(int count)
        {
            XValues = Resize(XValues, count);
            YValues = Resize(YValues, count);
            ZValues = Resize(ZValues, count);
            Intensity = Resize(Intensity, count);
            GpsTime = Resize(GpsTime, count);
            RGB = Resize(RGB, count);
            Classifications = Resize(Classifications, count);
            RowIndices = Resize(RowIndices, count);
            ColumnIndices = Resize(ColumnIndices, count);
            SphericalRange = Resize(SphericalRange, count);
            NormalX = Resize(NormalX, count);
        }

        private static T[] Resize<T>(T[] values, int count)
        {
            if (values != null)
            {
                System.Array.Resize(ref values, count);
            }
            return values;
        }
    }
}
