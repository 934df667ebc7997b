using System;

namespace CLI;

public class SqtCli : SqtBaseCli
{
	public unsafe ETypeOfMeasurementCLI TypeOfMeasurement
	{
		get
		{
			// The native and managed measurement enums are cast into each other directly and must
			// keep the same values.
			ETypeOfMeasurement result = electretomo_Sqt_get_TypeOfMeasurement(m_Instance);
			GC.KeepAlive(this);
			return (ETypeOfMeasurementCLI)result;
		}
		set
		{
			electretomo_Sqt_set_TypeOfMeasurement(m_Instance, (ETypeOfMeasurement)value);
			GC.KeepAlive(this);
		}
	}
}
