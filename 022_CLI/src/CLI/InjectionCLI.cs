using System.Collections.Generic;
using System;

namespace CLI;

/// <summary>
/// One current pair A/B and the M/N pairs measured with it, one inner list per injection.
/// </summary>
public class InjectionCLI
{
	private int m_idElectrodeA;

	private int m_idElectrodeB;

	private List<List<Tuple<int, int>>> m_listMN;

	public int IdElectrodeA => m_idElectrodeA;

	public int IdElectrodeB => m_idElectrodeB;

	public List<List<Tuple<int, int>>> ListMN => m_listMN;

	public InjectionCLI(int idElectrodeA, int idElectrodeB, List<List<Tuple<int, int>>> listMN)
	{
		m_idElectrodeA = idElectrodeA;
		m_idElectrodeB = idElectrodeB;
		m_listMN = listMN;
	}
}
