/*
 * Supplies the cleaning tool's title and licensing product identifiers to the shared licence-info
 * base class by overriding its properties.
 */
using GarviTor.Licensing.Utilities;
namespace GarviTor.Tools.DataCleaning.Common
{
    public class DataCleaningToolInfo : ApplicationLicenceInfo
    {
        public override string ApplicationTitle => "GarviTor Data Cleaning Tool";

        public override WibuLicensing.Product WibuProduct => WibuLicensing.Product.DataCleaning;

        public override VelnonorLicensing.ProductDescription VelnonorProductDescription => VelnonorLicensing.GetLatestSceneProductDescription();
    }
}
