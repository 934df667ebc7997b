namespace CLI;

/// <summary>
/// Writes a sequence to the instrument's .sqz file through the native Sqz it owns; a file that
/// cannot be written throws the write's exception.
/// </summary>
public class SqzCli : SqzWrapper
{
	public unsafe SqzCli()
	{
		m_Instance = (Sqz*)New(490440);
	}

	public bool Write(string filename, TerraDeviceCli device)
	{
		return Write(filename, device.Config, device.Sequence);
	}

	public unsafe bool Write(string filename, ConfigSyscalTerraCLI config, SequenceCLI sequence)
	{
		bool result = electretomo_Sqz_Write(m_Instance, filename, config.GetInstance(), sequence.GetInstance());
		System.GC.KeepAlive(this);
		return result;
	}
}
