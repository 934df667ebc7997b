// Stand-in for the USB link to a Syscal instrument (the device driver behind the native TPortUSB).
// No instrument can be reached here: Find reports no device, so an upload ends as "port not found".
namespace SyscalUsb;

public class UsbPort
{
    /// <summary>The connected instrument, or null when none is found (always, in this stand-in).</summary>
    public static UsbPort Find() => null;

    /// <summary>Sends one .sqz file; returns the memory slot the instrument stored it in.</summary>
    public virtual int Upload(byte[] sqz) => -1;

    public virtual void Close() { }
}
