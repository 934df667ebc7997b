/*
 * Removes points that a scanner would have seen at a grazing angle, judged from positions sampled
 * along a trajectory. FindRetainedIndices drives the work. GetScannerPositions samples the
 * trajectory spline and drops near-duplicate positions. For each position,
 * GetSortedVisiblePointIndices picks the visible active points, BinPointsIntoRaster buckets points
 * by azimuth and altitude, and EdgeFilter fits local planes and flags points whose neighbourhood
 * is seen edge-on. A discard array shared across positions keeps flagged points out of later
 * passes, and the retained set is every active point never flagged. Construction and verification
 * share one string parser.
 */
using GarviTor.Classifiers;
using GarviTor.DataFiles.DataFileUtilities;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.Interpolants;
using GarviTor.Spatial.LASZ;
using GarviTor.Spatial.PCL;
using GarviTor.Spatial.Planes;
using GarviTor.Spatial.PointClouds;
using GarviTor.Spatial.Rasters;
using GarviTor.General.Extensions;
using GarviTor.Spatial.Transformations;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Spatial.Euclidean;
using MathNet.Spatial.Units;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GarviTor.Licensing.Utilities;
using System.Linq.Expressions;

namespace GarviTor.Tools.EdgeFilter.Common
{
    /// <summary>
    /// Classifier whose FindRetainedIndices runs the whole filter; m_Classifier (the active point
    /// indices) and m_ProgressUpdate are inherited, and m_IndicesToRetain and
    /// m_NumberOfRetainedIndices are set at the end of FindRetainedIndices.
    /// </summary>
    public class EdgeFilterProcessor : LicensedClassifier<PointCloudData>
    {
        /// <summary>
        /// Only stores settings; the trajectory and point cloud are not read until
        /// FindRetainedIndices runs.
        /// </summary>
        public EdgeFilterProcessor(string laszFilePath, string trajectoryFilePath, double timeStep, double positionSimilarityThreshold, 
            int rasterWidth, double characteristicPointDistanceThreshold, bool shouldWriteAllDiscardedPointsDebugCloud, 
            bool shouldWriteIntermediateDebugClouds, ClassifierParameters parameters, Action<string> onProgressUpdate) : base(new EdgeFilterToolInfo(), parameters, onProgressUpdate)
        {
            m_LaszFilePath = laszFilePath;
            m_TrajectoryFilePath = trajectoryFilePath;
            m_TimeStep = timeStep;
            m_PositionSimilarityThreshold = positionSimilarityThreshold;
            m_RasterProperties = new PanoramicRasterProperties(rasterWidth, true, true);
            // Squared once here so GetPointIndicesInRange can compare squared distances without
            // square roots; a threshold of 0.1 becomes 0.01.
            m_CharacteristicPointDistanceThresholdSquared = Math.Pow(characteristicPointDistanceThreshold, 2);
            m_ShouldWriteAllDiscardedPointsDebugCloud = shouldWriteAllDiscardedPointsDebugCloud;
            m_ShouldWriteIntermediateDebugClouds = shouldWriteIntermediateDebugClouds;
        }


        public static LasPointDataTypes[] RequiredDataTypes { get; } = new LasPointDataTypes[1];
            

        /// <summary>
        /// Returns null instead of throwing when any parameter fails to parse or validate, or when
        /// either file path is missing, so callers must check the result before use.
        /// </summary>
        public static EdgeFilterProcessor CreateEdgeFilter(Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            if (!GetParametersFromPipelineStrings(parameterDefinitions, out var laszFilePath, out var trajectoryFilePath, out var timeStep,
                out var positionSimilarityThreshold, out var rasterWidth, out var characteristicPointDistanceThreshold,
                out var shouldWriteAllDiscardedPointsDebugCloud, out var shouldWriteIntermediateDebugClouds, out var classifierParameters))
            {
                return null;
            }

            return new EdgeFilterProcessor(laszFilePath, trajectoryFilePath, timeStep, positionSimilarityThreshold, rasterWidth, 
                characteristicPointDistanceThreshold, shouldWriteAllDiscardedPointsDebugCloud, shouldWriteIntermediateDebugClouds, classifierParameters, onProgressUpdate);
        }


        /// <summary>
        /// Runs the same parser as CreateEdgeFilter and discards the parsed values, so a dictionary
        /// passes verification exactly when CreateEdgeFilter would build a processor from it.
        /// </summary>
        public static bool EdgeFilterParameterVerification(Dictionary<string, string> parameterPairs)
        {
            return GetParametersFromPipelineStrings(parameterPairs, out var _, out var _,
                out var _, out var _, out var _, 
                out var _, out var _, out var _, out var _);

        }

        #region Implementation of LicensedClassifier<PointCloudData>

        /// <summary>
        /// Processes scanner positions in trajectory order, and each position only sees points not
        /// discarded by an earlier one, so once flagged a point stays discarded. Returns false with
        /// errorMessage set as soon as positions, visibility or a debug write fails, without
        /// assigning the retained fields.
        /// </summary>
        protected override bool FindRetainedIndices(ref PointCloudData cloudPoints, out string errorMessage)
        {
            m_ProgressUpdate?.Invoke("Starting edge filtering...");

            // Indexed by point index in the cloud, as the per-position code reads and writes it.
            var discardIndexArray = new bool[cloudPoints.XValues.Length];

            if (!GetScannerPositions(out var scannerPositions, out errorMessage))
            {
                return false;
            }

            m_ProgressUpdate?.Invoke("");

            for (var scannerPositionIndex = 0; scannerPositionIndex < scannerPositions.Count; scannerPositionIndex++)
            {
                var position = scannerPositionIndex + 1;
                // Pads the position number to ceil(log10(count)) digits: with 25 positions the
                // format is d2, giving "--- Position 03/25 ---".
                var entityString = string.Format("{0} Position {1}/{2} {3}",
                    new string('-', 3), position.ToString(string.Format("d{0}", Math.Ceiling(Math.Log10(scannerPositions.Count)))), scannerPositions.Count, new string('-', 3));

                m_ProgressUpdate?.Invoke(entityString);

                var processingTime = DateTime.Now;

                var scannerPosition = scannerPositions[scannerPositionIndex];
                // Yields cloud indices of the active points visible from this position, in
                // ascending order, still including points discarded at earlier positions, which
                // are removed next.
                if (!GetSortedVisiblePointIndices(cloudPoints, scannerPosition, out var visiblePointIndices, out errorMessage))
                {
                    return false;
                }

                // Taken before removing already-discarded points so the progress message can
                // report what share is still new.
                var countOfAllVisiblePoints = visiblePointIndices.Length;

                //Remove any points which have already been deemed to be discardable
                visiblePointIndices = visiblePointIndices.Where((x, j) => !discardIndexArray[x]).ToArray();
                var countOfVisiblePointsToBeProcessed = visiblePointIndices.Length;

                // Floored, not rounded, to one decimal: 2 of 3 points gives 66.666..., then
                // floor(666.66)/10 = 66.6.
                var percentagePointsToBeProcessed = 100d * countOfVisiblePointsToBeProcessed / countOfAllVisiblePoints;
                var roundedPercentagePointsToBeProcessed = Math.Floor(percentagePointsToBeProcessed * 10) / 10;


                m_ProgressUpdate?.Invoke($"Processing {countOfVisiblePointsToBeProcessed:n0} out of {countOfAllVisiblePoints:n0} points ({roundedPercentagePointsToBeProcessed:f1}%) which have not already been filtered...");

                if (m_ShouldWriteIntermediateDebugClouds)
                {
                    if (!WriteSortedPointsToDebugLaszFile("all-unfiltered-visible-points", visiblePointIndices.ToList(), out errorMessage, position))
                    {
                        return false;
                    }
                }

                m_ProgressUpdate?.Invoke("Running edge filter on visible data...");

                // Two rasters from the same scanner position: the full map bins every active point
                // and supplies neighbours, while the visible map bins only the points still to be
                // tested. EdgeFilter reads each cell entry as a position in the index array that
                // was binned, so each map must stay paired with its own array.
                var fullIndexMap = BinPointsIntoRaster(cloudPoints, m_Classifier.ActiveIndices, m_Classifier.ActiveIndicesCount, scannerPosition);
                var visibleIndexMap = BinPointsIntoRaster(cloudPoints, visiblePointIndices, visiblePointIndices.Length, scannerPosition);

                EdgeFilter(cloudPoints,
                    fullIndexMap, m_Classifier.ActiveIndices, visibleIndexMap, visiblePointIndices, scannerPosition, out var edgeVisiblePointIndices, out var retainedVisiblePointIndices);



                if (m_ShouldWriteIntermediateDebugClouds)
                {
                    if (!WriteSortedPointsToDebugLaszFile("discarded-visible-points", edgeVisiblePointIndices.ToList(), out errorMessage, position))
                    {
                        return false;
                    }

                    if (!WriteSortedPointsToDebugLaszFile("retained-visible-points", retainedVisiblePointIndices.ToList(), out errorMessage, position))
                    {
                        return false;
                    }
                }

                // Recording discards here is what keeps these points out of the visible set at
                // every later position.
                foreach (var pointIndex in edgeVisiblePointIndices)
                {
                    discardIndexArray[pointIndex] = true;
                }

                m_ProgressUpdate?.Invoke($"Finished processing data from position {position} of {scannerPositions.Count}. {processingTime.FormatProcessingTime("Elapsed time")}");
                m_ProgressUpdate?.Invoke(new string('-', entityString.Length));
                m_ProgressUpdate?.Invoke("");
            }


            if (m_ShouldWriteAllDiscardedPointsDebugCloud)
            {
                // Built from the active list, so it holds every active point flagged at any
                // position.
                if (!WriteSortedPointsToDebugLaszFile("all-discarded-points", m_Classifier.ActiveIndices.Take(m_Classifier.ActiveIndicesCount).Where(x => discardIndexArray[x]).ToList(), out errorMessage))
                {
                    return false;
                }
            }

            // The base class takes positions in the active list.
            m_IndicesToRetain = Enumerable.Range(0, m_Classifier.ActiveIndicesCount).Where(i => !discardIndexArray[m_Classifier.ActiveIndices[i]]).ToArray();
            m_NumberOfRetainedIndices = m_IndicesToRetain.Count();

            m_ProgressUpdate?.Invoke("Finished edge filtering.");

            return true;
        }
        #endregion


        /// <summary>
        /// Handed to the inversion kernel for every scanner position in
        /// GetSortedVisiblePointIndices.
        /// </summary>
        private static readonly double s_DefaultHiddenPointRemovalOperator = -0.0001;

        /// <summary>
        /// Subfolder name used by CreateDebugLaszFilepath only when a position number is given.
        /// </summary>
        private const string s_DebugLaszDirName = "debug-clouds";

        #region Parameter Verification Data


        /// <summary>
        /// Each s_Default value seeds the matching out parameter in
        /// GetParametersFromPipelineStrings, so a key left out of the dictionary keeps that value.
        /// </summary>
        private static readonly string s_DefaultLaszFilePath = string.Empty;
        private readonly string m_LaszFilePath;

        private static readonly string s_DefaultTrajectoryFilePath = string.Empty;
        private readonly string m_TrajectoryFilePath;

        private static readonly double s_DefaultTimeStep = 5;
        private readonly double m_TimeStep;

        private static readonly double s_DefaultPositionSimilarityThreshold = 1d;
        private readonly double m_PositionSimilarityThreshold;



        private static readonly int s_DefaultRasterWidth = 6928;
        private readonly PanoramicRasterProperties m_RasterProperties;

        private static readonly double s_DefaultCharacteristicPointDistanceThreshold = 0.1d;
        /// <summary>
        /// Stored squared and compared against squared distances in GetPointIndicesInRange.
        /// </summary>
        private readonly double m_CharacteristicPointDistanceThresholdSquared;


        private static readonly bool s_DefaultShouldWriteAllDiscardedPointsDebugCloud = false;
        private readonly bool m_ShouldWriteAllDiscardedPointsDebugCloud;

        private static readonly bool s_DefaultShouldWriteIntermediateDebugClouds = false;
        private readonly bool m_ShouldWriteIntermediateDebugClouds;
        #endregion Parameter Verification Data




        /// <summary>
        /// Keys are matched against the out parameter names through nameof, so the dictionary key
        /// for the time step is "timeStep"; keys that match none go to ClassifierParameters.
        /// Returns false on the first empty key or value, unreadable input file, unusable
        /// trajectory, unparsable value or rejected classifier setting, and also when either path
        /// ends up empty.
        /// </summary>
        private static bool GetParametersFromPipelineStrings(Dictionary<string, string> parameterPairs,
            out string laszFilePath, out string trajectoryFilePath, out double timeStep,
            out double positionSimilarityThreshold, out int rasterWidth,
            out double characteristicPointDistanceThreshold, out bool shouldWriteAllDiscardedPointsDebugCloud,
            out bool shouldWriteIntermediateDebugClouds, out ClassifierParameters classifierParameters)
        {
            string errorMessage = null;
            // Defaults are assigned before any check so every out parameter is set even on an
            // early false return.
            laszFilePath = s_DefaultLaszFilePath;
            trajectoryFilePath = s_DefaultTrajectoryFilePath;
            timeStep = s_DefaultTimeStep;
            positionSimilarityThreshold = s_DefaultPositionSimilarityThreshold;
            rasterWidth = s_DefaultRasterWidth;
            classifierParameters = new ClassifierParameters();
            characteristicPointDistanceThreshold = s_DefaultCharacteristicPointDistanceThreshold;
            shouldWriteAllDiscardedPointsDebugCloud = s_DefaultShouldWriteAllDiscardedPointsDebugCloud;
            shouldWriteIntermediateDebugClouds = s_DefaultShouldWriteIntermediateDebugClouds;



            if (parameterPairs == null)
            {
                return false;
            }

            foreach (var parameterPair in parameterPairs)
            {
                if (string.IsNullOrEmpty(parameterPair.Key) || string.IsNullOrEmpty(parameterPair.Value))
                {
                    return false;
                }

                if (parameterPair.Key == nameof(laszFilePath))
                {
                    // The path is only checked for readability here; the file itself is read later
                    // when debug clouds are written.
                    if (!GarviTor.Utilities.FileHandling.FileUtilities.ValidateFileForReading(parameterPair.Value, "input point cloud", out errorMessage))
                    {
                        return false;
                    }
                    laszFilePath = parameterPair.Value;
                }
                else if (parameterPair.Key == nameof(trajectoryFilePath))
                {
                    // A handler is built only to prove the trajectory file is usable and is then
                    // dropped; GetScannerPositions builds a fresh one from the stored path.
                    if (!TrajectoryFileHandlerFactory.ConstructHandler(parameterPair.Value, out var tempTrajectoryFile, out errorMessage))
                    {
                        return false;
                    }
                    trajectoryFilePath = parameterPair.Value;
                }

                else if (parameterPair.Key == nameof(timeStep))
                {
                    // Invariant culture means "2.5" parses the same on every system locale;
                    // rasterWidth below uses int.TryParse with the current culture instead.
                    if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out timeStep))
                    {
                        return false;
                    }
                }

                else if (parameterPair.Key == nameof(positionSimilarityThreshold))
                {
                    if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out positionSimilarityThreshold))
                    {
                        return false;
                    }
                }

                else if (parameterPair.Key == nameof(rasterWidth))
                {
                    if (!int.TryParse(parameterPair.Value, out rasterWidth))
                    {
                        return false;
                    }
                }

                else if (parameterPair.Key == nameof(characteristicPointDistanceThreshold))
                {
                    if (!double.TryParse(parameterPair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out characteristicPointDistanceThreshold))
                    {
                        return false;
                    }
                }

                else if (parameterPair.Key == nameof(shouldWriteAllDiscardedPointsDebugCloud))
                {
                    if (!bool.TryParse(parameterPair.Value, out shouldWriteAllDiscardedPointsDebugCloud))
                    {
                        return false;
                    }
                }

                else if (parameterPair.Key == nameof(shouldWriteIntermediateDebugClouds))
                {
                    if (!bool.TryParse(parameterPair.Value, out shouldWriteIntermediateDebugClouds))
                    {
                        return false;
                    }
                }

                else
                {
                    // Any other key is handed to the shared classifier settings, whose result
                    // decides whether parsing continues.
                    if (!classifierParameters.SetParameterFromFileStrings(parameterPair, ref errorMessage))
                    {
                        return false;
                    }
                }
            }

            // Succeeds only when both paths end up non-empty, whatever else parsed.
            return true && !string.IsNullOrEmpty(laszFilePath) && !string.IsNullOrEmpty(trajectoryFilePath);
        }

        /// <summary>
        /// Samples the trajectory spline from its first to its last input value in steps of
        /// m_TimeStep, interpolates a position at each sample and converts it to a 3-element
        /// vector, then removes near-duplicates. These vectors are later subtracted from point
        /// coordinates to centre points on the scanner.
        /// </summary>
        private bool GetScannerPositions(out List<Vector<double>> scannerPositions, out string errorMessage)
        {
            scannerPositions = null;

            if (!TrajectoryFileHandlerFactory.ConstructHandler(m_TrajectoryFilePath, out var trajectoryDataFileHandler, out errorMessage))
            {
                return false;
            }

            CubicHermiteSpline<GeoXYZDataPoint> trajectorySpline = default;
            if (!trajectoryDataFileHandler.CreateTrajectorySpline(ref trajectorySpline, ref errorMessage))
            {
                return false;
            }

            var timeValues = Utilities.Collections.CollectionUtilities.Range(trajectorySpline.InputRangeStart, trajectorySpline.InputRangeEnd, m_TimeStep).ToList();
            List<GeoXYZDataPoint> scannerPositionsGeo = default;
            if (!trajectorySpline.InterpolateList(timeValues, ref scannerPositionsGeo, ref errorMessage, false))
            {
                return false;
            }

            scannerPositions = scannerPositionsGeo.Select(x => Vector<double>.Build.DenseOfArray(new double[] { x.X, x.Y, x.Z })).ToList();

            FilterSimilarScannerPositions(ref scannerPositions);

            m_ProgressUpdate?.Invoke($"Found {scannerPositions.Count} positions to consider.");


            return true;
        }

        /// <summary>
        /// Keeps a position only if no earlier position in the unfiltered list lies closer than
        /// m_PositionSimilarityThreshold, by Euclidean distance, in O(n²). Dropped positions still
        /// count, so with threshold 1 and positions at x = 0, 0.6 and 1.2, both 0.6 and 1.2 are
        /// dropped even though 1.2 is 1.2 from the kept 0. Order is preserved.
        /// </summary>
        private void FilterSimilarScannerPositions(ref List<Vector<double>> scannerPositions)
        {
            var distinctPositions = new List<Vector<double>>();

            for (var i = 0; i < scannerPositions.Count; i++)
            {
                var add = true;
                for (var j = 0; j < i; j++)
                {
                    if ((scannerPositions[i] - scannerPositions[j]).L2Norm() < m_PositionSimilarityThreshold)
                    {
                        add = false;
                        break;
                    }
                }

                if (add)
                {
                    distinctPositions.Add(scannerPositions[i]);
                }
            }

            scannerPositions = distinctPositions;
        }

        /// <summary>
        /// Translates every active point so the scanner sits at the origin, runs it through the
        /// spherical projection, appends the origin, and lets the convex hull filter choose which
        /// points count as visible; hull indices are then mapped back to cloud indices. An empty
        /// cloud is reported as an error.
        /// </summary>
        private bool GetSortedVisiblePointIndices(PointCloudData cloudPoints, Vector<double> scannerPosition,
            out int[] visiblePointIndices, out string errorMessage)
        {
            var processingTime = DateTime.Now;

            m_ProgressUpdate?.Invoke("Finding points visible from current position...");

            visiblePointIndices = new int[cloudPoints.XValues.Length];
            var countOfVisiblePoints = 0;

            if (cloudPoints.XValues.Length == 0)
            {
                errorMessage = "Filtering was attempted on a point cloud containing no points";
                return false;
            }

            var inversionKernel = new ExponentialInversionKernel();
            inversionKernel.SetHiddenPointRemovalOperator(s_DefaultHiddenPointRemovalOperator);
            var sphericalProjection = new SphericalProjection(inversionKernel);

            var xyzCoordinateLength = 3;
            // One extra triple is reserved for the origin injected after the loop.
            var coordinatesToTriangulate = new double[(m_Classifier.ActiveIndicesCount + 1) * xyzCoordinateLength];

            double translatedX = 0, translatedY = 0, translatedZ = 0;
            // countOfVisiblePoints equals i throughout this loop, so slot i of the coordinate
            // array and of visiblePointIndices describe the same point.
            for (var i = 0; i < m_Classifier.ActiveIndicesCount; i++)
            {
                PointUtilities.TranslateBy(cloudPoints.XValues[m_Classifier.ActiveIndices[i]],
                    cloudPoints.YValues[m_Classifier.ActiveIndices[i]],
                    cloudPoints.ZValues[m_Classifier.ActiveIndices[i]],
                    -scannerPosition, ref translatedX, ref translatedY,
                    ref translatedZ);

                var translatedPoint = new GeoXYZDataPoint(translatedX, translatedY, translatedZ);

                sphericalProjection.Process(translatedPoint,
                    ref coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength],
                    ref coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength + 1],
                    ref coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength + 2]);

                // Remembers which cloud point fills this slot, so hull output, which indexes
                // slots, can be mapped back.
                visiblePointIndices[countOfVisiblePoints] = m_Classifier.ActiveIndices[i];

                countOfVisiblePoints++;
            }

            // With four or fewer active points the hull step is skipped and every active point is
            // treated as visible.
            if (countOfVisiblePoints > 4)
            {
                var convexHullFilter = new ConvexHullFilterWrapper();

                //Inject the origin (the scanner) into the array with the other points
                coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength] = 0;
                coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength + 1] = 0;
                coordinatesToTriangulate[countOfVisiblePoints * xyzCoordinateLength + 2] = 0;

                // countOfVisiblePoints + 1 includes the origin; the returned indices refer to
                // slots in coordinatesToTriangulate.
                if (!convexHullFilter.ApplyFilter(coordinatesToTriangulate, countOfVisiblePoints + 1, null, null, out var visibleRetainedPointIndices, out var countOfVisibleRetainedPoints, out errorMessage))
                {
                    return false;
                }

                var visibleRetainedPointInScanIndices = new int[countOfVisibleRetainedPoints];
               

                //The point at index countOfVisiblePoints should be the scanner and we don't want to record it.
                for (var i = 0; i < countOfVisibleRetainedPoints; i++)
                {
                    if (visibleRetainedPointIndices[i] != countOfVisiblePoints)
                    {
                        //These indices are out of order, so we switch this index from being the index which has been reorganized back to the index in the point data we actually want
                        visibleRetainedPointInScanIndices[i] = visiblePointIndices[visibleRetainedPointIndices[i]];
                    }
                }

                visiblePointIndices = visibleRetainedPointInScanIndices;
                countOfVisiblePoints = countOfVisibleRetainedPoints;
            }

            // Sorted ascending in place, so callers receive cloud indices in increasing order.
            Array.Sort(visiblePointIndices);

            m_ProgressUpdate?.Invoke($"Found {countOfVisiblePoints:n0} points visible from current position. {processingTime.FormatProcessingTime("Elapsed time")}");
            errorMessage = string.Empty;
            return true;
        }

        //The scannerPosition vector is reversed for this bit because we know that the point cloud in "scanner" coordinates is precisely the opposite of the trajectory position, we just want to ensure our indices are similar to those of the original cloud.
        //We could, instead, have the x-y-z values mentioned by the indices be modified such that it is again in scanner coordinates.
        //Reversing that so that it is in literal cloud coordinates will just make later code a bit simpler.
        private List<int>[,] BinPointsIntoRaster(PointCloudData cloudPoints, int[] pointIndices, int countOfPointIndices,
            Vector<double> scannerPosition = null)
        {
            // Converts the chosen points to altitude, azimuth and radius about the scanner, keeps
            // the angles in degrees and bins them with the raster's edges. Each returned cell
            // lists positions in pointIndices, and EdgeFilter skips cells that are null.
            Angle[] altitudeAngles = default, azimuthAngles = default;
            double[] radii = default;
            PointCloudUtilities.ComputeSphericalCoordinatesFromCartesianCoordinates(cloudPoints.XValues,
                cloudPoints.YValues,
                cloudPoints.ZValues, pointIndices, countOfPointIndices, ref altitudeAngles,
                ref azimuthAngles, ref radii, scannerPosition != null ? scannerPosition * -1 : null, default(AzimuthType));

            var altitudes = altitudeAngles.Select(x => x.Degrees).ToArray();

            GarviTor.Maths.Statistics.HistCounts2.Run(
                azimuthAngles.Select(x => x.Degrees).ToArray(),
                altitudes, m_RasterProperties.AltitudeEdges,
                m_RasterProperties.AzimuthEdges,
                m_RasterProperties.DegreesPerPixel, out var sortedPointIndices);

            return sortedPointIndices;
        }

        /// <summary>
        /// Re-reads the original LASZ file and writes only the given cloud point indices into a new
        /// file named by CreateDebugLaszFilepath; position selects the per-position subfolder.
        /// </summary>
        private bool WriteSortedPointsToDebugLaszFile(string identifyingString, List<int> pointIndices, out string errorMessage, int? position = null)
        {
            var newLaszFilePath = CreateDebugLaszFilepath(identifyingString, position);
            var newLaszFile = Path.GetFileName(newLaszFilePath);
            m_ProgressUpdate?.Invoke("Writing debug cloud " + newLaszFile + "...");
            return LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(m_LaszFilePath,
                newLaszFilePath, pointIndices, out errorMessage, m_ProgressUpdate);
        }

        /// <summary>
        /// Input scans\site.laz with identifier retained-visible-points and position 3 gives
        /// scans\debug-clouds\position-3\site_position-3_retained-visible-points.laz; without a
        /// position the file goes beside the input as site_retained-visible-points.laz. The
        /// directory is created first so the writer can open the path.
        /// </summary>
        private string CreateDebugLaszFilepath(string identifier, int? position = null)
        {
            var debugDirectory = Path.GetDirectoryName(m_LaszFilePath) + (position.HasValue ? $@"\{s_DebugLaszDirName}\position-{position}" : "");

            Directory.CreateDirectory(debugDirectory);

            var laszFileNameNoExtension = Path.GetFileNameWithoutExtension(m_LaszFilePath);

            var laszFileExtension = Path.GetExtension(m_LaszFilePath);

            return
                $@"{debugDirectory}\{
                        laszFileNameNoExtension}_{(position.HasValue ? $"position-{position}_" : "")}{
                        identifier}{
                        laszFileExtension}";
        }



        /// <summary>
        /// Gets a list of points in visiblePoints that are on the boundary of range scans for some trajectory position indicated by scannerPosition.
        /// </summary>
        private void EdgeFilter(PointCloudData cloudPoints, List<int>[,] fullIndexMap, int[] fullPointIndices,
            List<int>[,] visibleIndexMap, int[] visiblePointIndices, Vector<double> scannerPosition, out int[] edgeVisiblePointIndices, out int[] nonEdgeVisiblePointIndices)
        {
            // Walks every raster cell holding visible points; the 3x3 block of full-map cells
            // around it is gathered once and shared by all visible points in that cell. A point is
            // an edge point when at least three neighbours lie within the distance threshold and
            // IsSurfaceContainingPointTooOblique returns true; otherwise it is kept. Both outputs
            // are trimmed to their counts and sorted ascending.
            var processingTime = DateTime.Now;

            m_ProgressUpdate?.Invoke("Starting edge filtering for current position...");


            // Sized to the visible count, since each binned visible point lands in exactly one of
            // the two outputs.
            edgeVisiblePointIndices = new int[visiblePointIndices.Length];
            var countEdgePoints = 0;

            nonEdgeVisiblePointIndices = new int[edgeVisiblePointIndices.Length];
            var countNonEdgePoints = 0;

            for (var i = 0; i < m_RasterProperties.Height; i++)
            {
                for (var j = 0; j < m_RasterProperties.Width; j++)
                {
                    if (visibleIndexMap[i, j] != null)
                    {
                        var indicesInVisibleCell = visibleIndexMap[i, j];
                        GetPointsInWindow(cloudPoints, fullIndexMap, fullPointIndices, i, j, scannerPosition, out var windowedPoints);

                        foreach (var visibleIndex in indicesInVisibleCell)
                        {
                            // Cell entries are positions in visiblePointIndices, turned into a
                            // cloud index here.
                            var visiblePointIndex = visiblePointIndices[visibleIndex];

                            // For any positive threshold the point itself counts among its
                            // neighbours, since it is an active point in the same cell at distance
                            // 0.
                            var pointIndicesWithinRangeOfCurrentPoint = GetPointIndicesInRange(cloudPoints,
                                windowedPoints, visiblePointIndex, scannerPosition);

                            // More than ten neighbours are thinned to about ten evenly spaced ones
                            // by stepping count/10 through the list and truncating: 25 neighbours
                            // give steps 2.5, 5, 7.5 ... 22.5, that is positions 2, 5, 7, 10, 12,
                            // 15, 17, 20, 22, nine in all.
                            if (pointIndicesWithinRangeOfCurrentPoint.Count > 10)
                            {
                                var reducedList = new List<int>();
                                var distance = (double)pointIndicesWithinRangeOfCurrentPoint.Count / 10;

                                var indexInList = distance;
                                while (indexInList < pointIndicesWithinRangeOfCurrentPoint.Count)
                                {
                                    reducedList.Add(pointIndicesWithinRangeOfCurrentPoint[(int)indexInList]);

                                    indexInList += distance;
                                }

                                pointIndicesWithinRangeOfCurrentPoint = reducedList;
                            }

                            // Fewer than three neighbours cannot define a plane, so such points
                            // are kept.
                            if (pointIndicesWithinRangeOfCurrentPoint.Count >= 3 && IsSurfaceContainingPointTooOblique(windowedPoints, pointIndicesWithinRangeOfCurrentPoint))
                            {
                                //It is too hard to tell how the normal looks from this angle, so discard this one.
                                edgeVisiblePointIndices[countEdgePoints++] = visiblePointIndex;
                            }
                            else
                            {
                                //This point lies on a flat enough surface that we don't need to discard it.
                                nonEdgeVisiblePointIndices[countNonEdgePoints++] = visiblePointIndex;
                            }
                        }
                    }
                }
            }

            Array.Resize(ref edgeVisiblePointIndices, countEdgePoints);
            Array.Resize(ref nonEdgeVisiblePointIndices, countNonEdgePoints);
            Array.Sort(edgeVisiblePointIndices);
            Array.Sort(nonEdgeVisiblePointIndices);

            m_ProgressUpdate?.Invoke("Finished edge filtering for current position. " +
                processingTime.FormatProcessingTime("Elapsed time"));
        }

        private void GetPointsInWindow(PointCloudData cloudPoints, List<int>[,] fullIndexMap, int[] fullPointIndices, int heightIndexBase, int widthIndexBase, Vector<double> scannerPosition, out List<Matrix<double>> windowedPoints)
        {
            windowedPoints = new List<Matrix<double>>();

            // A half-width of 1 gives a 3x3 block of cells centred on the visible cell.
            var halfWindow = 1;

            for (var k = -halfWindow; k <= halfWindow; k++)
            {
                // Row and column indices wrap around the raster, so cells in the first column
                // gather neighbours from the last, and likewise for the top and bottom rows.
                var heightIndex = Maths.NumberTheory.ModularArithmetic.ModularReduction(heightIndexBase + k, m_RasterProperties.Height);
                for (var l = -halfWindow; l <= halfWindow; l++)
                {
                    var widthIndex = Maths.NumberTheory.ModularArithmetic.ModularReduction(widthIndexBase + l, m_RasterProperties.Width);

                    var pointInWindow = fullIndexMap[heightIndex, widthIndex];
                    if (pointInWindow != null)
                    {
                        foreach (var pointIndexInWindow in pointInWindow)
                        {
                            var windowedPointIndex = fullPointIndices[pointIndexInWindow];
                            // Coordinates are taken relative to the scanner, the same frame
                            // GetPointIndicesInRange uses for the point under test, so later
                            // angles are measured along the ray from the scanner.
                            var x = cloudPoints.XValues[windowedPointIndex] - scannerPosition[0];
                            var y = cloudPoints.YValues[windowedPointIndex] - scannerPosition[1];
                            var z = cloudPoints.ZValues[windowedPointIndex] - scannerPosition[2];

                            var pointVector = Matrix<double>.Build.DenseOfColumnArrays(new double[][] { new[] { x, y, z } });
                            windowedPoints.Add(pointVector);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns positions in windowedPoints, not cloud indices, for window points whose squared
        /// distance to the visible point is strictly below the squared threshold.
        /// </summary>
        private List<int> GetPointIndicesInRange(PointCloudData cloudPoints, List<Matrix<double>> windowedPoints, int visibleIndex, Vector<double> scannerPosition)
        {
            var pointIndicesWithinRangeOfCurrentPoint = new List<int>();

            var pointX = cloudPoints.XValues[visibleIndex] - scannerPosition[0];
            var pointY = cloudPoints.YValues[visibleIndex] - scannerPosition[1];
            var pointZ = cloudPoints.ZValues[visibleIndex] - scannerPosition[2];


            for (var i = 0; i < windowedPoints.Count; i++)
            {
                var pointVector = windowedPoints[i];
                var dx = pointX - pointVector[0, 0];
                var dy = pointY - pointVector[1, 0];
                var dz = pointZ - pointVector[2, 0];

                if (dx * dx + dy * dy + dz * dz < m_CharacteristicPointDistanceThresholdSquared)
                {
                    pointIndicesWithinRangeOfCurrentPoint.Add(i);
                }
            }

            return pointIndicesWithinRangeOfCurrentPoint;
        }
        private bool IsSurfaceContainingPointTooOblique(List<Matrix<double>> windowedPoints, List<int> pointIndicesInRange)
        {
            // Accumulates and then averages the selected scanner-relative neighbours to get their
            // centroid; the caller passes at least three, so the division is never by zero.
            var scannerAsCenter = Matrix<double>.Build.Dense(3, 1);
            foreach (var pointIndexInRange in pointIndicesInRange)
            {
                scannerAsCenter += windowedPoints[pointIndexInRange];
            }

            scannerAsCenter /= pointIndicesInRange.Count;


            var adjustedPoints = new List<Matrix<double>>();

            foreach (var pointIndexInRange in pointIndicesInRange)
            {
                adjustedPoints.Add(windowedPoints[pointIndexInRange] - scannerAsCenter);
            }

            // The plane is fitted to points centred on that centroid, so only its orientation is
            // taken from it.
            var normal = PlaneUtilities.GetBestFitPlaneNormal(adjustedPoints);


            // Each neighbour's position vector is the ray from the scanner to it; its angle to the
            // plane normal is 90 degrees when the ray runs along the surface.
            foreach (var pointIndexInRange in pointIndicesInRange)
            {
                var pointToConsider = windowedPoints[pointIndexInRange];

                var pointVector = new Vector3D(pointToConsider[0, 0], pointToConsider[1, 0], pointToConsider[2, 0]);
                var angleBetweenPointAndNormal = pointVector.AngleTo(normal).Degrees;
                var obliqueAngle = 2d;

                // One neighbour within 2 degrees of perpendicular marks the whole neighbourhood
                // oblique. AngleTo gives 0 to 180 degrees and the band is symmetric about 90, so
                // the normal's sign does not matter. Example: a normal along z and a neighbour at
                // (10, 0, 0.2) give about 88.85 degrees, inside the band.
                if (90 - obliqueAngle <= angleBetweenPointAndNormal && angleBetweenPointAndNormal <= 90 + obliqueAngle)
                {
                    //A point on this flat bit of surface doesn't have its normal at the proper angle, so consider it a "bad" point and ignore the whole surface.
                    return true;
                }
            }

            return false;
        }
    }
}
