/*
 * Builds the whole Orbit CSV text in memory and then writes it in one call. Each pose's roll,
 * pitch and heading are converted by RPHToOmegaPhiKappa before they are written. Failures come
 * back as a false return with errorMessage set, not as exceptions.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.OrbitUtilities
{
    /// <summary>
    /// Writes the Orbit image pose CSV: a header line "Name,Time,X,Y,Z,Omega,Phi,Kappa", then one
    /// line per image. Omega, phi and kappa (degrees) are the photogrammetric angles of the same
    /// rotation as the pose's roll, pitch and heading: Rx(omega)·Ry(phi)·Rz(kappa) = Rz(heading)·Ry(pitch)·Rx(roll).
    /// </summary>
    public static class OrbitImagePoseFile
    {
        public static bool WriteFileWithAngleConversion(string filePath, string[] imageNames, double[] imageTimes, PoseData[] imagePoses, out string errorMessage)
        {
            // All three arrays are checked before anything is built, so a mismatch leaves no file
            // behind.
            if (imageNames == null || imageTimes == null || imagePoses == null ||
                imageNames.Length != imageTimes.Length || imageNames.Length != imagePoses.Length)
            {
                errorMessage = "The image names, times and poses for the Orbit file do not line up.";
                return false;
            }

            // With the invariant culture the decimal separator is always '.', so a comma decimal
            // cannot split a value into extra CSV columns.
            var ci = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.AppendLine("Name,Time,X,Y,Z,Omega,Phi,Kappa");
            for (var i = 0; i < imageNames.Length; i++)
            {
                var p = imagePoses[i];
                // A missing angle is written as if it were 0.
                RPHToOmegaPhiKappa(p.Roll ?? 0, p.Pitch ?? 0, p.Heading ?? 0, out var omega, out var phi, out var kappa);
                // Time and angles are written with six decimals, positions with four.
                sb.AppendLine(string.Format(ci, "{0},{1:F6},{2:F4},{3:F4},{4:F4},{5:F6},{6:F6},{7:F6}", imageNames[i], imageTimes[i], p.X, p.Y, p.Z, omega, phi, kappa));
            }

            try
            {
                // Only I/O can fail at this point; the catch turns its exception into the error
                // message.
                File.WriteAllText(filePath, sb.ToString());
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to write the Orbit file: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Each angle comes from an element of R = Rx(ω)·Ry(φ)·Rz(κ): r02 = sin φ, r12 = −sin ω·cos
        /// φ, r22 = cos ω·cos φ, r01 = −cos φ·sin κ and r00 = cos φ·cos κ.
        /// </summary>
        public static void RPHToOmegaPhiKappa(double roll, double pitch, double heading, out double omega, out double phi, out double kappa)
        {
            // Multiplying by d turns degrees into radians, and dividing by d turns them back.
            double d = Math.PI / 180.0;
            double cr = Math.Cos(roll * d), sr = Math.Sin(roll * d);
            double cp = Math.Cos(pitch * d), sp = Math.Sin(pitch * d);
            double ch = Math.Cos(heading * d), sh = Math.Sin(heading * d);
            // R = Rz(h)·Ry(p)·Rx(r); only the elements the decomposition needs.
            var r00 = ch * cp;
            var r01 = ch * sp * sr - sh * cr;
            var r02 = ch * sp * cr + sh * sr;
            var r12 = sh * sp * cr - ch * sr;
            var r22 = cp * cr;
            // Clamping keeps Asin defined when rounding pushes the value past ±1. At phi = ±90 the
            // cos φ factor is 0, so omega and kappa are no longer separable.
            phi = Math.Asin(Math.Clamp(r02, -1.0, 1.0)) / d;
            omega = Math.Atan2(-r12, r22) / d;
            // Worked example: roll 0, pitch 0, heading 90 gives r00 = 0 and r01 = −1, so kappa =
            // atan2(1, 0) = 90, while omega and phi are 0.
            kappa = Math.Atan2(-r01, r00) / d;
        }
    }
}
