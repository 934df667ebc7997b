using System;
using System.Runtime.InteropServices;

namespace CLI;

/// <summary>
/// Thin front end over the native log registry singleton; it holds no state of its own.
/// </summary>
public class Logger : ManagedFunction
{
	public Logger()
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool has_log()
	{
		// Asks the process-wide registry instance, so every Logger gives the same answer.
		bool result = vc_ElectreTerraLog_registry_has_log(vc_ElectreTerraLog_registry_get_instance());
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Takes the oldest message off the registry; null when there is none.
	/// </summary>
	public unsafe Tuple<DateTime, Tuple<SeverityLogger, string>> pop_log()
	{
		Tuple<DateTime, Tuple<SeverityLogger, string>> result = vc_ElectreTerraLog_registry_pop_log(vc_ElectreTerraLog_registry_get_instance());
		GC.KeepAlive(this);
		return result;
	}
}
