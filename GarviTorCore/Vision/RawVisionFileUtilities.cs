using System.Globalization;
using System.Text.RegularExpressions;

namespace GarviTor.Vision
{
    public static class RawVisionFileUtilities
    {
        /// <summary>
        /// A raw lens image is named "&lt;index&gt;_&lt;time&gt;_&lt;suffix&gt;.&lt;extension&gt;", e.g.
        /// "000012_1001.250_F.jpg": the pair index, the capture time in seconds on the camera
        /// clock and the lens letter.
        /// </summary>
        private static readonly Regex s_RawImageFileNamePattern =
            new Regex(@"^(\d+)_(\d+(?:\.\d+)?)_([A-Za-z])\.[^.]+$");

        /// <summary>
        /// Fills the values from a raw lens image name. A name that does not match leaves them
        /// unchanged and returns false.
        /// </summary>
        public static bool GetImageIdValues(string fileName, ref double time, ref string index, ref char suffix)
        {
            var match = s_RawImageFileNamePattern.Match(fileName ?? "");
            if (!match.Success)
                return false;
            index = match.Groups[1].Value;
            time = double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            suffix = match.Groups[3].Value[0];
            return true;
        }
    }
}
