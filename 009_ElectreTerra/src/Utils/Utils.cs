using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Utils
{
    /// <summary>The products whose updates the update server publishes.</summary>
    public enum ESoftwareIris
    {
        ELECTRETERRA_BATT_7_WIFI,
        ElectreTerraProminence,
    }

    /// <summary>A four-part version number.</summary>
    public class Version
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Release { get; set; }
        public int Build { get; set; }

        public System.Version ToSystemVersion() => new System.Version(Major, Minor, Release, Build);
    }

    public static class Utils
    {
        /// <summary>
        /// Whether a text is a decimal number or the start of one (digits with at most one '.' or
        /// ','), with a leading minus sign when negative numbers are allowed.
        /// </summary>
        public static bool IsFloat(string text, bool allowNegative = false)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            return Regex.IsMatch(text, allowNegative ? @"^-?(\d+[.,]?\d*|[.,]\d+)$" : @"^(\d+[.,]?\d*|[.,]\d+)$")
                || Regex.IsMatch(text, @"^[.,]$");
        }

        /// <summary>
        /// The box's text as a drop would leave it: the selection removed and the dragged text
        /// inserted at the index, kept within the remaining text.
        /// </summary>
        public static string TextAfterDrop(System.Windows.Controls.TextBox textBox, System.Windows.DragEventArgs e, int index)
        {
            string text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
            string dropped = e.Data.GetData(System.Windows.DataFormats.Text) as string ?? string.Empty;
            return text.Insert(Math.Max(0, Math.Min(index, text.Length)), dropped);
        }

        /// <summary>The character a key types without modifiers: digits, letters and space; '\0' for others.</summary>
        public static char GetCharFromKey(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9)
                return (char)('0' + (key - Key.D0));
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return (char)('0' + (key - Key.NumPad0));
            if (key >= Key.A && key <= Key.Z)
                return (char)('a' + (key - Key.A));
            if (key == Key.Space)
                return ' ';
            return '\0';
        }
    }

    /// <summary>
    /// Asks the update server (a stand-in here, see stubs/UpdateServer) for the newest release of a
    /// product, and installs it when it is newer than the running version.
    /// </summary>
    public static class UpdateVersion
    {
        private static System.Version Newer(Version version, ESoftwareIris software)
        {
            System.Version latest = UpdateServer.UpdateServer.LatestVersion(software.ToString());
            return latest != null && latest > version.ToSystemVersion() ? latest : null;
        }

        public static bool canUpdate(Version version, ESoftwareIris software) => Newer(version, software) != null;

        /// <summary>Downloads and starts the installer of a newer release; false when there is none.</summary>
        public static bool installLastVersion(Version version, ESoftwareIris software, BackgroundWorker worker)
        {
            System.Version latest = Newer(version, software);
            if (latest == null)
                return false;
            string installer = UpdateServer.UpdateServer.DownloadInstaller(software.ToString(), latest, Path.GetTempPath(), worker.ReportProgress);
            Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
            return true;
        }
    }
}
