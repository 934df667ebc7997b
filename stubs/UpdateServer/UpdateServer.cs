// Stand-in for the vendor's update server, which is not reachable here: it has published no
// release, so it knows no newer version and no address is ever called.
using System;

namespace UpdateServer
{
    public static class UpdateServer
    {
        /// <summary>The newest release published for a software, or null when there is none (always, here).</summary>
        public static Version LatestVersion(string software) => null;

        /// <summary>Fetches the installer of a published release into a folder and returns its path.</summary>
        public static string DownloadInstaller(string software, Version version, string folder, Action<int> progress)
            => throw new InvalidOperationException($"No release {version} of {software} is published.");
    }
}
