/*
 * Opens a .garvitor zip archive and copies its imu.txt and diagnostics.txt entries into a folder,
 * returning the two written paths. Both entries must be present or neither is extracted.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace GarviTor.DotGarviTorUtilities
{
    /// <summary>
    /// Pulls data out of a .garvitor dataset file. Its plain form is a zip archive that holds
    /// "imu.txt" (see ScannerIMUDataFile) and "diagnostics.txt" (see DiagnosticsFileHandler),
    /// among any other entries.
    /// </summary>
    public static class OdinExporter
    {
        public const string ImuEntryName = "imu.txt";
        public const string DiagnosticsEntryName = "diagnostics.txt";

        public static bool ExtractIMUAndDiagnosticsTxtData(string dotGarvitorFile, string extractionFolder,
                                                           out string imuFilePath, out string diagnosticsFilePath, out string errorMessage)
        {
            // The outputs are set before the try block so they are assigned on every return,
            // including the exception path.
            imuFilePath = null;
            diagnosticsFilePath = null;
            try
            {
                Directory.CreateDirectory(extractionFolder);
                using (var archive = ZipFile.OpenRead(dotGarvitorFile))
                {
                    // Names are compared case-insensitively against the full entry name, so an
                    // entry with this name inside a subfolder of the archive is not found.
                    var imu = archive.Entries.FirstOrDefault(x => string.Equals(x.FullName, ImuEntryName, StringComparison.OrdinalIgnoreCase));
                    var diagnostics = archive.Entries.FirstOrDefault(x => string.Equals(x.FullName, DiagnosticsEntryName, StringComparison.OrdinalIgnoreCase));
                    // Both entries are checked before anything is written, so a missing entry
                    // leaves at most the newly created folder behind.
                    if (imu == null || diagnostics == null)
                    {
                        errorMessage = "The .garvitor file does not hold both IMU and diagnostics data.";
                        return false;
                    }
                    imuFilePath = Path.Combine(extractionFolder, ImuEntryName);
                    diagnosticsFilePath = Path.Combine(extractionFolder, DiagnosticsEntryName);
                    // Overwrite is true, so files from an earlier extraction into the same folder
                    // are replaced.
                    imu.ExtractToFile(imuFilePath, true);
                    diagnostics.ExtractToFile(diagnosticsFilePath, true);
                }
            }
            catch (Exception ex)
            {
                // A missing file, an invalid archive or an I/O error all come back as false with
                // the exception's message.
                errorMessage = $"Unable to extract data from the .garvitor file: {ex.Message}";
                return false;
            }
            // Success reports an empty message, not null.
            errorMessage = string.Empty;
            return true;
        }
    }
}
