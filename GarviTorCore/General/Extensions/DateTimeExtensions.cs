using System;

namespace GarviTor.General.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The time elapsed since the start time, as "label: hh:mm:ss.fff".
        /// </summary>
        public static string FormatProcessingTime(this DateTime startTime, string label)
        {
            var elapsed = DateTime.Now - startTime;
            return $"{label}: {(int)elapsed.TotalHours:00}:{elapsed.Minutes:00}:{elapsed.Seconds:00}.{elapsed.Milliseconds:000}";
        }
    }
}
