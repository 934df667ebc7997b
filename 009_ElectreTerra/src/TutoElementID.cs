/*
 * Fixed string identifiers for UI elements. Callers compare the string values, not the field
 * names, and some of the two differ.
 */
namespace Electre_Terra
{
    /// <summary>
    /// static readonly rather than const, so other assemblies read these values at run time instead
    /// of copying them in at compile time.
    /// </summary>
    public static class TutoElementID
    {
        public static readonly string Menu2D = "Menu2D";
        public static readonly string Menu3D = "Menu3D";
        public static readonly string MenuMonitoring = "MenuMonitoring";
        public static readonly string GroupBoxTypeOfMeasurement = "GroupBoxTypeOfMeasurement";
        /// <summary>
        /// The field names put X before Grid, but the values put Grid before X (for example,
        /// "EditGridXSize"), so anything matching these must use the values.
        /// </summary>
        public static readonly string EditXGridSize = "EditGridXSize";
        public static readonly string EditXGridOffset = "EditGridXOffset";
        public static readonly string EditXGridSpacing = "EditGridXSpacing";
        public static readonly string RadioAutoGridElectrode = "RadioAutoGridElectrode";
        public static readonly string ButtonCreateGridElectrode = "ButtonCreateGridElectrode";
        public static readonly string TabConfiguration = "TabConfiguration";
        public static readonly string SelectElArray = "SelectElArray"; 
        public static readonly string ResistivityPreset = "ResistivityPreset";
        public static readonly string CreateSequence = "CreateSequence";
        public static readonly string SaveSequenceResumePopup = "SaveSequenceResumePopup";
        public static readonly string CloseResumePopup = "CloseResumePopup";
    }
}
