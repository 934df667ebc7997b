/*
 * Defines readers that store each point field in its own array, indexed in file order.
 * InitialisePointCollection allocates every array at the announced size and resets Count, and each
 * Add writes one point's real coordinates and attributes at index Count and then advances it.
 * AllDataPointReader also decides on the first point whether the point format carries colour.
 */
using System;
using GarviTor.Spatial.LASZ;
using laszip.net;

namespace GarviTor.Spatial.LASZFiles
{
    /// <summary>A reader that keeps the coordinates as arrays indexed by point.</summary>
    public interface ILasPointReaderPointArrays
    {
        double[] XValues { get; }
        double[] YValues { get; }
        double[] ZValues { get; }
    }

    public interface ILasPointReaderIntensity
    {
        ushort[] Intensity { get; }
    }

    public interface ILasPointReaderGPSTimeArray
    {
        double[] GpsTime { get; }
    }

    /// <summary>
    /// Collects each point's coordinates, intensity and GPS time into arrays.
    /// </summary>
    public class LasPointReaderArrayTimeAndIntensity : ILasPointReader, ILasPointReaderPointArrays, ILasPointReaderIntensity, ILasPointReaderGPSTimeArray
    {
        /// <summary>
        /// Empty arrays until initialisation, so the properties are never null before a read.
        /// </summary>
        public double[] XValues { get; private set; } = new double[0];
        public double[] YValues { get; private set; } = new double[0];
        public double[] ZValues { get; private set; } = new double[0];
        public ushort[] Intensity { get; private set; } = new ushort[0];
        public double[] GpsTime { get; private set; } = new double[0];

        public int Count { get; private set; }

        public void InitialisePointCollection(int size)
        {
            XValues = new double[size];
            YValues = new double[size];
            ZValues = new double[size];
            Intensity = new ushort[size];
            GpsTime = new double[size];
            Count = 0;
        }

        /// <summary>
        /// Add writes at index Count, so more Add calls than the size given to
        /// InitialisePointCollection throw IndexOutOfRangeException.
        /// </summary>
        public void Add(laszip_point point, laszip_header header)
        {
            XValues[Count] = LasLazUtilities.XFromPoint(point, header);
            YValues[Count] = LasLazUtilities.YFromPoint(point, header);
            ZValues[Count] = LasLazUtilities.ZFromPoint(point, header);
            Intensity[Count] = point.intensity;
            GpsTime[Count] = point.gps_time;
            Count++;
        }
    }

    /// <summary>
    /// Collects every field the point cloud data holds: coordinates, intensity, GPS time,
    /// classification and, for point formats that have it, colour.
    /// </summary>
    public class AllDataPointReader : ILasPointReader
    {
        private bool m_HasColour;

        public PointCloudData Points { get; private set; } = new PointCloudData();

        public int Count { get; private set; }

        public void InitialisePointCollection(int size)
        {
            Points = new PointCloudData
            {
                XValues = new double[size],
                YValues = new double[size],
                ZValues = new double[size],
                Intensity = new ushort[size],
                GpsTime = new double[size],
                Classifications = new byte[size]
            };
            // Colour is decided afresh on the first Add of each read.
            m_HasColour = false;
            Count = 0;
        }

        public void Add(laszip_point point, laszip_header header)
        {
            // Only point data formats 2 and 3 are treated as carrying colour; the check runs on
            // the first point only, and its result holds for the rest of the read.
            if (Count == 0 && (header.point_data_format == 2 || header.point_data_format == 3))
            {
                m_HasColour = true;
                // The outer RGB array spans the full allocated size; each slot gets its own
                // three-value array as its point is added.
                Points.RGB = new ushort[Points.XValues.Length][];
            }
            Points.XValues[Count] = LasLazUtilities.XFromPoint(point, header);
            Points.YValues[Count] = LasLazUtilities.YFromPoint(point, header);
            Points.ZValues[Count] = LasLazUtilities.ZFromPoint(point, header);
            Points.Intensity[Count] = point.intensity;
            Points.GpsTime[Count] = point.gps_time;
            Points.Classifications[Count] = point.classification;
            if (m_HasColour)
            {
                Points.RGB[Count] = new ushort[3];
                // Copies the first three values of point.rgb, so the stored colour is its own
                // array, not the point's.
                Array.Copy(point.rgb, Points.RGB[Count], 3);
            }
            Count++;
        }
    }
}
