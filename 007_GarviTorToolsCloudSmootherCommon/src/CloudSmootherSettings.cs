/*
 * Holds the input and output cloud paths plus fixed tuning values: three search radii picked by
 * block width and the target number of points per block.
 */
namespace GarviTor.Tools.CloudSmoother.Common
{
    public class CloudSmootherSettings
    {
        //properites
        public string                           LaszFileInPath                  { get; set; }               = string.Empty;
        public string                           LaszFileOutPath                 { get; set; }               = string.Empty;


        //constants
        public static double                    MaxNearestNeighbourSearchRadius => 0.03;
        public static double                    MidNearestNeighbourSearchRadius => 0.02;
        public static double                    MinNearestNeighbourSearchRadius => 0.01;

        public static int                       ApproximatePointGroupSize       => 50000000;
    }
}
