using System;
using System.Globalization;
using System.IO;
using System.Text;
using GarviTor.Spatial.DataStructures;

namespace GarviTor.TerraUtilities
{
    /// <summary>
    /// Writes the TerraPhoto image pose CSV: a header line "Name,Time,X,Y,Z,Heading,Roll,Pitch",
    /// then one line per image. The heading is turned into a compass heading (degrees clockwise
    /// from north, the Y axis, 0 to 360) from the pose's heading (anticlockwise from the X axis).
    /// </summary>
    public static class TerraImagePoseFile
    {
        public static bool WriteFileWithAngleConversion(string filePath, string[] imageNames, double[] imageTimes, PoseData[] imagePoses, out string errorMessage)
        {
            if (imageNames == null || imageTimes == null || imagePoses == null ||
                imageNames.Length != imageTimes.Length || imageNames.Length != imagePoses.Length)
            {
                errorMessage = "The image names, times and poses for the TerraPhoto file do not line up.";
                return false;
            }

            var ci = CultureInfo.InvariantCulture;
            var sb = new StringBuilder();
            sb.AppendLine("Name,Time,X,Y,Z,Heading,Roll,Pitch");
            for (var i = 0; i < imageNames.Length; i++)
            {
                var p = imagePoses[i];
                sb.AppendLine(string.Format(ci, "{0},{1:F6},{2:F4},{3:F4},{4:F4},{5:F6},{6:F6},{7:F6}", imageNames[i], imageTimes[i], p.X, p.Y, p.Z,
                                            CompassHeading(p.Heading ?? 0), p.Roll ?? 0, p.Pitch ?? 0));
            }

            try
            {
                File.WriteAllText(filePath, sb.ToString());
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to write the TerraPhoto file: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        public static double CompassHeading(double heading)
        {
            var h = (90.0 - heading) % 360.0;
            return h < 0 ? h + 360.0 : h;
        }
    }
}
