using GarviTor.Licensing.Utilities;
using WibuLicensing = GarviTor.Licensing.Utilities.WibuLicensing;
using VelnonorLicensing = GarviTor.Licensing.Utilities.VelnonorLicensing;

namespace GarviTor.Tools.SORFilter.Common
{
    /// <summary>
    /// Describes the application Title, the Wibu product ID and Velnonor Licensing Descriptor.
    /// </summary>
    public class SORFilterToolInfo : ApplicationLicenceInfo
    {
        /// <summary>
        /// Title shown to identify this tool in licensing.
        /// </summary>
        public override string ApplicationTitle => "GarviTor SOR Filter Tool";

        /// <summary>
        /// Product ID checked against the Wibu licence.
        /// </summary>
        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.SORFilterTool;

        /// <summary>
        /// Uses the latest scene product description rather than one specific to this tool.
        /// </summary>
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
