/*
 * Runs a JSON cleaning pipeline over one point cloud. The pipeline file is read and verified, and
 * the cloud is loaded once with the attributes every stage needs. Each stage then runs in turn as
 * a licensed classifier, and all stages share one Classifier that holds the active and excluded
 * indices. Before each stage after the first, the exclusions are adjusted for the classifications
 * that stage ignores. Interpolated-point flags from one stage are passed to the next, and at the
 * end they decide which writer produces the output file. Any failure stops processing and returns
 * false with an error message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using GarviTor.Classifiers;
using GarviTor.General.Extensions;
using GarviTor.Licensing;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Tools.CloudThinning.Common;
namespace GarviTor.Tools.DataCleaning.Common
{
    public class DataCleaningProcessor
    {
        readonly string m_JsonFileIn;
        readonly string m_TrustedStorage;
        readonly Action<string> m_ProgressUpdate;

        public DataCleaningProcessor(string jsonFileIn, Action<string> onProgressUpdate)
        {
            m_JsonFileIn = jsonFileIn;

            m_ProgressUpdate = onProgressUpdate;
        }

        /// <summary>
        /// Holds the same key-to-stage pairs as DataCleaningUtilities.ProcessStageTypeIDs. Every
        /// key looked up here has already passed that table's check in VerifyPipelineData, so the
        /// indexer lookups below find their entry.
        /// </summary>
        static readonly ReadOnlyDictionary<string, ProcessStage> s_ProcessStageTypeIDs = new ReadOnlyDictionary<string, ProcessStage>(
            new Dictionary<string, ProcessStage>
            {
                {"garvitor.cleaning.extents", ProcessStage.Extents},
                {"garvitor.thinning.grid", ProcessStage.ThinByGrid},
                {"garvitor.filters.range", ProcessStage.RangeFilter},
                {"garvitor.filters.SOR", ProcessStage.SORFilter},
                {"garvitor.filters.noise", ProcessStage.NoiseFilter},
                {"garvitor.filters.intensity", ProcessStage.IntensityFilter},
                {"garvitor.filters.elevation", ProcessStage.ElevationFilter},
                {"garvitor.filters.nonuniformspace", ProcessStage.NormalSpaceFilter},
                {"garvitor.filters.uniformspace", ProcessStage.UniformSpaceFilter},
                {"garvitor.filters.radiusoutlier", ProcessStage.RadiusOutlierFilter},
                {"garvitor.filters.transient", ProcessStage.TransientFilter},
                {"garvitor.filters.time", ProcessStage.TimeFilter},
                {"garvitor.filters.edge", ProcessStage.EdgeFilter},
      });

        public bool Process(out string errorMessage)
        {
            // Validate json file and read data
            if (!DataCleaningUtilities.ReadPipelineFile(m_JsonFileIn, out var inputFile, out var processes, out var outputFile, out errorMessage))
                return false;

            // Verification also removes the extents stage from processes and turns it into
            // constrainedExtents, so the loop below never sees that stage.
            if (!DataCleaningUtilities.VerifyPipelineData(processes, out var requiredDataTypes, out var constrainedExtents, out errorMessage))
                return false;

            m_ProgressUpdate?.Invoke("Pipeline file verified...");

            // Only the first stage's ignored classifications are applied while reading; later
            // stages receive theirs through UpdateExcluded.
            byte[] firstClassificationsToExclude = null;
            if (processes.Count > 0)
                firstClassificationsToExclude = ClassifierParameters.GetIgnoredClassifications(processes.First().Value);
          
            if (!DataCleaningReadWrites.ReadPointCloud(inputFile, requiredDataTypes, firstClassificationsToExclude, constrainedExtents, out var pointCloudData, out var classifications, out errorMessage, m_ProgressUpdate))
                return false;

            m_ProgressUpdate?.Invoke("");

            var previousInterpolatedData = new bool[0];
            LicensedClassifier<PointCloudData> previousProcessor = null;

            // previousProcessor is replaced only by a stage that actually runs. After a skipped
            // stage, the next UpdateExcluded still uses the last stage that ran.
            foreach (var nextProcessStage in processes)
            {
                UpdateExcluded(previousProcessor, nextProcessStage, classifications);

                // A stage with no active points is skipped instead of failing the pipeline.
                if (classifications.ActiveIndicesCount < 1)
                {
                    m_ProgressUpdate?.Invoke($"No cloud points for process {s_ProcessStageTypeIDs[nextProcessStage.Key]}...");
                    continue;
                }

                previousProcessor = LicensedCleaningClassifierFactory.CreateClassifier(s_ProcessStageTypeIDs[nextProcessStage.Key], nextProcessStage.Value, m_ProgressUpdate);
                if (previousProcessor == null)
                {
                    errorMessage = "Could not create processor.";
                    return false;
                }

                previousProcessor.SetClassifier(classifications);
                // Flags from the previous stage, or an empty array for the first stage, so a stage
                // can see which points earlier stages interpolated.
                previousProcessor.InterpolatedData = previousInterpolatedData;

                var startTime = DateTime.Now;

                if (!previousProcessor.DoProcessing(m_TrustedStorage, AppLicensingProperties.ReleaseDate, ref pointCloudData, ref errorMessage))
                    return false;

                previousInterpolatedData = previousProcessor.InterpolatedData;
                
                // Only the first ActiveIndicesCount entries are checked, because the array is
                // sized for every point.
                if (ContainsDuplicates(classifications.ActiveIndices, classifications.ActiveIndicesCount))
                {
                    errorMessage = $"Duplicate indices have been found after filter {nextProcessStage.Key}";   
                    return false;
                }

                m_ProgressUpdate?.Invoke($"Filter complete. {startTime.FormatProcessingTime("Elapsed time")}");
                m_ProgressUpdate?.Invoke("");
            }

            // Excluded points are merged back into the active set, so points skipped by
            // classification are written out along with the points the filters kept.
            classifications.CombineActiveAndExcludedIndices();
            if (classifications.ActiveIndicesCount < 1)
            {
                errorMessage = "No remaining points to write to file.";
                return false;
            }

            // Puts the final classifications array into pointCloudData so the reclassifying writer
            // sees the stage results.
            pointCloudData.Classifications = classifications.Classifications;
            var outputDirectory = Path.GetDirectoryName(outputFile);
            // GetDirectoryName gives an empty string for a bare file name, and in that case no
            // directory is created.
            if (!string.IsNullOrEmpty(outputDirectory))
                Directory.CreateDirectory(outputDirectory);
            // A non-empty flag array means a stage produced interpolated data, which needs the
            // writer that takes pointCloudData. Otherwise the active points are copied from the
            // input file with their new classifications.
            if (previousInterpolatedData.Length > 0)
            {
                if (!DataCleaningReadWrites.WritePointCloud(pointCloudData, classifications, previousInterpolatedData, inputFile, outputFile, out errorMessage, m_ProgressUpdate))
                    return false;
            }
            else
            {
                if (!DataCleaningReadWrites.WritePointCloud(classifications, inputFile, outputFile, out errorMessage, m_ProgressUpdate))
                    return false;
            }

            return true;
        }
        
        /// <summary>
        /// Passes three values to the Classifier's UpdateExcludedIndicesByClassification: the
        /// classifications the last stage ignored, the ones the next stage ignores, and the last
        /// stage's reclassification value. Before the first stage it returns at once, because
        /// reading already applied the first stage's exclusions.
        /// </summary>
        void UpdateExcluded(LicensedClassifier<PointCloudData> previousProcessor, KeyValuePair<string, Dictionary<string, string>> nextProcessStage, Classifier classifier)
        {
            if (previousProcessor == null)
                return;

            classifier.UpdateExcludedIndicesByClassification(previousProcessor.ClassificationsIgnored, ClassifierParameters.GetIgnoredClassifications(nextProcessStage.Value), previousProcessor.ReclassificationValue);
        }

        /// <summary>Checks whether there are duplicates in the imput array</summary>
        public bool ContainsDuplicates(int[] nums, int count)
        {
            // HashSet.Add returns false on a repeat. Example: nums [3,5,3] with count 3 returns
            // true; with count 2 it returns false.
            var hash = new HashSet<int>();
            for (var i = 0; i < count; ++ i)
            {
                if (!hash.Add(nums[i]))
                    return true;
            }

            return false;
        }
    }
}
