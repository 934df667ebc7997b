using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.Spatial;
using GarviTor.Spatial.Interpolants;

namespace GarviTor.Revo.DataProcessing
{
    /// <summary>A point on the trajectory at a given time.</summary>
    public class ControlPoint
    {
        public ControlPoint(double time, GeoXYZDataPoint position)
        {
            Time = time;
            Position = position;
        }

        public double Time { get; }
        public GeoXYZDataPoint Position { get; }
    }

    public static partial class TrajectoryMaths
    {
        /// <summary>Speed (m/s) below which the scanner counts as standing still.</summary>
        public const double DefaultVelocityThreshold = 0.05;

        /// <summary>
        /// Finds the static periods of a trajectory and the user events that fall in them.
        /// The speed between samples is smoothed over velocitySmoothingCount samples (a centred
        /// moving average, shorter at the ends); a static period is a run of samples whose smoothed
        /// speed is below velocityThreshold lasting at least minimumStaticDurationS seconds. Runs
        /// touching the trajectory's start or end count only when includeAtStart / includeAtEnd.
        /// Each user event (moved by userEventTimeOffset) is kept with the static period that
        /// holds it, widened by userEventTolerance on each side; only the first event of a period
        /// is kept. Without requireStationaryScanner an event in no static period is kept with the
        /// period from the event to minimumStaticDurationS after it. On return
        /// userEventTimestamps and containingStaticPeriods line up index by index, trajectoryPoints
        /// holds the samples and smoothedVelocities their smoothed speeds.
        /// </summary>
        public static bool FindStaticAndEventPeriods(string trajectoryFilePath, uint velocitySmoothingCount, double velocityThreshold,
            uint minimumStaticDurationS, bool includeAtStart, bool includeAtEnd, List<double> userEvents, double userEventTimeOffset,
            double userEventTolerance, bool requireStationaryScanner, ref RevoTrajectoryPoint[] trajectoryPoints, ref double[] smoothedVelocities,
            ref IList<StaticPeriod> containingStaticPeriods, ref List<double> userEventTimestamps, ref string errorMessage)
        {
            if (!RevoTrajectoryRPHPoint.CreateFromFile(trajectoryFilePath, out var samples, out var readError))
            {
                errorMessage = readError;
                return false;
            }
            if (samples.Length < 2)
            {
                errorMessage = "The trajectory is too short to find static periods.";
                return false;
            }

            trajectoryPoints = samples.Select(p => new RevoTrajectoryPoint(p.TimeStamp, p.X, p.Y, p.Z)).ToArray();
            var n = trajectoryPoints.Length;

            // The speed of each sample is that of the step to the next one (the last repeats the step before it).
            var speeds = new double[n];
            for (var i = 0; i < n - 1; i++)
            {
                var a = trajectoryPoints[i];
                var b = trajectoryPoints[i + 1];
                var dt = b.TimeStamp - a.TimeStamp;
                speeds[i] = dt > 0 ? PointUtilities.Norm(b.X - a.X, b.Y - a.Y, b.Z - a.Z) / dt : 0;
            }
            speeds[n - 1] = speeds[n - 2];

            var half = (int)Math.Max(velocitySmoothingCount / 2, 0);
            smoothedVelocities = new double[n];
            for (var i = 0; i < n; i++)
            {
                var from = Math.Max(0, i - half);
                var to = Math.Min(n - 1, i + half);
                var sum = 0d;
                for (var j = from; j <= to; j++)
                {
                    sum += speeds[j];
                }
                smoothedVelocities[i] = sum / (to - from + 1);
            }

            var periods = new List<StaticPeriod>();
            for (var i = 0; i < n;)
            {
                if (smoothedVelocities[i] >= velocityThreshold)
                {
                    i++;
                    continue;
                }
                var start = i;
                while (i + 1 < n && smoothedVelocities[i + 1] < velocityThreshold)
                {
                    i++;
                }
                var end = i++;
                var period = new StaticPeriod(trajectoryPoints[start].TimeStamp, trajectoryPoints[end].TimeStamp, start, end);
                if (period.EndTime - period.StartTime >= minimumStaticDurationS &&
                    (includeAtStart || start > 0) && (includeAtEnd || end < n - 1))
                {
                    periods.Add(period);
                }
            }

            var keptEvents = new List<double>();
            var keptPeriods = new List<StaticPeriod>();
            foreach (var userEvent in userEvents.OrderBy(x => x))
            {
                var time = userEvent + userEventTimeOffset;
                var period = periods.FirstOrDefault(p => time >= p.StartTime - userEventTolerance && time <= p.EndTime + userEventTolerance);
                if (period == null)
                {
                    if (requireStationaryScanner)
                    {
                        continue;
                    }
                    period = new StaticPeriod(time, time + minimumStaticDurationS, -1, -1);
                }
                if (keptPeriods.Count > 0 && keptPeriods[keptPeriods.Count - 1].EndTime >= period.StartTime)
                {
                    continue;
                }
                keptEvents.Add(time);
                keptPeriods.Add(period);
            }

            containingStaticPeriods = keptPeriods;
            userEventTimestamps = keptEvents;
            return true;
        }

        /// <summary>
        /// The trajectory position at each user event. Events outside the trajectory's time span
        /// are dropped from userEventTimestamps.
        /// </summary>
        public static bool GetUserEventControlPointsOnTrajectory(CubicHermiteSpline<GeoXYZDataPoint> trajectory, ref List<double> userEventTimestamps,
            ref List<ControlPoint> controlPoints, ref string errorMessage, Action<string> onProgressUpdate)
        {
            var times = userEventTimestamps.Where(t => t >= trajectory.InputRangeStart && t <= trajectory.InputRangeEnd).ToList();
            if (times.Count < userEventTimestamps.Count)
            {
                onProgressUpdate?.Invoke($"{userEventTimestamps.Count - times.Count} user events lie outside the trajectory and were dropped.");
            }

            var positions = new List<GeoXYZDataPoint>();
            if (!trajectory.InterpolateList(times, ref positions, ref errorMessage, false))
            {
                return false;
            }

            controlPoints = times.Select((t, i) => new ControlPoint(t, positions[i])).ToList();
            userEventTimestamps = times;
            return true;
        }
    }
}
