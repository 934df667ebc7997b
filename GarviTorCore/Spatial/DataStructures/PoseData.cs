using System.Numerics;
using System.Text.Json.Serialization;

namespace GarviTor.Spatial.DataStructures
{
    /// <summary>
    /// A position with an optional attitude, given as roll, pitch and heading in degrees and/or as
    /// a quaternion. Also used for the fixed transforms written into pose files.
    /// </summary>
    public class PoseData
    {
        public static PoseData ZeroTransform => new PoseData(0, 0, 0, 0, 0, 0);

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double? Roll { get; set; }
        public double? Pitch { get; set; }
        public double? Heading { get; set; }
        public double? QW { get; set; }
        public double? QX { get; set; }
        public double? QY { get; set; }
        public double? QZ { get; set; }

        /// <summary>
        /// True for a pose of a thing in the world, false for a fixed transform between frames.
        /// </summary>
        [JsonIgnore]
        public bool IsPose { get; set; } = true;

        /// <summary>The position as the vector (X, Y, Z).</summary>
        public MathNet.Numerics.LinearAlgebra.Vector<double> ToTranslationVector() =>
            MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(new[] { X, Y, Z });

        public PoseData()
        {
        }

        public PoseData(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public PoseData(double x, double y, double z, double roll, double pitch, double heading)
            : this(x, y, z)
        {
            Roll = roll;
            Pitch = pitch;
            Heading = heading;
        }

        public PoseData(double x, double y, double z, double roll, double pitch, double heading, bool isPose)
            : this(x, y, z, roll, pitch, heading)
        {
            IsPose = isPose;
        }

        public PoseData(double x, double y, double z, Quaternion rotation, bool isPose)
            : this(x, y, z)
        {
            QW = rotation.W;
            QX = rotation.X;
            QY = rotation.Y;
            QZ = rotation.Z;
            IsPose = isPose;
        }

        public PoseData(double x, double y, double z, double roll, double pitch, double heading, double qw, double qx, double qy, double qz)
            : this(x, y, z, roll, pitch, heading)
        {
            QW = qw;
            QX = qx;
            QY = qy;
            QZ = qz;
        }
    }
}
