using GarviTor.Revo.DataProcessing;

namespace GarviTor.ZEB.Trajectory
{
    public static class TrajectoryFileUtilities
    {
        /// <summary>
        /// True when the file reads as a trajectory (see RevoTrajectoryRPHPoint) of at least two samples.
        /// </summary>
        public static bool IsAValidTrajectoryFile(string filePath)
        {
            return RevoTrajectoryRPHPoint.CreateFromFile(filePath, out var points, out _) && points.Length > 1;
        }
    }
}
