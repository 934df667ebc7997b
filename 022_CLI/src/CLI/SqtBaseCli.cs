/*
 * Owns a 624-byte native Sqt object behind m_Instance. Dispose runs the object's native destructor
 * and then deletes the memory. GetInstance lends out the raw pointer without giving up ownership.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

public class SqtBaseCli : ManagedFunction, IDisposable
{
	protected unsafe SqtNative* m_Instance;

	private unsafe void DestroyInstance()
	{
		SqtNative* instance = m_Instance;
		if (instance != null)
		{
			// The pointer is cleared before the destructor runs, so from then on GetInstance
			// returns null.
			m_Instance = null;
			electretomo_Sqt_dtor(instance);
			vc_cppcli_delete(instance, 624u);
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		SqtNative* instance = m_Instance;
		if (instance != null)
		{
			electretomo_Sqt_dtor(instance);
			vc_cppcli_delete(instance, 624u);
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

	public unsafe SqtNative* GetInstance()
	{
		return m_Instance;
	}
}
