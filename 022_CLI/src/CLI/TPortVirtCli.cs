/*
 * Holds a native port pointer that CreateUsbInstance fills through the native USB constructor;
 * Dispose closes and frees the port, then nulls the pointer so a later Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

/// <summary>
/// Owns a native communication port; the USB one is the only kind ElectreTerra creates.
/// </summary>
public class TPortVirtCli : ManagedFunction, IDisposable
{
	protected unsafe TPortVirt* m_Instance;

	public unsafe TPortVirtCli(TPortVirt* port)
	{
		m_Instance = port;
	}

	public static unsafe TPortVirtCli CreateUsbInstance()
	{
		return new TPortUsbCli(vc_TPortUSB_ctor());
	}

	public unsafe TPortVirt* GetInstance()
	{
		return m_Instance;
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (m_Instance != null)
		{
			// The port is closed before its 16-byte object is freed, since closing needs the
			// object.
			vc_TPortVirt_Close(m_Instance);
			vc_cppcli_delete(m_Instance, 16u);
			m_Instance = null;
		}
		GC.KeepAlive(this);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
