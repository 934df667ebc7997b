using System.Collections.Generic;
using GarviTor.General.JsonUtilities;

namespace GarviTor.DataFiles.Files
{
    public enum ScanType
    {
        Full,
        Static
    }

    /// <summary>One scan written to an E57 file: the id the writer gave it, its name and kind.</summary>
    public class E57ManifestScanInfo
    {
        public E57ManifestScanInfo(string uuid, string name, ScanType scanType)
        {
            Uuid = uuid;
            Name = name;
            ScanType = scanType;
        }

        public string Uuid { get; set; }
        public string Name { get; set; }
        public ScanType ScanType { get; set; }

        /// <summary>True once the scan has been written (it has an id and a name).</summary>
        public bool IsValid() => !string.IsNullOrEmpty(Uuid) && !string.IsNullOrEmpty(Name);
    }

    /// <summary>
    /// The .e57-manifest file: a JSON array of the scans in the E57 file, e.g.
    /// [ { "Uuid": "...", "Name": "out_SF01", "ScanType": "Static" } ]; empty when no E57 file was written.
    /// </summary>
    public class E57ManifestFile
    {
        public E57ManifestFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public List<E57ManifestScanInfo> FileContents { get; set; } = new List<E57ManifestScanInfo>();

        public bool Write(out string errorMessage) =>
            JsonFileIO<List<E57ManifestScanInfo>>.WriteToFile(FilePath, FileContents, "E57 manifest", out errorMessage);
    }
}
