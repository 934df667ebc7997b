/*
 * Converts attitude between roll, pitch and heading in degrees and System.Numerics quaternions,
 * both ways. The forward path multiplies out the half-angle product, and the inverse uses the
 * atan2/asin extraction for that product. Doubles are used throughout and narrowed to float only
 * when the Quaternion is built.
 */
using System;
using System.Numerics;

namespace GarviTor.Maths.Quaternions
{
    /// <summary>
    /// Converts between roll, pitch and heading (degrees) and quaternions. The rotation is
    /// heading about Z, then pitch about Y, then roll about X: q = qZ(heading) * qY(pitch) * qX(roll).
    /// </summary>
    public static class QuaternionConversions
    {
        public static void QuaternionFromRPH(double roll, double pitch, double heading, out Quaternion quaternion)
        {
            // A rotation by θ appears in a quaternion as cos(θ/2) and sin(θ/2), so each angle is
            // halved once here.
            double hr = DegToRad(roll) / 2, hp = DegToRad(pitch) / 2, hh = DegToRad(heading) / 2;
            double cr = Math.Cos(hr), sr = Math.Sin(hr);
            double cp = Math.Cos(hp), sp = Math.Sin(hp);
            double ch = Math.Cos(hh), sh = Math.Sin(hh);

            // These are the expanded components of qZ·qY·qX, passed in X, Y, Z, W order. For
            // example, with roll 0, pitch 0 and heading 90, the half angle is 45°, which gives (0,
            // 0, 0.7071, 0.7071).
            quaternion = new Quaternion((float)(sr * cp * ch - cr * sp * sh),
                                        (float)(cr * sp * ch + sr * cp * sh),
                                        (float)(cr * cp * sh - sr * sp * ch),
                                        (float)(cr * cp * ch + sr * sp * sh));
        }

        public static void RPHFromQuaternions(Quaternion quaternion, out double roll, out double pitch, out double heading)
        {
            // Normalising first means a non-unit input yields the angles of the rotation it points
            // along.
            var q = Quaternion.Normalize(quaternion);
            double w = q.W, x = q.X, y = q.Y, z = q.Z;
            roll = RadToDeg(Math.Atan2(2 * (w * x + y * z), 1 - 2 * (x * x + y * y)));
            // Rounding can push the sine slightly past ±1, where Asin returns NaN, so it is
            // clamped; pitch stays within [-90, 90].
            pitch = RadToDeg(Math.Asin(Math.Clamp(2 * (w * y - z * x), -1.0, 1.0)));
            heading = RadToDeg(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (y * y + z * z)));
        }

        private static double DegToRad(double degrees) => degrees * Math.PI / 180.0;

        private static double RadToDeg(double radians) => radians * 180.0 / Math.PI;
    }
}
