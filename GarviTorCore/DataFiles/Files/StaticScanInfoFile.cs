using System.Collections.Generic;
using GarviTor.General.JsonUtilities;

namespace GarviTor.DataFiles.Files
{
    /// <summary>One static scan cut from a mobile scan: its point cloud file and, when coloured, its image.</summary>
    public class StaticScanInfo
    {
        public string StaticScanFilePath { get; set; }
        public double? Timestamp { get; set; }
        /// <summary>The image pose as "X,Y,Z,Roll,Pitch,Heading".</summary>
        public string PoseString { get; set; }
        public string ImageFilePath { get; set; }
    }

    /// <summary>
    /// The .gs-static file: a JSON array of StaticScanInfo objects, e.g.
    /// [ { "StaticScanFilePath": "out_SF01.laz" }, { "StaticScanFilePath": "out_SFC02.laz", "Timestamp": 12.5,
    ///     "PoseString": "1,2,0.5,0,0,90", "ImageFilePath": "images/a.jpg" } ].
    /// </summary>
    public class StaticScanInfoFile
    {
        public StaticScanInfoFile(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }

        public List<StaticScanInfo> FileContents { get; set; } = new List<StaticScanInfo>();

        public bool Write(out string errorMessage) =>
            JsonFileIO<List<StaticScanInfo>>.WriteToFile(FilePath, FileContents, "static scans", out errorMessage);
    }
}
