/*
 * Picks image poses recorded during a stationary scan period and uses them to colour a static
 * point cloud. The selectors filter poses by inclusive time bounds and image type, sort them by
 * Time, and then take the middle, the first or the closest pose. ColouriseStatic chains several of
 * them: period indices, then hi-res poses, then the central pose, then an optional mask. It then
 * runs SpatialColouriser and writes RGB values back into the point cloud. FilterByRange separately
 * trims point index arrays by distance from the scanner. No state is shared; everything travels
 * through parameters and out values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Colourisation.Carvalho;
using Colourisation.Colouriser;
using Colourisation.Tools;
using GarviTor.Connect.Viewer;
using GarviTor.DataFiles.Files;
using GarviTor.E57.CSWrapper;
using GarviTor.General.Extensions;
using GarviTor.General.Logging;
using GarviTor.Maths.Statistics;
using GarviTor.Revo;
using GarviTor.Revo.DataProcessing;
using GarviTor.Spatial;
using GarviTor.Spatial.PointClouds;
using GarviTor.Vision.Calibration;
using MathNet.Numerics.LinearAlgebra;

namespace GarviTor.Tools.Flash.Common;

public static class FlashProcessorUtilities
{

    /// <summary>
    /// Replaces the caller's index array with the indices whose Euclidean distance from the first
    /// three components of scannerPosition passes IsWithinExtents, keeping their order. An empty
    /// result only logs a warning, so callers still get an empty array back and must check its
    /// length themselves.
    /// </summary>
    public static void FilterByRange(OneDRange pointDistanceExtents, Vector<double> scannerPosition, PointCloudData pointCloudData, Logger logger, ref int[] filteredIndices)
    {
        filteredIndices = filteredIndices.Where(
            x =>
            {
                var distance = PointUtilities.Norm(
                    pointCloudData.XValues[x] - scannerPosition[0],
                    pointCloudData.YValues[x] - scannerPosition[1],
                    pointCloudData.ZValues[x] - scannerPosition[2]);
                return pointDistanceExtents.IsWithinExtents(distance);
            }).ToArray();

        if (filteredIndices.Length < 1)
            logger.Warning($"No points available within specified range ({pointDistanceExtents.Minimum}m - {pointDistanceExtents.Maximum}m) to write. Moving to next scan.");
    }

    /// <summary>
    /// Each pose is paired with its position in ImagePoseData before sorting. The returned indices
    /// therefore point into the unsorted list but come out in time order. Both period bounds are
    /// inclusive, and the query is lazy, so it is re-evaluated every time it is enumerated.
    /// </summary>
    public static IEnumerable<int> FindImageIndicesInStaticScanPeriod(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, StaticPeriod staticPeriod)
    {
        return imagePoseFileContents.ImagePoseData
                                    .Select((x, i) => (x.Time, i))
                                    .OrderBy(x => x.Time)
                                    .Where(x => x.Time >= staticPeriod.StartTime && x.Time <= staticPeriod.EndTime)
                                    .Select(x => x.i);
    }

    /// <summary>
    /// The first and last indices are the smallest and largest list positions, which match the
    /// earliest and latest times only if ImagePoseData is already time-ordered. The pose itself is
    /// the middle entry of the time-ordered indices, whatever its image type.
    /// </summary>
    public static bool GetCentralImagePose(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, StaticPeriod staticPeriod, out ConnectImagePoseFile.ImagePose imagePose, out int firstImageIndex, out int lastImageIndex)
    {
        var imageIndices = FindImageIndicesInStaticScanPeriod(imagePoseFileContents, staticPeriod).ToArray();
        if (imageIndices.Length == 0)
        {
            firstImageIndex = 0;
            lastImageIndex = 0;
            imagePose = null;
            return false;
        }
        firstImageIndex = imageIndices.Min();
        lastImageIndex = imageIndices.Max();
        return GetCentralImagePose(imagePoseFileContents.ImagePoseData, imageIndices, out imagePose);
    }

    /// <summary>
    /// Any image type other than Hires counts here. It returns the pose nearest the midpoint of the
    /// inclusive range. For example, with start 10 and end 20 the midpoint is 15; poses at 12 and
    /// 17 are 3 and 2 away, so the pose at 17 is chosen.
    /// </summary>
    public static bool GetCentralLowResImagePose(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, double startTime, double endTime, out ConnectImagePoseFile.ImagePose imagePose)
    {
        var imagePoses = imagePoseFileContents.ImagePoseData
                                              .OrderBy(x => x.Time)
                                              .Where(x => x.ImageType != ConnectImagePoseFile.ImageType.Hires
                                                       && x.Time >= startTime
                                                       && x.Time <= endTime)
                                              .ToList();

        if (imagePoses.Count == 0)
        {
            imagePose = null;
            return false;
        }

        if (imagePoses.Count == 1)
        {
            imagePose = imagePoses.First();
            return true;
        }

        var targetMidpoint = (startTime + endTime) / 2;

        ConnectImagePoseFile.ImagePose lastImagePoseBeforeTargetMidpoint = null;
        ConnectImagePoseFile.ImagePose firstImagePoseAfterTargetMidpoint = null;

        // Because the list is time-sorted, this keeps overwriting the latest pose before the
        // midpoint, stops at the first pose after it, and returns at once on an exact hit.
        foreach (var poseInQuestion in imagePoses)
        {
            if (poseInQuestion.Time < targetMidpoint)
            {
                lastImagePoseBeforeTargetMidpoint = poseInQuestion;
            }
            else if (poseInQuestion.Time > targetMidpoint)
            {
                firstImagePoseAfterTargetMidpoint = poseInQuestion;
                break;
            }
            else
            {
                imagePose = poseInQuestion;
                return true;
            }
        }

        // With two or more poses and no exact hit, at least one side is set; one side stays null
        // when every pose lies on the same side of the midpoint.
        if (lastImagePoseBeforeTargetMidpoint == null)
        {
            imagePose = firstImagePoseAfterTargetMidpoint;
        }
        else if (firstImagePoseAfterTargetMidpoint == null)
        {
            imagePose = lastImagePoseBeforeTargetMidpoint;
        }
        else
        {
            // The comparison is strict, so an equal distance on both sides picks the later pose.
            imagePose = targetMidpoint - lastImagePoseBeforeTargetMidpoint.Time < firstImagePoseAfterTargetMidpoint.Time - targetMidpoint
                            ? lastImagePoseBeforeTargetMidpoint
                            : firstImagePoseAfterTargetMidpoint;
        }

        return true;
    }

    /// <summary>
    /// Takes the middle entry of the index array, the upper middle for even counts: four indices
    /// give position 2, the third. The result is central in time only if the indices are already
    /// time-ordered.
    /// </summary>
    private static bool GetCentralImagePose(List<ConnectImagePoseFile.ImagePose> imagePoses, int[] orderedImagePoseIndicesToUse, out ConnectImagePoseFile.ImagePose imagePose)
    {
        if (orderedImagePoseIndicesToUse.Length == 0)
        {
            imagePose = null;
            return false;
        }
        var indexOfImageInThatShouldBeUsed = orderedImagePoseIndicesToUse.Length / 2;
        var indexOfImagePoseInImagePoseFile = orderedImagePoseIndicesToUse[indexOfImageInThatShouldBeUsed];
        imagePose = imagePoses[indexOfImagePoseInImagePoseFile];
        return true;
    }

    /// <summary>
    /// Sorts the poses by time and takes the middle entry; five poses give position 2, four give
    /// position 2 as well.
    /// </summary>
    private static bool GetCentralImagePose(List<ConnectImagePoseFile.ImagePose> imagePoses, out ConnectImagePoseFile.ImagePose imagePose)
    {
        if (imagePoses.Count == 0)
        {
            imagePose = null;
            return false;
        }

        var imagePoseArray = imagePoses.OrderBy(x => x.Time).ToArray();

        var indexOfImageInThatShouldBeUsed = imagePoseArray.Length / 2;
        imagePose = imagePoseArray[indexOfImageInThatShouldBeUsed];
        return true;
    }

    /// <summary>
    /// Returns the matching poses sorted by time. Empty input and no match both yield null and
    /// false, so callers only need to test the return value.
    /// </summary>
    public static bool GetImagePosesOfType(List<ConnectImagePoseFile.ImagePose> imagePoses, int[] imagePoseIndicesToSearch, ConnectImagePoseFile.ImageType imageType, out List<ConnectImagePoseFile.ImagePose> imagePoseToKeep)
    {
        if (imagePoseIndicesToSearch.Length == 0)
        {
            imagePoseToKeep = null;
            return false;
        }
        imagePoseToKeep = imagePoseIndicesToSearch.Select(x => imagePoses[x])
                                                  .Where(x => x.ImageType == imageType)
                                                  .OrderBy(x => x.Time)
                                                  .ToList();
        if (imagePoseToKeep.Count == 0)
        {
            imagePoseToKeep = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Chooses a pose in this order. First, the earliest hi-res pose in the period when hi-res
    /// colouring is requested. Next, the non-hi-res pose closest in time to that hi-res pose. Next,
    /// the middle non-hi-res pose. Finally, the last pose timed at or before the period start. It
    /// returns false only when no such earlier pose exists.
    /// </summary>
    public static bool GetCameraPosition(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, double staticPeriodStartTime, double staticPeriodEndTime, bool colouriseWithHiRes, Logger logger, out ConnectImagePoseFile.ImagePose imagePose)
    {
        imagePose = null;

        // Sorting first means these indices refer to the sorted list, unlike those from
        // FindImageIndicesInStaticScanPeriod, so they stay time-ordered for the helpers below.
        var imagePoses = imagePoseFileContents.ImagePoseData.OrderBy(x => x.Time).ToList();
        var indexes = imagePoses.Select((x, i) => (x, i))
                                             .Where(x => x.x.Time >= staticPeriodStartTime && x.x.Time <= staticPeriodEndTime)
                                             .Select(x => x.i)
                                             .ToArray();
        
        ConnectImagePoseFile.ImagePose hiResImagePose;
        // The return value is ignored; a null hiResImagePose is what signals that the period holds
        // no hi-res image.
        GetFirstHiResImagePose(imagePoses, indexes, out hiResImagePose);

        if (colouriseWithHiRes && hiResImagePose != null)
        {
            imagePose = hiResImagePose;
            return true;
        }

        // Hi-res poses are dropped so that the fallback choices below only consider standard
        // images.
        indexes = indexes.Where(x => imagePoses[x].ImageType != ConnectImagePoseFile.ImageType.Hires).ToArray();

        if (indexes.Length != 0)
        {
            if (hiResImagePose != null)
            {
                var hiResTimestamp = hiResImagePose.Time;
                var imagePoseIndex = indexes[0];
                var timeDiff = Math.Abs(imagePoses[indexes[0]].Time - hiResTimestamp);
                // A linear search for the smallest absolute time gap to the hi-res pose. Because
                // of `>=`, ties keep the earlier candidate: with hi-res at 5.0 and candidates at
                // 4.0 and 6.0, the pose at 4.0 wins.
                for (var i = 1; i < indexes.Length; i++)
                {
                    var poseInQuestion = indexes[i];
                    var newTimeDiff = Math.Abs(imagePoses[poseInQuestion].Time - hiResTimestamp);
                    
                    if (newTimeDiff >= timeDiff) 
                        continue;
                    
                    imagePoseIndex = indexes[i];
                    timeDiff = newTimeDiff;
                }
                imagePose = imagePoses[imagePoseIndex];
            }
            else if (!GetCentralImagePose(imagePoses, indexes, out imagePose))
            {
                return false;
            }
        }
        else
        {
            // When no pose is later than the period start, FirstOrDefault yields the default tuple
            // (null, 0). The pose just before the first later one is the last pose timed at or
            // before the start.
            var (firstImagePoseInStaticPeriod, indexInImagePoses) = imagePoses.Select((x, i) => (x, i))
                                                                              .FirstOrDefault(x => x.x.Time > staticPeriodStartTime);

            if (firstImagePoseInStaticPeriod == null)
            {
                imagePose = imagePoses.Last();
            }
            else if (indexInImagePoses > 0)
            {
                // Index 0 is excluded by the branch condition, so subtracting one is in bounds.
                imagePose = imagePoses[indexInImagePoses - 1];
            }
            else
            {
                return false;
            }
        }

        // Execution only gets here when a hi-res pose was not returned above. The warning
        // therefore marks a fallback, and it is raised only for Focus scanner pose files.
        if (colouriseWithHiRes && imagePoseFileContents.MetaData.Source.ScannerType == PoseFileScannerType.Focus)
        {
            logger?.Warning("Could not find any high resolution images during the stationary period - using a standard resolution image");
        }

        return true;
    }

    /// <summary>
    /// Sorts by time, then returns the earliest pose of the requested type within the inclusive
    /// range, or null and false when there is none.
    /// </summary>
    public static bool GetFirstImagePose(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, ConnectImagePoseFile.ImageType imageType, double startTime, double endTime, out ConnectImagePoseFile.ImagePose imagePose)
    {
        var imagePoses = imagePoseFileContents.ImagePoseData.OrderBy(x => x.Time).ToList();
        imagePose =
            imagePoses.Where(x => x.ImageType == imageType &&
                                  x.Time >= startTime &&
                                  x.Time <= endTime)
                      .FirstOrDefault();

        return imagePose != null;
    }

    /// <summary>
    /// Same as the typed overload, but any image type qualifies.
    /// </summary>
    public static bool GetFirstImagePose(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, double startTime, double endTime, out ConnectImagePoseFile.ImagePose imagePose)
    {
        var imagePoses = imagePoseFileContents.ImagePoseData.OrderBy(x => x.Time).ToList();
        imagePose =
            imagePoses.Where(x => x.Time >= startTime &&
                                  x.Time <= endTime)
                      .FirstOrDefault();

        return imagePose != null;
    }

    /// <summary>
    /// Scans in the order of the given indices, so with GetCameraPosition's sorted indices the
    /// first Hires match is also the earliest in time.
    /// </summary>
    private static bool GetFirstHiResImagePose(List<ConnectImagePoseFile.ImagePose> imagePoses, int[] imagePoseIndicesToUse, out ConnectImagePoseFile.ImagePose imagePose)
    {
        foreach (var index in imagePoseIndicesToUse)
        {
            if (imagePoses[index].ImageType != ConnectImagePoseFile.ImageType.Hires) 
                continue;
            
            imagePose = imagePoses[index];
            return true;
        }
        imagePose = null;
        return false;
    }

    /// <summary>
    /// Builds the path from the vision file's directory, the image base path in the pose file
    /// metadata and the pose's file name. The `!` only silences the nullable warning and does not
    /// guard against a null directory.
    /// </summary>
    public static string GetImageFilePath(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, ColouriserProcessorSettings colouriserProcessorSettings, ConnectImagePoseFile.ImagePose imagePose)
    {
        return Path.Combine(
            Path.GetDirectoryName(colouriserProcessorSettings.VisionFileInPath)!,
            imagePoseFileContents.MetaData.FileInfo.ImageBasePath,
            imagePose.FileName);
    }

    public static StaticScanInfo CreateStaticScanInfo(ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, ColouriserProcessorSettings colouriserProcessorSettings, ConnectImagePoseFile.ImagePose imagePose, string staticScanFilePath)
    {
        // The timestamp, pose string and image path all come from the same chosen pose, so they
        // describe one image.
        return new StaticScanInfo
               {
                   StaticScanFilePath = staticScanFilePath,
                   Timestamp          = imagePose.Time,
                   PoseString         = imagePose.ConvertPoseToString(),
                   ImageFilePath = GetImageFilePath(imagePoseFileContents, colouriserProcessorSettings, imagePose)
               };
    }

    /// <summary>
    /// Lists every point index from 0 to count minus 1, used when uncoloured points are kept.
    /// </summary>
    public static int[] GeneratePointIndices(PointCloudData pointCloudData) => Enumerable.Range(0, pointCloudData.XValues.Length).ToArray();

    /// <summary>
    /// Every failure returns false with a message, and keptIndices is null. Success leaves RGB set
    /// on the point cloud object, which is passed by ref. The central hi-res pose is returned for
    /// the caller, while the colouriser receives every hi-res pose in the period.
    /// </summary>
    public static bool ColouriseStatic(ColouriserProcessorSettings colouriserProcessorSettings, ConnectImagePoseFile.ImagePoseFileContents imagePoseFileContents, StaticPeriod staticPeriod, Logger logger, ref PointCloudData pointCloudData, out int[] keptIndices, out ConnectImagePoseFile.ImagePose imagePose, out string errorMessage)
    {
        logger.Info("Colourising static scan...");
        var colourisationStartTime = DateTime.Now;

        // Every image index in the period; the next call narrows it to hi-res images.
        var periodImageIndices = FindImageIndicesInStaticScanPeriod(imagePoseFileContents, staticPeriod).ToArray();
        // The indices are time-ordered positions in ImagePoseData, which is what
        // GetImagePosesOfType indexes into.
        if (!GetImagePosesOfType(imagePoseFileContents.ImagePoseData, periodImageIndices, ConnectImagePoseFile.ImageType.Hires, out var hiResImagePoses))
        {
            keptIndices = null;
            imagePose = null;
            errorMessage = "Could not find suitable images during the stationary period - colourisation will not be performed";
            return false;
        }

        if (!GetCentralImagePose(hiResImagePoses, out imagePose))
        {
            keptIndices = null;
            errorMessage = "Could not find suitable images during the stationary period - colourisation will not be performed";
            return false;
        }

        var basePath = Path.Combine(
            Path.GetDirectoryName(colouriserProcessorSettings.VisionFileInPath)!,
            imagePoseFileContents.MetaData.FileInfo.ImageBasePath);

        // The boolean result is ignored; a null mask simply means none is applied, and any problem
        // has already been logged as a warning.
        GetMask(colouriserProcessorSettings, imagePoseFileContents, imagePose, logger, out var mask);

        SpatialColouriser colouriser;
        try
        {
            colouriser = new SpatialColouriser(
                basePath,
                hiResImagePoses,
                pointCloudData.XValues,
                pointCloudData.YValues,
                pointCloudData.ZValues,
                logger.Trace
            );
        }
        catch (ColouriserException exc)
        {
            errorMessage = exc.Message;
            keptIndices = null;
            return false;
        }

        if (mask != null)
            colouriser.SetMask(mask.Vertices.Select(x => (x.X, x.Y)));

        // get matrix
        if (!imagePoseFileContents.MetaData.GetCameraCalibrationMatrix(out var cameraCalibrationMatrix, out errorMessage))
        {
            keptIndices = null;
            return false;
        }

        colouriser.SetCameraCalibrationMatrix(cameraCalibrationMatrix);
        colouriser.SetMaxRange(100);

        if (!colouriser.Colourise(out var colouredPointInformation, out errorMessage))
        {
            keptIndices = null;
            return false;
        }

        // When uncoloured points are kept, every index is retained and its RGB is read too,
        // including points the colouriser did not colour.
        keptIndices = colouriserProcessorSettings.RemoveUncolouredPoints
                          ? colouredPointInformation.RetrieveIndicesOfColouredPoints().ToArray()
                          : GeneratePointIndices(pointCloudData);

        // The array is sized to the full point count; entries for indices not kept stay null.
        pointCloudData.RGB = new ushort[pointCloudData.XValues.Length][];

        foreach (var retainedIndex in keptIndices)
        {
            pointCloudData.RGB[retainedIndex] = new ushort[3];
            // Copies the three channel values into a fresh array per point instead of storing the
            // array returned by RetrieveRGB.
            Array.Copy(colouredPointInformation.RetrieveRGB(retainedIndex), pointCloudData.RGB[retainedIndex], 3);
        }

        logger.Info($"Colourisation complete. {colourisationStartTime.FormatProcessingTime("Elapsed time")}");
        // The counts compare the retained indices with the colouriser's total point count; when
        // uncoloured points are kept, both numbers are equal.
        logger.Trace($"{keptIndices.Length:n0} out of {colouredPointInformation.PointCount:n0} points have been coloured.");

        if (colouriserProcessorSettings.RemoveUncolouredPoints)
            logger.Trace("Uncoloured points have been removed.");
        else
            logger.Trace("Uncoloured points have been kept.");

        return true;
    }

    /// <summary>
    /// A blank MaskName means no mask: it returns false with no warning. "Custom" reads the mask
    /// from the camera calibration file path and requires at least three vertices. Any other name
    /// is looked up through the pose file and the chosen pose, and a message is logged as a warning
    /// even when the lookup succeeds.
    /// </summary>
    public static bool GetMask(ColouriserProcessorSettings colouriserProcessorSettings, ConnectImagePoseFile.ImagePoseFileContents poseFileContents, ConnectImagePoseFile.ImagePose imagePose, Logger logger, out VertexSet mask)
    {
        // if mask name given then 
        if (!string.IsNullOrWhiteSpace(colouriserProcessorSettings.MaskName))
        {
            // confirm mask is available
            if (colouriserProcessorSettings.MaskName != "Custom")
            {
                if (!CameraCalibrationFile.GetMask(poseFileContents, imagePose, colouriserProcessorSettings.MaskName, out mask, out var message))
                {
                    logger.Warning(message + " - proceeding with no mask");
                    mask = null;
                    return false;
                }
                if (!string.IsNullOrEmpty(message))
                    logger.Warning(message ?? "");
            }
            else
            {
                if (!CameraCalibrationFile.ReadMask(colouriserProcessorSettings.CameraCalibrationFilePath, colouriserProcessorSettings.MaskName, out mask, out var message))
                {
                    logger.Warning(message + " - proceeding with no mask");
                    mask = null;
                    return false;
                }

                if (mask.Vertices.Count() < 3)
                {
                    logger.Warning("A minimum of 3 vertices are required to use a mask - proceeding with no mask");
                    mask = null;
                    return false;
                }
            }
            return true;
        }
        mask = null;
        return false;
    }
}
