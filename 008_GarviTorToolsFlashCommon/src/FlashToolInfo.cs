/*
 * Supplies the fixed application title and the two licensing product descriptors that
 * ApplicationLicenceInfo requires.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.Flash.Common
{
    public class FlashToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle
        {
            get { return "GarviTor Flash Tool"; }
        }

        public override WibuLicensing.Product WibuProduct
        {
            get { return WibuLicensing.Product.GarviTorFlash; }
        }

        public override VelnonorLicensing.ProductDescription VelnonorProductDescription
        {
            // Looked up on every get, not cached.
            get { return VelnonorLicensing.GetLatestSceneProductDescription(); }
        }
    }
}
