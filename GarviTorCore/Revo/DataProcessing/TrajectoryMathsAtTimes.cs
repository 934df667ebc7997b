using System.Collections.Generic;

namespace GarviTor.Revo.DataProcessing
{
    public static partial class TrajectoryMaths
    {
        /// <summary>
        /// As GetMatchedRevoData, but each matched point is stamped with the time it was matched
        /// for (times[i] + timeOffset) instead of its sample's own time, so callers can find their
        /// images again by time.
        /// </summary>
        public static bool GetMatchedRevoDataAtTimes(double[] times, double timeOffset, RevoTrajectoryRPHPoint[] trajectory, int trajectoryIndexOffset,
                                                     out Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPoints, out string errorMessage)
        {
            if (!GetMatchedRevoData(times, timeOffset, trajectory, trajectoryIndexOffset, out var samples, out errorMessage))
            {
                indexedTrajectoryPoints = samples;
                return false;
            }
            indexedTrajectoryPoints = new Dictionary<int, RevoTrajectoryRPHPoint>();
            foreach (var sample in samples)
            {
                var p = sample.Value;
                indexedTrajectoryPoints.Add(sample.Key, new RevoTrajectoryRPHPoint(times[sample.Key] + timeOffset, p.X, p.Y, p.Z, p.Roll, p.Pitch, p.Heading));
            }
            return true;
        }
    }
}
