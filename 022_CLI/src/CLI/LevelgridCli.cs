/*
 * Exposes a native level grid, which holds levels under each spacing coefficient, to managed
 * callers. Each instance member passes m_Instance to an electretomo960_GridLevel function and then
 * calls GC.KeepAlive(this), which keeps the wrapper reachable until the native call has returned.
 * Managed enums are cast to the native EElectArrayType and ETypeOfMeasurement by numeric value, so
 * their members must stay in step. The report-point methods take one axis's grid size and spacing,
 * X or Y/Z, and FillGrid fills the grid from survey settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CLI;

public class LevelGridCLI : LevelGridNative
{
	/// <summary>
	/// Fixed constant, not read from the native grid; SequenceCLI returns the same 255.
	/// </summary>
	public int MaxLevelBySpacing => 255;

	/// <summary>
	/// Wraps a level grid owned elsewhere (a sequence); the wrapper must not outlive it.
	/// </summary>
	public unsafe LevelGridCLI(LevelGrid* levelGrid)
	{
		// Only the pointer is stored: level edits through this wrapper change the owner's grid,
		// and nothing in this class frees it.
		m_Instance = levelGrid;
	}

	/// <summary>
	/// The levels held under each spacing coefficient.
	/// </summary>
	public unsafe Dictionary<int, List<int>> Grid
	{
		get
		{
			// Each read calls into native code again, so keep the result when it is needed more
			// than once.
			Dictionary<int, List<int>> result = electretomo960_GridLevel_Grid(m_Instance);
			GC.KeepAlive(this);
			return result;
		}
	}

	/// <summary>
	/// Fixed constant, the same 64 as SequenceCLI.MaxCoefSpacing.
	/// </summary>
	public int MaxCoefSpacing => 64;

	public unsafe int NbLevels
	{
		get
		{
			// The native count is unsigned and is cast to int for managed callers.
			uint result = electretomo960_GridLevel_NbLevels(m_Instance);
			GC.KeepAlive(this);
			return (int)result;
		}
	}

	/// <summary>
	/// Static: needs no grid, only the array type, electrode count, minimum spacing and measurement
	/// type.
	/// </summary>
	public static int GetDepthMax(EElArray elArray, int nbElectrode, float minSpacing, ETypeOfMeasurementCLI typeOfMeasurement)
	{
		return electretomo960_GridLevel_GetDepthMax((EElectArrayType)elArray, nbElectrode, minSpacing, (ETypeOfMeasurement)typeOfMeasurement);
	}

	public unsafe void AddLevel(int spacing, int level)
	{
		electretomo960_GridLevel_AddLevel(m_Instance, spacing, level);
		GC.KeepAlive(this);
	}

	public unsafe void AddLevels(int spacing, int firstLevel, int lastLevel)
	{
		electretomo960_GridLevel_AddLevels(m_Instance, spacing, firstLevel, lastLevel);
		GC.KeepAlive(this);
	}

	public unsafe void RemoveLevel(int spacing, int level)
	{
		electretomo960_GridLevel_RemoveLevel(m_Instance, spacing, level);
		GC.KeepAlive(this);
	}

	public unsafe void RemoveAllLevels()
	{
		electretomo960_GridLevel_RemoveAllLevel(m_Instance);
		GC.KeepAlive(this);
	}

	public unsafe int GetNbLevel(int spacing)
	{
		uint result = electretomo960_GridLevel_GetNbLevel(m_Instance, spacing);
		GC.KeepAlive(this);
		return (int)result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool ContainLevel(int level)
	{
		bool result = electretomo960_GridLevel_ContainLevel(m_Instance, level);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Passes no grid pointer, so the result depends only on the arguments, not on the levels held
	/// here.
	/// </summary>
	public int GetMaxIndex(int spacing, int level, EElArray elArray, int gridSize, ETypeOfMeasurementCLI typeOfMeasurement, [MarshalAs(UnmanagedType.U1)] bool x)
	{
		int result = electretomo960_GridLevel_GetMaxIndex(spacing, level, (EElectArrayType)elArray, gridSize, (ETypeOfMeasurement)typeOfMeasurement, x);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe double ReportPointX(int kSpacing, int level, EElArray elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement)
	{
		double result = electretomo960_GridLevel_ReportPointX(m_Instance, kSpacing, level, (EElectArrayType)elArray, xGridSize, xGridSpacing, (ETypeOfMeasurement)typeOfMeasurement);
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Same call shape as ReportPointX, with the Y/Z axis's grid size and spacing in place of the X
	/// axis's.
	/// </summary>
	public unsafe double ReportPointYZ(int kSpacing, int level, EElArray elArray, int yzGridSize, double yzGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement)
	{
		double result = electretomo960_GridLevel_ReportPointYZ(m_Instance, kSpacing, level, (EElectArrayType)elArray, yzGridSize, yzGridSpacing, (ETypeOfMeasurement)typeOfMeasurement);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe double MaxReportPointX(EElArray elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement)
	{
		double result = electretomo960_GridLevel_MaxReportPointX(m_Instance, (EElectArrayType)elArray, xGridSize, xGridSpacing, (ETypeOfMeasurement)typeOfMeasurement);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe double MaxReportPointYZ(EElArray elArray, int yzGridSize, double yzGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement)
	{
		double result = electretomo960_GridLevel_MaxReportPointYZ(m_Instance, (EElectArrayType)elArray, yzGridSize, yzGridSpacing, (ETypeOfMeasurement)typeOfMeasurement);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe void FillGrid(EElArray elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurementCLI typeOfMeasurement, ETypeOfFullwaveStart typeOfFullwaveStart, double depthMaxExpected, double estimatedRho)
	{
		// Only Rx100 and TxRx100 map to wave form 0; every other start maps to 1 before the native
		// fill.
		EWaveForm waveForm = (EWaveForm)((typeOfFullwaveStart != ETypeOfFullwaveStart.Rx100 && typeOfFullwaveStart != ETypeOfFullwaveStart.TxRx100) ? 1 : 0);
		electretomo960_GridLevel_FillGrid(m_Instance, (EElectArrayType)elArray, xGridSize, xGridSpacing, (ETypeOfMeasurement)typeOfMeasurement, waveForm, depthMaxExpected, estimatedRho);
		GC.KeepAlive(this);
	}
}
