/*
 * Reads and writes the point clouds and side files of the FLASH stages. LAS/LAZ reads go through
 * LASZFileReadWrite and fail when the file holds no points. Row/column index pairs are written to
 * a temporary binary file, with selected points first, and later read back in file order and
 * deleted. Output goes to debug LAZ files, to a coloured LAZ made by streaming the input file
 * through a per-point callback, and to one E57 file holding an optional full scan plus each static
 * scan. Failures are returned as false with errorMessage; WriteDebugs only logs them as warnings.
 */
using GarviTor.DataFiles.Files;
using GarviTor.E57.CSWrapper;
using GarviTor.General.Comparers;
using GarviTor.General.Extensions;
using GarviTor.General.Logging;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.LASZFiles;
using laszip.net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarviTor.Tools.Flash.Common
{
    public static partial class FlashPointCloudReadWrite
    {
        #region Read

        /// <summary>
        /// Fills the given reader from the file and treats a file that reads without error but
        /// yields no points as a failure. The reader is passed by ref but never replaced, so a
        /// struct reader keeps whatever the library stored in it.
        /// </summary>
        public static bool ReadPointCloud<T>(string path, ref T reader, out laszip_header header, out string errorMessage,
            Action<string> onProgressUpdate = null) where T : ILasPointReader
        {
            if (!LASZFileReadWrite.ReadLASZFile(path, reader, out header, out errorMessage, onProgressUpdate))
            {
                return false;
            }
            // Reaching this point means the library read succeeded, so only the emptiness message
            // is set here.
            if (reader.Count < 1)
            {
                errorMessage = $"No points found in input file: {path}";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same as ReadPointCloud, but orderedNonOverlappingSections goes to ReadLASZFileSplits,
        /// which fills sectionIndices and otherIndices. An empty result is rejected after the split
        /// read, so the index lists are still set on that path.
        /// </summary>
        public static bool ReadPointCloudSplits<T>(string path, List<(double outputBegin, double outputEnd)> orderedNonOverlappingSections,
            ref T reader,
            out laszip_header header,
            out List<int>[] sectionIndices, out List<int> otherIndices,
            out string errorMessage, Action<string> onProgressUpdate = null) where T : ILasPointReader
        {
            if (!LASZFileReadWrite.ReadLASZFileSplits(path, reader, orderedNonOverlappingSections, out header, out sectionIndices, out otherIndices,
                    out errorMessage, onProgressUpdate))
            {
                return false;
            }
            if (reader.Count < 1)
            {
                errorMessage = $"No points found in input file: {path}";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads countOfPoints pairs of Int32 values, row then column, 8 bytes per point, in file
        /// order. A file with fewer pairs ends the read with an exception, which is returned as
        /// false.
        /// </summary>
        public static bool ReadTemporaryStructuredIndices(string fileName, int countOfPoints, out int[] rowIndices, out int[] columnIndices, out string errorMessage)
        {
            var errorTitle = "Temporary static structured indices file read error";

            // When the file is missing, both arrays come back null; when a read fails, they come
            // back as partly filled arrays.
            if (File.Exists(fileName))
            {
                rowIndices = new int[countOfPoints];
                columnIndices = new int[countOfPoints];

                try
                {
                    using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        for (var i = 0; i < countOfPoints; i++)
                        {
                            rowIndices[i] = br.ReadInt32();
                            columnIndices[i] = br.ReadInt32();
                        }
                    }
                }
                catch (Exception e)
                {
                    errorMessage = $"{errorTitle}: {e.Message}";
                    return false;
                }
            }
            else
            {
                rowIndices = null;
                columnIndices = null;
                errorMessage = $"{errorTitle}: File could not be found {fileName}";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Reads the index file and then deletes it, so a second call with the same name finds no
        /// file and fails. A failed delete only logs a warning and still returns true, because the
        /// indices are already in memory.
        /// </summary>
        public static bool ConsumeTemporaryStructuredIndices(Logger logger, string fileName, int countOfPoints,
            out int[] rowIndices,
            out int[] columnIndices,
            out string errorMessage)
        {
            var errorTitle = "Temporary static structured indices file read error";

            if (!ReadTemporaryStructuredIndices(fileName, countOfPoints, out rowIndices, out columnIndices, out errorMessage))
            {
                return false;
            }

            try
            {
                File.Delete(fileName);
            }
            catch (Exception e)
            {
                logger.Warning($"{errorTitle}: Could not delete temporary file {fileName}, {e.Message}");
            }

            errorMessage = string.Empty;
            return true;
        }

        #endregion

        #region Write

        /// <summary>
        /// Writes up to two debug LAZ files for one stage. Each is independent and its failures are
        /// only logged. A null indices array makes WritePointCloudLaz write every point.
        /// </summary>
        public static void WriteDebugs(Logger logger,
            Flash.FlashResults flashResults, FlashProcessorSettings flashProcessorSettings, string stageName, string scanName, laszip_header header)
        {
            if (flashProcessorSettings.OutputDebugRasters)
            {
                // Replaces the file name of the debug path, so scan "A" and stage "Fill" give
                // "A_Fill_Raster". The raster output is written as coloured and the point output
                // is not.
                var debugPointcloudPath = flashProcessorSettings.DebugPointCloudFileOutPath.ReplaceFileName($"{scanName}_{stageName}_Raster");

                int[] indices = null;
                if (!flashResults.ReconstructRasterArray(out var debugPointcloud, out var error))
                {
                    logger.Warning(error);
                }
                else if (!WritePointCloudLaz(logger, debugPointcloudPath, debugPointcloud, header, true, ref indices, out error))
                {
                    logger.Warning(error);
                }
            }

            if (flashProcessorSettings.OutputDebugPointClouds)
            {
                var debugPointcloudPath = flashProcessorSettings.DebugPointCloudFileOutPath.ReplaceFileName($"{scanName}_{stageName}");
                int[] indices = null;
                if (!flashResults.ReconstructArray(out var debugPointcloud, out var error))
                {
                    logger.Warning(error);
                }
                else if (!WritePointCloudLaz(logger, debugPointcloudPath, debugPointcloud, header, false, ref indices, out error))
                {
                    logger.Warning(error);
                }
            }
        }

        /// <summary>
        /// Writes every entry of rowIndices/columnIndices once, with the selected indices first.
        /// Then come all the others in ascending order, then each empty cell. The reader gets the
        /// same order, so the first indicesToWrite.Length pairs match the selected points. An empty
        /// indicesToWrite makes the first lookup below throw, which the catch turns into false.
        /// </summary>
        public static bool WriteTemporaryStructuredIndices(string baseFileName, int[] rowIndices, int[] columnIndices, int[] indicesToWrite,
            List<(int row, int column)> emptyCells, out string outputFilename, out string errorMessage)
        {
            outputFilename = TemporaryStructureIndicesFileName(baseFileName);
            try
            {
                using (FileStream fs = File.Open(outputFilename, FileMode.Create))
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    for (var iWrite = 0; iWrite < indicesToWrite.Length; iWrite++)
                    {
                        bw.Write(rowIndices[indicesToWrite[iWrite]]);
                        bw.Write(columnIndices[indicesToWrite[iWrite]]);
                    }

                    // Sorts the caller's array in place. The first block above keeps the caller's
                    // original order; the merge below needs ascending order to skip selected
                    // indices.
                    Array.Sort(indicesToWrite);

                    var i = 0;
                    var nextWriteIndex = 0;
                    var currentWriteIndex = indicesToWrite[nextWriteIndex];

                    // Writes every entry before the smallest selected index.
                    for (; i < currentWriteIndex; i++)
                    {
                        bw.Write(rowIndices[i]);
                        bw.Write(columnIndices[i]);
                    }

                    // Steps i and the sorted selection together, skipping each selected index. For
                    // example, with 5 entries and indicesToWrite [3,1], the first block writes
                    // 3,1. After sorting to [1,3], the block above writes 0 and this loop skips 1,
                    // writes 2 and skips 3. The tail then writes 4, so the file order is
                    // 3,1,0,2,4.
                    var run = true;
                    while (run)
                    {
                        if (i == currentWriteIndex)
                        {
                            nextWriteIndex++;
                            if (nextWriteIndex >= indicesToWrite.Length)
                            {
                                run = false;
                            }
                            else
                            {
                                currentWriteIndex = indicesToWrite[nextWriteIndex];
                            }
                        }
                        else
                        {
                            bw.Write(rowIndices[i]);
                            bw.Write(columnIndices[i]);
                        }

                        i++;
                    }

                    // Writes the entries after the largest selected index, which the loop stopped
                    // just past.
                    for (; i < rowIndices.Length; i++)
                    {
                        bw.Write(rowIndices[i]);
                        bw.Write(columnIndices[i]);
                    }

                    // Empty cells are appended after all real points, so a read of countOfPoints
                    // pairs can include them only if the count covers them.
                    foreach (var cell in emptyCells)
                    {
                        bw.Write(cell.row);
                        bw.Write(cell.column);
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = $"Temporary static structured indices file write error: {e.Message}";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Writes the chosen points of pointCloudData to a LAS/LAZ file and logs the point count
        /// and elapsed time.
        /// </summary>
        public static bool WritePointCloudLaz(Logger logger, string filePath, PointCloudData pointCloudData, laszip_header header, bool isColoured,
            ref int[] indicesToWrite,
            out string errorMessage)
        {
            logger.Info($"Writing {Path.GetFileName(filePath)}...");
            var timer = DateTime.Now;

            // A null array stands for all points, 0..n-1 by XValues length, and the new array is
            // handed back to the caller through ref.
            if (indicesToWrite == null)
            {
                indicesToWrite = Enumerable.Range(0, pointCloudData.XValues.Length).ToArray();
            }

            // Reorders the caller's index array in place, using a comparer over the GpsTime
            // values.
            Array.Sort(indicesToWrite, new DoubleArrayAscendingComparer(pointCloudData.GpsTime));

            // The range output by the writer is not used here.
            ThreeDRange _ = null;
            if (!LASZFileReadWrite.WriteLASZFile(filePath, pointCloudData, indicesToWrite, header, isColoured, out errorMessage, out _))
            {
                return false;
            }

            logger.Info($"Write complete. {timer.FormatProcessingTime("Elapsed time")}, {indicesToWrite.Length:n0} points");

            return true;
        }

        /// <summary>
        /// Streams PointCloudFileInPath into a LAZ named outputScanName in the output folder,
        /// replacing the RGB of each kept point. colourData must run parallel to indicesToWrite:
        /// row k is the colour of point indicesToWrite[k].
        /// </summary>
        public static bool ReadWritePointCloud(Logger logger, FlashProcessorSettings flashProcessorSettings,
            ushort[][] colourData,
            int[] indicesToWrite,
            string outputScanName,
            out string lazPathOut,
            out string errorMessage)
        {
            lazPathOut = flashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(outputScanName);
            logger.Info($"Writing the {outputScanName} point cloud....");
            // Counts callback calls. The k-th point handed to the callback takes colourData[k], so
            // colours line up only if the points arrive in the order of indicesToWrite.
            var nextColourIndex = 0;
            if (!LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(flashProcessorSettings.PointCloudFileInPath,
                    lazPathOut,
                    indicesToWrite.ToList(),
                    (i, x) =>
                    {
                        // A mismatch only logs; the colour is still taken by call count.
                        if (indicesToWrite[nextColourIndex] != i)
                        {
                            logger.Warning(
                                $"There is an indexing mismatch during writes. Static scan index is {indicesToWrite[nextColourIndex]} but las index is {i}");
                        }

                        try
                        {
                            // Copies the first three channels. A short, null or missing colour row
                            // throws, and the exception is wrapped here.
                            Array.Copy(colourData[nextColourIndex], x.rgb, 3);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Colour data indexing error", e);
                        }

                        nextColourIndex++;
                        return x;
                    }, true, out errorMessage, logger.Info, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one E57 file next to the point cloud output, with the extension replaced by e57.
        /// The optional full scan goes first, then each static scan with the pose of the same
        /// position. pointOfViewPoses therefore needs at least staticScans.Count entries.
        /// </summary>
        public static bool WriteE57(FlashProcessorSettings flashProcessorSettings, List<StaticScanInfo> staticScans,
            List<Spatial.DataStructures.PoseData> pointOfViewPoses, Logger logger, out List<E57ManifestScanInfo> e57ScanInfoList, out string errorMessage, List<(string imagePath, Connect.Viewer.ConnectImagePoseFile.ImagePose pose)> images = null)
        {
            logger.Info("Writing E57 file...");

            e57ScanInfoList = new List<E57ManifestScanInfo>();

            var e57Path = flashProcessorSettings.PointCloudFileOutPath.ReplaceFileExtension("e57");

            using (var e57Writer = new E57FileBuilderWrapper(logger))
            {
                e57Writer.SetGlobalSensorMetaData(flashProcessorSettings.SensorVendor, flashProcessorSettings.SensorModel,
                    flashProcessorSettings.SensorSerialNumber);

                if (!e57Writer.OpenWriter(e57Path, out errorMessage))
                {
                    return false;
                }

                // An empty setting skips the full scan, and the images are then not written
                // either.
                if (!string.IsNullOrEmpty(flashProcessorSettings.E57AdditionalPointCloudFileIn))
                {
                    if (!WriteFullMobileScanToE57(e57Writer, flashProcessorSettings, out var scanInfo, out errorMessage, images))
                    {
                        return false;
                    }

                    // Only valid scan infos are listed. The E57 data is written even when its info
                    // is left out.
                    if (scanInfo.IsValid())
                    {
                        e57ScanInfoList.Add(scanInfo);
                    }
                }

                for (var i = 0; i < staticScans.Count; i++)
                {
                    // A failed scan returns at once, inside the using block. CloseWriter is then
                    // skipped and the list keeps the infos gathered so far.
                    if (!WriteStaticScanToE57(e57Writer, flashProcessorSettings, staticScans[i], pointOfViewPoses[i], logger, out var scanInfo, out errorMessage))
                    {
                        return false;
                    }

                    if (scanInfo.IsValid())
                    {
                        e57ScanInfoList.Add(scanInfo);
                    }
                }

                if (!e57Writer.CloseWriter(ref errorMessage))
                {
                    return false;
                }
            }

            logger.Info($"Writing E57 file complete: {e57Path}.");

            return true;
        }

        /// <summary>
        /// Loads every point of the additional cloud and writes it as one E57 scan named after the
        /// file, without its extension. The scan then takes the writer's UUID and the optional
        /// images.
        /// </summary>
        private static bool WriteFullMobileScanToE57(E57FileBuilderWrapper e57Writer,
            FlashProcessorSettings flashProcessorSettings, out E57ManifestScanInfo scanInfo, out string errorMessage, 
            List<(string imagePath, Connect.Viewer.ConnectImagePoseFile.ImagePose pose)> images = null)
        {
            var reader = new AllDataPointReader();
            // Starts with empty name and UUID, so a failed read returns an info that holds
            // neither.
            scanInfo = new E57ManifestScanInfo("", "", ScanType.Full);
            if (!LASZFileReadWrite.ReadLASZFile(flashProcessorSettings.E57AdditionalPointCloudFileIn, reader, out var header, out errorMessage))
            {
                return false;
            }

            var scan = new E57Scan(reader.Points) { ScanName = Path.GetFileNameWithoutExtension(flashProcessorSettings.E57AdditionalPointCloudFileIn) };

            if (!e57Writer.Write(scan, ref errorMessage))
            {
                return false;
            }

            // Taken straight after the scan write, before any image write, so the UUID belongs to
            // this scan.
            var lastUuid = "";
            if (!e57Writer.GetLastScanUUID(ref lastUuid, ref errorMessage))
            {
                return false;
            }
            scanInfo.Uuid = lastUuid;
            scanInfo.Name = scan.ScanName;

            // Each image gets its pose, and its acquisition time comes from that pose. An image
            // write failure stops the rest.
            if (flashProcessorSettings.E57AttachImagesToAdditionalCloud && images != null)
            {
                foreach (var (imagePath, pose) in images)
                {
                    var image = new E57Image(imagePath, true)
                    {
                        Pose = pose
                    };
                    image.SetAcquisitionTime(pose.Time);
                    if (!e57Writer.Write(image, ref errorMessage))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writers use this name and return it as outputFilename. Readers take the file name as
        /// given, so callers must pass that name back to them.
        /// </summary>
        private static string TemporaryStructureIndicesFileName(string baseFileName)
        {
            return baseFileName.AppendToFileNameAndReplaceExtension("_StrIndices", "tmp");
        }

        #endregion
    }
}
