namespace CLI;

/// <summary>
/// Full-wave settings of one monitoring command; a value type, so two equal settings compare
/// equal.
/// </summary>
public struct TFullwaveConfig
{
	public int FileNumber;

	public float Iab;

	public int InjectionTimeMs;

	public EInputSignalLevel InputSignalLevel;

	public uint NbrStackRecord;

	public ENoiseRejectionCLI NoiseRejection;

	public ENotch Notch;

	public int RecordingTimeS;

	public int SamplingRate;

	public ETypeOfFullwaveStart TypeOfFullwaveStart;

	public ETypeReg TypeReg;

	public float VabMax;

	public EVabV VabV;
}

/// <summary>
/// One command of a monitoring script (.scr). ScheduleDate is in seconds; its meaning depends on
/// the command.
/// </summary>
public class Script
{
	/// <summary>Sizes of the instrument's text fields, terminating zero included.</summary>
	public static int MaxLenghtSequenceFileName => 32;

	public static int MaxLenghtEmail => 64;

	public TFullwaveConfig FullwaveConfig;

	public ETypeOfScript TypeOfScript { get; set; }

	public string Cmd { get; set; } = "";

	public string Arg1 { get; set; } = "";

	public string Arg2 { get; set; } = "";

	public uint ScheduleDate { get; set; }

	public int Index { get; set; }

	public int FirstElectrode { get; set; }

	public int LastElectrode { get; set; }

	public string SequenceFilename { get; set; } = "";

	/// <summary>Argument of a self-potential command: its mode and electrode range.</summary>
	public static string GetArg1(int mode, int firstElectrode, int lastElectrode)
	{
		return $"{mode} {firstElectrode} {lastElectrode}";
	}
}
