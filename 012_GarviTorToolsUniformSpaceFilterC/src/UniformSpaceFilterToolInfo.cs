using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.UniformSpaceFilter.Common
{
    /// <summary>
    /// Wrapper class to access all information relating to licensing the uniform space filter tool
    /// </summary>
    public class UniformSpaceFilterToolInfo:ApplicationLicenceInfo
    {
        // title
        public override string ApplicationTitle => "GarviTor Uniform Space Filter Tool";
        // WIBU
        public override WibuLicensing.Product WibuProduct => WibuLicensing.GarviTorLicensing.UniformSpaceFilter;
        // VELNONOR
        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
