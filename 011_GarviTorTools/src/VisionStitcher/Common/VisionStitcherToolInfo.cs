/*
 * Supplies the Vision Stitcher tool's title and licensing product identifiers to the shared
 * licence-info base class.
 */
using GarviTor.Licensing.Utilities;
using static GarviTor.Licensing.Utilities.VelnonorLicensing;
using static GarviTor.Licensing.Utilities.WibuLicensing;

namespace GarviTor.Tools.VisionStitcher.Common
{
    public class VisionStitcherToolInfo: ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Vision Stitcher Tool";

        public override Product WibuProduct => Product.GarviTor_Vision;

        /// <summary>
        /// Looked up again each time the property is read.
        /// </summary>
        public override ProductDescription VelnonorProductDescription => GetLatestSceneProductDescription();
    }
}
