/*
 * Processes a single static scan by reading its point cloud, plus a second full point cloud when
 * that path is set, then building and running the flash processor on them. The result goes to
 * debug output and is turned back into a point array. That array is range-filtered around the
 * scanner position when both settings allow, then written as LAZ. Structured row and column
 * indices are saved next, and when enabled an E57 file is written from the one scan entry and its
 * pose. A failed read, reconstruction, LAZ write or E57 write returns false with errorMessage set
 * by that step.
 */
using GarviTor.DataFiles.Files;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.PointClouds;
using GarviTor.General.Logging;
using GarviTor.General.Extensions;
using GarviTor.Tools.Flash.Common.Flash;
using System;
using System.Collections.Generic;
using System.IO;

namespace GarviTor.Tools.Flash.Common
{
    public class FlashSingleStaticScanInput : FlashProcessor
    {
        public FlashSingleStaticScanInput(FlashProcessorSettings flashProcessorSettings, Logger logger) : base(flashProcessorSettings, logger)
        {
        }

        protected override bool Process(out string errorMessage)
        {
            var pointCloud = new LasPointReaderArrayTimeAndIntensity();
            if (!FlashPointCloudReadWrite.ReadPointCloud(
                    m_FlashProcessorSettings.PointCloudFileInPath,
                    ref pointCloud,
                    out var header,
                    out errorMessage,
                    m_Logger.Info))
            {
                return false;
            }

            // Which constructor is used depends on whether a full point cloud was supplied.
            Flash.VelnonorFlash<LasPointReaderArrayTimeAndIntensity> flashProcessor;

            if (String.IsNullOrEmpty(m_FlashProcessorSettings.FullPointCloudFileInPath))
            {
                m_Logger.SkipLine();
                flashProcessor = new Flash.VelnonorFlash<LasPointReaderArrayTimeAndIntensity>(pointCloud, m_FlashProcessorSettings, m_Logger);
            }
            else
            {
                var fullPointCloud = new LasPointReaderArrayTimeAndIntensity();
                if (!FlashPointCloudReadWrite.ReadPointCloud(
                        m_FlashProcessorSettings.FullPointCloudFileInPath,
                        ref fullPointCloud,
                        out var fullHeader,
                        out errorMessage,
                        m_Logger.Info))
                {
                    return false;
                }
                
                m_Logger.SkipLine();
                flashProcessor = new Flash.VelnonorFlash<LasPointReaderArrayTimeAndIntensity>(pointCloud, fullPointCloud, m_FlashProcessorSettings, m_Logger);
            }

            var scanOutputName = Path.GetFileNameWithoutExtension(m_FlashProcessorSettings.PointCloudFileOutPath);

            // The per-stage callback is attached only when a debug output is enabled; it captures
            // the output name and the input header.
            if (m_FlashProcessorSettings.OutputDebugPointClouds || m_FlashProcessorSettings.OutputDebugRasters)
            {
                flashProcessor.DebugStageResults = (stageResults, stageName) =>
                {
                    FlashPointCloudReadWrite.WriteDebugs(
                        m_Logger,
                        stageResults,
                        m_FlashProcessorSettings,
                        stageName,
                        scanOutputName,
                        header);
                };
            }

            flashProcessor.Run(out var flashResults);

            // Called for the final stage whatever the debug settings, unlike the per-stage
            // callback above.
            FlashPointCloudReadWrite.WriteDebugs(
                m_Logger,
                flashResults,
                m_FlashProcessorSettings,
                "Final",
                scanOutputName,
                header);

            if (!flashResults.ReconstructArray(out var pointCloudData, out errorMessage))
            {
                return false;
            }

            // Starts with indices for all reconstructed points; the range filter below narrows
            // them in place.
            var inRangeIndices = FlashProcessorUtilities.GeneratePointIndices(pointCloudData);

            // Range filtering needs both the extents and the scanner position; if either is null,
            // every point is kept.
            if (m_FlashProcessorSettings.PointDistanceExtents != null && m_FlashProcessorSettings.ScannerPosition != null)
            {
                FlashProcessorUtilities.FilterByRange(
                    m_FlashProcessorSettings.PointDistanceExtents,
                    m_FlashProcessorSettings.ScannerPosition,
                    pointCloudData,
                    m_Logger,
                    ref inRangeIndices);

                // When no point is in range, the method reports success without writing any output
                // file.
                if (inRangeIndices.Length == 0)
                {
                    return true;
                }
            }

            var fileOutputPath = m_FlashProcessorSettings.PointCloudFileOutPath.ReplaceFileName(scanOutputName);
            if (!FlashPointCloudReadWrite.WritePointCloudLaz(
                    m_Logger,
                    fileOutputPath,
                    pointCloudData,
                    header,
                    false,
                    ref inRangeIndices,
                    out errorMessage))
            {
                return false;
            }

            var structuredPointCloudData = new List<StaticScanInfo>();
            var scannerPositions = new List<PoseData>();

            var blankCellIndices = flashResults.GetEmptyCells();

            // Empty plus reconstructed cells are expected to add up to m_Resolution; a mismatch is
            // only logged and processing continues.
            if (blankCellIndices.Count + pointCloudData.RowIndices.Length != m_Resolution)
            {
                m_Logger.Warning(
                    $"There are cells that do not contain a value. Populated cell count: {blankCellIndices.Count + pointCloudData.RowIndices.Length:n0}, resolution: {m_Resolution:n0}");
            }
            
            // A failure here only logs a warning, so the scan still counts as processed.
            if (!FlashPointCloudReadWrite.WriteTemporaryStructuredIndices(
                    fileOutputPath, pointCloudData.RowIndices, pointCloudData.ColumnIndices, inRangeIndices, blankCellIndices, out _, out errorMessage))
            {
                m_Logger.Warning(errorMessage);
            }

            structuredPointCloudData.Add(new StaticScanInfo
            {
                StaticScanFilePath = fileOutputPath
            });
            // ScannerPosition may be null, as the range filter above allows; the scan was then
            // flashed from its own origin.
            if (m_FlashProcessorSettings.ScannerPosition != null)
            {
                scannerPositions.Add(new PoseData(m_FlashProcessorSettings.ScannerPosition[0], m_FlashProcessorSettings.ScannerPosition[1], m_FlashProcessorSettings.ScannerPosition[2]));
            }
            else
            {
                scannerPositions.Add(new PoseData(0, 0, 0));
            }

            if (m_FlashProcessorSettings.WriteStructuredE57)
            {
                if (!FlashPointCloudReadWrite.WriteE57(
                        m_FlashProcessorSettings,
                        structuredPointCloudData,
                        scannerPositions,
                        m_Logger,
                        out _,
                        out errorMessage))
                {
                    return false;
                }
            }

            m_Logger.SkipLine();
            return true;
        }
    }
}
