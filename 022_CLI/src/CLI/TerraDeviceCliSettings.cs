using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace CLI;

public partial class TerraDeviceCli
{
	public unsafe TerraDeviceCli()
	{
		m_Instance = electretomo960_TerraDevice_ctor();
	}

	/// <summary>
	/// Views of the native sequence (device offset 4) and settings (offset 20); they live as long
	/// as this device.
	/// </summary>
	internal unsafe SequenceCLI Sequence => new SequenceCLI((Sequence*)DevicePointer);

	public unsafe ConfigSyscalTerraCLI Config => new ConfigSyscalTerraCLI((ConfigSyscalTerra*)SettingsPointer);

	public unsafe InjectionsCLI ListInjections => Sequence.ListInjections;

	public unsafe EOriginFile OriginFile
	{
		get { return Device(m_Instance).OriginFile; }
		set { Device(m_Instance).OriginFile = value; }
	}

	/// <summary>
	/// Syscal Terra (true) or Elrec; a Syscal Terra switches nodes before each injection.
	/// </summary>
	public unsafe bool SyscalTerraSequence
	{
		get { return Device(m_Instance).SyscalTerraSequence; }
		set { Device(m_Instance).SyscalTerraSequence = value; }
	}

	public unsafe bool MaxQuadReached
	{
		get { return Device(m_Instance).MaxQuadReached; }
		set { Device(m_Instance).MaxQuadReached = value; }
	}

	public EInputSignalLevel InputSignalLevel { get { return Config.InputSignalLevel; } set { Config.InputSignalLevel = value; } }

	public EVabV VabRequest { get { return (EVabV)Config.VabRequest; } set { Config.VabRequest = (VabVoltage)value; } }

	public ENoiseRejectionCLI NoiseRejection { get { return Config.NoiseRejection; } set { Config.NoiseRejection = value; } }

	public ENotch Notch { get { return Config.Notch; } set { Config.Notch = value; } }

	public ETypeOfFullwaveStart TypeOfFullwaveStart { get { return Config.TypeOfFullwaveStart; } set { Config.TypeOfFullwaveStart = value; } }

	public ETypeReg TypeReg { get { return Config.TypeReg; } set { Config.TypeReg = value; } }

	public EFullWaveDataCLI FullwaveData { get { return Config.FullwaveData; } set { Config.FullwaveData = value; } }

	public int VabMax { get { return Config.VabMax; } set { Config.VabMax = value; } }

	public int Iab { get { return Config.Iab; } set { Config.Iab = value; } }

	public int StackMin { get { return Config.StackMin; } set { Config.StackMin = value; } }

	public int StackMax { get { return Config.StackMax; } set { Config.StackMax = value; } }

	public bool GpsStamped { get { return Config.GpsStamped; } set { Config.GpsStamped = value; } }

	public double QRho { get { return Config.QRho; } set { Config.QRho = value; } }

	public double QMpp { get { return Config.QMpp; } set { Config.QMpp = value; } }

	public int NbMaxChannel => Config.NbMaxChannel;

	public int NbChannelOpti => MaxNbChannel;

	public EElArray ElArray { get { return Sequence.ElArray; } set { Sequence.ElArray = value; } }

	public bool AllowOptimization { get { return Sequence.AllowOptimization; } set { Sequence.AllowOptimization = value; } }

	public bool AllowGapfiller { get { return Sequence.AllowGapfiller; } set { Sequence.AllowGapfiller = value; } }

	public bool DeletePolarizationEffect { get { return Sequence.DeletePolarizationEffect; } set { Sequence.DeletePolarizationEffect = value; } }

	public bool SwapABMN { get { return Sequence.SwapABMN; } set { Sequence.SwapABMN = value; } }

	public int NbInjection => Sequence.NbInjection;

	public int NbChannelUsed => Sequence.NbChannelUsed;

	/// <summary>
	/// Electrodes standing at infinity for the pole arrays.
	/// </summary>
	public unsafe ElectrodeCLI InfA { get { return GetInf(0); } set { SetInf(0, value); } }

	public unsafe ElectrodeCLI InfB { get { return GetInf(1); } set { SetInf(1, value); } }

	public unsafe ElectrodeCLI InfM { get { return GetInf(2); } set { SetInf(2, value); } }

	public unsafe ElectrodeCLI InfN { get { return GetInf(3); } set { SetInf(3, value); } }

	private unsafe ElectrodeCLI GetInf(int index)
	{
		double[] e = electretomo960_Sequence_InfElectrode(DevicePointer, index);
		return new ElectrodeCLI(0, e[0], e[1], e[2]);
	}

	private unsafe void SetInf(int index, ElectrodeCLI value)
	{
		double[] e = electretomo960_Sequence_InfElectrode(DevicePointer, index);
		(e[0], e[1], e[2]) = (value.X, value.Y, value.Z);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// A boxed TimeSpan, as EstimatedAcqTimeWithoutOpti.
	/// </summary>
	public unsafe ValueType EstimatedAcquisitionTime => AcquisitionTime(SettingsPointer, NbInjection, SyscalTerraSequence);

	public unsafe ValueType EstimatedAcquisitionTimeRollAlong => AcquisitionTime(SettingsPointer, RollAlong?.NbInjection ?? 0, SyscalTerraSequence);

	/// <summary>
	/// Reads the quadripole store at sequence offset 136 through SeqQuadripolesToCliQuadripoles.
	/// </summary>
	public unsafe List<QuadripoleCLI> GetQuadripoles(CancelProgressCallbackCli progress)
	{
		List<QuadripoleCLI> list = new List<QuadripoleCLI>();
		ElectrodeDisposition electrodeDisposition = electretomo960_Sequence_EDisposition(DevicePointer);
		SeqQuadripolesToCliQuadripoles(new ParamSeqQuadripolesToCliQuadripoles(0, NbQuadripole, (Native.QuadripoleRange*)(DevicePointer + 136), (TGrid*)(DevicePointer + 20), &electrodeDisposition, progress, list));
		GC.KeepAlive(this);
		return list;
	}

	/// <summary>
	/// Computes the sequence of the electrode array from the grid and the level grid, and keeps
	/// the counts and time before optimisation in the WithoutOpti properties.
	/// </summary>
	public unsafe void ComputeArray(ref bool maxQuadReached, CancelProgressCallbackCli progress, [MarshalAs(UnmanagedType.U1)] bool highResolution)
	{
		electretomo960_Calcul_ComputeArray(DevicePointer, progress.GetInstance(), highResolution, out maxQuadReached, out int[] withoutOpti, out TimeSpan timeWithoutOpti, SettingsPointer, SyscalTerraSequence);
		NbQuadripoleWithoutOpti = withoutOpti[0];
		NbInjectionWithoutOpti = withoutOpti[1];
		NbChannelUsedWithoutOpti = withoutOpti[2];
		EstimatedAcqTimeWithoutOpti = timeWithoutOpti;
		GC.KeepAlive(progress);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The next sequence after moving the spread, kept as RollAlong.
	/// </summary>
	public unsafe void ComputeRollAlong(uint nbElectrodeToMoveX, uint nbElectrodeToMoveY, ref bool oldMemory, CancelProgressCallbackCli progress, [MarshalAs(UnmanagedType.U1)] bool highResolution)
	{
		ClearRollAlong();
		*(uint*)((byte*)m_Instance + 12) = electretomo960_RollAlong_Compute(DevicePointer, nbElectrodeToMoveX, nbElectrodeToMoveY, highResolution, out oldMemory);
		Progress(progress.GetInstance(), 1, 1);
		GC.KeepAlive(progress);
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Every sequence of nbRollX moves along X and nbRollYOrZ along Y, each move shifting the
	/// spread by the given number of electrodes; each holds the quadripoles one move adds, as
	/// ComputeRollAlong's. The caller owns the sequences.
	/// </summary>
	public unsafe List<SequenceCLI> ComputeAllRollAlong(uint nbElectrodeToMoveX, uint nbElectrodeToMoveY, ref bool oldMemory, CancelProgressCallbackCli progress, [MarshalAs(UnmanagedType.U1)] bool highResolution, uint nbRollX, uint nbRollYOrZ)
	{
		List<SequenceCLI> list = new List<SequenceCLI>();
		for (uint j = 0; j <= nbRollYOrZ; j++)
		{
			for (uint i = 0; i <= nbRollX; i++)
			{
				if ((i != 0 || j != 0) && !Progress(progress.GetInstance(), j * (nbRollX + 1) + i, (nbRollX + 1) * (nbRollYOrZ + 1)))
				{
					list.Add(new SequenceCLI(electretomo960_RollAlong_Compute(DevicePointer, nbElectrodeToMoveX, nbElectrodeToMoveY, highResolution, out bool full, i, j)));
					oldMemory |= full;
				}
			}
		}
		GC.KeepAlive(progress);
		GC.KeepAlive(this);
		return list;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool SaveFile(string filename)
	{
		using SqtCli sqt = new SqtCli();
		ConvertToSqt(sqt);
		return electretomo_Sqt_Save(sqt.GetInstance(), filename);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool OpenFile(string filename)
	{
		using SqtCli sqt = new SqtCli();
		sqt.OpenFile(filename);
		LoadSqt(sqt);
		return true;
	}

	/// <summary>
	/// A file other than .txt, or one that cannot be read, throws InvalidDataException naming the
	/// file or its faulty lines; the sequence is then unchanged. The caller's catch shows it, so
	/// showMessage is not called for it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool ImportFromTxtFile(string filename, ShowMessageCallback showMessage)
	{
		if (!string.Equals(Path.GetExtension(filename), ".txt", StringComparison.OrdinalIgnoreCase))
		{
			throw new InvalidDataException("Bad file extension (.txt requested): " + filename);
		}
		List<string> errors = sequence_file_Txt_Read(filename, DevicePointer);
		if (errors.Count > 0)
		{
			throw new InvalidDataException("Failed to import sequence txt: " + string.Join("; ", errors));
		}
		OriginFile = EOriginFile.TXT;
		GC.KeepAlive(this);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool ExportToTxtFile(string filename)
	{
		bool result = sequence_file_Txt_Write(filename, DevicePointer);
		GC.KeepAlive(this);
		return result;
	}
}
