/*
 * Turns each point handed over during a read into a PointCloudPoint in real coordinates, and keeps
 * a running maximum of intensity alongside the list.
 */
using System.Collections.Generic;
using GarviTor.Spatial.LASZ;
using laszip.net;

namespace GarviTor.Spatial.LASZFiles
{
    /// <summary>
    /// Collects each point's position and intensity, and the largest intensity read.
    /// </summary>
    public class LasPointReaderArrayAndIntensity : ILasPointReader
    {
        public List<PointCloudPoint> Points { get; private set; } = new List<PointCloudPoint>();

        public ushort MaxIntensity { get; private set; }

        public int Count => Points.Count;

        public void InitialisePointCollection(int size)
        {
            // Preallocates for the announced count and resets the maximum, so a second read starts
            // fresh.
            Points = new List<PointCloudPoint>(size);
            MaxIntensity = 0;
        }

        public void Add(laszip_point point, laszip_header header)
        {
            Points.Add(new PointCloudPoint(LasLazUtilities.XFromPoint(point, header), LasLazUtilities.YFromPoint(point, header),
                LasLazUtilities.ZFromPoint(point, header), point.intensity, point.classification, point.return_number, point.gps_time));
            // The maximum starts at 0, so it stays 0 when no point is added or every intensity is
            // 0.
            if (point.intensity > MaxIntensity)
            {
                MaxIntensity = point.intensity;
            }
        }
    }
}
