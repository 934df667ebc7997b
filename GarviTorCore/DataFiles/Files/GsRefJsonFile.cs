using System.Collections.Generic;
using GarviTor.DataFiles.Files.Abstracts;
using GarviTor.Spatial;

namespace GarviTor.DataFiles.Files
{
    /// <summary>
    /// The .gs-ref reference file: named target centres of a dataset, as JSON
    /// { "DatasetName": …, "Offset": { "X", "Y", "Z" }, "Targets": { "R1": { "X", "Y", "Z" }, … } }.
    /// Target coordinates are given without the offset applied.
    /// </summary>
    public class GsRefJsonFile : JsonDataFile<GsRefFileContents>
    {
        public GsRefJsonFile(string filePath)
            : base(filePath)
        {
        }

        protected override string FileDescription => "reference";
    }

    public class GsRefFileContents
    {
        public GsRefFileContents()
        {
        }

        public GsRefFileContents(string datasetName)
        {
            DatasetName = datasetName;
        }

        public string DatasetName { get; set; }

        public GeoXYZDataPoint Offset { get; set; } = new GeoXYZDataPoint();

        public Dictionary<string, GeoXYZDataPoint> Targets { get; set; } = new Dictionary<string, GeoXYZDataPoint>();

        /// <summary>
        /// Replaces the targets with the IDs and locations, paired by index.
        /// </summary>
        public bool CreateFromTargets(string datasetName, GeoXYZDataPoint offset, List<string> targetIDs, List<GeoXYZDataPoint> targetLocations, ref string errorMessage)
        {
            if (targetIDs.Count != targetLocations.Count)
            {
                errorMessage = $"There are {targetIDs.Count} target IDs for {targetLocations.Count} target locations.";
                return false;
            }

            DatasetName = datasetName;
            Offset = offset;
            Targets = new Dictionary<string, GeoXYZDataPoint>();
            for (var i = 0; i < targetIDs.Count; i++)
            {
                Targets[targetIDs[i]] = targetLocations[i];
            }
            return true;
        }
    }
}
