namespace GarviTor.Revo.DataProcessing
{
    /// <summary>
    /// A time span (trajectory time, seconds) in which the scanner stood still.
    /// </summary>
    public class StaticPeriod
    {
        public double StartTime { get; set; }

        public double EndTime { get; set; }

        public StaticPeriod()
        {
        }

        public StaticPeriod(double startTime, double endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        /// <summary>The period with the trajectory sample indices at its ends (-1 when not known).</summary>
        public StaticPeriod(double startTime, double endTime, int startIndex, int endIndex)
            : this(startTime, endTime)
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public int StartIndex { get; set; } = -1;

        public int EndIndex { get; set; } = -1;
    }
}
