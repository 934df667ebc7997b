/*
 * Gives the tool its fixed title and the two licensing product values through overrides of
 * ApplicationLicenceInfo.
 */
using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.ImagePoseFileCreator.Common
{
    public class ImagePoseFileToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => @"GarviTor Image Pose File Creator Tool";
        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.ViewerPlus;
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
