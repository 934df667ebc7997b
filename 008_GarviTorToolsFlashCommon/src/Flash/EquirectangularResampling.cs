/*
 * Fills a panoramic raster with depth, intensity and GPS time from laser points that have already
 * been sorted into cells by an index map. Each public entry point wraps an array of reader indices
 * in a lookup delegate, stores it in m_ReaderIndex and then runs a private pass, so one instance
 * must not run two passes at once. Resample picks a value for each cell from that cell's own
 * points. ResampleUsingTemplate keeps only the points near a depth taken from a second, template
 * map. ResampleRelativeToExistingData revisits the cells that an earlier pass left empty and tries
 * to fill them from the mean depth of populated neighbours.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GarviTor.Maths.NumberTheory;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.Rasters;
using MathNet.Numerics.Statistics;

namespace GarviTor.Tools.Flash.Common.Flash;

/// <summary>
/// The reader supplies the Intensity and GpsTime arrays, which are indexed through m_ReaderIndex
/// and never directly by a position in pointDistances.
/// </summary>
public class EquirectangularResampling<T> where T : ILasPointReaderIntensity, ILasPointReaderGPSTimeArray
{
    
    /// <summary>
    /// When a cell's distances spread wider than this, the nearest point is taken instead of a
    /// median. ResampleRelativeToExistingData also uses it as the largest accepted gap from the
    /// neighbour mean. It is in the same units as pointDistances.
    /// </summary>
    public double EdgeDetectionRangeThreshold { get; set; } = 0.05;

    /// <summary>
    /// This is the half-width of the neighbour window, so the default of 4 scans a 9 by 9 block,
    /// which is 80 cells once the centre is skipped.
    /// </summary>
    public int WindowSize { get; set; } = 4;
    
    /// <summary>
    /// Maps a position in pointDistances to a position in the reader's arrays. It is replaced at
    /// the start of every pass and read by the update helpers and by RetrievePointData.
    /// </summary>
    private Func<int, int> m_ReaderIndex;

    /// <summary>
    /// Position x in pointDistances reads its intensity and GPS time from reader index
    /// readerIndicesToUse[x].
    /// </summary>
    public void Resample(T reader, int[] readerIndicesToUse, List<int>[,] indexMap, double[] pointDistances,
        PanoramicRasterProperties rasterProperties, ref FlashedData flashedResults,
        out List<(int heightIndex, int widthIndex)> populatedCells) => 
        Resample(reader, x => readerIndicesToUse[x], indexMap, pointDistances, rasterProperties, ref flashedResults, 
            out populatedCells);

    private void Resample(T reader, Func<int, int> readerIndex, List<int>[,] indexMap, double[] pointDistances, 
        PanoramicRasterProperties rasterProperties, ref FlashedData flashedResults, 
        out List<(int heightIndex, int widthIndex)> populatedCells)
    {
        m_ReaderIndex = readerIndex;
        
        populatedCells = [];

        // The empty-cell list is cleared first, so afterwards it holds only the cells that this
        // pass found empty.
        flashedResults.ResetEmptyCellIndices();

        for (var i = 0; i < rasterProperties.Height; i++)
        {
            for (var j = 0; j < rasterProperties.Width; j++)
            {
                // A null list in indexMap means the cell has no points, and it falls through to be
                // recorded as empty.
                if (GetPointIndices(i, j, indexMap, out var pointIndices))
                {
                    if (pointIndices.Count == 1)
                    {
                        // Only one point, so update the data results with that point and move on
                        var pointIndex = pointIndices.First();
                        UpdateResultsWithPoint(i, j, pointDistances, reader, pointIndex, ref flashedResults, 
                            ref populatedCells);
                        
                        continue;
                    }
                    
                    // Pairs each point index with its distance, sorted ascending so that the first
                    // entry is the nearest point and the last is the farthest.
                    var data = pointIndices.Select(x => (x, pointDistances[x])).OrderBy(x => x.Item2).ToArray();

                    // Multiple hits in the cell, with a wide range - probably edge detection, so the min distance is 
                    // probably what is wanted
                    if (data.Last().Item2 - data.First().Item2 > EdgeDetectionRangeThreshold)
                    {
                        // Because data is sorted by distance, data[0] is the nearest point in the
                        // cell.
                        var medianPointIndex = data[0].Item1;

                        UpdateResultsWithPoint(i, j, pointDistances, reader, medianPointIndex, ref flashedResults, 
                            ref populatedCells);
                        
                        continue;
                    }
                    
                    // Multiple hits in the cell, with narrow range, use median values
                    RetrievePointData(data, reader, out var distance, out var intensity, out var gpsTime);
                    
                    UpdateResultsWithMedianValues(i, j, distance, intensity, gpsTime, ref flashedResults, 
                        ref populatedCells);

                    continue;
                }
                
                UpdateResultsWithEmptyCell(i, j, ref flashedResults);
            }
        }
    }

    public void ResampleUsingTemplate(List<int>[,] templateIndexMap, double[] templatePointDistances, T reader, 
        int[] readerIndicesToUse, List<int>[,] indexMap, double[] pointDistances, PanoramicRasterProperties rasterProperties, 
        ref FlashedData flashedResults, out List<(int heightIndex, int widthIndex)> populatedCells) => 
        ResampleUsingTemplate(templateIndexMap, templatePointDistances, reader, x => readerIndicesToUse[x], indexMap, 
            pointDistances, rasterProperties, ref flashedResults, out populatedCells);

    /// <summary>
    /// The template map supplies the expected depth of each cell, and only the full-scan points
    /// within depthVariance of that depth are used.
    /// </summary>
    private void ResampleUsingTemplate(List<int>[,] templateIndexMap, double[] templatePointDistances, T reader, 
        Func<int, int> readerIndex, List<int>[,] indexMap, double[] pointDistances, PanoramicRasterProperties rasterProperties, 
        ref FlashedData flashedResults, out List<(int heightIndex, int widthIndex)> populatedCells)
    {
        // This is a fixed tolerance on either side of the template depth. It does not depend on
        // EdgeDetectionRangeThreshold.
        double depthVariance = 0.05;
        
        m_ReaderIndex = readerIndex;
        
        populatedCells = [];

        flashedResults.ResetEmptyCellIndices();

        for (var i = 0; i < rasterProperties.Height; i++)
        {
            for (var j = 0; j < rasterProperties.Width; j++)
            {
                // When either map lacks the cell, GetPointIndices pools the 3 by 3 neighbourhood.
                // It returns false only when no template points are found.
                if (!GetPointIndices(rasterProperties, i, j, templateIndexMap, indexMap, 
                        out var templatePointIndices, out var fullScanPointIndices))
                {
                    flashedResults.AddEmptyCellIndex(i, j);
                    
                    continue;
                }
                
                var depth = 0D;
                
                // Get min distance measured in the cell in the template - that's the depth to use
                if (templatePointIndices.Count == 1)
                {
                    // A lone template point with a lone full-scan point writes the full-scan point
                    // directly, and its distance is not checked against the template depth.
                    if (fullScanPointIndices.Count == 1)
                    {
                        // Cell in full scan has only one point in it, so update the data results with that point 
                        // and move on
                        var pointIndex = fullScanPointIndices[0];

                        UpdateResultsWithPoint(i, j, pointDistances, reader, pointIndex, ref flashedResults,
                            ref populatedCells);
                        
                        continue;
                    }

                    depth = templatePointDistances[templatePointIndices[0]];
                }
                else
                {
                    // The depth is chosen with the same rule as in Resample: the nearest template
                    // distance when the spread is wide, otherwise the median.
                    var depths = templatePointIndices.Select(x => templatePointDistances[x]).OrderBy(x => x);
                        
                    // Multiple hits in the cell, with a wide range - probably edge detection, so the min distance is 
                    // probably what is wanted
                    if (depths.Last() - depths.First() > EdgeDetectionRangeThreshold)
                    {
                        depth = depths.First();
                    }
                    else
                    {
                        // Multiple hits in the cell, with narrow range, use median values
                        depth = depths.Median();
                    }
                }
                
                // With a depth of 3.20, full-scan points from 3.15 to 3.25 inclusive are kept.
                var minDepthRange = depth - depthVariance;
                var maxDepthRange = depth + depthVariance;
                
                var data = fullScanPointIndices.Select(x => (x, pointDistances[x])).Where(x => x.Item2 >= minDepthRange
                    && x.Item2 <= maxDepthRange).OrderBy(x => x.Item2).ToArray();
                
                if (data.Length == 1)
                {
                    UpdateResultsWithPoint(i, j, pointDistances, reader, data[0].Item1, ref flashedResults,
                        ref populatedCells);
                    
                    continue;
                }

                if (data.Length > 1)
                {
                    // Multiple hits in the cell, within depth tolerance use median values
                    RetrievePointData(data, reader, out var distance, out var intensity, out var gpsTime);

                    UpdateResultsWithMedianValues(i, j, distance, intensity, gpsTime, ref flashedResults,
                        ref populatedCells);
                    
                    continue;
                }
                
                // There are full-scan points, but none lies within the tolerance of the template
                // depth.
                flashedResults.AddEmptyCellIndex(i, j);
            }
        }
    }
    
    public void ResampleRelativeToExistingData(T reader, int[] readerIndicesToUse, List<int>[,] indexMap,
        double[] pointDistances, PanoramicRasterProperties rasterProperties, ref FlashedData flashedResults, 
        out List<(int heightIndex, int widthIndex)> populatedCells) => 
        ResampleRelativeToExistingData(reader, x => readerIndicesToUse[x], indexMap, pointDistances, rasterProperties, 
            ref flashedResults, out populatedCells);

    /// <summary>
    /// This pass only visits cells that were listed as empty when it starts, and it leaves
    /// populated cells as they are.
    /// </summary>
    private void ResampleRelativeToExistingData(T reader, Func<int, int> readerIndex, List<int>[,] indexMap,
        double[] pointDistances, PanoramicRasterProperties rasterProperties, ref FlashedData flashedResults, 
        out List<(int heightIndex, int widthIndex)> populatedCells)
    {
        m_ReaderIndex = readerIndex;
        
        populatedCells = [];
        
        // The list is read before ResetEmptyCellIndices, so the loop walks the cells left empty by
        // the earlier pass while this pass records its own empty cells.
        List<(int heightIndex, int widthIndex)> cellsFromPreviousSearch = flashedResults.EmptyCellIndices;
        
        flashedResults.ResetEmptyCellIndices();

        foreach (var bin in cellsFromPreviousSearch)
        {
            int i = bin.heightIndex;
            int j = bin.widthIndex;
            
            var numberOfExistingValues = 0;
            var runningTotalOfExistingValues = 0D;
            
            if (GetPointIndices(i, j, indexMap, out var fullScanIndices))
            {
                // Neighbour indices are reduced with ModularArithmetic.ModularReduction against
                // Height and Width, so the window indices stay within the raster bounds.
                for (var k = -WindowSize; k <= WindowSize; k++)
                {
                    for (var l = -WindowSize; l <= WindowSize; l++)
                    {
                        // The centre is the cell being filled, so it is not counted as a
                        // neighbour.
                        if (k == 0 && l == 0)
                        {
                            continue;
                        }
                        
                        var moduloWindowI = ModularArithmetic.ModularReduction(i + k, rasterProperties.Height);
                        var moduloWindowL = ModularArithmetic.ModularReduction(j + l, rasterProperties.Width);
                        
                        if (flashedResults.IsPopulated(moduloWindowI, moduloWindowL, false))
                        {
                            var existingDepth = flashedResults.GetDepth(moduloWindowI, moduloWindowL);

                            runningTotalOfExistingValues += existingDepth;

                            numberOfExistingValues++;
                        }
                    }
                }

                // At least four populated neighbours are needed before their mean depth is used as
                // a target.
                if (numberOfExistingValues > 3)
                {
                    var meanExistingValue = runningTotalOfExistingValues / numberOfExistingValues;

                    // Picks the full-scan point whose distance is closest to the neighbour mean.
                    // For example, with a mean of 4.00, candidates at 3.90 and 4.03 give gaps of
                    // 0.10 and 0.03, so 4.03 is chosen and accepted.
                    var minDistPoint = fullScanIndices.Select(x => (x, Math.Abs(pointDistances[x] - meanExistingValue))).
                        OrderBy(x => x.Item2).First();

                    if (minDistPoint.Item2 <= EdgeDetectionRangeThreshold)
                    {
                        // The write is held as unpersisted and is only committed by
                        // PersistAnyUnPersistedUpdates after the loop.
                        UpdateResultsWithPointUnpersisted(i, j, pointDistances, reader, minDistPoint.x, 
                            ref flashedResults, ref populatedCells);
                    }
                }

                // If we've still got nothing, bung the existing bin back on the list
                if (!flashedResults.IsPopulated(i, j, true))
                {
                    flashedResults.AddEmptyCellIndex(i, j);
                }
            }
            else
            {
                flashedResults.AddEmptyCellIndex(i, j);
            }
        }

        // Commits every unpersisted write made during the loop in one step.
        flashedResults.PersistAnyUnPersistedUpdates();
    }

    private void UpdateResultsWithPoint(int heightIndex, int widthIndex, double[] pointDistances, T reader, 
        int pointIndex, ref FlashedData flashedResults, ref List<(int heightIndex, int widthIndex)> populatedCells)
    {
        // Depth and GPS time are both rounded to three decimals, while intensity and GPS time are
        // looked up through m_ReaderIndex.
        flashedResults.PersistedUpdate(heightIndex, widthIndex, Math.Round(pointDistances[pointIndex],3), 
            reader.Intensity[m_ReaderIndex(pointIndex)], reader.GpsTime[m_ReaderIndex(pointIndex)]);
        
        populatedCells.Add((heightIndex, widthIndex));
    }
    
    private void UpdateResultsWithPointUnpersisted(int heightIndex, int widthIndex, double[] pointDistances, T reader, 
        int pointIndex, ref FlashedData flashedResults, ref List<(int heightIndex, int widthIndex)> populatedCells)
    {
        flashedResults.UnpersistedUpdate(heightIndex, widthIndex, Math.Round(pointDistances[pointIndex],3), 
            reader.Intensity[m_ReaderIndex(pointIndex)], reader.GpsTime[m_ReaderIndex(pointIndex)]);
        
        populatedCells.Add((heightIndex, widthIndex));
    }
    
    /// <summary>
    /// Each median is taken over its own array, so the distance, intensity and GPS time written may
    /// come from different points.
    /// </summary>
    private void UpdateResultsWithMedianValues(int heightIndex, int widthIndex, double[] distances, ushort[] intensities,
        double[] gpsTimes, ref FlashedData flashedResults, ref List<(int heightIndex, int widthIndex)> populatedCells)
    {
        var distance = Math.Round(distances.Median(), 3);
        var intensity = GetMedian(intensities);
        var gpsTime = Math.Round(gpsTimes.Median(), 3);
        
        flashedResults.PersistedUpdate(heightIndex, widthIndex, distance, intensity, gpsTime);
        
        populatedCells.Add((heightIndex, widthIndex));
    }
    
    private void UpdateResultsWithEmptyCell(int heightIndex, int widthIndex, ref FlashedData flashedResults) => 
        flashedResults.AddEmptyCellIndex(heightIndex, widthIndex);

    private int GetPointIndexClosestToCellCentre(MathNet.Spatial.Units.Angle centralAltitude, 
        MathNet.Spatial.Units.Angle centralAzimuth, MathNet.Spatial.Units.Angle[] azimuths, 
        MathNet.Spatial.Units.Angle[] altitudes, int[] indicesToUse, int countOfIndicesToUse)
    {
        var indexDist = Math.Pow(centralAltitude.Degrees, 2) + Math.Pow(centralAzimuth.Degrees, 2);
        
        var minDistReduct = double.MaxValue;

        var indexOfMin = 0;
        
        for (var i = 0; i < countOfIndicesToUse; i++)
        {
            var dist = Math.Pow(altitudes[i].Degrees, 2) + Math.Pow(azimuths[i].Degrees, 2);
            
            var distReduct = Math.Abs(indexDist - dist);

            if (!(distReduct < minDistReduct))
            {
                continue;
            }

            minDistReduct = distReduct;
            indexOfMin = indicesToUse[i];
        }

        return indexOfMin;
    }
    
    private int FindMedianPointIndex(List<int> pointIndices, double[] pointDistances)
    {
        var ordered = pointIndices.Select(x => (x, pointDistances[x])).OrderBy(x => x.Item2).ToList();
        
        var mid = ordered.Count / 2;
        
        return ordered[mid].Item1;
    }
    
    private int FindMedianPointIndex((int, double)[] orderedData)
    {
        var mid = orderedData.Length / 2;
        
        return orderedData[mid].Item1;
    }
    
    /// <summary>
    /// Works on a sorted copy, so the order of the caller's array is left unchanged. For example,
    /// 9, 2, 7, 5 sorts to 2, 5, 7, 9, and with mid = 2 the result is (7 + 5) / 2 = 6. An odd count
    /// returns the middle element.
    /// </summary>
    private double GetMedian(ushort[] arrSource)
    {
        if (arrSource == null || arrSource.Length == 0)
        {
            // A null or empty array throws instead of returning a value.
            throw new ArgumentException("Array is empty.");
        }

        var arr = (ushort[])arrSource.Clone();

        Array.Sort(arr);

        var count = arr.Length;

        var mid = count / 2;
        
        if (count % 2 == 0)
        {
            return (arr[mid] + arr[mid-1]) / 2;   
        }

        return arr[mid];
    }

    /// <summary>
    /// Fills three parallel arrays in the order of data, taking the distance from data and the
    /// intensity and GPS time from the reader through m_ReaderIndex.
    /// </summary>
    private void RetrievePointData((int, double)[] data, T reader, out double[] distance, out ushort[] intensity, out
        double[] gpsTime)
    {
        var count = data.Length;
        
        distance = new double[count];
        intensity = new ushort[count];
        gpsTime = new double[count];

        for (var i = 0; i < count; i++)
        {
            distance[i] = data[i].Item2;
            intensity[i] = reader.Intensity[m_ReaderIndex(data[i].Item1)];
            gpsTime[i] = reader.GpsTime[m_ReaderIndex(data[i].Item1)];
        }
    }
    
    /// <summary>
    /// Returns the list stored in the map itself, not a copy.
    /// </summary>
    private bool GetPointIndices(int baseBinHeightIndex, int baseBinWidthIndex, List<int>[,] indexMap, out List<int> 
        pointIndices)
    {
        pointIndices = indexMap[baseBinHeightIndex, baseBinWidthIndex];
    
        return pointIndices != null;
    }
    
    /// <summary>
    /// Both maps must have a list at the same cell for that cell to count. When the base cell fails
    /// that test, matching lists from the 3 by 3 block around it, including the base cell itself,
    /// are appended into new lists.
    /// </summary>
    private bool GetPointIndices(PanoramicRasterProperties rasterProperties, int baseBinHeightIndex, int
        baseBinWidthIndex, List<int>[,] templateIndexMap, List<int>[,] fullIndexMap, out List<int>
            templatePointIndices, out List<int> fullPointIndices)
    {
        templatePointIndices = [];
        fullPointIndices = [];

        if (templateIndexMap[baseBinHeightIndex, baseBinWidthIndex] != null && fullIndexMap[baseBinHeightIndex, baseBinWidthIndex] != null)
        {
            templatePointIndices = templateIndexMap[baseBinHeightIndex, baseBinWidthIndex];
            fullPointIndices = fullIndexMap[baseBinHeightIndex, baseBinWidthIndex];
        }
        else
        {
            // If no hits in the basic cell, search in the 8 cells around

            for (var i = -1; i <= 1; i++)
            {
                var modIndexHeight = ModularArithmetic.ModularReduction(baseBinHeightIndex + i, rasterProperties.Height);
            
                for (var j = -1; j <= 1; j++)
                {
                    var modIndexWidth = ModularArithmetic.ModularReduction(baseBinWidthIndex + j, rasterProperties.Width);

                    if (templateIndexMap[modIndexHeight, modIndexWidth] != null && fullIndexMap[modIndexHeight, modIndexWidth] != null)
                    {
                        templatePointIndices.AddRange(templateIndexMap[modIndexHeight, modIndexWidth]);
                        fullPointIndices.AddRange(fullIndexMap[modIndexHeight, modIndexWidth]);
                    }
                }
            }
        }
    
        // An empty template list makes the caller treat the cell as empty, even if full-scan
        // points were gathered.
        return templatePointIndices.Count > 0;
    }
}
