/*
 * Identifies this tool to the licensing base class: it supplies the window title and the product
 * entries used under the two licensing schemes.
 */
using GarviTor.Licensing.Utilities;

namespace InstaProcessor.Common
{
    public class InstaProcessorToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => @"GarviTor Insta Processor Tool";
        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.GarviTor_Vision;
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
