using GarviTor.Revo.DataProcessing;

namespace GarviTor.ZEB.Trajectory
{
    public static class TrajectoryFileUtilities
    {
        /// <summary>
        /// True when the file reads as a trajectory (see RevoTrajectoryPoint.IsAValidTrajectoryFile).
        /// </summary>
        public static bool IsAValidTrajectoryFile(string filePath)
        {
            var errorMessage = string.Empty;
            return RevoTrajectoryPoint.IsAValidTrajectoryFile(filePath, ref errorMessage);
        }
    }
}
