namespace CLI;

/// <summary>
/// Carries no state; the constructor does nothing.
/// </summary>
public class SoftwareKey
{
	public unsafe SoftwareKey()
	{
	}
}
