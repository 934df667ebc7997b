/*
 * Turns button presses recorded in a diagnostics file into static periods on a trajectory. Both
 * public overloads call the private worker. The worker reads the user event times and loads the
 * trajectory only when there are events. For each press it grows a still run of samples in both
 * directions using IsStill. The logger overload also maps each press time to a trajectory
 * position, reusing the sorted times and trajectory the worker hands back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.General.Logging;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;
using GarviTor.Zeb.FileHandling;

namespace GarviTor.DataFiles.DataFileUtilities
{
    public static class UserEventUtilities
    {
        /// <summary>
        /// Derives the static periods from the user events of the diagnostics file (see
        /// DiagnosticsFileHandler): the user presses the button while standing still, and the
        /// period runs from the trajectory samples before to those after the press for as long as
        /// the scanner stays below TrajectoryMaths.DefaultVelocityThreshold. A press while moving gives no period.
        /// </summary>
        public static bool DeriveStaticsFromUserEvents(string trajectoryFilePath, string diagnosticsFilePath, out List<StaticPeriod> staticPeriods,
                                                       out bool noUserEvents, out string errorMessage, Action<string> progressUpdater, Action<string> warningReporter) =>
            DeriveStaticsFromUserEvents(trajectoryFilePath, diagnosticsFilePath, out staticPeriods, out noUserEvents, out _, out _, out errorMessage, progressUpdater, warningReporter);

        /// <summary>
        /// The sorted event times and the loaded trajectory are handed back so the logger overload
        /// does not read either file again. Both stay null when the events cannot be read, and
        /// trajectory stays null when there are no events.
        /// </summary>
        private static bool DeriveStaticsFromUserEvents(string trajectoryFilePath, string diagnosticsFilePath, out List<StaticPeriod> staticPeriods,
                                                        out bool noUserEvents, out List<double> userEventTimes, out RevoTrajectoryRPHPoint[] trajectory,
                                                        out string errorMessage, Action<string> progressUpdater, Action<string> warningReporter)
        {
            staticPeriods = new List<StaticPeriod>();
            noUserEvents = false;
            userEventTimes = null;
            trajectory = null;
            if (!DiagnosticsFileHandler.ReadEvents(diagnosticsFilePath, out var events, out errorMessage))
            {
                return false;
            }
            // The times are sorted so that periods come out in time order, which the overlap test
            // below relies on.
            userEventTimes = events.Where(x => x.Event == DiagnosticsFileHandler.UserEventName).Select(x => x.Time).OrderBy(x => x).ToList();
            // Having no events counts as success: true is returned with an empty list and
            // noUserEvents set, and the trajectory file is never opened.
            if (userEventTimes.Count == 0)
            {
                noUserEvents = true;
                warningReporter?.Invoke("No user events found in the diagnostics file, so no static periods are known.");
                return true;
            }

            if (!RevoTrajectoryRPHPoint.CreateFromFile(trajectoryFilePath, out trajectory, out errorMessage))
            {
                return false;
            }
            // IsStill compares a pair of samples, so at least two are needed.
            if (trajectory.Length < 2)
            {
                errorMessage = "The trajectory is too short to find static periods.";
                return false;
            }

            foreach (var time in userEventTimes)
            {
                // i is the first sample at or after the press. It is -1 when the press is after
                // the last sample and 0 when it is at or before the first, and both cases are
                // skipped. For example, samples at 0.0, 0.1 and 0.2 with a press at 0.15 give i =
                // 2, so the step from 0.1 to 0.2 is tested.
                var i = Array.FindIndex(trajectory, x => x.TimeStamp >= time);
                if (i <= 0 || !IsStill(trajectory, i - 1))
                {
                    warningReporter?.Invoke($"The user event at {time:F2}s is not at a still moment of the trajectory.");
                    continue;
                }
                var start = i - 1;
                // This walks back while the preceding step is still, so start ends on the first
                // sample of the still run.
                while (start > 0 && IsStill(trajectory, start - 1))
                {
                    start--;
                }
                var end = i;
                // This walks forward while the step from end to end+1 is still, stopping at the
                // last sample.
                while (end < trajectory.Length - 1 && IsStill(trajectory, end))
                {
                    end++;
                }
                var period = new StaticPeriod(trajectory[start].TimeStamp, trajectory[end].TimeStamp);
                // A period is kept only if it starts strictly after the previous one ends. Two
                // presses in the same still run give the same period, so the second is dropped.
                if (staticPeriods.Count == 0 || staticPeriods[staticPeriods.Count - 1].EndTime < period.StartTime)
                {
                    staticPeriods.Add(period);
                }
            }
            progressUpdater?.Invoke($"{staticPeriods.Count} static periods found from {userEventTimes.Count} user events.");
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// The same, reporting to a logger, and also giving the trajectory position (the first
        /// sample at or after the press) of each user event.
        /// </summary>
        public static bool DeriveStaticsFromUserEvents(Logger logger, string trajectoryFilePath, string diagnosticsFilePath, ref IList<StaticPeriod> staticPeriods,
                                                       ref IList<GeoXYZDataPoint> userEventPoints, ref string errorMessage)
        {
            // logger.Info and logger.Warning serve as the progress and warning callbacks.
            if (!DeriveStaticsFromUserEvents(trajectoryFilePath, diagnosticsFilePath, out var periods, out var noUserEvents, out var userEventTimes, out var trajectory,
                                             out errorMessage, logger.Info, logger.Warning))
            {
                return false;
            }
            // The ref arguments are replaced only on success; on failure the caller's values are
            // left as they were.
            staticPeriods = periods;
            userEventPoints = new List<GeoXYZDataPoint>();
            if (noUserEvents)
            {
                return true;
            }
            foreach (var time in userEventTimes)
            {
                // Every press gets a point, including presses skipped above as not still. The
                // point is the first sample at or after the press, or the last sample when the
                // press comes after the trajectory ends.
                var p = trajectory.FirstOrDefault(x => x.TimeStamp >= time) ?? trajectory[trajectory.Length - 1];
                userEventPoints.Add(new GeoXYZDataPoint(p.X, p.Y, p.Z));
            }
            return true;
        }

        /// <summary>
        /// True when the step from sample i to i+1 is slower than TrajectoryMaths.DefaultVelocityThreshold.
        /// </summary>
        private static bool IsStill(RevoTrajectoryRPHPoint[] trajectory, int i)
        {
            var a = trajectory[i];
            var b = trajectory[i + 1];
            // dt must be positive, so a repeated or backward time stamp counts as moving and there
            // is no division by zero. For example, a distance of 0.02 over 0.1 s is a speed of
            // 0.2, which is still only if it is below the threshold.
            var dt = b.TimeStamp - a.TimeStamp;
            var d = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y) + (b.Z - a.Z) * (b.Z - a.Z));
            return dt > 0 && d / dt < TrajectoryMaths.DefaultVelocityThreshold;
        }
    }
}
