/*
 * Supplies the licensing details for the cloud smoother tool by overriding ApplicationLicenceInfo:
 * a display title, a product enum value and the latest scene product description.
 */
using GarviTor.Licensing.Utilities;
using static GarviTor.Licensing.Utilities.WibuLicensing;

namespace GarviTor.Tools.CloudSmoother.Common;

public class CloudSmootherToolInfo : ApplicationLicenceInfo
{
    public override string ApplicationTitle => "GarviTor Cloud Smoother Tool";
    public override Product WibuProduct => Product.CloudSmootherTool;
    public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
}
