/*
 * Converts between System.DayOfWeek and localized day names from Resources, in both directions.
 */
using Electre_Terra.Properties;
using System;

namespace Electre_Terra
{
    public class ExtensionDayOfWeek
    {
        /// <summary>
        /// Each of the seven days has a label, so the ArgumentException is reached only by a value
        /// cast from an integer outside the enum.
        /// </summary>
        public static string ToString(System.DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case System.DayOfWeek.Monday: return Resources.Monday;
                case System.DayOfWeek.Tuesday: return Resources.Tuesday;
                case System.DayOfWeek.Wednesday: return Resources.Wednesday;
                case System.DayOfWeek.Thursday: return Resources.Thursday;
                case System.DayOfWeek.Friday: return Resources.Friday;
                case System.DayOfWeek.Saturday: return Resources.Saturday;
                case System.DayOfWeek.Sunday: return Resources.Sunday;
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Checks every day but Monday and returns Monday when nothing matches. Null, empty text,
        /// an unknown or differently cased name and the Monday label itself therefore all give
        /// Monday. Unlike ToString, it never throws.
        /// </summary>
        public static System.DayOfWeek GetDayOfWeek(string day)
        {
            if (day == Resources.Tuesday)
                return DayOfWeek.Tuesday;
            if(day == Resources.Wednesday)
                return DayOfWeek.Wednesday;
            if (day == Resources.Thursday)
                return DayOfWeek.Thursday;
            if (day == Resources.Friday)
                return DayOfWeek.Friday;
            if (day == Resources.Saturday)
                return DayOfWeek.Saturday;
            if (day == Resources.Sunday)
                return DayOfWeek.Sunday;
            return DayOfWeek.Monday;
        }
    }
}
