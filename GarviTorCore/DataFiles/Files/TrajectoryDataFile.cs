using System.Linq;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;
using GarviTor.Spatial.Interpolants;

namespace GarviTor.DataFiles.Files
{
    /// <summary>
    /// A trajectory file: plain text, one sample a line, "Time X Y Z Roll Pitch Heading" (read by
    /// RevoTrajectoryRPHPoint). The positions over time make the trajectory spline.
    /// </summary>
    public class TrajectoryDataFile
    {
        public TrajectoryDataFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public RevoTrajectoryRPHPoint[] Points { get; private set; }

        public bool Read(out string errorMessage)
        {
            if (!RevoTrajectoryRPHPoint.CreateFromFile(FilePath, out var points, out errorMessage))
            {
                return false;
            }

            if (points.Length < 2)
            {
                errorMessage = $"The trajectory file '{FilePath}' holds fewer than two samples.";
                return false;
            }

            Points = points;
            return true;
        }

        /// <summary>
        /// The position spline over time; the file is read first if it has not been.
        /// </summary>
        public bool CreateTrajectorySpline(ref CubicHermiteSpline<GeoXYZDataPoint> spline, ref string errorMessage)
        {
            if (Points == null && !Read(out errorMessage))
            {
                return false;
            }

            // Samples at one time can only keep one position.
            var samples = Points.GroupBy(p => p.TimeStamp).Select(g => g.First()).ToList();
            if (samples.Count < 2)
            {
                errorMessage = $"The trajectory file '{FilePath}' needs samples at two or more times.";
                return false;
            }

            spline = new CubicHermiteSpline<GeoXYZDataPoint>(samples.Select(p => p.TimeStamp).ToList(),
                samples.Select(p => new GeoXYZDataPoint(p.X, p.Y, p.Z)).ToList(),
                p => new[] { p.X, p.Y, p.Z }, v => new GeoXYZDataPoint(v[0], v[1], v[2]));
            return true;
        }
    }

    /// <summary>A .gs-traj trajectory file.</summary>
    public class GSTrajFile : TrajectoryDataFile
    {
        public GSTrajFile(string filePath) : base(filePath)
        {
        }
    }

    /// <summary>A scanner's own text trajectory file (.txt).</summary>
    public class RevoTrajFile : TrajectoryDataFile
    {
        public RevoTrajFile(string filePath) : base(filePath)
        {
        }
    }
}
