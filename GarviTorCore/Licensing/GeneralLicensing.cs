using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using GarviTor.Licensing.Utilities;

namespace GarviTor.Licensing
{
    public static class GeneralLicensing
    {
        /// <summary>
        /// Identifies this machine to the licence vendor: a hash of the machine name, operating
        /// system and processor count, as four groups of four hex digits.
        /// </summary>
        public static string GetLicensingFingerprint()
        {
            var source = $"{Environment.MachineName}|{RuntimeInformation.OSDescription}|{RuntimeInformation.OSArchitecture}|{Environment.ProcessorCount}";
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(source));
            var hex = Convert.ToHexString(hash, 0, 8);
            return string.Join("-", Enumerable.Range(0, 4).Select(i => hex.Substring(i * 4, 4)));
        }

        /// <summary>
        /// Grants the application's licence only when the licence runtime grants its product.
        /// </summary>
        public static bool CheckLicence(ApplicationLicenceInfo applicationLicenceInfo, string trustedStorage, string releaseDate, out string errorMessage)
        {
            if (applicationLicenceInfo == null)
            {
                errorMessage = "No application licence information.";
                return false;
            }

            return WibuLicensing.CheckLicence(applicationLicenceInfo.WibuProduct, trustedStorage, releaseDate, out errorMessage);
        }
    }
}
