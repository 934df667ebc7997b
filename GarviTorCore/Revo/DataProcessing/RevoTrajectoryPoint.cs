namespace GarviTor.Revo.DataProcessing
{
    /// <summary>A trajectory sample's time and position.</summary>
    public class RevoTrajectoryPoint
    {
        public RevoTrajectoryPoint(double timeStamp, double x, double y, double z)
        {
            TimeStamp = timeStamp;
            X = x;
            Y = y;
            Z = z;
        }

        public double TimeStamp { get; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>True when the file reads as a trajectory (see RevoTrajectoryRPHPoint) of two or more samples.</summary>
        public static bool IsAValidTrajectoryFile(string filePath, ref string errorMessage)
        {
            if (!RevoTrajectoryRPHPoint.CreateFromFile(filePath, out var points, out var error))
            {
                errorMessage = error;
                return false;
            }
            if (points.Length < 2)
            {
                errorMessage = $"The trajectory file '{filePath}' holds fewer than two samples.";
                return false;
            }
            return true;
        }
    }
}
