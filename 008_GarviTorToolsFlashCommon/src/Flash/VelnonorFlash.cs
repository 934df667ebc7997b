using GarviTor.General.Extensions;
using GarviTor.General.Logging;
using GarviTor.Maths.Statistics;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LASZFiles;
using GarviTor.Spatial.PointClouds;
using GarviTor.Spatial.Rasters;
using GarviTor.Spatial.Transformations;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviTor.Tools.Flash.Common.Flash
{
  /// <summary>
  /// Flashes one point cloud onto a panoramic depth raster seen from the point of view, then
  /// resamples, fills gaps and edge-filters in that order; settings are copied from
  /// FlashProcessorSettings at construction and can be overridden before Run.
  /// </summary>
  public class VelnonorFlash<T> where T : ILasPointReader, ILasPointReaderPointArrays, ILasPointReaderIntensity, ILasPointReaderGPSTimeArray
  {
    private T m_StaticScan;
    private T m_FullMobilePointCloud;

    /// <summary>Pre-calculated (from the potentially huge static scan) to use</summary>
    private int[] m_StaticIndices;
    /// <summary>
    /// Only the first m_CountOfStaticIndices entries of m_StaticIndices are used, so the array may
    /// be longer than the count.
    /// </summary>
    private int m_CountOfStaticIndices;

    /// <summary>Pre-calculated (if there is a full mobile point cloud to use) to use</summary>
    private int[] m_FullPointCloudIndicesToUse;
    private int m_CountOfFullIndices;

    private Matrix<double> m_PointOfViewPosition;
    private Logger m_Logger;

    /// <summary>If edge detection should be applied after gap-filling, to partially address fattening</summary>
    public bool UseEdgeFiltering { get; set; }

    /// <summary>The width in pixels of the rasters that Flash rasterises</summary>
    public int WidthResolution { get; set; } = 6928;

    /// <summary>If rasters explaining the flashed results should be written to disk</summary>
    public bool OutputRasters { get; set; }

    /// <summary>If point clouds explaining the flashed results should be written to disk</summary>
    public bool OutputDebugPointClouds { get; set; }

    /// <summary>% of max range to employ to detect 'edges' (or discontinuities) during the interpolation phase</summary>
    public double InterpolationEdgeThreshold { get; set; } = 0.05;

    /// <summary>% of max range to employ to detect 'edges' (or discontinuities) during the resampling phase</summary>
    public double ResamplingEdgeThreshold { get; set; } = 0.05;

    /// <summary>Half width in cells to use when looking for edge discontinuity. Therefore window is 2*x by 2*x cells.</summary>
    public int ResamplingWindowSize { get; set; } = 4;

    /// <summary>If the flash should interpolate gaps or 'holes' in the flash-rastered data</summary>
    public bool UseGapFilling { get; set; } = true;

    /// <summary>If depth values, following gap filling, that could be explained using a planar surface should be</summary>
    public bool UsePlanarInterpolation { get; set; } = false;

    /// <summary>If <see cref="UsePlanarInterpolation"/> is used, the RMS tolerance to perform planar fitting to</summary>
    public double PlanarRMSToleranceForInterpolation { get; set; } = 0.01;

    /// <summary>The number of cells, in the X and Y directions, to use as a maximum window when interpolation is performed</summary>
    public int MaxInterpolationWindowSize { get; set; } = 3;

    /// <summary>
    /// When set, it receives a FlashResults snapshot after each stage, holding that stage's
    /// populated cells and the stage name; when null, no debug results are built.
    /// </summary>
    public Action<FlashResults, string> DebugStageResults { get; set; }

    public VelnonorFlash(T staticScan, FlashProcessorSettings flashProcessorSettings, Logger logger)
    {
      m_StaticScan = staticScan;
      // Every point of the static scan is used, so the index array and its count both equal the
      // scan's point count.
      m_StaticIndices = Enumerable.Range(0, m_StaticScan.Count).ToArray();
      m_CountOfStaticIndices = m_StaticScan.Count;
      m_Logger = logger;

      SetPropertiesFromFlashSettings(flashProcessorSettings);
    }

    /// <summary>
    /// With a full mobile point cloud, resampling switches from plain Resample to the
    /// template-based path, with the static scan used as the template.
    /// </summary>
    public VelnonorFlash(T staticScan, T fullMobilePointCloud, FlashProcessorSettings flashProcessorSettings,
      Logger logger) : this(staticScan, flashProcessorSettings, logger)
    {
      m_FullMobilePointCloud = fullMobilePointCloud;
      m_FullPointCloudIndicesToUse = Enumerable.Range(0, fullMobilePointCloud.Count).ToArray();
      m_CountOfFullIndices = m_FullMobilePointCloud.Count;
    }

    /// <summary>Allow calcs to be made with some of the data pre-calculated (and some conveniences not allowed)</summary>
    public VelnonorFlash(T fullMobilePointCloud, int[] staticIndices, int countOfStaticIndices,
      int[] fullPointCloudIndicesToUse, int countOfFullIndices, FlashProcessorSettings flashProcessorSettings,
      Logger logger)
    {
      m_FullMobilePointCloud = fullMobilePointCloud;
      m_StaticIndices = staticIndices;
      m_CountOfStaticIndices = countOfStaticIndices;
      m_FullPointCloudIndicesToUse = fullPointCloudIndicesToUse;
      m_CountOfFullIndices = countOfFullIndices;
      m_Logger = logger;

      SetPropertiesFromFlashSettings(flashProcessorSettings);
    }

    /// <param name="scannerPosition">The position of the scanner in Euclidean coordinates in meters</param>
    public void SetPointOfView(Vector<double> scannerPosition)
    {
      // Only a translation is built from the position, so the viewpoint carries no rotation here.
      m_PointOfViewPosition = Transformations.CreateTransformationMatrix(
        scannerPosition[0], scannerPosition[1], scannerPosition[2]);
    }

    /// <param name="pose">The <see cref="PoseData"/> for the scanner</param>
    public void SetPointOfView(PoseData pose)
    {
      m_PointOfViewPosition = Transformations.CreateTransformationMatrix(pose);
    }

    /// <param name="flashResults">Where the flashed points are output to</param>
    public void Run(out FlashResults flashResults)
    {
      m_Logger.Info("Running Flash...");
      var startTime = DateTime.Now;

      // The static scan takes priority; the mobile cloud is flashed only when no static scan was
      // given.
      Run(m_StaticScan ?? m_FullMobilePointCloud, out flashResults);

      m_Logger.Info($"Flash complete. {startTime.FormatProcessingTime("Elapsed time")}");
    }

    /// <param name="staticScan">The point cloud to Flash</param>
    private void Run(T staticScan, out FlashResults flashResults)
    {
      PerformResampling(staticScan, out var rasterProperties, out var flashedData);
      PerformInterpolation(rasterProperties, ref flashedData);

      if (UseEdgeFiltering)
      {
        PerformEdgeFiltering(rasterProperties, ref flashedData);
      }

      // Passing null cell indices makes FlashResults scan the whole raster for persisted cells.
      flashResults = new FlashResults(flashedData, rasterProperties, m_PointOfViewPosition, null);

      // The raster is WidthResolution wide and half as tall, so the cell total is width*width/2;
      // e.g. 6928 wide gives 6928*3464 = 23,998,592 cells.
      m_Logger.Trace($"Flash populated a total of {WidthResolution * WidthResolution / 2 - flashedData.EmptyCellIndices.Count:n0} cells");
    }

    /// <summary>Extends the instantiators on self by reading additional properties from the supplied <see cref="FlashProcessorSettings"/>. </summary>
    /// <param name="flashProcessorSettings"></param>
    private void SetPropertiesFromFlashSettings(FlashProcessorSettings flashProcessorSettings)
    {
      UseEdgeFiltering = flashProcessorSettings.UseEdgeFiltering;
      WidthResolution = flashProcessorSettings.WidthResolution;
      OutputRasters = flashProcessorSettings.OutputDebugRasters;
      OutputDebugPointClouds = flashProcessorSettings.OutputDebugPointClouds;
      InterpolationEdgeThreshold = flashProcessorSettings.InterpolationEdgeThreshold;
      ResamplingEdgeThreshold = flashProcessorSettings.ResamplingEdgeThreshold;

      // A null ScannerPosition keeps any point of view already set; CalculateDepthMap then works
      // in the scan's own frame.
      if (flashProcessorSettings.ScannerPosition != null)
      {
        SetPointOfView(flashProcessorSettings.ScannerPosition);
      }

      ResamplingWindowSize = flashProcessorSettings.ResamplingWindowSize;
      UseGapFilling = flashProcessorSettings.UseGapFilling;
      UsePlanarInterpolation = flashProcessorSettings.UsePlanarInterpolation;
      PlanarRMSToleranceForInterpolation = flashProcessorSettings.PlanarRMSToleranceForInterpolation;
      MaxInterpolationWindowSize = flashProcessorSettings.MaxInterpolationWindowSize;
    }

    private void PerformResampling(T staticScan, out PanoramicRasterProperties rasterProperties, out FlashedData flashedData)
    {
      m_Logger.Trace("Performing resampling...");
      rasterProperties = new PanoramicRasterProperties(WidthResolution, false, true);
      flashedData = new FlashedData(rasterProperties.Height, rasterProperties.Width);

      var equirectangularResampling = new EquirectangularResampling<T>
      {
        EdgeDetectionRangeThreshold = ResamplingEdgeThreshold,
        WindowSize = ResamplingWindowSize
      };

      // The static depth map is always built; on the template path it guides resampling of the
      // full cloud.
      var depthMap = CalculateDepthMap(staticScan, m_StaticIndices, m_CountOfStaticIndices, rasterProperties, out var pointDistances);

      var totalPopulated = 0;
      // The test is on the full-cloud index array, not the cloud itself; the constructor taking
      // precomputed indices sets both together.
      if (m_FullPointCloudIndicesToUse != null)
      {
        var fullPointDepthMap = CalculateDepthMap(m_FullMobilePointCloud, m_FullPointCloudIndicesToUse, m_CountOfFullIndices, rasterProperties, out var fullPointPointDistances);

        // The template pass runs first, so ResampleRelativeToExistingData can work from the cells
        // it has already filled.
        equirectangularResampling.ResampleUsingTemplate(depthMap, pointDistances, m_FullMobilePointCloud,
          m_FullPointCloudIndicesToUse, 
          fullPointDepthMap, fullPointPointDistances,
          rasterProperties, ref flashedData, out var debugs);

        // Each debug list holds only the cells its own pass populated, so the passes add up to the
        // total count.
        totalPopulated += debugs.Count;
        TryWriteDebugs(rasterProperties, nameof(equirectangularResampling.ResampleUsingTemplate), debugs, flashedData);

        equirectangularResampling.ResampleRelativeToExistingData(m_FullMobilePointCloud,
          m_FullPointCloudIndicesToUse, fullPointDepthMap, fullPointPointDistances, rasterProperties, ref flashedData,
          out debugs);

        totalPopulated += debugs.Count;
        TryWriteDebugs(rasterProperties, nameof(equirectangularResampling.ResampleRelativeToExistingData), debugs, flashedData);
      }
      else
      {
        equirectangularResampling.Resample(staticScan, 
          m_StaticIndices,
          depthMap, pointDistances,
          rasterProperties, ref flashedData, out var debugs);

        TryWriteDebugs(rasterProperties, nameof(equirectangularResampling.Resample), debugs, flashedData);
        totalPopulated += debugs.Count;
      }

      m_Logger.Trace($"Finished resampling - {totalPopulated:n0} cells were populated");
    }

    private void PerformInterpolation(PanoramicRasterProperties rasterProperties, ref FlashedData flashedData)
    {
      if (UseGapFilling)
      {
        m_Logger.Trace("Performing interpolation...");

        var depthMapInterpolation = new DepthMapInterpolation(m_Logger, MaxInterpolationWindowSize)
        {
          UsePlanarInterpolation = UsePlanarInterpolation,
          PlanarRMSTolerance = PlanarRMSToleranceForInterpolation,
          EdgeDetectionRangeThreshold = InterpolationEdgeThreshold
        };
        depthMapInterpolation.Interpolate(ref flashedData, rasterProperties, out var debugs);
        TryWriteDebugs(rasterProperties, nameof(depthMapInterpolation.Interpolate), debugs, flashedData);
        m_Logger.Trace($"Finished interpolating - {debugs.Count:n0} additional cells were populated");
      }
    }

    private void PerformEdgeFiltering(PanoramicRasterProperties rasterProperties, ref FlashedData flashedResults)
    {
      m_Logger.Trace("Performing edge filtering...");

      // removedData holds the cleared cells' values, so the removed set can still be reconstructed
      // for debugging.
      EdgeFiltering.EdgeFilter(rasterProperties, ref flashedResults, out var edgeFiltered, out var removedData, out var edgeRemoved);

      TryWriteDebugs(rasterProperties, "EdgeFilteringKept", edgeFiltered, flashedResults);
      TryWriteDebugs(rasterProperties, "EdgeFilteringRemoved", edgeRemoved, removedData);

      m_Logger.Trace($"Finished edge filtering - {edgeRemoved.Count:n0} populated cells were de-populated");
    }

    /// <summary>
    /// Returns, for each altitude/azimuth cell, the list of positions of the points that fall in
    /// it; pointDistances holds each point's range from the viewpoint.
    /// </summary>
    private List<int>[,] CalculateDepthMap(T scan, int[] indicesToUse, int countOfIndicesToUse, PanoramicRasterProperties rasterProperties, out double[] pointDistances)
    {
      scan.ComputeSphericalCoordinatesFromCartesianCoordinates(indicesToUse, countOfIndicesToUse,
        out var inclinations, out var azimuths, out pointDistances,
        m_PointOfViewPosition?.Inverse());

      var altitudesInDegrees = inclinations.Select(x => x.Degrees).ToArray();
      var azimuthsInDegrees = azimuths.Select(x => x.Degrees).ToArray();

      // Azimuth is passed before altitude here while the edges go altitude first; HistCounts2
      // expects that order, so keep it when changing either.
      HistCounts2.Run(azimuthsInDegrees, altitudesInDegrees,
        rasterProperties.AltitudeEdges, rasterProperties.AzimuthEdges,
        rasterProperties.DegreesPerPixel, out var dpm, m_Logger.Trace);

      return dpm;
    }

    private void TryWriteDebugs(PanoramicRasterProperties rasterProperties, string stageName, List<(int verticalIndex, int horizontalIndex)> populatedCells, FlashedData flashedData)
    {
      if (DebugStageResults != null)
      {
        var flashResults = new FlashResults(flashedData, rasterProperties, m_PointOfViewPosition, populatedCells);
        DebugStageResults.Invoke(flashResults, stageName);
      }
    }
  }
}
