/*
 * Owns a 64-byte native Txt file object behind m_Instance and releases it through Dispose. Only
 * Dispose(true) clears the pointer, so repeating it does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

public class TxtFileCli : ManagedFunction, IDisposable
{
	protected unsafe sequence.@file.Txt* m_Instance;

	private unsafe void DestroyInstance()
	{
		sequence.@file.Txt* instance = m_Instance;
		if (instance != null)
		{
			// The native Free runs before the delete, while the object still exists.
			sequence_file_Txt_Free(instance);
			vc_cppcli_delete(instance, 64u);
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		sequence.@file.Txt* instance = m_Instance;
		if (instance != null)
		{
			sequence_file_Txt_Free(instance);
			vc_cppcli_delete(instance, 64u);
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
