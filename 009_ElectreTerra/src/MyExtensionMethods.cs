/*
 * Extension helpers that turn a script entry into display text and pass the logger and timer calls
 * through the enum-to-string converters. generateArg1 switches on the script type. Some types
 * return their stored argument unchanged. The time-based types decode ScheduleDate seconds into
 * readable text, using day and unit names from resources. The fullwave types describe the file
 * number and sampling rate.
 */
using System;

namespace Electre_Terra
{
    static class MyExtensionMethods
    {
        public static string generateArg1(this CLI.Script script)
        {
            switch (script.TypeOfScript)
            {
                // These types already carry their argument as text, so it is returned unchanged.
                case CLI.ETypeOfScript.StartSequenceAcq:
                case CLI.ETypeOfScript.StartAcq:
                case CLI.ETypeOfScript.GoBackToLine:
                case CLI.ETypeOfScript.SendAnEmail:
                case CLI.ETypeOfScript.ForceMemoryTransfer:
                case CLI.ETypeOfScript.LoadFromFtpServer:
                case CLI.ETypeOfScript.ExploreFromPcByWifi:
                case CLI.ETypeOfScript.StopMonitoring:
                case CLI.ETypeOfScript.SelfPotential:
                    return script.Arg1;
                case CLI.ETypeOfScript.WakeUpOnTime:
                    // The hh format is the hours part only, so whole days are dropped; 27000 s
                    // gives 07:30.
                    TimeSpan time = TimeSpan.FromSeconds(script.ScheduleDate);
                    return time.ToString(@"hh\:mm");
                case CLI.ETypeOfScript.WakeUpOnDay:
                    string week = "";
                    // ScheduleDate packs a day index times 86400 plus the seconds into that day;
                    // 201600 gives Day 2 and Hourindex 28800.
                    uint Day = script.ScheduleDate / 86400;          // => [0..6]
                    uint Hourindex = script.ScheduleDate % 86400;
                    // Stored day 0 is Monday, while DayOfWeek counts from Sunday as 0. Indices
                    // therefore shift up by one and 6 wraps to Sunday. Day 2 becomes 3, Wednesday,
                    // so 201600 yields the Wednesday name followed by 08:00.
                    if (Day == 6)   // juste correction retard sur le DayOfWeek
                        Day = 0;
                    else Day++;
                    DayOfWeek DayOfWeek = (DayOfWeek)Day;
                    // A Day above 6 after the shift matches no case and leaves week empty.
                    switch (DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            week = Properties.Resources.Monday;
                            break;
                        case DayOfWeek.Tuesday:
                            week = Properties.Resources.Tuesday;
                            break;
                        case DayOfWeek.Wednesday:
                            week = Properties.Resources.Wednesday;
                            break;
                        case DayOfWeek.Thursday:
                            week = Properties.Resources.Thursday;
                            break;
                        case DayOfWeek.Friday:
                            week = Properties.Resources.Friday;
                            break;
                        case DayOfWeek.Saturday:
                            week = Properties.Resources.Saturday;
                            break;
                        case DayOfWeek.Sunday:
                            week = Properties.Resources.Sunday;
                            break;
                    }
                    TimeSpan timeWeek = TimeSpan.FromSeconds(Hourindex);
                    return week + " " + timeWeek.ToString(@"hh\:mm");
                case CLI.ETypeOfScript.SleepFor:
                    // Example: 90061 s gives d 1, modDays 3661, h 1 and m 1; leftover seconds are
                    // dropped. A unit takes its plural name only when its count is above 1, so a
                    // count of 0 uses the singular.
                    double modDays = script.ScheduleDate % 86400;
                    uint d = (uint)(script.ScheduleDate / 86400.0);
                    uint h = (uint)((UInt32)modDays / 3600.0);
                    uint m = (uint)((UInt32)(modDays % 3600.0) / 60.0);
                    return d.ToString() + " " + ((d > 1) ? Properties.Resources.Days : Properties.Resources.Day) + " " + h.ToString() + " " + ((h > 1) ? Properties.Resources.Hours : Properties.Resources.Hour) + " " + m.ToString() + " " + ((m > 1) ? Properties.Resources.Minutes : Properties.Resources.Minute);
                case CLI.ETypeOfScript.FullwaveRecord:
                case CLI.ETypeOfScript.FullwaveSequence:
                    // FullwaveRecord and FullwaveSequence share one text built from FileNumber and
                    // SamplingRate in FullwaveConfig.
                    return "VP(usn)-" + script.FullwaveConfig.FileNumber.ToString() + "@x_x.hrw , Sampling rate " + script.FullwaveConfig.SamplingRate.ToString() + "ms";
                default:
                    // Any other script type shows no argument.
                    return "";
            }
        }

        public static void Add(this LoggerWpf.LoggerUI logger, ESystemLog system, string? message, CLI.SeverityLogger level = CLI.SeverityLogger.Info)
        {
            // A null message is dropped without logging; otherwise system and level are converted
            // to their string forms.
            if (message != null)
                logger.Add(ExtensionSystemLog.ToString(system), message, ExtensionSeverityLogger.ToString(level));
        }

        public static void Stop(this LoggerWpf.LogTimer timer, ESystemLog system, string? message)
        {
            // Severity is fixed at Info for every stop entry.
            timer.Stop(ExtensionSystemLog.ToString(system), ExtensionSeverityLogger.ToString(CLI.SeverityLogger.Info), message);
        }

    }
}
