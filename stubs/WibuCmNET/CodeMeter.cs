// Stand-in for WibuCmNET, the .NET binding of the WIBU CodeMeter licence runtime that
// GarviTor.Licensing asks for product licences. There is no CodeMeter runtime, licence container
// or licence here: every access is refused with a runtime error, so no licence is ever granted.
using System;

namespace WIBU.CodeMeter
{
    /// <summary>A handle to an accessed licence entry.</summary>
    public class HCMSysEntry
    {
    }

    /// <summary>What a licence access asks for.</summary>
    public class CMACCESS2
    {
        public uint ProductCode;
        /// <summary>Folder of a file-based licence store; null for the default.</summary>
        public string LicenceStorePath;
    }

    /// <summary>Licence entry data read from an accessed entry.</summary>
    public class CMENTRYINFO
    {
        public DateTime? ExpirationTime;
        public DateTime? MaintenancePeriodEnd;
    }

    public static class Api
    {
        public const uint CMERROR_NO_ERROR = 0;
        public const uint CMERROR_ENTRY_NOT_FOUND = 200;

        [ThreadStatic]
        private static uint s_LastErrorCode;

        /// <summary>Always refuses: returns null and sets the last error.</summary>
        public static HCMSysEntry CmAccess2(CMACCESS2 access)
        {
            s_LastErrorCode = CMERROR_ENTRY_NOT_FOUND;
            return null;
        }

        public static bool CmGetInfo(HCMSysEntry entry, out CMENTRYINFO info)
        {
            info = null;
            s_LastErrorCode = CMERROR_ENTRY_NOT_FOUND;
            return false;
        }

        public static void CmRelease(HCMSysEntry entry)
        {
        }

        public static string CmGetLastErrorText() =>
            s_LastErrorCode == CMERROR_NO_ERROR
                ? "No error."
                : $"CodeMeter error {s_LastErrorCode}: no licence entry found (this build holds only a stand-in for the CodeMeter runtime, which grants no licence).";
    }
}
