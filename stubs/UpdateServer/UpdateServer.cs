// Stand-in for the vendor's update server, which is not reachable here: its catalogue of
// published releases is empty, so it knows no newer version and no address is ever called.
using System;
using System.Collections.Generic;

namespace UpdateServer
{
    public static class UpdateServer
    {
        private static readonly Dictionary<string, Version> published = new Dictionary<string, Version>();

        /// <summary>The newest release published for a software, or null when there is none.</summary>
        public static Version LatestVersion(string software) =>
            published.TryGetValue(software, out Version version) ? version : null;

        /// <summary>Fetches the installer of a published release into a folder and returns its path.</summary>
        public static string DownloadInstaller(string software, Version version, string folder, Action<int> progress)
        {
            if (LatestVersion(software) != version)
                throw new InvalidOperationException($"No release {version} of {software} is published.");
            throw new NotSupportedException("The update server stand-in holds no installer files.");
        }
    }
}
