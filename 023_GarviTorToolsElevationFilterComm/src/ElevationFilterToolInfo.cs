/*
 * Supplies the licensing description that the elevation filter hands to its base class: a window
 * title, a product value, and a product description that is fetched again on each read.
 */
using GarviTor.Licensing.Utilities;
using static GarviTor.Licensing.Utilities.WibuLicensing;

namespace GarviTor.Tools.ElevationFilter.Common
{
    public class ElevationFilterToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Elevation Filter Tool";

        public override Product WibuProduct => Product.ElevationFilter_CLI;
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
