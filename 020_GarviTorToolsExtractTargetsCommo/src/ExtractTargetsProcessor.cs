using GarviTor.DataFiles;
using GarviTor.DataFiles.Files;
using GarviTor.DataFiles.Files.Abstracts;
using GarviTor.Filters.ClusterExtraction;
using GarviTor.Spatial;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.LASZFiles;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarviTor.Tools.ExtractTargets.Common
{
  /// <summary>
  /// This class contains the core processing method for the Extract Targets Tool.
  /// </summary>
  public class ExtractTargetsProcessor
  {
    private readonly Action<string> m_ProgressUpdate;
    private readonly string m_LAZFilePath;
    private readonly int m_SubsampleRate;
    private readonly string m_OutputFolder;
    private readonly double m_LaserThreshold;
    private readonly int m_MinimumPoints;
    private readonly double m_ClusteringEpsilon;
    private readonly int m_ClusteringMinPoints;
    private readonly double m_MinimumCircularity;
    private readonly double m_MinimumSpread;
    private readonly double m_MaximumSpread;
    private readonly string m_DatasetName;
    private readonly bool m_DebugMode;

    /// <summary>
    /// Constructor for <see cref="ExtractTargetsProcessor"/>.
    /// </summary>
    /// <param name="LAZFile">The file path to the LAZ input file.</param>
    /// <param name="subsampleRate">The subsample rate to apply to the input point cloud. </param>
    /// <param name="outputFolder">The folder to write the results to.</param>
    /// <param name="laserThreshold">The target laser reflectivity, as a fraction of the maximum intensity.</param>
    /// <param name="minimumPoints">The minimum number of points a cluster should contain.</param>
    /// <param name="clusteringEpsilon">The distance threshold for the clustering algorithm.</param>
    /// <param name="clusteringMinPoints">The minimum number of points to form a cluster.</param>
    /// <param name="minimumCircularity">The minimum circularity per cluster.</param>
    /// <param name="minimumSpread">The minimum spread of a cluster.</param>
    /// <param name="maximumSpread">The maximum spread of a cluster.</param>
    /// <param name="datasetName">The dataset name to use when naming output files.</param>
    /// <param name="debugMode">Whether to run in debug mode, which outputs some additional files.</param>
    /// <param name="onProgressUpdate">A funtion that can be used to provide text progress updates to the calling code.</param>
    public ExtractTargetsProcessor(
      string LAZFile,
      int subsampleRate,
      string outputFolder,
      double laserThreshold,
      int minimumPoints,
      double clusteringEpsilon,
      int clusteringMinPoints,
      double minimumCircularity,
      double minimumSpread,
      double maximumSpread,
      string datasetName,
      bool debugMode,
      Action<string> onProgressUpdate)
    {
      m_LAZFilePath = LAZFile;
      m_SubsampleRate = subsampleRate;
      m_OutputFolder = outputFolder;
      m_LaserThreshold = laserThreshold;
      m_MinimumPoints = minimumPoints;
      m_ClusteringEpsilon = clusteringEpsilon;
      m_ClusteringMinPoints = clusteringMinPoints;
      m_MinimumCircularity = minimumCircularity;
      m_MinimumSpread = minimumSpread;
      m_MaximumSpread = maximumSpread;
      m_DatasetName = datasetName;
      m_DebugMode = debugMode;
      m_ProgressUpdate = onProgressUpdate;
    }

    /// <summary>
    /// Run the processing.
    /// </summary>
    /// <param name="errorMessage">If the procesing fails, this string will contain the details on inside it.</param>
    /// <returns>A value indicating whether the method completed successfully.</returns>
    public bool DoProcessing(out string errorMessage)
    {
      errorMessage = "";

      // read LAZ file
      var lasPointReaderArray = new LasPointReaderArrayAndIntensity();
      var lasFileHeader = new laszip.net.laszip_header();
      if (!LASZFileReadWrite.ReadLASZFile(m_LAZFilePath, lasPointReaderArray, out lasFileHeader, out errorMessage, m_ProgressUpdate))
      {
        return false;
      }

      m_ProgressUpdate?.Invoke("Searching for reflective targets...");

      ushort maxIntensity = lasPointReaderArray.MaxIntensity;
      // Keeps points whose intensity is at least this fraction of the brightest point, e.g. a
      // threshold of 0.8 with a maximum of 50000 keeps intensities of 40000 and above. Colour
      // channels are zeroed and only position and intensity carry over.
      var pointCloud = lasPointReaderArray.Points.Where(point =>
        point.Intensity >= maxIntensity * m_LaserThreshold)
        .Select(x => new PointCloudPoint(x.X, x.Y, x.Z, x.Intensity, 0, 0, 0))
        .ToList();

      List<List<PointCloudPoint>> clusters;

      // A rate of 0 skips subsampling; otherwise every Nth filtered point is kept, so a rate of 3
      // over 10 points keeps indices 0, 3, 6 and 9. A negative rate would never advance the loop.
      if (m_SubsampleRate != 0)
      {
        List<PointCloudPoint> subsampledCloud = new List<PointCloudPoint>();
        for (int i = 0; i < pointCloud.Count; i += m_SubsampleRate)
        {
          subsampledCloud.Add(pointCloud[i]);
        }
        pointCloud = subsampledCloud;
      }

      var clusterer = new ClusterSearch<PointCloudPoint>(pointCloud)
      {
        Epsilon = m_ClusteringEpsilon,
        MinimumPoints = m_ClusteringMinPoints
      };

      var clusteringResult = clusterer.Run(out clusters, out errorMessage, m_ProgressUpdate);
      if (!clusteringResult)
      {
        return false;
      }

      if (clusters.Count == 0)
      {
        errorMessage = "Failed to find control points. No clusters of high intensity points were found";
        return false;
      }

      List<GeoXYZDataPoint> targetLocations = new List<GeoXYZDataPoint>();
      List<string> targetIDs = new List<string>();
      int currentTargetID = 1;

      foreach (var cloudCluster in clusters)
      {
        if (cloudCluster.Count >= m_MinimumPoints) // The point cloud cluster should at least contain the minimum number of points
        {
          // The shape and dimensions of the cluster is determined by applying PCA and checking the variance in each of the principal directions

          DenseMatrix matrix = DenseMatrix.OfRowArrays(cloudCluster.Select(p => new double[] { p.X, p.Y, p.Z }).ToArray()); // X, Y, Z form (N,3) matrix
          // Column sums divided by the row count give the centroid, which is subtracted next so
          // the product below is a covariance rather than a raw moment.
          var mean = matrix.ColumnSums() / matrix.RowCount; // Vector of means per column (XYZ)

          // Subtract column average
          for (int i = 0; i < matrix.RowCount; ++i)
          {
            for (var j = 0; j < matrix.ColumnCount; ++j)
            {
              matrix[i, j] -= mean[j];
            }
          }

          // Covariance matrix
          var covariance = (matrix.Transpose() * matrix) / (matrix.RowCount - 1);
          // The covariance is symmetric, so its singular values equal its eigenvalues, the
          // variances along the principal axes. They are sorted because the shape test depends on
          // the largest-to-smallest order.
          var svd = covariance.Svd(true);
          var components = svd.W.Diagonal().ToArray();

          // Principal components ordered by descending variance
          int[] sortedIndices = components
              .Select((value, index) => new { Value = value, Index = index })
              .OrderByDescending(item => item.Value)
              .Select(item => item.Index)
              .ToArray();

          // Square roots turn variances into standard deviations in point units, so the spread
          // limits are compared in the same units as the coordinates.
          double widthPC = Math.Sqrt(components[sortedIndices[0]]);
          double heightPC = Math.Sqrt(components[sortedIndices[1]]);
          double depthPC = Math.Sqrt(components[sortedIndices[2]]);

          // Checking that the target is not a line or a plane
          if (widthPC != 0 && heightPC != 0)
          {
            // The first factor is near 1 when the two main axes match, and the second is near 1
            // when the depth is small against the height. For example, width 0.10, height 0.09 and
            // depth 0.01 give 0.9 × 0.889 ≈ 0.80.
            double circularShapeValue = (heightPC / widthPC) * ((heightPC - depthPC) / heightPC);

            // This targets has achieved the required circular shape, square spread and is not too small
            if (circularShapeValue >= m_MinimumCircularity && widthPC <= m_MaximumSpread && widthPC >= m_MinimumSpread)
            {
              // IDs are numbered only over accepted clusters, so they run R1, R2, ... with no gaps
              // even when clusters are rejected.
              string ID = "R" + currentTargetID;

              if (m_DebugMode)
              {
                Console.WriteLine($"Dimensions of the Cluster {ID}:");
                Console.WriteLine($"Width: {widthPC}");
                Console.WriteLine($"Height: {heightPC}");
                Console.WriteLine($"Depth: {depthPC}");
                Console.WriteLine($"Circular shape value: {circularShapeValue}");
                Console.WriteLine($"Number of points: {cloudCluster.Count}");
                Console.WriteLine("\n");
              }

              targetIDs.Add(ID);
              currentTargetID += 1;

              // Add center of cluster to control point locations
              double averageX = cloudCluster.Average(point => point.X);
              double averageY = cloudCluster.Average(point => point.Y);
              double averageZ = cloudCluster.Average(point => point.Z);
              targetLocations.Add(new GeoXYZDataPoint(averageX, averageY, averageZ));
            }
          }
        }
      }

      // A non-empty cluster list can still yield no targets once the size, circularity and spread
      // tests are applied, and in that case no output file is written.
      if (targetLocations.Count == 0)
      {
        errorMessage = "Failed to find control points. No clusters of high intensity points were found";
        return false;
      }

      // Write out a LAZ file with the points and their color
      if (m_DebugMode)
      {
        string outputLAZFileName = $"{(string.IsNullOrEmpty(m_DatasetName) ? "" : $"{m_DatasetName}_")}reflective_clusters.laz";
        string outputLAZFilePath = Path.Combine(m_OutputFolder, outputLAZFileName);

        // Each point's SourceID is set to its cluster index so clusters can be told apart in the
        // debug cloud. The cast to ushort wraps around beyond 65535 clusters. Rejected clusters
        // are written too.
        var clusterPointCloud = clusters.SelectMany((cloudCluster, clusterIndex) =>
                cloudCluster.Select(point =>
                {
                  point.SourceID = (ushort)clusterIndex;
                  return point;
                })).ToList();

        // The header of the input file is reused for the debug output, and any error from this
        // write is not checked.
        LASZFileReadWrite.WriteLASZFile(outputLAZFilePath, clusterPointCloud, lasFileHeader, out string errorMsg, null);
      }

      // Write the Targets output file
      string outputGsRefFileName = $"{(string.IsNullOrEmpty(m_DatasetName) ? "" : $"{m_DatasetName}_")}reflective.gs-ref";
      // The name is prefixed with the dataset name and an underscore only when a name is given.
      var outputGsRefFile = new GsRefJsonFile(Path.Combine(m_OutputFolder, outputGsRefFileName));
      var contents = new GsRefFileContents(m_DatasetName);
      // The target IDs and locations are passed as parallel lists, and each index pairs an ID with
      // its centroid.
      if (!contents.CreateFromTargets(m_DatasetName, new GeoXYZDataPoint(), targetIDs, targetLocations, ref errorMessage))
      {
        return false;
      }

      outputGsRefFile.FileContents = contents;
      if (!outputGsRefFile.Write(ref errorMessage))
      {
        return false;
      }

      return true;
    }
  }
}
