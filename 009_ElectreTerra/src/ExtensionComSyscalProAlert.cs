/*
 * Gives the localized message for an Alert value. None and DeviceVersionTooOld map to Resources
 * text, and any other value throws ArgumentException.
 */
using ElectreTerraSequencer.Services.Enums.ComSyscalPro;
using Electre_Terra.Properties;
using System;

namespace Electre_Terra
{
    public class ExtensionComSyscalProAlert
    {
        public static string ToString(Alert alert)
        {
            switch (alert)
            {
                case Alert.None: return Resources.None;
                case Alert.DeviceVersionTooOld: return Resources.DeviceVersionTooOld;
                default: throw new ArgumentException();
            }
        }
    }
}
