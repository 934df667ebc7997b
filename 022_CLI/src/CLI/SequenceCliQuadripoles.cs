using System;
using System.Collections.Generic;

namespace CLI;

public partial class SequenceCLI
{
	/// <summary>
	/// Owns the native sequence behind a roll-along handle.
	/// </summary>
	public unsafe SequenceCLI(uint handle)
	{
		m_Instance = (Sequence*)vc_handle_get(handle);
	}

	/// <summary>
	/// Wraps a sequence owned elsewhere (a device); the wrapper must not outlive it.
	/// </summary>
	internal unsafe SequenceCLI(Sequence* sequence)
	{
		m_Instance = sequence;
	}

	public unsafe Sequence* GetInstance()
	{
		return m_Instance;
	}

	public unsafe InjectionsCLI ListInjections => new InjectionsCLI((Injections*)((nint)m_Instance + 184));

	public List<QuadripoleCLI> Quadripoles => GetQuadripoles(new CancelProgressCallbackCli());

	/// <summary>
	/// Reads the quadripole store at byte 136 as begin and end pointers of 28-byte records.
	/// </summary>
	public unsafe List<QuadripoleCLI> GetQuadripoles(CancelProgressCallbackCli progress)
	{
		List<QuadripoleCLI> list = new List<QuadripoleCLI>();
		ElectrodeDisposition electrodeDisposition = electretomo960_Sequence_EDisposition(m_Instance);
		Native.QuadripoleRange* quadripoles = (Native.QuadripoleRange*)((nint)m_Instance + 136);
		int count = (*(int*)((nint)quadripoles + 4) - *(int*)quadripoles) / 28;
		for (int i = 0; i < count && !progress.Cancel; i++)
		{
			list.Add(SeqQuadripoleToCliQuadripole(i, (Sequence.TQuadripole*)(*(byte**)quadripoles + i * 28), (TGrid*)((nint)m_Instance + 20), electrodeDisposition, progress));
		}
		GC.KeepAlive(this);
		return list;
	}

	/// <summary>
	/// The grid is the one embedded at byte 20 of its sequence, whose electrodes at infinity take
	/// part in the geometric factor.
	/// </summary>
	public static unsafe QuadripoleCLI SeqQuadripoleToCliQuadripole(int id, Sequence.TQuadripole* quadripole, TGrid* gridElectrode, ElectrodeDisposition electrodeDisposition, CancelProgressCallbackCli progress)
	{
		Sequence.TQuadripole q = *quadripole;
		GridModel grid = Grid(gridElectrode);
		SequenceModel sequence = Seq((byte*)gridElectrode - 20);
		double[] mid = MidPoint(grid, sequence, q);
		return new QuadripoleCLI(id, q.A, q.B, q.M, q.N, q.SpacingCoef, q.Level, q.Depth, KFactor(grid, sequence, q), mid[0], mid[1], mid[2]);
	}
}
