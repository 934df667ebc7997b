using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLI;

/// <summary>
/// Owns an 8-byte native monitor that holds a script handle in its second 4-byte field.
/// </summary>
public class ScriptMonitoringCLI : ManagedFunction, IDisposable
{
	protected unsafe ScriptMonitoring* m_Instance;

	public unsafe ScriptMonitoringCLI()
	{
		m_Instance = vc_common_ScriptMonitor_ctor();
	}

	private unsafe uint Handle => (uint)(*(int*)((nint)m_Instance + 4));

	/// <summary>
	/// Reads a .scr script; throws InvalidDataException, naming the line, when a line cannot be read.
	/// </summary>
	public unsafe bool load(string filename)
	{
		bool result = vc_common_ScriptMonitor_load(Handle, filename);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe List<Script> getScript()
	{
		List<Script> result = new List<Script>(Scripts(Handle));
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Numbers the commands in order, keeps them and writes them to filename; a file that cannot be
	/// written throws the write's exception.
	/// </summary>
	public unsafe bool updateAndSave(List<Script> scripts, string filename)
	{
		bool result = vc_common_ScriptMonitor_updateAndSave(Handle, scripts, filename);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// The sequence files the commands use, each once: the argument of a sequence acquisition,
	/// the first word of a full-wave sequence's argument, and a command's own sequence file.
	/// </summary>
	public unsafe List<string> getListSequenceFilename()
	{
		List<string> result = new List<string>();
		foreach (Script script in Scripts(Handle))
		{
			string filename = script.TypeOfScript == ETypeOfScript.StartSequenceAcq ? script.Arg1 : script.TypeOfScript == ETypeOfScript.FullwaveSequence ? script.Arg1.Split(' ')[0] : null;
			foreach (string name in new[] { filename, script.SequenceFilename })
			{
				if (!string.IsNullOrEmpty(name) && !result.Contains(name))
				{
					result.Add(name);
				}
			}
		}
		GC.KeepAlive(this);
		return result;
	}

	private unsafe void DestroyInstance()
	{
		ScriptMonitoring* instance = m_Instance;
		if (instance != null)
		{
			// The handle at byte 4 has to be read and freed before the block is deleted, because
			// it cannot be read afterwards.
			uint handle = (uint)(*(int*)((nint)instance + 4));
			// A handle of 0 means none was ever allocated, so no free call is made.
			if (handle != 0)
			{
				vc_common_ScriptMonitor_free(handle);
			}
			vc_cppcli_delete(instance, 8u);
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		ScriptMonitoring* instance = m_Instance;
		if (instance != null)
		{
			uint handle = (uint)(*(int*)((nint)instance + 4));
			if (handle != 0)
			{
				vc_common_ScriptMonitor_free(handle);
			}
			vc_cppcli_delete(instance, 8u);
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
