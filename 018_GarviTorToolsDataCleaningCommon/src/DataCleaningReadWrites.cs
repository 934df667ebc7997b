/*
 * Static helpers that move point data between LAS/LAZ files and the in-memory Classifier and
 * PointCloudData. ReadPointCloud configures a DataCleanerPointReader from the requested data
 * types, extents and first exclusion set, lets the file reader fill it, then wraps its arrays.
 * Both WritePointCloud overloads sort the active indices first. One copies those points from the
 * input file with updated classifications. The other also splits them into measured and
 * interpolated points for a writer that takes the in-memory cloud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviTor.Classifiers;
using GarviTor.General.Comparers;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Spatial.LASZ;

namespace GarviTor.Tools.DataCleaning.Common
{
    public static class DataCleaningReadWrites
    {
        public static bool WritePointCloud(Classifier classifiedData, string inputFilePath, string outputFilePath, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            onProgressUpdate?.Invoke("Writing processed point cloud data...");

            // Writer callback: given a point's index and its record, it overwrites only the
            // classification, using the final value for that index.
            laszip.net.laszip_point Update(int i, laszip.net.laszip_point x)
            {
                x.classification = classifiedData.Classifications[i];   
                return x;
            }

            // The writer reads points by sorted index, so the active indices are put in ascending
            // order first.
            classifiedData.SortActiveIndices();
            if (!LASZFileReadWrite.ReadAndWriteSortedPointsToLASZFile(inputFilePath, outputFilePath, classifiedData.ActiveIndices.ToList(), Update, true, out errorMessage, onProgressUpdate))
                return false;

            return true;
        }

        public static bool WritePointCloud(PointCloudData pointCloudData, Classifier classifiedData, bool[] interoplatedData, string inputFilePath, string outputFilePath, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            onProgressUpdate?.Invoke("Writing processed point cloud data...");

            // Extents are computed over all loaded XYZ values, so XYZ must have been read.
            var overallExtents = ThreeDRange.Create(pointCloudData.XValues, pointCloudData.YValues, pointCloudData.ZValues);

            classifiedData.SortActiveIndices();

            var measuredData = new List<int>();
            var interpolatedData = new List<int>();
            // Every active index must lie within interoplatedData, the flag array from the last
            // stage. Flagged indices go to the interpolated list; the rest are measured and keep
            // the ascending order from the sort above.
            for (var i = 0; i < classifiedData.ActiveIndices.Length; ++i)
            {
                var index = classifiedData.ActiveIndices[i];
                if (interoplatedData[index])
                    interpolatedData.Add(index);
                else
                    measuredData.Add(index);
            }

            var interoplatedDataIndices = interpolatedData.ToArray();
            // Interpolated indices are sorted with a comparer built over the GpsTime array, so
            // their write order follows those values instead of index order.
            Array.Sort(interoplatedDataIndices, new DoubleArrayAscendingComparer(pointCloudData.GpsTime));

            if (!LASZFileReadWrite.ReadWriteReclassifyPointsToLASZFile(inputFilePath, outputFilePath, pointCloudData, overallExtents, measuredData.ToArray(), interoplatedDataIndices, out errorMessage, onProgressUpdate))
                return false;

            return true;
        }

        public static bool ReadPointCloud(string inputFilePath, List<LasPointDataTypes> requiredDataTypes,
            byte[] firstClassificationsToExclude, ThreeDRange constrainedExtents, out PointCloudData pointCloudData, out Classifier classifier, out string errorMessage, Action<string> onProgressUpdate = null)
        {
            onProgressUpdate?.Invoke("Reading point cloud data...");

            // The reader always stores classification; these flags decide only which other
            // attributes get arrays.
            var pointReader = new DataCleanerPointReader
            {
                ReadXYZ = requiredDataTypes.Contains(LasPointDataTypes.XYZ),
                ReadGpsTime = requiredDataTypes.Contains(LasPointDataTypes.GpsTime),
                ReadIntensity = requiredDataTypes.Contains(LasPointDataTypes.Intensity),
                ReadRGB = requiredDataTypes.Contains(LasPointDataTypes.RGB)
            };

            if (firstClassificationsToExclude != null)
                pointReader.SetClassificationsToExclude(firstClassificationsToExclude);

            if (constrainedExtents != null)
                pointReader.SetExtentsConstraint(constrainedExtents);

            // The configured reader is handed to the file reader, which fills it with points.
            if (!LASZFileReadWrite.ReadLASZFile(inputFilePath, pointReader, out _, out errorMessage, onProgressUpdate))
            {
                pointCloudData = null;
                classifier = null;
                return false;
            }

            // The error message depends on whether an extents constraint was set.
            if (pointReader.Count < 1)
            {
                if (constrainedExtents == null)
                    errorMessage = "No data points in point cloud file.";
                else
                    errorMessage = "No data points within extents.";

                pointCloudData = null;
                classifier = null;

                return false;
            }

            // Attributes that were not requested remain empty arrays here.
            pointCloudData = new PointCloudData
            {
                XValues = pointReader.XValues,
                YValues = pointReader.YValues,
                ZValues = pointReader.ZValues,
                Intensity = pointReader.Intensity,
                GpsTime = pointReader.GpsTime,
                RGB = pointReader.RGB,
                Classifications = pointReader.Classifications
            };

            // The classifier and pointCloudData both receive the same Classifications array
            // reference from the reader.
            classifier = new Classifier(pointReader.Classifications, pointReader.ActiveIndices, pointReader.ActiveIndicesCount, pointReader.ExcludedIndices, pointReader.ExcludedIndicesCount);

            return true;
        }
    }
}
