/*
 * Allocates a 16-byte native block holding a cancel byte at offset 0, a 32-bit position at offset
 * 4 and a weak GCHandle to this wrapper at offset 8, so native code given the pointer from
 * GetInstance can reach the managed object. Dispose or the finalizer frees the handle and then the
 * block.
 */
using System;
using System.Runtime.InteropServices;

namespace CLI;

/// <summary>
/// Owns a 16-byte native progress callback: the native computation writes the position and
/// reads the cancel flag; each change of position raises ProgressUpdated.
/// </summary>
public class CancelProgressCallbackCli : ManagedFunction, IDisposable
{
	protected unsafe CancelProgressCallback* m_Instance;

	public event EventHandler<int> ProgressUpdated;

	public unsafe CancelProgressCallbackCli()
	{
		m_Instance = (CancelProgressCallback*)New(16);
		// A weak handle does not keep the wrapper alive, so callers must hold a reference while
		// native code uses it.
		P(m_Instance, 8) = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
	}

	~CancelProgressCallbackCli()
	{
		Dispose(disposing: false);
	}

	public unsafe bool Cancel
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return B(m_Instance, 0) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			B(m_Instance, 0) = (byte)(value ? 1 : 0);
		}
	}

	public unsafe int PosPercent => I(m_Instance, 4);

	public unsafe CancelProgressCallback* GetInstance()
	{
		return m_Instance;
	}

	internal void OnProgressUpdated(int position)
	{
		ProgressUpdated?.Invoke(this, position);
	}

	protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (m_Instance != null)
		{
			GCHandle.FromIntPtr(P(m_Instance, 8)).Free();
			vc_cppcli_delete(m_Instance, 16u);
			// Nulling the pointer makes a repeated Dispose a no-op.
			m_Instance = null;
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
