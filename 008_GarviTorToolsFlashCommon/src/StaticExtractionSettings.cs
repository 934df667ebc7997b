/*
 * Holds the options for finding static scans along a trajectory. The static properties give the
 * allowed bounds for the instance values, which this class does not enforce.
 */
using GarviTor.Revo.DataProcessing;

namespace GarviTor.Tools.Flash.Common
{
    public class StaticExtractionSettings
    {
        public static double MinimumVelocityThreshold { get; } = 0.01;
        public static double MaximumVelocityThreshold { get; } = 1.00;

        /// <summary>
        /// The default comes from TrajectoryMaths and should stay within 0.01 to 1.00.
        /// </summary>
        public double VelocityThreshold { get; set; } = TrajectoryMaths.DefaultVelocityThreshold;
        
        public static int MinimumStaticDuration { get; } = 1; //s
        public static int MaximumStaticDuration { get; } = 120; //s

        /// <summary>
        /// The default of 15 s lies within the static bounds of 1 to 120 s.
        /// </summary>
        public uint MinimumStaticDurationS { get; set; } = 15;

        public string TrajectoryFileIn { get; set; }
        public string DiagnosticsFileIn { get; set; }

        /// <summary>
        /// The defaults are 1 and 44, inside the bounds of 0 to 30 before and 0 to 90 after.
        /// </summary>
        public double WindowExtentBeforeUserEvent { get; set; } = 1;
        public double WindowExtentAfterUserEvent { get; set; } = 44;
        
        public static double MinimumWindowExtentBeforeUserEvent { get; } = 0;
        public static double MaximumWindowExtentBeforeUserEvent { get; } = 30;

        public static double MinimumWindowExtentAfterUserEvent { get; } = 0;
        public static double MaximumWindowExtentAfterUserEvent { get; } = 90;

        public bool IncludeAtStart { get; set; }
        public bool IncludeAtEnd { get; set; }
        public bool RequireStationaryScanner { get; set; }
    }
}
