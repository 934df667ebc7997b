/*
 * Supplies the tool's identity to the licensing layer: a display title, a numeric licence product
 * identifier, and a product description taken from the latest scene product.
 */
using GarviTor.Licensing.Utilities;
using static GarviTor.Licensing.Utilities.VelnonorLicensing;
using static GarviTor.Licensing.Utilities.WibuLicensing;

namespace GarviTor.Tools.NormalSpaceFilter.Common
{
    public class NormalSpaceFilterToolInfo : ApplicationLicenceInfo 
    {
        public override string ApplicationTitle => "GarviTor Non-Uniform Space Filter Tool";
        public override Product WibuProduct => (Product)9102;
        public override ProductDescription VelnonorProductDescription => GetLatestSceneProductDescription();
    }
}
