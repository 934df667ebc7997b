/*
 * Holds regex patterns that accept file names by extension, and builds display text for an
 * assembly's version.
 */
using System;
using System.Reflection;
using GarviTor.General.FileHandling;

namespace GarviTor.General.ConsoleApplications
{
    public static class ConsoleUtilites
    {
        /// <summary>
        /// Accepts both .txt and .gs-traj names. Each extension matches only in all-lower or
        /// all-upper case, so ".Txt" does not match.
        /// </summary>
        public static readonly string TrajFileExtensionRegex = $@".*\.({FileTypeUtilities.TextFileExtension}|TXT|{FileTypeUtilities.GsTrajFileExtension}|GS-TRAJ)$";
        public static readonly string GSVisionFileExtensionRegex = FileTypeUtilities.RegexFromExtension(FileTypeUtilities.GsVisionFileExtension);
        public static readonly string DotGarviTorFileExtensionRegex = FileTypeUtilities.RegexFromExtension("garvitor");
        public static readonly string JsonFileExtensionRegex = FileTypeUtilities.RegexFromExtension(FileTypeUtilities.JsonFileExtension);
        public static readonly string CSVFileExtensionRegex = FileTypeUtilities.RegexFromExtension("csv");
        public static readonly string TextFileExtensionRegex = FileTypeUtilities.RegexFromExtension(FileTypeUtilities.TextFileExtension);

        /// <summary>
        /// The assembly's informational version, else its version, else an empty string.
        /// </summary>
        public static string TryGetInformationalVersion(Assembly assembly)
        {
            // A null assembly falls through both lookups and yields an empty string.
            var info = assembly?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            if (!string.IsNullOrEmpty(info))
            {
                return info;
            }
            var version = assembly?.GetName().Version;
            // The informational version is preferred because it may carry text beyond the numeric
            // parts. The fallback always has four numbers.
            return version == null ? string.Empty : FormatVersion(version);
        }

        public static string FormatVersion(Version version)
        {
            // System.Version sets unset Build and Revision parts to -1, so a version of 1.2
            // formats as "1.2.-1.-1".
            return version == null ? string.Empty : $"{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
        }
    }
}
