/*
 * Collects per-point LAS/LAZ attributes into parallel arrays indexed by each point's position in
 * the file, and puts each index into an active or an excluded list. InitialisePointCollection must
 * run first to size the arrays; each Add call then fills slot Count and advances it. Optional
 * attributes are stored only when their Read flag is set, and their arrays otherwise stay empty.
 * An extents constraint leaves points outside it out of both index lists. A classification
 * exclusion set sends matching points to the excluded list so later stages can skip them.
 */
using System;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.LASZ;
using laszip.net;

namespace GarviTor.Tools.DataCleaning.Common
{
	public class DataCleanerPointReader : ILasPointReader
	{
		private bool m_UseExtentsConstraint;
		private bool m_ExcludeClassifications;
		private ThreeDRange m_ExtentConstraint;
		private byte[] m_ClassificationsToExclude;

		/// <summary>
		/// Number of Add calls so far, including points rejected by the extents constraint. It is
		/// the next slot to write, not the number of kept points.
		/// </summary>
		protected int m_Count;

		public int Count => m_Count;

		public bool ReadXYZ { get; set; }

		public bool ReadIntensity { get; set; }

		public bool ReadGpsTime { get; set; }

		public bool ReadRGB { get; set; }

		public double[] XValues => m_XValues;

		public double[] YValues => m_YValues;

		public double[] ZValues => m_ZValues;

		public ushort[] Intensity => m_Intensity;

		public double[] GpsTime => m_GpsTime;

		public ushort[][] RGB => m_RGB;

		public byte[] Classifications => m_Classifications;

		public int[] ActiveIndices => m_ActiveIndices;

        public int[] ExcludedIndices => m_ExcludedIndices;

		/// <summary>
		/// Only the first m_ActiveIndicesCount entries of m_ActiveIndices hold valid indices; the
		/// array is sized for every point.
		/// </summary>
		public int m_ActiveIndicesCount;

        public int m_ExcludedIndicesCount;

        public int ActiveIndicesCount => m_ActiveIndicesCount;

        public int ExcludedIndicesCount => m_ExcludedIndicesCount;

		protected byte[] m_Classifications = new byte[0];
		protected double[] m_XValues = new double[0];
		protected double[] m_YValues = new double[0];
		protected double[] m_ZValues = new double[0];
		protected UInt16[] m_Intensity = new UInt16[0];
		protected double[] m_GpsTime = new double[0];
		protected UInt16[][] m_RGB = new UInt16[0][];
		protected int[] m_ActiveIndices = new int[0];
		protected int[] m_ExcludedIndices = new int[0];

		public void SetExtentsConstraint(ThreeDRange extents)
		{
            m_ExtentConstraint = extents;
			m_UseExtentsConstraint = true;
		}

		public void SetClassificationsToExclude(byte[] classifications)
		{
            m_ClassificationsToExclude = classifications;
			m_ExcludeClassifications = true;
		}

		/// <summary>
		/// Precondition: InitialisePointCollection has been called with a size at least the number
		/// of points added, otherwise the array writes throw. Example: three points, the second
		/// outside the extents, exclusion set {7} and the third point of class 7. The result is
		/// Count 3, active [0], excluded [2], and index 1 in neither list.
		/// </summary>
		public void Add(laszip_point point, laszip_header header)
		{
			// xyz
			if (ReadXYZ)
			{
				m_XValues[m_Count] = LasLazUtilities.XFromPoint(point, header);
				m_YValues[m_Count] = LasLazUtilities.YFromPoint(point, header);
				m_ZValues[m_Count] = LasLazUtilities.ZFromPoint(point, header);
			}

			// space constraint
			if (m_UseExtentsConstraint)
			{
				if (ReadXYZ)
				{
					// A rejected point still advances Count so array slots stay aligned with file
					// order, but it is added to neither index list.
					if (!m_ExtentConstraint.IsPointWithinExtents(m_XValues[m_Count], m_YValues[m_Count], m_ZValues[m_Count]))
					{
						++m_Count;
						return;
					}
				}
				else
				{
					// When XYZ is not requested, coordinates are computed only for this test and
					// are not stored.
					double x = LasLazUtilities.XFromPoint(point, header);
					double y = LasLazUtilities.YFromPoint(point, header);
					double z = LasLazUtilities.ZFromPoint(point, header);

                    if (!m_ExtentConstraint.IsPointWithinExtents(x, y, z))
					{
						++m_Count;
						return;
					}
				}
			}

            // classifications
            m_Classifications[m_Count] = point.classification;

			// intensity
			if (ReadIntensity)
				m_Intensity[m_Count] = point.intensity;

			// gps_Time
			if (ReadGpsTime)
				m_GpsTime[m_Count] = point.gps_time;

			// rgb
			if (ReadRGB)
			{
				// Each point gets its own three-element array, filled with the first three rgb
				// channels of the point.
				m_RGB[m_Count] = new UInt16[3];
				Array.Copy(point.rgb, m_RGB[m_Count], 3);
			}

            // The classification was stored above, so excluded points keep their value if they are
            // later moved back to active.
            if (m_ExcludeClassifications)
            {
                if (m_ClassificationsToExclude.Contains(point.classification))
                {
                    m_ExcludedIndices[m_ExcludedIndicesCount] = m_Count;
                    ++m_ExcludedIndicesCount;
                }
                else
                {
                    m_ActiveIndices[m_ActiveIndicesCount] = m_Count;
                    ++m_ActiveIndicesCount;
                }
            }
            else
            {
                m_ActiveIndices[m_ActiveIndicesCount] = m_Count;
                ++m_ActiveIndicesCount;
            }

            ++m_Count;
		}

		/// <summary>
		/// Classifications and both index arrays are always allocated; attribute arrays follow the
		/// Read flags, so set those flags before calling this.
		/// </summary>
		public void InitialisePointCollection(int size)
		{
			m_ExcludedIndices = new int[size];
            m_ActiveIndices = new int[size];
			m_Classifications = new byte[size];

			// xyz
			if (ReadXYZ)
			{
				m_XValues = new double[size];
				m_YValues = new double[size];
				m_ZValues = new double[size];
			}

			// intensity
			if (ReadIntensity)
				m_Intensity = new UInt16[size];

			// gps Time
			if (ReadGpsTime)
				m_GpsTime = new double[size];

			// rgb
			if (ReadRGB)
				m_RGB = new ushort[size][];
		}
	}
}
