/*
 * Exposes a native sequence to managed callers: its electrode grid, level grid, quadripole list
 * and survey settings. Most members read or write the native object directly at fixed byte offsets
 * from m_Instance (20 grid, 128 level grid, 136 quadripole storage, 148 array type, 152 to 181
 * counts and flags), so these offsets must match the native layout exactly. Other members forward
 * to electretomo960 functions, followed by GC.KeepAlive(this). The Grid and LevelGrid getters
 * return wrappers around memory inside the sequence, valid only while the sequence lives. The
 * WithoutOpti values exist only in managed fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLI;

public partial class SequenceCLI : SequenceBaseCli
{
	/// <summary>
	/// Managed-only counts, never written to the native sequence; they stay at zero until a caller
	/// sets them.
	/// </summary>
	private int m_nbQuadripoleWithoutOpti;

	private int m_nbInjectionWithoutOpti;

	private int m_nbChannelUsedWithoutOpti;

	/// <summary>
	/// A boxed value that is null until set; the type of the boxed value is up to the caller.
	/// </summary>
	private ValueType m_estimatedAcqTimeWithoutOpti;

	public unsafe GridCLI Grid
	{
		get
		{
			TGrid* instance = (TGrid*)((nint)m_Instance + 20);
			return new GridCLI(instance);
		}
		set
		{
			TGrid* rhs = value.GetInstance();
			electretomo960_Sequence_set_Grid((TGrid*)((nint)m_Instance + 20), rhs);
			GC.KeepAlive(this);
		}
	}

	public unsafe LevelGridCLI LevelGrid
	{
		get
		{
			LevelGrid* instance = (LevelGrid*)((nint)m_Instance + 128);
			return new LevelGridCLI(instance);
		}
		set
		{
			LevelGrid* rhs = value.GetInstance();
			electretomo960_Sequence_set_LevelGrid((LevelGrid*)((nint)m_Instance + 128), rhs);
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Same fixed constants as LevelGridCLI.
	/// </summary>
	public int MaxLevelBySpacing => 255;

	public int MaxCoefSpacing => 64;

	public unsafe double MaxInvDepthX
	{
		get
		{
			double result = electretomo960_InvSequence_MaxInvDepthX(m_Instance);
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe double MaxInvDepthYOrZ
	{
		get
		{
			double result = electretomo960_InvSequence_MaxInvDepthYOrZ(m_Instance);
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe int NbQuadripole
	{
		get
		{
			Native.QuadStorage* ptr = (Native.QuadStorage*)((nint)m_Instance + 136);
			// The storage holds begin and end pointers at +0 and +4, and each record is 28 bytes.
			// Begin 1000 and end 1280 give (1280 - 1000) / 28 = 10; an empty list gives 0.
			int result = (*(int*)((nint)ptr + 4) - *(int*)ptr) / 28;
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe int NbLevel
	{
		get
		{
			uint result = electretomo960_GridLevel_NbLevels((LevelGrid*)((nint)m_Instance + 128));
			GC.KeepAlive(this);
			return (int)result;
		}
	}

	/// <summary>
	/// Read straight from native memory with no native call, so no KeepAlive follows.
	/// </summary>
	public unsafe int NbInjection => *(int*)((nint)m_Instance + 152);

	public unsafe int NbChannelUsed => *(int*)((nint)m_Instance + 156);

	public unsafe EElArray ElArray
	{
		get
		{
			return (EElArray)(*(int*)((nint)m_Instance + 148));
		}
		set
		{
			*(int*)((nint)m_Instance + 148) = (int)value;
		}
	}

	/// <summary>
	/// The setter stores 1 or 0 in the single byte at +160; the getter treats any nonzero byte as
	/// true.
	/// </summary>
	public unsafe bool AllowOptimization
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*)((nint)m_Instance + 160) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*)((nint)m_Instance + 160) = ((value && true) ? ((byte)1) : ((byte)0));
		}
	}

	/// <summary>
	/// AllowGapfiller at +168 and DeletePolarizationEffect at +169 are adjacent bytes, so each must
	/// be written as exactly one byte.
	/// </summary>
	public unsafe bool AllowGapfiller
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*)((nint)m_Instance + 168) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*)((nint)m_Instance + 168) = ((value && true) ? ((byte)1) : ((byte)0));
		}
	}

	public unsafe bool DeletePolarizationEffect
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*)((nint)m_Instance + 169) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*)((nint)m_Instance + 169) = ((value && true) ? ((byte)1) : ((byte)0));
		}
	}

	public unsafe bool SwapABMN
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*)((nint)m_Instance + 181) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*)((nint)m_Instance + 181) = ((value && true) ? ((byte)1) : ((byte)0));
		}
	}

	/// <summary>
	/// The getter and the setter call different native functions.
	/// </summary>
	public unsafe int MaxNbChannel
	{
		get
		{
			uint result = electretomo960_EstimateSequence_NbChannelsMax(m_Instance);
			GC.KeepAlive(this);
			return (int)result;
		}
		set
		{
			electretomo960_EstimateEvaluationPositionToDepth_MaxNbChannel(m_Instance, (uint)value);
			GC.KeepAlive(this);
		}
	}

	public unsafe double MaxReportX
	{
		get
		{
			Sequence* ptr = m_Instance;
			LevelGrid* instance = (LevelGrid*)((nint)ptr + 128);
			// Combines the embedded grid's measurement type, X spacing and X node count with the
			// array type at +148, then passes them to the level grid's MaxReportPointX.
			ETypeOfMeasurement typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement((TGrid*)((nint)ptr + 20));
			double xGridSpacing = electretomo960_GridElectrodeModifiable_XGridSpacing((TGrid*)((nint)m_Instance + 20));
			int xGridSize = electretomo960_GridElectrodeModifiable_XNoGridSize((TGrid*)((nint)m_Instance + 20));
			int arrayType = *(int*)((nint)m_Instance + 148);
			double result = electretomo960_GridLevel_MaxReportPointX(instance, (EElectArrayType)arrayType, xGridSize, xGridSpacing, typeOfMeasurement);
			GC.KeepAlive(this);
			return result;
		}
	}

	public unsafe double MaxReportYZ
	{
		get
		{
			// Borehole surveys use the Z axis's spacing and size, and all others use the Y axis's;
			// both branches then make the same level grid call.
			if (electretomo960_GridElectrode_TypeOfMeasurement((TGrid*)((nint)m_Instance + 20)) == ETypeOfMeasurement.Borehole)
			{
				Sequence* boreholePtr = m_Instance;
				LevelGrid* boreholeInstance = (LevelGrid*)((nint)boreholePtr + 128);
				ETypeOfMeasurement boreholeTypeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement((TGrid*)((nint)boreholePtr + 20));
				double zGridSpacing = electretomo960_GridElectrodeModifiable_ZGridSpacing((TGrid*)((nint)m_Instance + 20));
				int zGridSize = electretomo960_GridElectrodeModifiable_ZNoGridSize((TGrid*)((nint)m_Instance + 20));
				int boreholeArrayType = *(int*)((nint)m_Instance + 148);
				double boreholeResult = electretomo960_GridLevel_MaxReportPointYZ(boreholeInstance, (EElectArrayType)boreholeArrayType, zGridSize, zGridSpacing, boreholeTypeOfMeasurement);
				GC.KeepAlive(this);
				return boreholeResult;
			}
			Sequence* ptr = m_Instance;
			LevelGrid* instance = (LevelGrid*)((nint)ptr + 128);
			ETypeOfMeasurement typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement((TGrid*)((nint)ptr + 20));
			double yGridSpacing = electretomo960_GridElectrodeModifiable_YGridSpacing((TGrid*)((nint)m_Instance + 20));
			int yGridSize = electretomo960_GridElectrodeModifiable_YNoGridSize((TGrid*)((nint)m_Instance + 20));
			int arrayType = *(int*)((nint)m_Instance + 148);
			double result = electretomo960_GridLevel_MaxReportPointYZ(instance, (EElectArrayType)arrayType, yGridSize, yGridSpacing, typeOfMeasurement);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// A float stored at +172 with no range check, so negative or NaN values reach native memory
	/// unchanged.
	/// </summary>
	public unsafe float MaximumDepth
	{
		get
		{
			return *(float*)((nint)m_Instance + 172);
		}
		set
		{
			*(float*)((nint)m_Instance + 172) = value;
		}
	}

	public unsafe float RhoEstimatedValue
	{
		get
		{
			return *(float*)((nint)m_Instance + 176);
		}
		set
		{
			*(float*)((nint)m_Instance + 176) = value;
		}
	}

	public unsafe bool SeqOptHighDepthResolution
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return *(byte*)((nint)m_Instance + 180) != 0;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			*(byte*)((nint)m_Instance + 180) = ((value && true) ? ((byte)1) : ((byte)0));
		}
	}

	public int NbQuadripoleWithoutOpti
	{
		get
		{
			return m_nbQuadripoleWithoutOpti;
		}
		set
		{
			m_nbQuadripoleWithoutOpti = value;
		}
	}

	public int NbInjectionWithoutOpti
	{
		get
		{
			return m_nbInjectionWithoutOpti;
		}
		set
		{
			m_nbInjectionWithoutOpti = value;
		}
	}

	public int NbChannelUsedWithoutOpti
	{
		get
		{
			return m_nbChannelUsedWithoutOpti;
		}
		set
		{
			m_nbChannelUsedWithoutOpti = value;
		}
	}

	public ValueType EstimatedAcqTimeWithoutOpti
	{
		get
		{
			return m_estimatedAcqTimeWithoutOpti;
		}
		set
		{
			m_estimatedAcqTimeWithoutOpti = value;
		}
	}

	public unsafe void AddLevel(int spacing, int level)
	{
		electretomo960_GridLevel_AddLevel((LevelGrid*)((nint)m_Instance + 128), spacing, level);
		GC.KeepAlive(this);
	}

	public unsafe void AddLevels(int spacing, int firstLevel, int lastLevel)
	{
		electretomo960_GridLevel_AddLevels((LevelGrid*)((nint)m_Instance + 128), spacing, firstLevel, lastLevel);
		GC.KeepAlive(this);
	}

	public unsafe void RemoveLevel(int spacing, int level)
	{
		electretomo960_GridLevel_RemoveLevel((LevelGrid*)((nint)m_Instance + 128), spacing, level);
		GC.KeepAlive(this);
	}

	public unsafe void RemoveAllLevels()
	{
		electretomo960_GridLevel_RemoveAllLevel((LevelGrid*)((nint)m_Instance + 128));
		GC.KeepAlive(this);
	}

	public unsafe void FillGridLevels(EElArray elArray, int xGridSize, float xGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement, ETypeOfFullwaveStart typeOfFullwaveStart, double depthMaxExpected, double estimatedRho)
	{
		// Same wave form rule as LevelGridCLI.FillGrid: Rx100 and TxRx100 give 0, and any other
		// start gives 1. xGridSpacing arrives as a float and widens to double.
		EWaveForm waveForm = (EWaveForm)((typeOfFullwaveStart != ETypeOfFullwaveStart.Rx100 && typeOfFullwaveStart != ETypeOfFullwaveStart.TxRx100) ? 1 : 0);
		electretomo960_GridLevel_FillGrid((LevelGrid*)((nint)m_Instance + 128), (EElectArrayType)elArray, xGridSize, xGridSpacing, (ETypeOfMeasurement)typeOfMeasurement, waveForm, depthMaxExpected, estimatedRho);
		GC.KeepAlive(this);
	}

	public unsafe void ComputeInjection(CancelProgressCallbackCli progress)
	{
		Sequence* ptr = m_Instance;
		// The callback is passed on as a ProgressCallback pointer; a null progress throws
		// NullReferenceException here.
		CancelProgressCallback* instance = progress.GetInstance();
		electretomo960_Calcul_ComputeInjection(ptr, (ProgressCallback*)instance);
		GC.KeepAlive(this);
	}

	public unsafe List<QuadripoleCLI> GetQuadripoles(CancelProgressCallbackCli progress, int idA, int idB, List<Tuple<int, int>> listIdMn)
	{
		List<QuadripoleCLI> list = new List<QuadripoleCLI>();
		// Looks up each (M, N) pair of listIdMn with the fixed A and B. The output follows
		// listIdMn order and holds one quadripole per pair found, so it is shorter when pairs are
		// missing.
		foreach (Tuple<int, int> item in listIdMn)
		{
			// index ends as the zero-based position of the match and is passed on as the quadripole id.
			int index = 0;
			Native.QuadripoleRange* ptr = (Native.QuadripoleRange*)((nint)m_Instance + 136);
			Sequence.TQuadripole* record = *(Sequence.TQuadripole**)ptr;
			Sequence.TQuadripole* end = *(Sequence.TQuadripole**)((nint)ptr + 4);
			// An empty quadripole list skips every pair, so the result is empty.
			if (record == end)
			{
				continue;
			}
			bool found = true;
			// Each pair rescans from the first record and stops at the first match, so the
			// earliest of duplicate records wins. A, B, M and N sit at record offsets 0, 4, 8 and
			// 12; a match in the third record gives index 2.
			while (*(int*)record != idA || *(int*)((nint)record + 4) != idB || *(int*)((nint)record + 8) != item.Item1 || *(int*)((nint)record + 12) != item.Item2)
			{
				index++;
				record = (Sequence.TQuadripole*)((nint)record + 28);
				if (record == end)
				{
					found = false;
					break;
				}
			}
			if (!found)
			{
				continue;
			}
			// The disposition and the embedded grid pointer at +20 are read again for each match.
			ElectrodeDisposition electrodeDisposition = electretomo960_Sequence_EDisposition(m_Instance);
			Sequence* instance = m_Instance;
			TGrid* pGridElectrode = (TGrid*)((nint)instance + 20);
			// Duplicate pairs in listIdMn produce duplicate entries.
			list.Add(SeqQuadripoleToCliQuadripole(index, record, pGridElectrode, electrodeDisposition, progress));
		}
		GC.KeepAlive(this);
		return list;
	}
}
