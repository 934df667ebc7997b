/*
 * Holds the options for a classification step and fills them from key-value entries read from a
 * processing file: a list of class numbers to ignore, whether rejected points are removed or
 * reclassified, and the class given to reclassified points. Each entry is checked and applied on
 * its own, returning false with a message when the key is unknown or the value does not parse.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GarviTor.General.Extensions;

namespace GarviTor.Classifiers
{
    public class ClassifierParameters
    {
        /// <summary>
        /// Null until an ignoredClassifications entry is applied.
        /// </summary>
        public byte[] ClassificationsIgnored { get; set; }
        public RejectPointHandling RejectPointMethod { get; set; }

        /// <summary>
        /// Used when the file has no removedClassification entry.
        /// </summary>
        public byte ReclassificationValue { get; set; } = 7;

        /// <summary>
        /// Applies one file entry; a failed entry leaves its property unchanged. Keys are matched
        /// exactly, including case.
        /// </summary>
        public bool SetParameterFromFileStrings(KeyValuePair<string, string> fileStringPair, ref string errorMessage)
        {
            errorMessage = "";
            if (string.IsNullOrEmpty(fileStringPair.Key) || string.IsNullOrEmpty(fileStringPair.Value))
            {
                errorMessage = "Processing file entry cannot be empty.";
                return false;
            }

            switch (fileStringPair.Key)
            {
                case s_IgnoredClassifications:
                    if (!GetIgnoredClassifications(fileStringPair.Value, out var classifications, out errorMessage))
                    {
                        return false;
                    }

                    ClassificationsIgnored = classifications;
                    break;
                case "classifyOrRemove":
                    // Stays Classify unless the text converts; the property is assigned only on
                    // success.
                    var handling = RejectPointHandling.Classify;
                    if (!fileStringPair.Value.EnumValueFromDescription(ref handling))
                    {
                        errorMessage = "Invalid Classify or Remove value.";
                        return false;
                    }

                    RejectPointMethod = handling;
                    break;
                case "removedClassification":
                    // Must be a whole number from 0 to 255.
                    if (!byte.TryParse(fileStringPair.Value, out var removedClassification))
                    {
                        errorMessage = "Invalid reclassification value.";
                        return false;
                    }

                    ReclassificationValue = removedClassification;
                    break;
                default:
                    errorMessage = "Unrecognised identifier in processing file.";
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Splits on commas, skipping empty pieces, and parses each as a byte; one bad piece fails
        /// the whole list and leaves classifications null. Duplicates are dropped keeping first
        /// occurrences, so "2,7,,2" gives 2, 7.
        /// </summary>
        private static bool GetIgnoredClassifications(string classificationsList, out byte[] classifications, out string errorMessage)
        {
            errorMessage = "";
            classifications = null;
            var parameterValues = classificationsList.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
            if (parameterValues == null || parameterValues.Length < 1)
            {
                errorMessage = "Classification to ignore value is invalid.";
                return false;
            }
            classifications = new byte[parameterValues.Length];
            for (var index = 0; index < parameterValues.Length; index++)
            {
                if (!byte.TryParse(parameterValues[index], out var classification))
                {
                    errorMessage = "Classification to ignore value is invalid.";
                    classifications = null;
                    return false;
                }
                classifications[index] = classification;
            }

            classifications = classifications.Distinct().ToArray();
            return true;
        }

        /// <summary>
        /// Reads only the ignored-classifications entry from a full set of pairs; returns null when
        /// the key is absent or its value does not parse, with the error text discarded.
        /// </summary>
        public static byte[] GetIgnoredClassifications(Dictionary<string, string> parameterPairs)
        {
            byte[] classificationsIgnored = null;
            if (parameterPairs.ContainsKey(s_IgnoredClassifications))
            {
                GetIgnoredClassifications(parameterPairs[s_IgnoredClassifications], out classificationsIgnored, out _);
            }

            return classificationsIgnored;
        }

        private const string s_IgnoredClassifications = "ignoredClassifications";
    }

    /// <summary>
    /// Remove drops rejected points from the active list; Classify keeps them and gives them
    /// ReclassificationValue.
    /// </summary>
    public enum RejectPointHandling
    {
        [Description("Remove")]
        Remove,
        [Description("Classify")]
        Classify
    }
}
