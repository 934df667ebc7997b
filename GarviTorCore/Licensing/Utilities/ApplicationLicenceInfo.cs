namespace GarviTor.Licensing.Utilities
{
    /// <summary>
    /// What a licensed application is called and which product each licensing system checks for it.
    /// </summary>
    public abstract class ApplicationLicenceInfo
    {
        public abstract string ApplicationTitle { get; }

        public abstract WibuLicensing.Product WibuProduct { get; }

        public abstract VelnonorLicensing.ProductDescription VelnonorProductDescription { get; }
    }
}
