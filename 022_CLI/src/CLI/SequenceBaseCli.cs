/*
 * Owns a 192-byte native sequence behind m_Instance and releases it through Dispose. Both release
 * paths run the native destructor and then delete the memory. Only Dispose(true) clears the
 * pointer, so a second Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

public class SequenceBaseCli : ManagedFunction, IDisposable
{
	protected unsafe Sequence* m_Instance;

	private unsafe void DestroyInstance()
	{
		Sequence* instance = m_Instance;
		if (instance != null)
		{
			// The destructor runs before the delete because the object must still exist while it
			// is torn down.
			electretomo960_Sequence__dtor(instance);
			vc_cppcli_delete(instance, 192u);
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		Sequence* instance = m_Instance;
		if (instance != null)
		{
			electretomo960_Sequence__dtor(instance);
			vc_cppcli_delete(instance, 192u);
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
