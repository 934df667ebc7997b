/*
 * Parses a pipeline JSON file and checks its shape. Each stage's members are turned into strings,
 * and the input path, the ordered stages and the output path are handed back through ref
 * parameters. Those outputs are assigned only after every entry has passed, so a false return
 * leaves the caller's values as they were and sets errorMessage. Stages keep the order of the JSON
 * array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GarviTor.Pipelines
{
    /// <summary>
    /// Reads a cleaning pipeline file: one JSON object whose "pipeline" array holds the input
    /// point cloud path (a string), then the stages in order, each an object with its stage id
    /// under "type" and its parameters as the other members, then the output path (a string).
    /// For example:
    /// { "pipeline": [ "in.las", { "type": "garvitor.filters.SOR", "neighbours": 8, "threshold": 1 }, "out.las" ] }
    /// Parameter values may be strings, numbers or booleans; they are handed on as text.
    /// </summary>
    public static class PipelineReader
    {
        /// <summary>
        /// A successful read replaces processes with a new list; nothing is appended to the
        /// caller's list.
        /// </summary>
        public static bool ReadPipelineFile(string jsonFilePath, ref string inputFile,
            ref List<KeyValuePair<string, Dictionary<string, string>>> processes, ref string outputFile, ref string errorMessage)
        {
            JsonDocument document;
            try
            {
                // A missing or unreadable file also lands in this catch, with the exception's
                // message included in the text.
                document = JsonDocument.Parse(File.ReadAllText(jsonFilePath));
            }
            catch (Exception e)
            {
                errorMessage = $"The pipeline file '{jsonFilePath}' is not valid JSON: {e.Message}";
                return false;
            }

            // The document is disposed at the end of this block. Its JsonElements cannot be read
            // after that, so every string is copied out inside.
            using (document)
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object ||
                    !document.RootElement.TryGetProperty("pipeline", out var pipeline) || pipeline.ValueKind != JsonValueKind.Array)
                {
                    errorMessage = "The pipeline file needs a \"pipeline\" array.";
                    return false;
                }

                // The entries are materialised into a list so the first and last can be indexed
                // directly.
                var entries = pipeline.EnumerateArray().ToList();
                // Two entries are enough: ["in.las", "out.las"] is accepted and yields an empty
                // stage list.
                if (entries.Count < 2 || entries[0].ValueKind != JsonValueKind.String || entries[entries.Count - 1].ValueKind != JsonValueKind.String)
                {
                    errorMessage = "The pipeline must start with the input file path and end with the output file path.";
                    return false;
                }

                var stages = new List<KeyValuePair<string, Dictionary<string, string>>>();
                // Only the middle entries are stages. The messages use i + 1, the entry's 1-based
                // position in the array, so the first stage is reported as entry 2.
                for (var i = 1; i < entries.Count - 1; i++)
                {
                    if (entries[i].ValueKind != JsonValueKind.Object)
                    {
                        errorMessage = $"Pipeline entry {i + 1} is not a stage object.";
                        return false;
                    }

                    string type = null;
                    var parameters = new Dictionary<string, string>();
                    foreach (var member in entries[i].EnumerateObject())
                    {
                        string value;
                        switch (member.Value.ValueKind)
                        {
                            case JsonValueKind.String:
                                value = member.Value.GetString();
                                break;
                            case JsonValueKind.Number:
                                // The raw JSON text is kept as written, so "1e3" or "0.50" reach
                                // the stage unchanged and no culture reformats them.
                                value = member.Value.GetRawText();
                                break;
                            case JsonValueKind.True:
                            case JsonValueKind.False:
                                // This yields "True" or "False", capitalised.
                                value = member.Value.GetBoolean().ToString(CultureInfo.InvariantCulture);
                                break;
                            // A null, array or nested object as a value stops the whole read.
                            default:
                                errorMessage = $"Pipeline entry {i + 1}: the value of \"{member.Name}\" must be a string, number or boolean.";
                                return false;
                        }

                        // "type" is matched case-sensitively and kept out of the parameters. If a
                        // member name repeats, the later value overwrites the earlier one.
                        if (member.Name == "type")
                        {
                            type = value;
                        }
                        else
                        {
                            parameters[member.Name] = value;
                        }
                    }

                    // A stage without "type", or with an empty one, is rejected.
                    if (string.IsNullOrEmpty(type))
                    {
                        errorMessage = $"Pipeline entry {i + 1} has no \"type\".";
                        return false;
                    }

                    // Stages form a list rather than a dictionary, so the same stage type may
                    // appear more than once.
                    stages.Add(new KeyValuePair<string, Dictionary<string, string>>(type, parameters));
                }

                // This is reached only after every stage has passed its checks.
                inputFile = entries[0].GetString();
                outputFile = entries[entries.Count - 1].GetString();
                processes = stages;
            }

            return true;
        }
    }
}
