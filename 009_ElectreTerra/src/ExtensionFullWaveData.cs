using Electre_Terra.Properties;
using System;

namespace Electre_Terra
{
    /// <summary>
    /// Gives localised labels for the fullwave recording modes.
    /// </summary>
    public class ExtensionFullWaveData
    {
        /// <summary>
        /// Converts a fullwave acquisition mode into a string corresponding to the selected language.
        /// </summary>
        /// <param name="eFullWaveData"> The fullwave acquisition mode to convert into a string. </param>
        /// <returns> The string corresponding to the given fullwave acquisition mode (in the selected language). </returns>
        public static string ToString(CLI.EFullWaveDataCLI eFullWaveData)
        {
            switch (eFullWaveData)
            {
                case CLI.EFullWaveDataCLI.NotRecorded: return Resources.NotRecorded;
                case CLI.EFullWaveDataCLI.Recorded: return Resources.Recorded;
                case CLI.EFullWaveDataCLI.RecordedWithCurrent: return Resources.RecordedWithCurrent;
                // Any value without a label throws ArgumentException, so a new mode needs both a
                // case and a resource string.
                default: throw new ArgumentException();
            }
        }
    }
}
