using System;
using GarviTor.Spatial.DataStructures;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Spatial.Transformations
{
    /// <summary>
    /// 4×4 homogeneous transformation matrices. The rotation is heading about Z, then pitch about
    /// Y, then roll about X (R = Rz(heading)·Ry(pitch)·Rx(roll), degrees), as in the quaternion
    /// conversions.
    /// </summary>
    public static class Transformations
    {
        public static Matrix<double> CreateTransformationMatrix(double x, double y, double z) =>
            CreateTransformationMatrix(x, y, z, 0, 0, 0);

        /// <summary>Missing angles count as zero.</summary>
        public static Matrix<double> CreateTransformationMatrix(PoseData pose) =>
            CreateTransformationMatrix(pose.X, pose.Y, pose.Z, pose.Roll ?? 0, pose.Pitch ?? 0, pose.Heading ?? 0);

        public static Matrix<double> CreateTransformationMatrix(double x, double y, double z, double roll, double pitch, double heading)
        {
            double r = roll * Math.PI / 180, p = pitch * Math.PI / 180, h = heading * Math.PI / 180;
            double cr = Math.Cos(r), sr = Math.Sin(r), cp = Math.Cos(p), sp = Math.Sin(p), ch = Math.Cos(h), sh = Math.Sin(h);
            return Matrix<double>.Build.DenseOfArray(new[,]
            {
                { ch * cp, ch * sp * sr - sh * cr, ch * sp * cr + sh * sr, x },
                { sh * cp, sh * sp * sr + ch * cr, sh * sp * cr - ch * sr, y },
                { -sp, cp * sr, cp * cr, z },
                { 0, 0, 0, 1 }
            });
        }

        /// <summary>The position and roll, pitch and heading (degrees) of a transformation matrix.</summary>
        public static void DecomposeTransformationMatrix(Matrix<double> matrix, out double x, out double y, out double z,
            out double roll, out double pitch, out double heading)
        {
            x = matrix[0, 3];
            y = matrix[1, 3];
            z = matrix[2, 3];
            pitch = Math.Asin(Math.Clamp(-matrix[2, 0], -1, 1)) * 180 / Math.PI;
            roll = Math.Atan2(matrix[2, 1], matrix[2, 2]) * 180 / Math.PI;
            heading = Math.Atan2(matrix[1, 0], matrix[0, 0]) * 180 / Math.PI;
        }
    }
}
