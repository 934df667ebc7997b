/*
 * Turns a rasterised depth panorama back into point data. The constructor fixes which cells are
 * visited: either the supplied list or, when none is given, every cell that FlashedData reports as
 * populated. All four reconstruction methods walk those cells through LoopOverCells, running a
 * local function that skips unpopulated cells and collects the rest. ReconstructArray and
 * ReconstructPoints rebuild 3D points from depth and the optional point-of-view matrix. The two
 * raster variants lay the cells out flat on a 0.01 grid, coloured by depth.
 */
using GarviTor.Spatial;
using GarviTor.Spatial.PointClouds;
using GarviTor.Spatial.Rasters;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GarviTor.Tools.Flash.Common.Flash
{
  /// <summary>Communicates the properties relating to the results of Flash</summary>
  public class FlashResults
  {
    private FlashedData m_FlashedData;
    /// <summary>
    /// Optional transform applied to every reconstructed point; when null, points stay in the
    /// raster's own frame.
    /// </summary>
    private Matrix<double> m_PointOfViewPosition;
    private PanoramicRasterProperties m_RasterProperties;
    /// <summary>
    /// When this is null, loops fall back to visiting every cell in the raster.
    /// </summary>
    private List<(int verticalIndex, int horizontalIndex)> m_CellIndices;

    public FlashResults(FlashedData flashedData, PanoramicRasterProperties rasterProperties, Matrix<double> pointOfViewPosition, List<(int verticalIndex, int horizontalIndex)> cellIndices)
    {
      m_FlashedData = flashedData;
      m_RasterProperties = rasterProperties;
      m_PointOfViewPosition = pointOfViewPosition;

      // A caller-supplied list is kept as the same reference and is not filtered, so it may
      // include unpopulated cells that are skipped later.
      if (cellIndices != null)
      {
        m_CellIndices = cellIndices;
      }
      else
      {
        for (var h = 0U; h < rasterProperties.Height; h++)
        {
          for (var w = 0U; w < rasterProperties.Width; w++)
          {
            // Uses the default persisted-only check, so cells holding only unpersisted updates are
            // left out.
            if (m_FlashedData.IsPopulated((int) h, (int) w))
            {
              // Created lazily, so a raster with no populated cells leaves the field null and
              // later loops scan the whole raster.
              m_CellIndices ??= new();

              m_CellIndices.Add(((int) h, (int) w));
            }
          }
        }
      }
    }

    public List<(int verticalIndex, int horizontalIndex)> GetEmptyCells()
    {
      // Returns FlashedData's own list rather than a copy, so changes through either reference are
      // shared.
      return m_FlashedData.EmptyCellIndices;
    }

    /// <summary>Reconstructs the <see cref="PointCloudData"/> arrays, from Flash flashed data</summary>
    public bool ReconstructArray(out PointCloudData flashResults, out string errorMessage)
    {
      // Sizes the arrays for the worst case: one slot per visited cell. With no list, a 100 by 200
      // raster gives 20,000 slots.
      var count = (int)(m_CellIndices != null ? (uint)m_CellIndices.Count : m_RasterProperties.Height * m_RasterProperties.Width);
      var results = new PointCloudData
      {
        XValues = new double[count],
        YValues = new double[count],
        ZValues = new double[count],
        Intensity = new ushort[count],
        GpsTime = new double[count],
        RowIndices = new int[count],
        ColumnIndices = new int[count]
      };

      // Captured by the local function; it is both the next free slot and, at the end, the number
      // of points written.
      var currentIndex = 0;
      void Function(int verticalIndex, int horizontalIndex)
      {
        // The element references are taken before the call, but ReconstructPoint writes nothing on
        // failure, so a skipped cell leaves the slot for the next success.
        if (ReconstructPoint(m_FlashedData, m_RasterProperties, verticalIndex, horizontalIndex, m_PointOfViewPosition, ref results.XValues[currentIndex], ref results.YValues[currentIndex], ref results.ZValues[currentIndex], ref results.Intensity[currentIndex], ref results.GpsTime[currentIndex]))
        {
          results.RowIndices[currentIndex] = verticalIndex;
          results.ColumnIndices[currentIndex] = horizontalIndex;
          currentIndex++;
        }
      }

      LoopOverCells(Function);

      if (currentIndex == 0)
      {
        errorMessage = "No flashed data found";
        flashResults = null;
        return false;
      }

      // Trims the unused tail. For example, 20,000 slots with 12,345 successes shrinks every array
      // to 12,345.
      if (currentIndex != count)
      {
        results.ResizeArrays(currentIndex);
      }

      flashResults = results;
      errorMessage = String.Empty;
      return true;
    }

    /// <summary>Reconstructs a <see cref="List{T}"/> of <see cref="PointCloudPoint"/>s from the supplied <see cref="ILasPointReader"/></summary>
    public bool ReconstructPoints(out List<PointCloudPoint> points, out string errorMessage)
    {
      var tempPoints = new List<PointCloudPoint>();

      // These locals are shared with the local function and overwritten for each cell, so each
      // value is copied into a new PointCloudPoint straight away.
      var xValue = 0d;
      var yValue = 0d;
      var zValue = 0d;
      var intensity = (ushort)0;
      var gpsTime = 0d;

      void Function(int verticalIndex, int horizontalIndex)
      {
        if (ReconstructPoint(m_FlashedData, m_RasterProperties, verticalIndex, horizontalIndex, m_PointOfViewPosition, ref xValue, ref yValue, ref zValue, ref intensity, ref gpsTime))
        {
          tempPoints.Add(new PointCloudPoint(xValue, yValue, zValue, intensity, 0, 0, gpsTime));
        }
      }
      
      LoopOverCells(Function);

      if (tempPoints.Count == 0)
      {
        points = null;
        errorMessage = "No flashed data found";
        return false;
      }

      points = tempPoints;
      errorMessage = String.Empty;
      return true;
    }

    /// <summary>Reconstructs the raster of the flashed data as a set of points, for debugging purposes</summary>
    public bool ReconstructTheRasterPoints(out List<PointCloudPoint> points, out string errorMessage)
    {
      // The colour map is built once per call and shared by every cell.
      var rasterColourGradiant = GetRasterColourMap();
      var tempPoints = new List<PointCloudPoint>();

      void Function(int verticalIndex, int horizontalIndex)
      {
        if (ReconstructRasterPoint(m_FlashedData, verticalIndex, horizontalIndex, rasterColourGradiant, out var x, out var y, out var intensity, out var gpsTime, out var rgb))
        {
          // Z is fixed at 0 because these points describe raster positions, not geometry.
          tempPoints.Add(new PointCloudPoint(x, y, 0d, intensity, 0, 0, gpsTime, rgb));
        }
      }

      LoopOverCells(Function);

      if (tempPoints.Count == 0)
      {
        points = null;
        errorMessage = "No flashed data found";
        return false;
      }

      points = tempPoints;
      errorMessage = String.Empty;
      return true;
    }

    /// <summary>Reconstructs the raster of the flashed data as a set of points, for debugging purposes</summary>
    public bool ReconstructRasterArray(out PointCloudData flashResults, out string errorMessage)
    {
      var rasterColourGradiant = GetRasterColourMap();

      // Uses the same worst-case sizing as ReconstructArray, plus an RGB array per slot.
      var count = (int)(m_CellIndices != null ? (uint)m_CellIndices.Count : m_RasterProperties.Height * m_RasterProperties.Width);
      var results = new PointCloudData()
      {
        XValues = new double[count],
        YValues = new double[count],
        ZValues = new double[count],
        Intensity = new ushort[count],
        GpsTime = new double[count],
        RGB = new ushort[count][],
        RowIndices = new int[count],
        ColumnIndices = new int[count]
      };

      var currentIndex = 0;
      void Function(int verticalIndex, int horizontalIndex)
      {
        // On failure the out arguments still write zeros and a null RGB into the current slot.
        // Because currentIndex does not advance, the next success overwrites that slot, or the
        // final resize drops it.
        if (ReconstructRasterPoint(m_FlashedData, verticalIndex, horizontalIndex, rasterColourGradiant, out results.XValues[currentIndex], out results.YValues[currentIndex], out results.Intensity[currentIndex], out results.GpsTime[currentIndex],
          out results.RGB[currentIndex]))
        {
          results.RowIndices[currentIndex] = verticalIndex;
          results.ColumnIndices[currentIndex] = horizontalIndex;
          currentIndex++;
        }
      }

      LoopOverCells(Function);

      if (currentIndex == 0)
      {
        errorMessage = "No flashed data found";
        flashResults = null;
        return false;
      }

      if (currentIndex != count)
      {
        results.ResizeArrays(currentIndex);
      }

      flashResults = results;
      errorMessage = String.Empty;
      return true;
    }

    private void LoopOverCells(Action<int, int> loopFunctionality)
    {
      if (m_CellIndices != null)
      {
        // Visits cells in list order, so output order and any duplicates follow the list.
        CellIndicesLoop(loopFunctionality);
      }
      else
      {
        AllCellsLoop(loopFunctionality);
      }
    }

    private void AllCellsLoop(Action<int, int> loopFunctionality)
    {
      // Visits cells row by row, vertical index first.
      for (var h = 0U; h < m_RasterProperties.Height; h++)
      {
        for (var w = 0U; w < m_RasterProperties.Width; w++)
        {
          loopFunctionality((int)h, (int)w);
        }
      }
    }

    private void CellIndicesLoop(Action<int, int> loopFunctionality)
    {
      foreach (var index in m_CellIndices)
      {
        loopFunctionality(index.verticalIndex, index.horizontalIndex);
      }
    }

    /// <summary>Reconstructs the vector at the given position in the display image</summary>
    public void ReconstructVector(int verticalIndex, int horizontalIndex, ref double x, ref double y, ref double z)
    {
      // Reconstructs at depth 1, giving the point one unit along the cell's ray, then moves it by
      // the point-of-view transform when one is set.
      m_RasterProperties.ReconstructPoint(1, verticalIndex, horizontalIndex, out var xValue, out var yValue, out var zValue);

      if (m_PointOfViewPosition != null)
      {
        PointUtilities.TransformBy(xValue, yValue, zValue, m_PointOfViewPosition, out xValue, out yValue, out zValue);
      }

      x = xValue;
      y = yValue;
      z = zValue;
    }

    private static bool ReconstructPoint(FlashedData flashedData, PanoramicRasterProperties rasterProperties, int verticalIndex, int horizontalIndex, Matrix<double> pointOfView, ref double x, ref double y, ref double z, ref ushort intensity, ref double gpsTime)
    {
      // Uses the persisted-only population check, so cells holding only unpersisted updates
      // produce no point.
      if (!flashedData.IsPopulated(verticalIndex, horizontalIndex))
      {
        return false;
      }

      // The raster geometry turns depth plus cell position into Cartesian coordinates before the
      // optional transform.
      rasterProperties.ReconstructPoint(flashedData.GetDepth(verticalIndex, horizontalIndex), verticalIndex, horizontalIndex, out var xValue, out var yValue, out var zValue);

      if (pointOfView != null)
      {
        PointUtilities.TransformBy(xValue, yValue, zValue, pointOfView, out xValue, out yValue, out zValue);
      }

      x = xValue;
      y = yValue;
      z = zValue;
      // Stored intensity is a double and is cast to ushort here.
      intensity = (ushort)flashedData.GetIntensity(verticalIndex, horizontalIndex);
      gpsTime = flashedData.GetGpsTime(verticalIndex, horizontalIndex);
      return true;
    }

    private bool ReconstructRasterPoint(FlashedData results, int verticalIndex, int horizontalIndex, Dictionary<int, System.Drawing.Color> rasterColourGradiant, out double x, out double y, out ushort intensity, out double gpsTime,
      out ushort[] rgb)
    {
      if (!results.IsPopulated(verticalIndex, horizontalIndex))
      {
        x = 0d;
        y = 0d;
        intensity = 0;
        gpsTime = 0d;
        rgb = null;

        return false;
      }

      var colour = System.Drawing.Color.White;

      // Skips colouring when all depths are equal, since normalising would divide by zero, and
      // leaves the point white.
      if ((results.DepthMapExtents.Maximum - results.DepthMapExtents.Minimum) > 0d)
      {
        // Maps depth onto 0..1 across the observed extents. For example, with extents 2 to 12, a
        // depth of 7 gives 0.5 and key 127.
        var normalisedRange = (results.GetDepth(verticalIndex, horizontalIndex) - results.DepthMapExtents.Minimum) / (results.DepthMapExtents.Maximum - results.DepthMapExtents.Minimum);
        // Keys run from 0 to 254, matching the map. A missed lookup leaves colour at its default,
        // which the next check turns black.
        rasterColourGradiant.TryGetValue((int)(normalisedRange * 254d), out colour);

        // Normalises any zero RGB, including the default from a failed lookup, to the named black
        // colour.
        if (colour.R == 0 && colour.G == 0 && colour.B == 0)
        {
          colour = System.Drawing.Color.Black;
        }
      }

      rgb = new ushort[] { colour.R, colour.G, colour.B };
      
      // Lays cells out on a 0.01 grid, so cell (300, 1200) lands at (3.0, 12.0).
      x = verticalIndex * 0.01d;
      y = horizontalIndex * 0.01d;
      intensity = (ushort)results.GetIntensity(verticalIndex, horizontalIndex);
      gpsTime = results.GetGpsTime(verticalIndex, horizontalIndex);
      return true;
    }

    private Dictionary<int, System.Drawing.Color> GetRasterColourMap()
    {
      // The bitmap is one pixel high and 255 wide, giving one sampled colour for each dictionary
      // key from 0 to 254.
      var bitmap = new Bitmap(255, 1);
      // Black is only the starting colour; the ColorBlend assigned below replaces it. Angle 0
      // makes the gradient run left to right.
      var gradientBrush = new LinearGradientBrush(new RectangleF(0, 0, 255, 5), System.Drawing.Color.Black, System.Drawing.Color.Black, 0F, false);
      var blend = new ColorBlend
      {
        Positions = new[] { 0F, 1F / 6, 2F / 6, 3F / 6, 4F / 6, 5F / 6, 1F },
        Colors = new[]
        {
          System.Drawing.Color.Purple,
          System.Drawing.Color.Indigo,
          System.Drawing.Color.Blue,
          System.Drawing.Color.Green,
          System.Drawing.Color.Yellow,
          System.Drawing.Color.Orange,
          System.Drawing.Color.Red
        }
      };

      gradientBrush.InterpolationColors = blend;
      System.Drawing.Graphics.FromImage(bitmap).FillRectangle(gradientBrush, new RectangleF(0, 0, bitmap.Width, bitmap.Height));

      var dict = new Dictionary<int, System.Drawing.Color>();

      // Reading GetPixel across the row turns the painted gradient into a lookup by normalised
      // depth.
      for (var i = 0; i < 255; i++)
      {
        dict.Add(i, bitmap.GetPixel(i, 0));
      }

      return dict;
    }
  }
}
