/*
 * Describes the time filter tool to the licensing base class: its title, its Wibu product, and a
 * Velnonor product description fetched anew on every read.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.TimeFilter.Common
{
    public class TimeFilterToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Time Filter Tool";
        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.GarviTorTools;
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription =>
            VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
