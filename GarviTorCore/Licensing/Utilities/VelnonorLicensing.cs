namespace GarviTor.Licensing.Utilities
{
    public class VelnonorLicensing
    {
        /// <summary>
        /// A product as the Velnonor licensing system names it.
        /// </summary>
        public class ProductDescription
        {
            public ProductDescription(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        /// <summary>
        /// The product description of the latest Scene release, which the tools are licensed under.
        /// </summary>
        public static ProductDescription GetLatestSceneProductDescription() => new ProductDescription("Scene");
    }
}
