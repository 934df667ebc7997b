using GarviTor.DataFiles.Files;
using GarviTor.E57.CSWrapper;
using GarviTor.General.Logging;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.Transformations;
using System;
using System.IO;

namespace GarviTor.Tools.Flash.Common
{
    public static partial class FlashPointCloudReadWrite
    {
        /// <summary>
        /// Adds one static scan to the E57 file as a structured Static scan posed at its point of
        /// view. The points are moved into the point of view's frame (the pose keeps them in
        /// place in the world). Their row/column indices come from the scan's temporary index
        /// file, which is then deleted; a scan without one (not flashed) gets indices from its
        /// points' directions at the flash resolution. The scan's image, if it has one, is linked
        /// to it. A missing scan (null, nothing was left in range) adds nothing.
        /// </summary>
        private static bool WriteStaticScanToE57(E57FileBuilderWrapper e57Writer, FlashProcessorSettings flashProcessorSettings, StaticScanInfo staticScan,
            PoseData pointOfView, Logger logger, out E57ManifestScanInfo scanInfo, out string errorMessage)
        {
            scanInfo = new E57ManifestScanInfo("", "", ScanType.Static);
            errorMessage = string.Empty;
            if (staticScan == null)
            {
                return true;
            }

            var reader = new AllDataPointReader();
            if (!ReadPointCloud(staticScan.StaticScanFilePath, ref reader, out _, out errorMessage))
            {
                return false;
            }
            var points = reader.Points;

            var worldToScanner = Transformations.CreateTransformationMatrix(pointOfView).Inverse();
            for (var i = 0; i < reader.Count; i++)
            {
                PointUtilities.TransformBy(points.XValues[i], points.YValues[i], points.ZValues[i], worldToScanner,
                    out points.XValues[i], out points.YValues[i], out points.ZValues[i]);
            }

            var indicesFileName = TemporaryStructureIndicesFileName(staticScan.StaticScanFilePath);
            if (File.Exists(indicesFileName))
            {
                if (!ConsumeTemporaryStructuredIndices(logger, indicesFileName, reader.Count, out var rowIndices, out var columnIndices, out errorMessage))
                {
                    return false;
                }
                points.RowIndices = rowIndices;
                points.ColumnIndices = columnIndices;
            }
            else
            {
                E57PointDataUtilities.GenerateRowColumnIndices(points.XValues, points.YValues, points.ZValues,
                    flashProcessorSettings.WidthResolution / (2 * Math.PI), out var rowIndices, out var columnIndices);
                points.RowIndices = rowIndices;
                points.ColumnIndices = columnIndices;
            }

            var scan = new E57Scan(points)
            {
                ScanName = Path.GetFileNameWithoutExtension(staticScan.StaticScanFilePath),
                Pose = pointOfView
            };
            if (!e57Writer.Write(scan, ref errorMessage))
            {
                return false;
            }

            var lastUuid = "";
            if (!e57Writer.GetLastScanUUID(ref lastUuid, ref errorMessage))
            {
                return false;
            }
            scanInfo.Uuid = lastUuid;
            scanInfo.Name = scan.ScanName;

            if (!string.IsNullOrEmpty(staticScan.ImageFilePath))
            {
                var image = new E57Image(staticScan.ImageFilePath, true) { Pose = pointOfView };
                if (staticScan.Timestamp.HasValue)
                {
                    image.SetAcquisitionTime(staticScan.Timestamp.Value);
                }
                if (!e57Writer.Write(image, ref errorMessage))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
