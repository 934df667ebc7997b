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
    }
}
