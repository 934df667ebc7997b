/*
 * Creates a native Sqt object when constructed, then lets callers open a sequence file into it and
 * read or change its measurement type.
 */
using System;

namespace CLI;

public class SqtCli : SqtBaseCli
{
	public unsafe SqtCli()
	{
		m_Instance = electretomo_Sqt_ctor();
	}

	/// <summary>
	/// Throws InvalidDataException when the file cannot be read as a sequence.
	/// </summary>
	public unsafe bool OpenFile(string filename)
	{
		bool result = electretomo_Sqt_Open(m_Instance, filename);
		GC.KeepAlive(this);
		return result;
	}

	public unsafe ETypeOfMeasurementCLI TypeOfMeasurement
	{
		get
		{
			ETypeOfMeasurement result = electretomo_Sqt_get_TypeOfMeasurement(m_Instance);
			GC.KeepAlive(this);
			// The enums convert by numeric value, so both must keep matching members.
			return (ETypeOfMeasurementCLI)result;
		}
		set
		{
			electretomo_Sqt_set_TypeOfMeasurement(m_Instance, (ETypeOfMeasurement)value);
			GC.KeepAlive(this);
		}
	}
}
