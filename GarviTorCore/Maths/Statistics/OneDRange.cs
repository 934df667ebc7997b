namespace GarviTor.Maths.Statistics
{
    /// <summary>
    /// The smallest and largest of the values seen. A new range holds no value: its Minimum is
    /// double.MaxValue and its Maximum double.MinValue until the first UpdateExtents.
    /// </summary>
    public class OneDRange
    {
        public double Minimum { get; set; } = double.MaxValue;

        public double Maximum { get; set; } = double.MinValue;

        public void UpdateExtents(double value)
        {
            if (value < Minimum)
            {
                Minimum = value;
            }
            if (value > Maximum)
            {
                Maximum = value;
            }
        }

        /// <summary>Both ends are inside.</summary>
        public bool IsWithinExtents(double value) => value >= Minimum && value <= Maximum;
    }
}
