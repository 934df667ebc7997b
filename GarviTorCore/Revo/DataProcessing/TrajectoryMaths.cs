using System;
using System.Collections.Generic;

namespace GarviTor.Revo.DataProcessing
{
    public static partial class TrajectoryMaths
    {
        /// <summary>
        /// Finds the trajectory sample nearest in time to each of the given times (plus timeOffset).
        /// Times outside the trajectory's time span get no sample. The found index is shifted by
        /// trajectoryIndexOffset samples; a shifted index off the trajectory gets no sample either.
        /// The result maps the index into times to its sample, in the order of times.
        /// </summary>
        public static bool GetMatchedRevoData(double[] times, double timeOffset, RevoTrajectoryRPHPoint[] trajectory, int trajectoryIndexOffset,
                                              out Dictionary<int, RevoTrajectoryRPHPoint> indexedTrajectoryPoints, out string errorMessage)
        {
            indexedTrajectoryPoints = new Dictionary<int, RevoTrajectoryRPHPoint>();
            if (trajectory == null || trajectory.Length == 0)
            {
                errorMessage = "No trajectory points to match to.";
                return false;
            }
            if (times == null)
            {
                errorMessage = "No times to match.";
                return false;
            }

            var first = trajectory[0].TimeStamp;
            var last = trajectory[trajectory.Length - 1].TimeStamp;
            for (var i = 0; i < times.Length; i++)
            {
                var t = times[i] + timeOffset;
                if (t < first || t > last)
                {
                    continue;
                }

                var index = NearestIndex(trajectory, t) + trajectoryIndexOffset;
                if (index < 0 || index >= trajectory.Length)
                {
                    continue;
                }
                indexedTrajectoryPoints.Add(i, trajectory[index]);
            }

            errorMessage = string.Empty;
            return true;
        }

        private static int NearestIndex(RevoTrajectoryRPHPoint[] trajectory, double t)
        {
            int lo = 0, hi = trajectory.Length - 1;
            while (hi - lo > 1)
            {
                var mid = (lo + hi) / 2;
                if (trajectory[mid].TimeStamp <= t)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            return Math.Abs(trajectory[hi].TimeStamp - t) < Math.Abs(t - trajectory[lo].TimeStamp) ? hi : lo;
        }
    }
}
