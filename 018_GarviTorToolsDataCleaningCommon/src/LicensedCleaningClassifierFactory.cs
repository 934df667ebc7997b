/*
 * Turns a verified stage type and its parameter dictionary into the licensed classifier that runs
 * that stage. Each case delegates to the matching processor's factory method and passes the stage
 * parameters and progress callback through unchanged. Extents has no case, because
 * VerifyPipelineData removes that stage before any classifier is created. Any unmatched stage
 * returns null, which DataCleaningProcessor.Process reports as "Could not create processor.".
 */
using System;
using System.Collections.Generic;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using GarviTor.Tools.CloudThinning.Common;
using GarviTor.Tools.EdgeFilter.Common;
using GarviTor.Tools.ElevationFilter.Common;
using GarviTor.Tools.IntensityFilter.Common;
using GarviTor.Tools.NoiseFilter.Common;
using GarviTor.Tools.NormalSpaceFilter.Common;
using GarviTor.Tools.RadiusOutlierFilter.Common;
using GarviTor.Tools.RangeFiltering.Common;
using GarviTor.Tools.SORFilter.Common;
using GarviTor.Tools.TimeFilter.Common;
using GarviTor.Tools.TransientFilter.Common;
using GarviTor.Tools.UniformSpaceFilter.Common;

namespace GarviTor.Tools.DataCleaning.Common
{
    public static class LicensedCleaningClassifierFactory
    {
        /// <summary>
        /// Every returned classifier shares the PointCloudData type argument, so Process can run
        /// them all through one loop with SetClassifier and DoProcessing.
        /// </summary>
        public static LicensedClassifier<PointCloudData> CreateClassifier(ProcessStage processType, Dictionary<string, string> parameterDefinitions, Action<string> onProgressUpdate)
        {
            switch (processType)
            {
                case ProcessStage.ThinByGrid:
                    return CloudThinningProcessor.ThinByGrid(parameterDefinitions, onProgressUpdate);
                case ProcessStage.RangeFilter:
                    return RangeFilter.CreateRangeFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.SORFilter:
                    return SORFilterProcessor.CreateSORFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.NoiseFilter:
                    return NoiseFilterProcessor.CreateNoiseFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.IntensityFilter:
                    return IntensityFilterProcessor.CreateIntensityFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.ElevationFilter:
                    return ElevationFilterProcessor.CreateElevationFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.NormalSpaceFilter:
                    return NormalSpaceFilterProcessor.CreateNormalSpaceFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.UniformSpaceFilter:
                    return UniformSpaceFilterProcessor.CreateUniformSpaceFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.RadiusOutlierFilter:
                    return RadiusOutlierFilterProcessor.CreateRadiusOutlierFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.TransientFilter:
                    return TransientFilterProcessor.CreateTransientFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.TimeFilter:
                    return TimeFilterProcessor.CreateTimeFilter(parameterDefinitions, onProgressUpdate);
                case ProcessStage.EdgeFilter:
                    return EdgeFilterProcessor.CreateEdgeFilter(parameterDefinitions, onProgressUpdate);
                // Returning null instead of throwing lets the caller report the failure through
                // its errorMessage.
                default:
                    return null;
            }
        }
    }
}
