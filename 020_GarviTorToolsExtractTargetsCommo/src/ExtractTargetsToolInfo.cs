using GarviTor.Licensing.Utilities;

namespace GarviTor.Tools.ExtractTargets.Common;

/// <summary>
/// Used for formatting purposes - contains information about the version number and product title.
/// </summary>
public class ExtractTargetsToolInfo : ApplicationLicenceInfo
{
  /// <summary>
  /// The title shown by the tool is taken from this class.
  /// </summary>
  public override string ApplicationTitle => "GarviTor Extract Targets Tool";
  /// <summary>
  /// These overrides tie the tool to its licensing product entries.
  /// </summary>
  public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.ReflectiveExtractorTool;
  public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
}
