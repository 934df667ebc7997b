/*
 * Holds one static event's data: the event time and point are fixed when it is built, while the
 * static period and the chosen image pose can be reassigned later.
 */
using GarviTor.Connect.Viewer;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;

namespace GarviTor.Tools.Flash.Common
{
	public class StaticEventProperties
	{

		public double UserEventTime { get; private set; }
		public StaticPeriod StaticTimePeriod { get; set; }
		public GeoXYZDataPoint StaticPoint { get; private set; }
		/// <summary>
		/// The constructor does not set this, so callers assign it afterward.
		/// </summary>
		public ConnectImagePoseFile.ImagePose SelectedStaticImage { get; set; }

		public StaticEventProperties(double userEventTime, StaticPeriod staticPeriod, GeoXYZDataPoint staticPoint)
		{
			UserEventTime = userEventTime;
			StaticTimePeriod = staticPeriod;
			StaticPoint = staticPoint;
		}
	}
}
