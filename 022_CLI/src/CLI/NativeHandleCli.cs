/*
 * Owns a four-byte native allocation behind m_Instance, which nothing here assigns, and releases
 * it through Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

public class NativeHandleCli : ManagedFunction, IDisposable
{
	protected unsafe int* m_Instance;

	private unsafe void DestroyInstance()
	{
		int* instance = m_Instance;
		if (instance != null)
		{
			vc_cppcli_delete(instance, 4u);
			// Clearing it turns a repeated Dispose into a no-op; Dispose(false) frees the
			// allocation without clearing the pointer.
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		int* instance = m_Instance;
		if (instance != null)
		{
			vc_cppcli_delete(instance, 4u);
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
