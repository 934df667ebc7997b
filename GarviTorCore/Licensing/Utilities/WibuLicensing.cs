using System;
using System.Globalization;
using WIBU.CodeMeter;

namespace GarviTor.Licensing.Utilities
{
    /// <summary>
    /// Licence checks against the WIBU CodeMeter runtime: a licence entry for the product must be
    /// present, and its maintenance period must not have ended before the release date.
    /// </summary>
    public class WibuLicensing
    {
        public enum Product
        {
            GarviTorTools,
            CloudSmootherTool,
            SORFilterTool,
            RadiusOutlierFilter,
            UniformSpaceFilter,
            DataCleaning,
            ReflectiveExtractorTool,
            LasFileProcessing,
            ElevationFilter_CLI,
            EdgeFilterTool,
            GarviTorFlash,
            ViewerPlus,
            GarviTor_Vision
        }

        public static class GarviTorLicensing
        {
            public const Product UniformSpaceFilter = Product.UniformSpaceFilter;
        }

        /// <summary>
        /// Asks the runtime for the product's licence entry. The trusted storage is the folder of a
        /// file-based licence store, or null for the runtime's default. An empty release date skips
        /// the maintenance check.
        /// </summary>
        public static bool CheckLicence(Product product, string trustedStorage, string releaseDate, out string errorMessage)
        {
            errorMessage = "";
            var entry = Api.CmAccess2(new CMACCESS2 { ProductCode = (uint)product, LicenceStorePath = trustedStorage });
            if (entry == null)
            {
                errorMessage = $"No licence for {product}: {Api.CmGetLastErrorText()}";
                return false;
            }

            try
            {
                if (!Api.CmGetInfo(entry, out var info))
                {
                    errorMessage = $"The licence for {product} cannot be read: {Api.CmGetLastErrorText()}";
                    return false;
                }

                if (info.ExpirationTime.HasValue && info.ExpirationTime.Value < DateTime.UtcNow)
                {
                    errorMessage = $"The licence for {product} expired on {info.ExpirationTime.Value:yyyy-MM-dd}.";
                    return false;
                }

                if (!string.IsNullOrEmpty(releaseDate) && info.MaintenancePeriodEnd.HasValue)
                {
                    if (!DateTime.TryParse(releaseDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var release))
                    {
                        errorMessage = $"Invalid release date '{releaseDate}'.";
                        return false;
                    }

                    if (info.MaintenancePeriodEnd.Value < release)
                    {
                        errorMessage = $"The licence for {product} covers releases up to {info.MaintenancePeriodEnd.Value:yyyy-MM-dd}; this release is dated {releaseDate}.";
                        return false;
                    }
                }
            }
            finally
            {
                Api.CmRelease(entry);
            }

            return true;
        }
    }
}
