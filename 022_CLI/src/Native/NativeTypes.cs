// Native half of the Wrapper library, written in C#: the structs the CLI wrappers point at.
// Only the sizes and the fields the wrappers read by offset are laid out; everything else the
// native layer keeps in its own model (see ManagedFunction.Obj).
using System.Runtime.InteropServices;

public enum ETypeOfMeasurement { Line = 0, Surface = 1, Borehole = 2, DipoleDipole = 3, E2DPlus = 4, RollAlong = 5, Type2_5D = 6, Time = 7 }

/// <summary>Same order and values as CLI.EElArray.</summary>
public enum EElectArrayType
{
    Mixed, DipoleDipole, DipoleDipoleEquatorial, PoleDipoleForward, PoleDipoleReverse, Wenner, WennerSchlumberger,
    SchlumbergerReciprocal, Gradient, CompletePolePole, CrossDiagonalPolePole, MultiGradient, DipoleDipoleDiagonal,
    PoleDipoleDiagonalForward, PoleDipoleDiagonalReverse, PoleDipoleComplete, None, Edited, WennerAlpha, Schlumberger,
    Wenumberger, DoubleDipole, TipBack, Paragradio, Galevy, MatrixKWays, MidPoint, ElectrodePoint
}

public enum EWaveForm { Duty100 = 0, Duty50 = 1 }

public enum EError { None = 0 }

public enum ElectrodeDisposition : byte { Line = 0, Surface = 1, Borehole = 2 }

[StructLayout(LayoutKind.Sequential, Size = 108)] public struct TGrid { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct LevelGrid { }
[StructLayout(LayoutKind.Sequential, Size = 92)] public struct IpTiming { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct ConfigSyscal { }
[StructLayout(LayoutKind.Sequential, Size = 200)] public struct ConfigSyscalTerra { }
[StructLayout(LayoutKind.Sequential, Size = 624)] public struct SqtNative { }
[StructLayout(LayoutKind.Sequential, Size = 490440)] public struct Sqz { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct Injection { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct Injections { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct ScriptMonitoring { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct TPortVirt { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct TPortUSB { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct ProgressCallback { }

/// <summary>
/// Sequence+4 holds the Sequence*, +12 the 4-byte handle of the roll-along sequence and +20 the
/// ConfigSyscalTerra*.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct TerraDevice { }

/// <summary>
/// 192 bytes: grid at +20, level grid at +128, quadripole store at +136 (begin and end as 4-byte
/// pointers, as the 32-bit original), ElArray +148, NbInjection +152, NbChannelUsed +156,
/// AllowOptimization +160, MaxNbChannel +164, AllowGapfiller +168, DeletePolarizationEffect +169,
/// MaximumDepth +172, RhoEstimated +176, SeqOptHighDepthResolution +180, SwapABMN +181,
/// injections at +184.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 192)]
public struct Sequence
{
    /// <summary>28 bytes: A, B, M, N, spacing coefficient, level, depth.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TQuadripole { public int A, B, M, N, SpacingCoef, Level; public float Depth; }
}

namespace Native
{
    public struct QuadStorage { }
    public struct QuadripoleRange { }
    public struct CharStorage { }
    public struct CStringBuffer { }
    public struct RollAlongState { }
}

namespace sequence.@file
{
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct Txt { }
}

namespace CLI
{
    /// <summary>Cancel flag at +0, position in percent at +4, handle of the managed callback at +8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CancelProgressCallback { }
}
