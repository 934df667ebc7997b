using System;
using System.Collections.Generic;

namespace CLI;

public partial class GridCLI
{
	/// <summary>
	/// Wraps a grid owned elsewhere (a sequence); the wrapper must not outlive it.
	/// </summary>
	public unsafe GridCLI(TGrid* grid)
	{
		m_Instance = grid;
	}

	public unsafe void addElectrode(int id, double x, double y, double z, double depth)
	{
		electretomo960_GridElectrodeModifiable_AddElectrode(m_Instance, id, x, y, z, depth);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Null when the grid has no electrode with this id.
	/// </summary>
	public unsafe ElectrodeCLI GetElectrode(int id)
	{
		double* xyzDepth = stackalloc double[4];
		ElectrodeCLI result = electretomo960_GridElectrode_GetElectrode(m_Instance, id, xyzDepth) ? new ElectrodeCLI(id, xyzDepth[0], xyzDepth[1], xyzDepth[2], xyzDepth[3]) : null;
		GC.KeepAlive(this);
		return result;
	}

	/// <summary>
	/// Electrodes in id order; a cancel stops the list where it is.
	/// </summary>
	public unsafe List<ElectrodeCLI> GetListElectrodes(CancelProgressCallbackCli progress)
	{
		List<ElectrodeCLI> list = new List<ElectrodeCLI>();
		int[] ids = electretomo960_GridElectrode_ElectrodeIds(m_Instance);
		for (int i = 0; i < ids.Length && !Progress(progress.GetInstance(), i, ids.Length); i++)
		{
			list.Add(GetElectrode(ids[i]));
		}
		GC.KeepAlive(progress);
		GC.KeepAlive(this);
		return list;
	}

	/// <summary>
	/// Hands the rows of a grid to the caller: clear first, then one row per Y (or Z) position
	/// with its value offset + row * spacing. Auto numbers the electrodes row by row from 1;
	/// Manual leaves every id empty for the user to fill.
	/// </summary>
	public static unsafe void FillGridElectrode(ClearItemsElectrodesCallback clearItemsElectrodes, AddItemsElectrodesCallback addItemsElectrodes, EModeGrid modeGrid, ETypeOfMeasurementCLI typeOfMeasurement, int xSize, int ySize, float offset, float spacing, CancelProgressCallbackCli cancel)
	{
		clearItemsElectrodes();
		int rows = typeOfMeasurement is ETypeOfMeasurementCLI.Surface or ETypeOfMeasurementCLI.TYPE_2_5D or ETypeOfMeasurementCLI.Borehole ? ySize : 1;
		for (int row = 0; row < rows && !Progress(cancel.GetInstance(), row, rows); row++)
		{
			List<int?> ids = new List<int?>();
			List<bool> duplicates = new List<bool>();
			for (int x = 0; x < xSize; x++)
			{
				ids.Add(modeGrid == EModeGrid.Auto ? row * xSize + x + 1 : null);
				duplicates.Add(false);
			}
			addItemsElectrodes(ids, offset + row * spacing, duplicates);
		}
		GC.KeepAlive(cancel);
	}
}
