/*
 * Supplies the radius outlier filter's licence details: its display title, its product entry for
 * licensing, and the latest scene product description.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.RadiusOutlierFilter.Common
{
    public class RadiusOutlierFilterToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Radius Outlier Filter Tool";

        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.RadiusOutlierFilter;

        /// <summary>
        /// Expression-bodied, so the description is fetched again on every read.
        /// </summary>
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
