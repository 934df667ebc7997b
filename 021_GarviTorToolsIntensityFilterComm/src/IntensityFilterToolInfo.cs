/*
 * Supplies the licence details handed to the base classifier: a display title and the product
 * identifiers that two licensing systems use.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.IntensityFilter.Common
{
    public class IntensityFilterToolInfo:ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Intensity Filter Tool";
        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.LasFileProcessing;

        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
