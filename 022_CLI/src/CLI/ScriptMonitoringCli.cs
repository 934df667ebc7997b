using System;
using System.Runtime.InteropServices;

namespace CLI;

/// <summary>
/// Owns an 8-byte native monitor that holds a script handle in its second 4-byte field.
/// </summary>
public class ScriptMonitoringCli : ManagedFunction, IDisposable
{
	protected unsafe ScriptMonitoring* m_Instance;

	private unsafe void DestroyInstance()
	{
		ScriptMonitoring* instance = m_Instance;
		if (instance != null)
		{
			ScriptMonitoring* ptr = instance;
			// The handle at byte 4 has to be read and freed before the block is deleted, because
			// it cannot be read afterwards.
			uint num = (uint)(*(int*)((nint)ptr + 4));
			// A handle of 0 means none was ever allocated, so no free call is made.
			if (num != 0)
			{
				vc_common_ScriptMonitor_free(num);
			}
			vc_cppcli_delete(ptr, 8u);
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		ScriptMonitoring* instance = m_Instance;
		if (instance != null)
		{
			ScriptMonitoring* ptr = instance;
			uint num = (uint)(*(int*)((nint)ptr + 4));
			if (num != 0)
			{
				vc_common_ScriptMonitor_free(num);
			}
			vc_cppcli_delete(ptr, 8u);
		}
		GC.KeepAlive(this);
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			DestroyInstance();
		}
		else
		{
			FinalizeInstance();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
