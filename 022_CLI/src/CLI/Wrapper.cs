/*
 * Wraps native acquisition settings in managed classes. Each *Native base class holds a raw
 * pointer to one native object and frees it with the native destructor and a sized delete. Each
 * *CLI subclass reads and writes that object either at fixed byte offsets or through exported
 * native accessors. The settings block holds a timing block at offset 16 and hands out a
 * non-owning timing wrapper over it, so that wrapper's lifetime depends on the settings wrapper.
 * The grid wrapper converts between the native electrode grid (spacing, offset and size per axis,
 * plus a measurement type) and managed rows of electrode ids. Native calls are followed by
 * GC.KeepAlive(this), so the wrapper stays reachable until each call returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace CLI
{
    /// <summary>
    /// Base class that owns or borrows one 92-byte native timing block, depending on
    /// m_OwnsInstance, and frees it only when it owns it.
    /// </summary>
    public class IpTimingNative : ManagedFunction, IDisposable
    {

	/// <summary>
	/// Raw pointer to the native block; every property of the subclass dereferences it, so it must
	/// be non-null and still allocated whenever a property is used.
	/// </summary>
	protected unsafe IpTiming* m_Instance;

	/// <summary>
	/// False for a wrapper over a timing block that settings own, which only they free.
	/// </summary>
	protected bool m_OwnsInstance;

	/// <summary>
	/// Frees the block for an explicit Dispose and then nulls the pointer, so a second Dispose
	/// finds null and does nothing.
	/// </summary>
	private void DestroyInstance()
	{
	    unsafe
	    {
		IpTiming* instance;
		instance = this.m_Instance;
		// A borrowed block (m_OwnsInstance false) is left alone, because the settings object that
		// contains it frees it.
		if (instance != null && this.m_OwnsInstance)
		{
		    vc_cppcli_delete(instance, 92);
		    this.m_Instance = null;
		}
		// Keeps the wrapper reachable until the native delete has returned.
		GC.KeepAlive(this);
	    }
	}

	/// <summary>
	/// Handles the Dispose(false) path: it frees an owned block without nulling the pointer.
	/// </summary>
	private void FinalizeInstance()
	{
	    unsafe
	    {
		IpTiming* instance;
		instance = this.m_Instance;
		if (instance != null && this.m_OwnsInstance)
		{
		    vc_cppcli_delete(instance, 92);
		}
		GC.KeepAlive(this);
	    }
	}

	/// <summary>
	/// Returns the raw pointer for passing to other native code; it is null after an explicit
	/// Dispose of an owning wrapper.
	/// </summary>
	public unsafe IpTiming* GetInstance()
	{
	    return this.m_Instance;
	}

	/// <summary>
	/// True means the call came from Dispose(), which frees and clears the pointer; false frees
	/// only.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	/// <summary>
	/// Standard dispose entry: it frees through Dispose(true) and then suppresses finalization, so
	/// the block cannot be freed a second time on the false path.
	/// </summary>
	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}
    }

    public class IpTimingCLI : CLI.IpTimingNative
    {

	/// <summary>
	/// Owns a new timing block; the pointer constructors wrap one owned by settings.
	/// </summary>
	public unsafe IpTimingCLI()
	{
	    // 92 bytes matches the layout the properties use: an int mode at 0, twenty ints at 4 to
	    // 83, and two delay ints at 84 and 88, which end at 92.
	    this.m_Instance = (IpTiming*)New(92);
	    this.m_OwnsInstance = true;
	}

	/// <summary>
	/// m_OwnsInstance keeps its default of false, so disposing this wrapper never frees the
	/// pointed-to block.
	/// </summary>
	public unsafe IpTimingCLI(IpTiming* ipTiming)
	{
	    this.m_Instance = ipTiming;
	}

	/// <summary>
	/// Reinterprets raw bytes as a timing block. The caller must keep at least 92 bytes alive there
	/// for as long as the wrapper is used, and this wrapper never frees them.
	/// </summary>
	public unsafe IpTimingCLI(byte* ipTiming)
	{
	    this.m_Instance = (IpTiming*)ipTiming;
	}

	/// <summary>
	/// Windows and delays of an IP mode for an injection time.
	/// </summary>
	public static void GetIpWindow(CLI.EIpTiming ipMode, int timeMs, out int[] ipWindow, out int mDelay, out int vDelay)
	{
	    // The native routine fills all three out values; none of them is read from an instance
	    // here.
	    electretomo960_IpTiming_GetIpWindow(ipMode, timeMs, out ipWindow, out mDelay, out vDelay);
	}

	public unsafe CLI.EIpTiming IpMode
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// The mode is the int at offset 0; the getter and the setter convert by numeric value,
		// with no range check.
		return (CLI.EIpTiming)(*(int*)this.m_Instance);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)this.m_Instance = (int)value;
	    }
	}

	public unsafe int MDelay
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// MDelay is the int right after the twenty window ints, at 4 + 20 × 4 = 84.
		return *(int*)((long)this.m_Instance + (long)84);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)84) = value;
	    }
	}

	public unsafe int VDelay
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// VDelay follows MDelay at offset 88, the last int of the 92-byte block.
		return *(int*)((long)this.m_Instance + (long)88);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)88) = value;
	    }
	}

	/// <summary>
	/// The getter returns a new copy each time, so changing that array does not change the native
	/// block; assign the whole array to write it back.
	/// </summary>
	public unsafe int[] IpWindows
	{
	    get
	    {
		// Twenty ints are read from offset 4 up to 84, stepping 4 bytes each, so offset runs 0, 4,
		// ..., 76 while index runs 0 to 19.
		int[] values = new int[20];
		int index = 0;
		int offset = 0;
		while (offset < 80)
		{
		    values[index] = *(int*)((long)offset + (long)this.m_Instance + (long)4);
		    index++;
		    offset += 4;
		}
		GC.KeepAlive(this);
		return values;
	    }
	    [param: MarshalAs(UnmanagedType.LPArray, SizeConst = 20, ArraySubType = UnmanagedType.I4)]
	    set
	    {
		// Writes exactly 20 elements from value. A shorter array throws IndexOutOfRangeException
		// partway through, after the earlier slots are already written. Elements past index 19 are
		// ignored.
		for (int i = 0; i < 20; i++)
		{
		    *(int*)((long)this.m_Instance + (long)4 + (long)(i * 4)) = value[i];
		}
		GC.KeepAlive(this);
	    }
	}
    } // class IpTimingCLI

    /// <summary>
    /// Base class that always owns a 200-byte native settings block and destroys it when disposed.
    /// </summary>
    public class ConfigSyscalTerraNative : ManagedFunction, IDisposable
    {

	protected unsafe ConfigSyscalTerra* m_Instance;

	private void DestroyInstance()
	{
	    unsafe
	    {
		ConfigSyscalTerra* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    // The native destructor runs before the sized delete, so the members of the block
		    // (such as the sequence-name string at offset 108) release their own storage before
		    // the 200 bytes are returned.
		    electretomo960_ConfigSyscalTerra__dtor(instance);
		    vc_cppcli_delete(instance, 200);
		    this.m_Instance = null;
		}
		GC.KeepAlive(this);
	    }
	}

	private void FinalizeInstance()
	{
	    unsafe
	    {
		ConfigSyscalTerra* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_ConfigSyscalTerra__dtor(instance);
		    vc_cppcli_delete(instance, 200);
		}
		GC.KeepAlive(this);
	    }
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}

	public unsafe ConfigSyscalTerra* GetInstance()
	{
	    return this.m_Instance;
	}
    }

    public class ConfigSyscalTerraCLI : CLI.ConfigSyscalTerraNative
    {

	public unsafe ConfigSyscalTerraCLI()
	{
	    // The native constructor allocates and initializes the block, so the wrapper owns it and
	    // disposing it frees it.
	    this.m_Instance = electretomo960_ConfigSyscalTerra_ctor();
	}

	/// <summary>
	/// Wraps settings owned elsewhere (a device); the wrapper must not outlive them.
	/// </summary>
	public unsafe ConfigSyscalTerraCLI(ConfigSyscalTerra* config)
	{
	    // Disposing this wrapper runs the destructor and delete on config just as for an owned
	    // block, so the caller must decide whether to dispose it.
	    this.m_Instance = config;
	}

	public int NodeCommutationTime
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// A fixed value, not read from the native block; it has no setter.
		return 540;
	    }
	}

	public int NbMaxChannel
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return 20;
	    }
	}

	public unsafe int StackMin
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// StackMin and StackMax are the ints at offsets 4 and 8, read and written directly with no
		// native call.
		return *(int*)((long)this.m_Instance + (long)4);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)4) = value;
	    }
	}

	public unsafe int StackMax
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return *(int*)((long)this.m_Instance + (long)8);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)8) = value;
	    }
	}

	public unsafe int TimeMs
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		// Goes through the native accessor of the base settings type rather than a fixed offset;
		// the cast treats the start of this block as that base type.
		result = electretomo960_ConfigSyscal_get_TimeMs((ConfigSyscal*)this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		electretomo960_ConfigSyscal_set_TimeMs((ConfigSyscal*)this.m_Instance, value);
		GC.KeepAlive(this);
	    }
	}

	/// <summary>
	/// 16 is where the embedded timing block starts, and 16 + 92 = 108 is where the sequence name
	/// begins.
	/// </summary>
	public unsafe CLI.IpTimingCLI IpTiming
	{
	    get
	    {
		// The returned wrapper points into this object's native block rather than owning its own
		// allocation, so it must not outlive this object; disposing it frees nothing.
		return new IpTimingCLI((IpTiming*)((long)this.m_Instance + (long)16));
	    }
	}

	public unsafe string SequenceName
	{
	    [return: MarshalAs(UnmanagedType.BStr)]
	    get
	    {
		string result;
		// Copies the characters of the native string at offset 108 into a new managed string;
		// later native changes do not affect the returned string.
		result = ManagedFunction.char_array_to_string(std_string_c_str((Native.CharStorage*)((long)this.m_Instance + (long)108)));
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.BStr)]
	    set
	    {
		// The managed text is converted to a char array and assigned into the native string, which
		// replaces its previous contents.
		sbyte* chars = ManagedFunction.string_to_char_array(value);
		std_string_assign((Native.CStringBuffer*)((long)this.m_Instance + (long)108), chars);
		GC.KeepAlive(this);
	    }
	}

	public unsafe CLI.ETypeOfFullwaveStart TypeOfFullwaveStart
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		ConfigSyscalTerra* instance;
		instance = this.m_Instance;
		// The byte at 136 selects Rx (non-zero) or TxRx (zero), and the int at 132 selects the 100
		// (zero) or 50 (non-zero) variant. For example, byte 1 with int 1 yields 1, and byte 0
		// with int 0 yields 2.
		if (*(byte*)((long)instance + (long)136) != 0)
		{
		    int rxStart;
		    if (*(int*)((long)instance + (long)132) == 0)
		    {
			rxStart = 0;
		    }
		    else
		    {
			rxStart = 1;
		    }
		    return (CLI.ETypeOfFullwaveStart)rxStart;
		}
		int txRxStart;
		if (*(int*)((long)instance + (long)132) == 0)
		{
		    txRxStart = 2;
		}
		else
		{
		    txRxStart = 3;
		}
		return (CLI.ETypeOfFullwaveStart)txRxStart;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		// Each case writes both the byte at 136 and the int at 132; a value matching no case
		// leaves both unchanged.
		switch (value)
		{
		    case CLI.ETypeOfFullwaveStart.Rx100:
		    {
			*(sbyte*)((long)this.m_Instance + (long)136) = 1;
			*(int*)((long)this.m_Instance + (long)132) = 0;
		    } break;
		    case CLI.ETypeOfFullwaveStart.Rx50:
		    {
			*(sbyte*)((long)this.m_Instance + (long)136) = 1;
			*(int*)((long)this.m_Instance + (long)132) = 1;
		    } break;
		    case CLI.ETypeOfFullwaveStart.TxRx100:
		    {
			*(sbyte*)((long)this.m_Instance + (long)136) = 0;
			*(int*)((long)this.m_Instance + (long)132) = 0;
		    } break;
		    case CLI.ETypeOfFullwaveStart.TxRx50:
		    {
			*(sbyte*)((long)this.m_Instance + (long)136) = 0;
			*(int*)((long)this.m_Instance + (long)132) = 1;
		    } break;
		}
	    }
	}

	public unsafe int Iab
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// The native field is a float, and the getter truncates it toward zero, so a stored 2.7
		// reads back as 2; the setter widens the int exactly.
		return (int)*(float*)((long)this.m_Instance + (long)140);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(float*)((long)this.m_Instance + (long)140) = value;
	    }
	}

	public unsafe CLI.ETypeReg TypeReg
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// TypeReg, VabRequest and InputSignalLevel are consecutive ints at 144, 148 and 152,
		// converted to their enums by numeric value.
		return (CLI.ETypeReg)(*(int*)((long)this.m_Instance + (long)144));
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)144) = (int)value;
	    }
	}

	public unsafe CLI.VabVoltage VabRequest
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return (CLI.VabVoltage)(*(int*)((long)this.m_Instance + (long)148));
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)148) = (int)value;
	    }
	}

	public unsafe CLI.EInputSignalLevel InputSignalLevel
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return (CLI.EInputSignalLevel)(*(int*)((long)this.m_Instance + (long)152));
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)152) = (int)value;
	    }
	}

	public unsafe int VabMax
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		// Also a float read back with truncation, at 156; bytes 160 to 163 are not touched by any
		// property here.
		return (int)*(float*)((long)this.m_Instance + (long)156);
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(float*)((long)this.m_Instance + (long)156) = value;
	    }
	}

	public unsafe CLI.ENoiseRejectionCLI NoiseRejection
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return (CLI.ENoiseRejectionCLI)(*(int*)((long)this.m_Instance + (long)164));
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)164) = (int)value;
	    }
	}

	public unsafe CLI.ENotch Notch
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int notchValue;
		// A non-zero byte at 168 reads as enum value 0 and a zero byte as 1; the value is built
		// from the flag and not stored as a number.
		if (*(byte*)((long)this.m_Instance + (long)168) == 0)
		{
		    notchValue = 1;
		}
		else
		{
		    notchValue = 0;
		}
		ENotch notch = (ENotch)notchValue;
		return notch;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		bool reject50Hz;
		// Only Reject50Hz stores true; every other value stores false.
		if (value == ENotch.Reject50Hz)
		{
		    reject50Hz = true;
		}
		else
		{
		    reject50Hz = false;
		}
		*(bool*)((long)this.m_Instance + (long)168) = reject50Hz;
	    }
	}

	public unsafe CLI.EFullWaveDataCLI FullwaveData
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		return (CLI.EFullWaveDataCLI)(*(int*)((long)this.m_Instance + (long)172));
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		*(int*)((long)this.m_Instance + (long)172) = (int)value;
	    }
	}

	public unsafe bool GpsStamped
	{
	    [return: MarshalAs(UnmanagedType.U1)]
	    get
	    {
		// A one-byte bool at 176; the doubles that follow start at 184 because of 8-byte
		// alignment.
		return *(bool*)((long)this.m_Instance + (long)176);
	    }
	    [param: MarshalAs(UnmanagedType.U1)]
	    set
	    {
		*(bool*)((long)this.m_Instance + (long)176) = value;
	    }
	}

	public unsafe double QRho
	{
	    [return: MarshalAs(UnmanagedType.R8)]
	    get
	    {
		// QRho and QMpp are the doubles at 184 and 192, and QMpp ends at 200, the size passed to
		// the delete.
		return *(double*)((long)this.m_Instance + (long)184);
	    }
	    [param: MarshalAs(UnmanagedType.R8)]
	    set
	    {
		*(double*)((long)this.m_Instance + (long)184) = value;
	    }
	}

	public unsafe double QMpp
	{
	    [return: MarshalAs(UnmanagedType.R8)]
	    get
	    {
		return *(double*)((long)this.m_Instance + (long)192);
	    }
	    [param: MarshalAs(UnmanagedType.R8)]
	    set
	    {
		*(double*)((long)this.m_Instance + (long)192) = value;
	    }
	}
    } // class ConfigSyscalTerraCLI

    /// <summary>
    /// Plain managed data with no native pointer, so it needs no disposal.
    /// </summary>
    public class ElectrodeCLI
    {

	private int m_Id;

	private double m_X;

	private double m_Y;

	private double m_Z;

	private double m_Depth;

	public int Id
	{
	    get
	    {
		return this.m_Id;
	    }
	    set
	    {
		this.m_Id = value;
	    }
	}

	public double X
	{
	    get
	    {
		return this.m_X;
	    }
	    set
	    {
		this.m_X = value;
	    }
	}

	public double Y
	{
	    get
	    {
		return this.m_Y;
	    }
	    set
	    {
		this.m_Y = value;
	    }
	}

	public double Z
	{
	    get
	    {
		return this.m_Z;
	    }
	    set
	    {
		this.m_Z = value;
	    }
	}

	public double Depth
	{
	    get
	    {
		return this.m_Depth;
	    }
	    set
	    {
		this.m_Depth = value;
	    }
	}

	public ElectrodeCLI(int id, double x, double y, double z, double depth)
	{
	    this.m_Id = id;
	    this.m_X = x;
	    this.m_Y = y;
	    this.m_Z = z;
	    this.m_Depth = depth;
	}

	public ElectrodeCLI(int id, double x, double y, double z)
	{
	    this.m_Id = id;
	    this.m_X = x;
	    this.m_Y = y;
	    this.m_Z = z;
	    // Without a depth argument the depth is 0, the same value the parameterless constructor
	    // gives.
	    this.m_Depth = 0;
	}

	public ElectrodeCLI()
	{
	    this.m_Id = 0;
	    this.m_X = 0;
	    this.m_Y = 0;
	    this.m_Z = 0;
	    this.m_Depth = 0;
	}
    } // class ElectrodeCLI

    /// <summary>
    /// Base class that always owns a 108-byte native electrode grid and destroys it on dispose.
    /// </summary>
    public class GridNative : ManagedFunction, IDisposable
    {

	protected unsafe TGrid* m_Instance;

	private void DestroyInstance()
	{
	    unsafe
	    {
		TGrid* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    // Destructor first and then the sized delete, in the same order as the settings
		    // wrapper.
		    electretomo960_GridElectrode__dtor(instance);
		    vc_cppcli_delete(instance, 108);
		    this.m_Instance = null;
		}
		GC.KeepAlive(this);
	    }
	}

	private void FinalizeInstance()
	{
	    unsafe
	    {
		TGrid* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_GridElectrode__dtor(instance);
		    vc_cppcli_delete(instance, 108);
		}
		GC.KeepAlive(this);
	    }
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}

	public unsafe TGrid* GetInstance()
	{
	    return this.m_Instance;
	}
    }

    public partial class GridCLI : GridNative
    {

	public static double ElectrodeInfiniDefaultValue
	{
	    [return: MarshalAs(UnmanagedType.R8)]
	    get
	    {
		// A fixed constant, not read from the grid.
		return 99999.99;
	    }
	}

	public unsafe float SpacingX
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_XGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		// The native setter takes spacing, offset and size together, so the current size and
		// offset are read first and passed back unchanged with the new spacing; the Y and Z
		// setters follow the same pattern.
		TGrid* instance;
		float offset;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_XNoGridSize(instance);
		GC.KeepAlive(this);
		offset = electretomo960_GridElectrodeModifiable_XGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetXGrid(instance, value, offset, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe float SpacingY
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_YGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		TGrid* instance;
		float offset;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_YNoGridSize(instance);
		GC.KeepAlive(this);
		offset = electretomo960_GridElectrodeModifiable_YGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetYGrid(instance, value, offset, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe float SpacingZ
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_ZGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		TGrid* instance;
		float offset;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_ZNoGridSize(instance);
		GC.KeepAlive(this);
		offset = electretomo960_GridElectrodeModifiable_ZGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetZGrid(instance, value, offset, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe float OffsetX
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_XGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		// The same read-and-reset pattern as the spacing setters: the current size and spacing are
		// kept and only the offset changes.
		TGrid* instance;
		float spacing;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_XNoGridSize(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_XGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetXGrid(instance, spacing, value, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe float OffsetY
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_YGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		TGrid* instance;
		float spacing;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_YNoGridSize(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_YGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetYGrid(instance, spacing, value, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe float OffsetZ
	{
	    [return: MarshalAs(UnmanagedType.R4)]
	    get
	    {
		float result;
		result = electretomo960_GridElectrodeModifiable_ZGridOffset(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.R4)]
	    set
	    {
		TGrid* instance;
		float spacing;
		int size;
		instance = this.m_Instance;
		size = electretomo960_GridElectrodeModifiable_ZNoGridSize(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_ZGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetZGrid(instance, spacing, value, size);
		GC.KeepAlive(this);
	    }
	}

	public unsafe int SizeX
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		result = electretomo960_GridElectrodeModifiable_XNoGridSize(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		// Keeps the current offset and spacing and changes only the number of grid points on this
		// axis.
		TGrid* instance;
		float spacing;
		float offset;
		instance = this.m_Instance;
		offset = electretomo960_GridElectrodeModifiable_XGridOffset(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_XGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetXGrid(instance, spacing, offset, value);
		GC.KeepAlive(this);
	    }
	}

	public unsafe int SizeY
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		result = electretomo960_GridElectrodeModifiable_YNoGridSize(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		TGrid* instance;
		float spacing;
		float offset;
		instance = this.m_Instance;
		offset = electretomo960_GridElectrodeModifiable_YGridOffset(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_YGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetYGrid(instance, spacing, offset, value);
		GC.KeepAlive(this);
	    }
	}

	public unsafe int SizeZ
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		result = electretomo960_GridElectrodeModifiable_ZNoGridSize(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		TGrid* instance;
		float spacing;
		float offset;
		instance = this.m_Instance;
		offset = electretomo960_GridElectrodeModifiable_ZGridOffset(instance);
		GC.KeepAlive(this);
		spacing = electretomo960_GridElectrodeModifiable_ZGridSpacing(this.m_Instance);
		GC.KeepAlive(this);
		electretomo960_GridElectrodeModifiable_SetZGrid(instance, spacing, offset, value);
		GC.KeepAlive(this);
	    }
	}

	public unsafe CLI.ETypeOfMeasurementCLI TypeOfMeasurement
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		ETypeOfMeasurement result;
		result = electretomo960_GridElectrode_TypeOfMeasurement(this.m_Instance);
		GC.KeepAlive(this);
		// Converts between the native and managed measurement-type enums by numeric value, so both
		// enums must use the same numbers.
		return (CLI.ETypeOfMeasurementCLI)result;
	    }
	    [param: MarshalAs(UnmanagedType.I4)]
	    set
	    {
		electretomo960_GridElectrodeModifiable_set_TypeOfMeasurement(this.m_Instance,
		    (ETypeOfMeasurement)value);
		GC.KeepAlive(this);
	    }
	}

	/// <summary>
	/// Builds one list of electrode ids per grid row, where each row runs along X. A Surface grid
	/// has one row per Y index, a Line grid has a single row, and any other type has one row per Z
	/// index.
	/// </summary>
	public unsafe List<List<int>> Electrodes
	{
	    get
	    {
		int row, rowCount, x, y, z, currentSizeX;
		TGrid* instance;
		List<int> rowIds;
		List<List<int>> rows = new List<List<int>>();
		// Defaults to the Z size, which stays in force for types other than Surface and Line.
		rowCount = electretomo960_GridElectrodeModifiable_ZNoGridSize(this.m_Instance);
		GC.KeepAlive(this);
		ETypeOfMeasurement typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement(
		    this.m_Instance);
		GC.KeepAlive(this);
		if (typeOfMeasurement == ETypeOfMeasurement.Surface)
		{
		    rowCount = electretomo960_GridElectrodeModifiable_YNoGridSize(this.m_Instance);
		    GC.KeepAlive(this);
		}
		else
		{
		    typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement(
			this.m_Instance);
		    GC.KeepAlive(this);
		    int nonSurfaceRowCount;
		    if (typeOfMeasurement != ETypeOfMeasurement.Line)
		    {
			nonSurfaceRowCount = rowCount;
		    }
		    else
		    {
			nonSurfaceRowCount = 1;
		    }
		    rowCount = nonSurfaceRowCount;
		}
		row = 0;
		if (0 < rowCount)
		{
		    do
		    {
			rowIds = new List<int>();
			x = 0;
			int sizeX = electretomo960_GridElectrodeModifiable_XNoGridSize(this.m_Instance);
			GC.KeepAlive(this);
			// With X size 0 every row list stays empty, but rows are still added, one per row
			// count.
			if (0 < sizeX)
			{
			    do
			    {
				instance = this.m_Instance;
				typeOfMeasurement =
				    electretomo960_GridElectrode_TypeOfMeasurement(instance);
				GC.KeepAlive(this);
				// Surface grids walk rows along Y with z = 0; other types walk rows along Z with y
				// = 0. For example, a Surface grid of X size 3 and Y size 2 queries (0,0,0),
				// (1,0,0), (2,0,0) and then (0,1,0), (1,1,0), (2,1,0).
				if (typeOfMeasurement != ETypeOfMeasurement.Surface)
				{
				    z = row;
				}
				else
				{
				    z = 0;
				}
				typeOfMeasurement =
				    electretomo960_GridElectrode_TypeOfMeasurement(this.m_Instance);
				GC.KeepAlive(this);
				if (typeOfMeasurement != ETypeOfMeasurement.Surface)
				{
				    y = 0;
				}
				else
				{
				    y = row;
				}
				rowIds.Add(electretomo960_GridElectrode_ElectrodeId(instance,
				    x, y, z));
				x++;
				// The X size is read again after each id, so the loop bound follows whatever the
				// native grid reports at that moment.
				currentSizeX = electretomo960_GridElectrodeModifiable_XNoGridSize(this.m_Instance);
				GC.KeepAlive(this);
			    } while (x < currentSizeX);
			}
			rows.Add(rowIds);
			row++;
		    } while (row < rowCount);
		}
		GC.KeepAlive(this);
		return rows;
	    }
	}

	/// <summary>
	/// A new callback object is passed on every read, so each access rebuilds the list.
	/// </summary>
	public List<CLI.ElectrodeCLI> ListElectrodes
	{
	    get
	    {
		CancelProgressCallbackCli callback = new CancelProgressCallbackCli();
		return GetListElectrodes(callback);
	    }
	}

	public unsafe int FirstElectrodeNum
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		result = electretomo960_GridElectrode_FirstElectrodeNum(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	}

	public unsafe int LastElectrodeNum
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		int result;
		result = electretomo960_GridElectrode_LastElectrodeNum(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	}

	public unsafe int NbElectrodes
	{
	    [return: MarshalAs(UnmanagedType.I4)]
	    get
	    {
		uint result;
		result = electretomo960_GridElectrode_NbElectrodes(this.m_Instance);
		GC.KeepAlive(this);
		// The native count is unsigned and is cast to int for the managed property.
		return (int)result;
	    }
	}

	public unsafe bool ElectrodeGeneratedAutomatically
	{
	    [return: MarshalAs(UnmanagedType.U1)]
	    get
	    {
		bool result;
		result = electretomo960_GridElectrode_ElectrodeGeneratedAutomatically(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	}

	/// <summary>
	/// Rebuilds the native electrodes from managed rows. Column c maps to X at c × spacingX +
	/// offsetX, and row r maps to Y (Surface) or Z (other types) at r × spacing + offset.
	/// </summary>
	public unsafe void fillElectrodes(ObservableCollection<IItemElectrode> electrodes)
	{
	    int row, column;
	    double rowCoordinate;
	    double x;
	    float rowAsFloat;
	    float spacingX, offsetX, spacingY, offsetY, spacingZ, offsetZ;
	    ETypeOfMeasurement typeOfMeasurement;
	    int? idElectrode;
	    // All existing electrodes are removed first, so rows that are absent or hold only nulls
	    // leave the grid empty in those places.
	    electretomo960_GridElectrodeModifiable_ClearElectrodes(this.m_Instance);
	    GC.KeepAlive(this);
	    row = 0;
	    // With no rows, only the clear and the final update run.
	    if (0 < electrodes.Count)
	    {
		do
		{
		    column = 0;
		    if (0 < electrodes[row].IdElectrode.Count)
		    {
			rowAsFloat = row;
			do
			{
			    spacingX = electretomo960_GridElectrodeModifiable_XGridSpacing(this.m_Instance);
			    GC.KeepAlive(this);
			    offsetX = electretomo960_GridElectrodeModifiable_XGridOffset(this.m_Instance);
			    GC.KeepAlive(this);
			    // Worked example: spacingX 5, offsetX 0 and column 2 give x = 10.
			    x = (double)column * spacingX + offsetX;
			    spacingZ = electretomo960_GridElectrodeModifiable_ZGridSpacing(this.m_Instance);
			    GC.KeepAlive(this);
			    offsetZ = electretomo960_GridElectrodeModifiable_ZGridOffset(this.m_Instance);
			    GC.KeepAlive(this);
			    rowCoordinate = (double)rowAsFloat * spacingZ + offsetZ;
			    typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement(this.m_Instance);
			    GC.KeepAlive(this);
			    // For Surface the row coordinate is recomputed on Y; for example, row 1 with
			    // spacingY 2 and offsetY 1 gives 3.
			    if (typeOfMeasurement == ETypeOfMeasurement.Surface)
			    {
				spacingY = electretomo960_GridElectrodeModifiable_YGridSpacing(this.m_Instance);
				GC.KeepAlive(this);
				offsetY = electretomo960_GridElectrodeModifiable_YGridOffset(this.m_Instance);
				GC.KeepAlive(this);
				rowCoordinate = (double)rowAsFloat * spacingY + offsetY;
			    }
			    idElectrode = electrodes[row].IdElectrode[column];
			    // A null id leaves a gap: no electrode is added, but the column still counts
			    // toward later X positions.
			    if (idElectrode.HasValue)
			    {
				int id = idElectrode.Value;
				typeOfMeasurement = electretomo960_GridElectrode_TypeOfMeasurement(this.m_Instance);
				GC.KeepAlive(this);
				// Surface electrodes are placed at (x, row coordinate, 0); other types at (x, 0,
				// row coordinate); depth is always 0.
				if (typeOfMeasurement == ETypeOfMeasurement.Surface)
				{
				    addElectrode(id, x, rowCoordinate, 0, 0);
				}
				else
				{
				    addElectrode(id, x, 0, rowCoordinate, 0);
				}
			    }
			    column++;
			} while (column < electrodes[row].IdElectrode.Count);
		    }
		    row++;
		} while (row < electrodes.Count);
	    }
	    // Rows numbered as FillGridElectrode numbers them in Auto mode mark the grid as generated
	    // automatically.
	    electretomo960_GridElectrodeModifiable_UpdateGeneratedAutomatically(this.m_Instance);
	    GC.KeepAlive(this);
	}

	public unsafe void removeElectrode(int num)
	{
	    // The number passed is handed to the native grid as is.
	    electretomo960_GridElectrodeModifiable_RemoveElectrode(this.m_Instance, num);
	    GC.KeepAlive(this);
	}

	public unsafe void clearElectrode()
	{
	    electretomo960_GridElectrodeModifiable_ClearElectrodes(this.m_Instance);
	    GC.KeepAlive(this);
	}

	public unsafe int getIdElectrode(int x, int y, int z)
	{
	    int result;
	    // x, y and z are grid indices, the same ones the Electrodes getter passes.
	    result = electretomo960_GridElectrode_ElectrodeId(this.m_Instance, x, y, z);
	    GC.KeepAlive(this);
	    return result;
	}

	public unsafe void InitDefaultLine()
	{
	    electretomo960_GridElectrodeModifiable_InitDefaultLine(this.m_Instance);
	    GC.KeepAlive(this);
	}

	public unsafe void InitDefaultSurface()
	{
	    electretomo960_GridElectrodeModifiable_InitDefaultSurface(this.m_Instance);
	    GC.KeepAlive(this);
	}

	public unsafe void InitDefaultBorehole()
	{
	    electretomo960_GridElectrodeModifiable_InitDefaultBorehole(this.m_Instance);
	    GC.KeepAlive(this);
	}
    } // class GridCLI

    /// <summary>
    /// Owns a 20-byte native injection, destroying and deleting it on dispose.
    /// </summary>
    public class InjectionNative : ManagedFunction, IDisposable
    {
	protected unsafe Injection* m_Instance;

	private void DestroyInstance()
	{
	    unsafe
	    {
		Injection* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_Injection__dtor(instance);
		    vc_cppcli_delete(instance, 20);
		    this.m_Instance = null;
		}
		GC.KeepAlive(this);
	    }
	}

	private void FinalizeInstance()
	{
	    unsafe
	    {
		Injection* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_Injection__dtor(instance);
		    vc_cppcli_delete(instance, 20);
		}
		GC.KeepAlive(this);
	    }
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}
    }

    /// <summary>
    /// Owns an 8-byte native injection collection, destroying and deleting it on dispose.
    /// </summary>
    public class InjectionsNative : ManagedFunction, IDisposable
    {

	protected unsafe Injections* m_Instance;

	private void DestroyInstance()
	{
	    unsafe
	    {
		Injections* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_Injections__dtor(instance);
		    vc_cppcli_delete(instance, 8);
		    this.m_Instance = null;
		}
		GC.KeepAlive(this);
	    }
	}

	private void FinalizeInstance()
	{
	    unsafe
	    {
		Injections* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_Injections__dtor(instance);
		    vc_cppcli_delete(instance, 8);
		}
		GC.KeepAlive(this);
	    }
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}
    }

    public class InjectionsCLI : CLI.InjectionsNative
    {

	/// <summary>
	/// Wraps the injections of a sequence; they follow each ComputeInjection of it.
	/// </summary>
	public unsafe InjectionsCLI(Injections* injections)
	{
	    // The wrapper stores the pointer directly, and disposing it runs the native destructor and
	    // delete on that pointer.
	    this.m_Instance = injections;
	}

	/// <summary>
	/// Injections keyed by their A and B electrodes, in acquisition order.
	/// </summary>
	public unsafe Dictionary<Tuple<int, int>, CLI.InjectionCLI> ListInjections
	{
	    get
	    {
		Dictionary<Tuple<int, int>, CLI.InjectionCLI> list = new Dictionary<Tuple<int, int>, CLI.InjectionCLI>();
		// Dictionary.Add throws ArgumentException if the native list yields the same A/B pair
		// twice. Each entry's InjectionCLI gets the pair's two electrodes and the native value.
		foreach (var injection in electretomo960_Injections_List(this.m_Instance))
		{
		    list.Add(injection.Key, new CLI.InjectionCLI(injection.Key.Item1, injection.Key.Item2, injection.Value));
		}
		GC.KeepAlive(this);
		return list;
	    }
	}

	public unsafe bool IsEmpty
	{
	    [return: MarshalAs(UnmanagedType.U1)]
	    get
	    {
		bool result;
		result = electretomo960_Injections_empty(this.m_Instance);
		GC.KeepAlive(this);
		return result;
	    }
	}
    } // class InjectionsCLI

    /// <summary>
    /// Owns an 8-byte native level grid, destroying and deleting it on dispose; GetInstance exposes
    /// the raw pointer, which is null after an explicit Dispose.
    /// </summary>
    public class LevelGridNative : ManagedFunction, IDisposable
    {

	protected unsafe LevelGrid* m_Instance;

	private void DestroyInstance()
	{
	    unsafe
	    {
		LevelGrid* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_GridLevel__dtor(instance);
		    vc_cppcli_delete(instance, 8);
		    this.m_Instance = null;
		}
		GC.KeepAlive(this);
	    }
	}

	private void FinalizeInstance()
	{
	    unsafe
	    {
		LevelGrid* instance;
		instance = this.m_Instance;
		if (instance != null)
		{
		    electretomo960_GridLevel__dtor(instance);
		    vc_cppcli_delete(instance, 8);
		}
		GC.KeepAlive(this);
	    }
	}

	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
	{
	    if (A_0)
	    {
		this.DestroyInstance();
	    }
	    else
	    {
		this.FinalizeInstance();
	    }
	}

	public void Dispose()
	{
	    this.Dispose(true);
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
	}

	public unsafe LevelGrid* GetInstance()
	{
	    return this.m_Instance;
	}
    }
}
