using System.Numerics;
using GarviTor.Spatial;

namespace GarviTor.Spatial.LeverArms
{
    /// <summary>
    /// Applies a lever arm given in the body frame to a position, after turning it by the body's
    /// attitude.
    /// </summary>
    public static class QuaternionLeverArms
    {
        public static bool RotateAndApplyLeverArms(GeoXYZDataPoint position, GeoXYZDataPoint leverArm, Quaternion rotation,
                                                   out GeoXYZDataPoint correctedPosition, out string errorMessage)
        {
            correctedPosition = null;
            if (position == null || leverArm == null)
            {
                errorMessage = "Position and lever arm are required.";
                return false;
            }
            if (rotation.LengthSquared() == 0)
            {
                errorMessage = "The rotation quaternion is zero.";
                return false;
            }

            var q = Quaternion.Normalize(rotation);
            double w = q.W, x = q.X, y = q.Y, z = q.Z;
            double lx = leverArm.X, ly = leverArm.Y, lz = leverArm.Z;
            // Rotation matrix of the unit quaternion, applied in double precision.
            var rx = (1 - 2 * (y * y + z * z)) * lx + 2 * (x * y - w * z) * ly + 2 * (x * z + w * y) * lz;
            var ry = 2 * (x * y + w * z) * lx + (1 - 2 * (x * x + z * z)) * ly + 2 * (y * z - w * x) * lz;
            var rz = 2 * (x * z - w * y) * lx + 2 * (y * z + w * x) * ly + (1 - 2 * (x * x + y * y)) * lz;

            correctedPosition = new GeoXYZDataPoint(position.X + rx, position.Y + ry, position.Z + rz);
            errorMessage = string.Empty;
            return true;
        }
    }
}
