/*
 * Wraps a native USB port by handing it, cast, to TPortVirtCli's constructor.
 */
namespace CLI
{
    public class TPortUsbCli : TPortVirtCli
    {
        public unsafe TPortUsbCli(TPortUSB* portUsb)
            : base((TPortVirt*)portUsb)
        {
        }
    }
}
