/*
 * Owns a 32-byte native TerraDevice behind m_Instance. Disposal runs the native destructor,
 * deletes the memory and clears the pointer, and GetInstance lends out the raw pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

public partial class TerraDeviceCli2 : ManagedFunction, IDisposable
{
	protected unsafe TerraDevice* m_Instance;

	private unsafe void DestroyInstance()
	{
		TerraDevice* instance = m_Instance;
		if (instance != null)
		{
			electretomo960_TerraDevice__dtor(instance);
			vc_cppcli_delete(instance, 32u);
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	private unsafe void FinalizeInstance()
	{
		// Reuses the dispose path, so Dispose(false) also clears the pointer.
		DestroyInstance();
	}

	public unsafe TerraDevice* GetInstance()
	{
		return m_Instance;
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
