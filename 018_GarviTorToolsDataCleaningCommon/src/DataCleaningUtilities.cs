/*
 * Reads the JSON pipeline and checks every stage before any points are loaded. ReadPipelineFile
 * validates the file and returns the input path, the output path and the ordered list of stage
 * keys with their parameter dictionaries. VerifyPipelineData looks up each key and runs that
 * stage's own parameter check. It also gathers the union of point attributes that all stages need,
 * so the cloud can be read once with everything required. An extents stage is parsed into a
 * spatial constraint and removed from the caller's list, so later code sees only filtering stages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarviTor.Pipelines;
using GarviTor.Spatial;
using GarviTor.Spatial.DataStructures;
using GarviTor.Utilities.FileHandling;
namespace GarviTor.Tools.DataCleaning.Common
{
    public static class DataCleaningUtilities
    {
        /// <summary>
        /// The only parameter key that ExtractExtents accepts as a spatial constraint.
        /// </summary>
        static readonly string s_Extents = "extents";

        /// <summary>
        /// Maps recipe stage keys to stages. Keys are matched case-sensitively, so
        /// "garvitor.filters.sor" is not recognised.
        /// </summary>
        public static readonly ReadOnlyDictionary<string, ProcessStage> ProcessStageTypeIDs = new ReadOnlyDictionary<string, ProcessStage>(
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

        /// <summary>
        /// When the file check fails, all three outputs are null and errorMessage comes from that
        /// check.
        /// </summary>
        public static bool ReadPipelineFile(string jsonFileIn,
                                            out string inputFile,
                                            out List<KeyValuePair<string, Dictionary<string, string>>> processes,
                                            out string outputFile,
                                            out string errorMessage)
        {
            if (!FileUtilities.ValidateFileForReading(jsonFileIn, "JSON processing", out errorMessage))
            {
                inputFile = null;
                processes = null;
                outputFile = null;

                return false;
            }

            // The reader takes ref parameters, which must be definitely assigned, so the outputs
            // are set to null first.
            inputFile = null;
            processes = null;
            outputFile = null;

            if (!PipelineReader.ReadPipelineFile(jsonFileIn, ref inputFile, ref processes, ref outputFile, ref errorMessage))
                return false;

            return true;
        }

        /// <summary>
        /// Changes processes by removing any extents stage. Returns false at the first unknown key
        /// or invalid stage; requiredDataTypes then holds only what earlier stages added.
        /// </summary>
        public static bool VerifyPipelineData(List<KeyValuePair<string, Dictionary<string, string>>> processes,
                                              out List<LasPointDataTypes> requiredDataTypes, out ThreeDRange constraintExtents, out string errorMessage)
        {
            errorMessage = "";
            constraintExtents = null;
            // The default pair, with a null key, marks that no extents stage has been found.
            var extentsProcess = new KeyValuePair<string, Dictionary<string, string>>();
            // Classification is always required, because the reader stores it for every point and
            // the classifier works on it.
            requiredDataTypes = new List<LasPointDataTypes> {LasPointDataTypes.Classification};

            foreach (var process in processes)
            {
                var processString = process.Key;

                // Unknown keys, including keys that differ only in case, fail here before the
                // switch.
                if (!ProcessStageTypeIDs.ContainsKey(processString))
                {
                    errorMessage = "Unidentifed process type in processing file.";
                    return false;
                }

                switch (ProcessStageTypeIDs[processString])
                {
                    case ProcessStage.Extents:
                        // If several extents stages appear, each one overwrites constraintExtents
                        // and extentsProcess, so only the last is used and removed.
                        if (!ExtractExtents(process.Value, out constraintExtents))
                        {
                            errorMessage = "Invalid extents.";
                            return false;
                        }
                        extentsProcess = process;
                        break;
                    case ProcessStage.ThinByGrid:
                        // Each filter case follows the same pattern: the stage's processor
                        // verifies its parameters, then its RequiredDataTypes are merged into the
                        // running list.
                        if (!CloudThinning.Common.CloudThinningProcessor.ThinByGridParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Thin by Grid parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(CloudThinning.Common.CloudThinningProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.RangeFilter:
                        if (!RangeFiltering.Common.RangeFilter.RangeFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Range Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(RangeFiltering.Common.RangeFilter.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.SORFilter:
                        if (!SORFilter.Common.SORFilterProcessor.SORFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid SOR Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(SORFilter.Common.SORFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.NoiseFilter:
                        if (!NoiseFilter.Common.NoiseFilterProcessor.NoiseFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Noise Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(NoiseFilter.Common.NoiseFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.IntensityFilter:
                        if (!IntensityFilter.Common.IntensityFilterProcessor.IntensityFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Intensity Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(IntensityFilter.Common.IntensityFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.ElevationFilter:
                        if (!ElevationFilter.Common.ElevationFilterProcessor.ElevationFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Elevation Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(ElevationFilter.Common.ElevationFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.NormalSpaceFilter:
                        if (!NormalSpaceFilter.Common.NormalSpaceFilterProcessor.NormalSpaceFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Non-Uniform Space Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(NormalSpaceFilter.Common.NormalSpaceFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.UniformSpaceFilter:
                        if (!UniformSpaceFilter.Common.UniformSpaceFilterProcessor.UniformSpaceFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Uniform Space Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(UniformSpaceFilter.Common.UniformSpaceFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.RadiusOutlierFilter:
                        if (!RadiusOutlierFilter.Common.RadiusOutlierFilterProcessor.RadiusOutlierFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Radius Outlier Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(RadiusOutlierFilter.Common.RadiusOutlierFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.TransientFilter:
                        if (!TransientFilter.Common.TransientFilterProcessor.TransientFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Transient Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(TransientFilter.Common.TransientFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.TimeFilter:
                        if (!TimeFilter.Common.TimeFilterProcessor.TimeFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Time Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(TimeFilter.Common.TimeFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;
                    case ProcessStage.EdgeFilter:
                        if (!EdgeFilter.Common.EdgeFilterProcessor.EdgeFilterParameterVerification(process.Value))
                        {
                            errorMessage = "Invalid Edge Filter parameters.";
                            return false;
                        }

                        AddRequiredDataTypes(EdgeFilter.Common.EdgeFilterProcessor.RequiredDataTypes, requiredDataTypes);
                        break;

                    default:
                        errorMessage = "Unidentifed process type in processing file.";
                        return false;
                }
            }

            // Removal happens after the loop because a List cannot be changed while foreach
            // iterates over it. Comparing with the default pair works because any stored stage has
            // a non-null key.
            if (!extentsProcess.Equals(new KeyValuePair<string, Dictionary<string, string>>()))
                processes.Remove(extentsProcess);

            return true;
        }

        /// <summary>
        /// Appends each data type not already present and keeps first-seen order. Example:
        /// compilation [Classification] with newDataTypes [XYZ, Classification, XYZ] gives
        /// [Classification, XYZ].
        /// </summary>
        static void AddRequiredDataTypes(LasPointDataTypes[] newDataTypes, List<LasPointDataTypes> compilation)
        {
            foreach (var dataType in newDataTypes)
            {
                if (!compilation.Contains(dataType))
                    compilation.Add(dataType);
            }
        }

        /// <summary>
        /// Requires exactly one non-empty key/value pair. With key "extents", the value is parsed
        /// by ThreeDRange.FromPipelineString, and a null result fails. A single pair under any
        /// other key returns true with containtExtents null, so no spatial constraint is applied.
        /// </summary>
        static bool ExtractExtents(Dictionary<string, string> parameterPairs, out ThreeDRange containtExtents)
        {
            containtExtents = null;
            // A null dictionary, or a count other than one, fails. An extents stage with no
            // parameters or with extra parameters is therefore rejected.
            if (parameterPairs == null || parameterPairs.Count != 1)
                return false;

            var helperParamater = parameterPairs.First();
            if (string.IsNullOrEmpty(helperParamater.Key) || string.IsNullOrEmpty(helperParamater.Value))
                return false;

            if (helperParamater.Key == s_Extents)
            {
                var extents = ThreeDRange.FromPipelineString(helperParamater.Value);
                if (extents == null)
                    return false;

                containtExtents = extents;
            }

            return true;
        }
    }
}
