/*
 * Reads one T from a JSON file and writes one T back, with both methods sharing one options object
 * so that a file written here reads back the same way. That object writes indented output, matches
 * property names regardless of case, leaves out null properties and writes enums by name. Neither
 * method throws on failure: ReadFromFile returns null and WriteToFile returns false. In both cases
 * errorMessage says why, and it is empty on success.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GarviTor.General.JsonUtilities
{
    /// <summary>
    /// Reads and writes one object of type T as an indented JSON file; enums are written by name.
    /// </summary>
    public static class JsonFileIO<T> where T : class
    {
        /// <summary>
        /// Because null properties are left out on write, reading that file back leaves those
        /// properties at whatever T's initializers give them. A key spelled "forwardlens" still
        /// fills ForwardLens.
        /// </summary>
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            WriteIndented = true,
            PropertyNameCaseInsensitive = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters = { new JsonStringEnumConverter() }
        };

        /// <summary>
        /// Returns null, with errorMessage set, when the file cannot be read as a T.
        /// </summary>
        public static T ReadFromFile(string filePath, string fileDescription, out string errorMessage)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                errorMessage = $"The {fileDescription} file does not exist: {filePath}";
                return null;
            }
            try
            {
                // A file whose whole content is the JSON literal null deserializes to null and is
                // handled next. Empty or malformed text throws instead and lands in the catch
                // below.
                var value = JsonSerializer.Deserialize<T>(File.ReadAllText(filePath), Options);
                if (value == null)
                {
                    errorMessage = $"The {fileDescription} file is empty: {filePath}";
                    return null;
                }
                errorMessage = string.Empty;
                return value;
            }
            catch (Exception ex)
            {
                // This covers I/O errors such as access denied as well as JSON errors; only the
                // exception's message is kept.
                errorMessage = $"Unable to read the {fileDescription} file: {ex.Message}";
                return null;
            }
        }

        public static bool WriteToFile(string filePath, T value, string fileDescription, out string errorMessage)
        {
            try
            {
                // Serializing a null value writes the text null, which ReadFromFile later reports
                // as an empty file. An existing file at the path is overwritten.
                File.WriteAllText(filePath, JsonSerializer.Serialize(value, Options));
            }
            catch (Exception ex)
            {
                errorMessage = $"Unable to write the {fileDescription} file: {ex.Message}";
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }
    }
}
