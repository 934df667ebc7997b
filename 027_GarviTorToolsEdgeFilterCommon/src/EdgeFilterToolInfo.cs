/*
 * Supplies the licensing description for the edge filter tool: the title shown to users and the
 * product identifiers that each licensing provider checks it against.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.EdgeFilter.Common
{
    public class EdgeFilterToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Edge Filter Tool";

        public override VelnonorLicensing.ProductDescription VelnonorProductDescription =>
            VelnonorLicensing.GetLatestSceneProductDescription();

        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.EdgeFilterTool;
    }
}
