using System.Linq;
using System.Reflection;

namespace GarviTor.Licensing
{
    public static class AppLicensingProperties
    {
        /// <summary>
        /// The release date of the running program, from its assembly metadata "ReleaseDate"; null
        /// when the program carries none.
        /// </summary>
        public static string ReleaseDate => Assembly.GetEntryAssembly()?
            .GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == "ReleaseDate")?.Value;
    }
}
