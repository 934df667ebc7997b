using GarviTor.Maths.Statistics;
using System.Collections.Generic;

namespace GarviTor.Tools.Flash.Common.Flash
{
  /// <summary>
  /// Holds the per-cell depth, intensity and GPS time rasters; a zero depth means the cell is
  /// empty.
  /// </summary>
  public class FlashedData
  {
    private double[,] m_DepthMap;
    private double[,] m_IntensityMap;
    private double[,] m_GpsTime;
    
    /// <summary>Only contain points when unpersisted updates have been completed</summary>
    private bool[,] m_PersistedPopulationMap;

    /// <summary>
    /// These cells stay out of the persisted population map, so later passes in the same stage
    /// still treat them as empty, until PersistAnyUnPersistedUpdates runs.
    /// </summary>
    private List<(int verticalIndex, int horizontalIndex)> m_UnpersistedUpdates;

    public List<(int verticalIndex, int horizontalIndex)> EmptyCellIndices { get; private set; }

    public OneDRange DepthMapExtents { get; private set; }

    public FlashedData(uint height, uint width)
    {
      m_DepthMap = new double[height, width];
      m_IntensityMap = new double[height, width];
      m_GpsTime = new double[height, width];
      m_PersistedPopulationMap = new bool[height, width];
      // The extents only ever grow; Clear does not shrink them, so colour scaling may still
      // include removed depths.
      DepthMapExtents = new OneDRange();

      EmptyCellIndices = new List<(int verticalIndex, int horizontalIndex)>();
      m_UnpersistedUpdates = new List<(int verticalIndex, int horizontalIndex)>();
    }

    /// <summary>Determines if the <see cref="FlashedData"/> has been populated in the supplied indices, for now we are using the depth</summary>
    public bool IsPopulated(int height, int width, bool includeUnpersisted = false)
    {
      // The unpersisted check relies on depth above zero, so a cell written with zero or negative
      // depth still reads as empty.
      return includeUnpersisted 
        ? GetDepth(height, width) > 0d 
        : m_PersistedPopulationMap[height, width];
    }
    
    /// <param name="height">The vertical array position</param>
    /// <param name="width">The horizontal array position</param>
    public double GetDepth(int height, int width)
    {
      return m_DepthMap[height, width];
    }

    /// <param name="height">The vertical array position</param>
    /// <param name="width">The horizontal array position</param>
    public double GetIntensity(int height, int width)
    {
      return m_IntensityMap[height, width];
    }

    /// <param name="height">The vertical array position</param>
    /// <param name="width">The horizontal array position</param>
    public double GetGpsTime(int height, int width)
    {
      return m_GpsTime[height, width];
    }

    /// <summary>
    /// A new list is made rather than clearing the old one, so earlier readers keep their own copy.
    /// </summary>
    public void ResetEmptyCellIndices()
    {
      EmptyCellIndices = new List<(int verticalIndex, int horizontalIndex)>();
    }

    /// <summary>
    /// Empties a single cell; EmptyCellIndices and the depth extents are left unchanged.
    /// </summary>
    public void Clear(int verticalIndex, int horizontalIndex)
    {
      m_DepthMap[verticalIndex, horizontalIndex] = 0d;
      m_IntensityMap[verticalIndex, horizontalIndex] = 0d;
      m_GpsTime[verticalIndex, horizontalIndex] = 0d;
      m_PersistedPopulationMap[verticalIndex, horizontalIndex] = false;
    }

    public void AddEmptyCellIndex(int verticalIndex, int horizontalIndex)
    {
      EmptyCellIndices.Add((verticalIndex, horizontalIndex));
    }

    public void UnpersistedUpdate(int verticalIndex, int horizontalIndex, double depth, double intensity, double gpsTime)
    {
      AddNewData(verticalIndex, horizontalIndex, depth, intensity, gpsTime);

      m_UnpersistedUpdates.Add((verticalIndex, horizontalIndex));
    }

    public void PersistedUpdate(int verticalIndex, int horizontalIndex, double depth, double intensity, double gpsTime)
    {
      AddNewData(verticalIndex, horizontalIndex, depth, intensity, gpsTime);

      m_PersistedPopulationMap[verticalIndex, horizontalIndex] = true;
    }

    public void PersistAnyUnPersistedUpdates()
    {
      // Update the actual data population map
      foreach (var unpersistedPopulatedCell in m_UnpersistedUpdates)
      {
        m_PersistedPopulationMap[unpersistedPopulatedCell.verticalIndex, unpersistedPopulatedCell.horizontalIndex] = true;
      }

      // Clear the unpersisted updates
      m_UnpersistedUpdates.Clear();
    }
    
    /// <summary>
    /// Every depth written goes into DepthMapExtents, including unpersisted ones that are never
    /// persisted.
    /// </summary>
    private void AddNewData(int verticalIndex, int horizontalIndex, double depth, double intensity, double gpsTime)
    {
      // Update the actual data
      m_DepthMap[verticalIndex, horizontalIndex] = depth;
      m_IntensityMap[verticalIndex, horizontalIndex] = intensity;
      m_GpsTime[verticalIndex, horizontalIndex] = gpsTime;

      // Update the depth maps extents
      DepthMapExtents.UpdateExtents(depth);
    }
  }
}
