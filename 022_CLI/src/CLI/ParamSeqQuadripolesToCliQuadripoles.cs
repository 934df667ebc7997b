/*
 * Bundles the inputs for turning native quadripole records into QuadripoleCLI objects; the
 * pointers and the list are stored as given, not copied.
 */
using System.Collections.Generic;

namespace CLI;

public class ParamSeqQuadripolesToCliQuadripoles
{
	public int m_firstId;

	public int m_nbElements;

	public unsafe Native.QuadripoleRange* m_quadripoles;

	public unsafe TGrid* m_gridElectrode;

	public ElectrodeDisposition m_electrodeDisposition;

	public CancelProgressCallbackCli m_progress;

	public List<QuadripoleCLI> m_list;

	public unsafe ParamSeqQuadripolesToCliQuadripoles(int firstId, int nbElements, Native.QuadripoleRange* quadripoles, TGrid* gridElectrode, ElectrodeDisposition* electrodeDisposition, CancelProgressCallbackCli progress, List<QuadripoleCLI> list)
	{
		m_firstId = firstId;
		m_nbElements = nbElements;
		m_quadripoles = quadripoles;
		m_gridElectrode = gridElectrode;
		// Reads a single byte, so the disposition is captured now and later changes behind the
		// pointer are not seen.
		m_electrodeDisposition = (ElectrodeDisposition)(*(byte*)electrodeDisposition);
		m_progress = progress;
		m_list = list;
	}
}
