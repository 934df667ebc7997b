using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GarviTor.Classifiers;
using GarviTor.Spatial;
using Xunit;

namespace GarviTor.Tests
{
    /// <summary>
    /// Runs a cleaning stage behind its licence check: the protected DoProcessing(ref T, out string)
    /// that the public, licence-checked DoProcessing guards.
    /// </summary>
    internal static class StageTestHelpers
    {
        public static bool RunBehindLicence(LicensedClassifier<PointCloudData> stage, ref PointCloudData data, out string errorMessage)
        {
            var method = typeof(LicensedClassifier<PointCloudData>).GetMethod("DoProcessing", BindingFlags.Instance | BindingFlags.NonPublic,
                new[] { typeof(PointCloudData).MakeByRefType(), typeof(string).MakeByRefType() });
            var arguments = new object[] { data, null };
            var result = (bool)method.Invoke(stage, arguments);
            data = (PointCloudData)arguments[0];
            errorMessage = (string)arguments[1];
            return result;
        }

        /// <summary>
        /// Every point active, then the stage's ignored classifications moved to the excluded list,
        /// as the cleaning pipeline does before a stage runs.
        /// </summary>
        public static Classifier CreateClassifier(byte[] classifications, Dictionary<string, string> stageParameters)
        {
            var count = classifications.Length;
            var classifier = new Classifier(classifications, Enumerable.Range(0, count).ToArray(), count, new int[0], 0);
            classifier.UpdateExcludedIndicesByClassification(null, ClassifierParameters.GetIgnoredClassifications(stageParameters), null);
            return classifier;
        }

        /// <summary>Runs the test on a machine whose decimal separator is a comma.</summary>
        public static void OnACommaDecimalMachine(Action test)
        {
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                test();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        public static int[] Active(Classifier classifier) => classifier.ActiveIndices.Take(classifier.ActiveIndicesCount).ToArray();

        public static PointCloudData Cloud(params (double X, double Y, double Z)[] points) => new PointCloudData
        {
            XValues = points.Select(p => p.X).ToArray(),
            YValues = points.Select(p => p.Y).ToArray(),
            ZValues = points.Select(p => p.Z).ToArray()
        };

        /// <summary>
        /// Runs the stage behind its licence on a cloud whose points all have class 0, and gives
        /// the active indices and classifications after it.
        /// </summary>
        public static (int[] Active, byte[] Classes) Run(LicensedClassifier<PointCloudData> stage, PointCloudData data, Dictionary<string, string> parameters)
        {
            var classifier = CreateClassifier(new byte[data.XValues.Length], parameters);
            stage.SetClassifier(classifier);
            Assert.True(RunBehindLicence(stage, ref data, out var error), error);
            return (Active(classifier), classifier.Classifications);
        }
    }
}
