// Native half of the Wrapper library, written in C#: the base of every CLI wrapper, holding the
// native functions as static members. Each native object is a zeroed block of the struct's size;
// the fields the wrappers read by offset live in that block, the rest in a model object kept
// per block address (Obj).
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;

namespace CLI;

public partial class ManagedFunction
{
    static readonly ConcurrentDictionary<nint, object> s_objects = new();
    static readonly ConcurrentQueue<Tuple<DateTime, Tuple<SeverityLogger, string>>> s_log = new();
    static readonly byte[] s_empty = GC.AllocateArray<byte>(1, pinned: true);
    [ThreadStatic] static nint t_charArray;

    internal static unsafe T Obj<T>(void* p) where T : class, new() => (T)s_objects.GetOrAdd((nint)p, _ => new T());

    internal static unsafe void Drop(void* p) => s_objects.TryRemove((nint)p, out _);

    internal static unsafe void* New(int size) => NativeMemory.AllocZeroed((nuint)size);

    internal static unsafe ref int I(void* p, int offset) => ref *(int*)((byte*)p + offset);

    internal static unsafe ref float F(void* p, int offset) => ref *(float*)((byte*)p + offset);

    internal static unsafe ref byte B(void* p, int offset) => ref *((byte*)p + offset);

    internal static unsafe ref double D(void* p, int offset) => ref *(double*)((byte*)p + offset);

    internal static unsafe ref nint P(void* p, int offset) => ref *(nint*)((byte*)p + offset);

    internal static unsafe void vc_cppcli_delete(void* p, uint size)
    {
        Drop(p);
        NativeMemory.Free(p);
    }

    public static unsafe string char_array_to_string(sbyte* chars) => chars == null ? null : new string(chars, 0, StrLen(chars), Encoding.UTF8);

    static unsafe int StrLen(sbyte* chars)
    {
        int n = 0;
        while (chars[n] != 0) n++;
        return n;
    }

    /// <summary>The returned array stays valid until the next call on the same thread.</summary>
    public static unsafe sbyte* string_to_char_array(string text)
    {
        if (t_charArray != 0) Marshal.FreeCoTaskMem(t_charArray);
        t_charArray = Marshal.StringToCoTaskMemUTF8(text ?? "");
        return (sbyte*)t_charArray;
    }

    class StringModel { public byte[] Chars = s_empty; }

    internal static unsafe sbyte* std_string_c_str(void* str)
    {
        fixed (byte* chars = Obj<StringModel>(str).Chars) return (sbyte*)chars;
    }

    internal static unsafe void std_string_assign(void* str, sbyte* chars)
    {
        byte[] copy = GC.AllocateArray<byte>(StrLen(chars) + 1, pinned: true);
        Marshal.Copy((nint)chars, copy, 0, copy.Length - 1);
        Obj<StringModel>(str).Chars = copy;
    }

    internal static unsafe string GetString(void* str) => char_array_to_string(std_string_c_str(str));

    internal static unsafe void SetString(void* str, string value) => std_string_assign(str, string_to_char_array(value));

    internal static void std__Xout_of_range() => throw new ArgumentOutOfRangeException(null, "invalid vector subscript");

    // ---- log registry behind Logger ----
    internal static unsafe void* vc_ElectreTerraLog_registry_get_instance() => null;

    internal static unsafe bool vc_ElectreTerraLog_registry_has_log(void* registry) => !s_log.IsEmpty;

    internal static unsafe Tuple<DateTime, Tuple<SeverityLogger, string>> vc_ElectreTerraLog_registry_pop_log(void* registry)
        => s_log.TryDequeue(out var entry) ? entry : null;

    internal static void Log(SeverityLogger severity, string message) => s_log.Enqueue(Tuple.Create(DateTime.Now, Tuple.Create(severity, message)));

    // ---- progress ----
    /// <summary>Reports done/total to the progress callback; returns true when it asks to cancel.</summary>
    internal static unsafe bool Progress(void* progress, long done, long total)
    {
        if (progress == null) return false;
        int percent = total <= 0 ? 100 : (int)(done * 100 / total);
        if (percent != I(progress, 4))
        {
            I(progress, 4) = percent;
            if (P(progress, 8) != 0 && GCHandle.FromIntPtr(P(progress, 8)).Target is CancelProgressCallbackCli cli) cli.OnProgressUpdated(percent);
        }
        return B(progress, 0) != 0;
    }

    // ---- settings ----
    internal static unsafe int electretomo960_ConfigSyscal_get_TimeMs(void* config) => I(config, 12);

    internal static unsafe void electretomo960_ConfigSyscal_set_TimeMs(void* config, int value) => I(config, 12) = value;

    internal static unsafe ConfigSyscalTerra* electretomo960_ConfigSyscalTerra_ctor()
    {
        void* c = New(200);
        I(c, 4) = 3; I(c, 8) = 6; I(c, 12) = 250;
        electretomo960_IpTiming_Default((byte*)c + 16, 250);
        SetString((byte*)c + 108, "Sequence");
        B(c, 136) = 1; F(c, 140) = 100; F(c, 156) = 800; B(c, 168) = 1;
        D(c, 184) = 0.5; D(c, 192) = 0.5;
        return (ConfigSyscalTerra*)c;
    }

    internal static unsafe void electretomo960_ConfigSyscalTerra__dtor(void* config) => Drop((byte*)config + 108);

    internal static unsafe void electretomo960_IpTiming_Default(void* ipTiming, int timeMs)
    {
        electretomo960_IpTiming_GetIpWindow((EIpTiming)I(ipTiming, 0), timeMs, out int[] windows, out I(ipTiming, 84), out I(ipTiming, 88));
        Marshal.Copy(windows, 0, (nint)((byte*)ipTiming + 4), 20);
    }

    /// <summary>
    /// V is read after half the injection time; the IP windows start at a twentieth of it and
    /// share the rest: equal widths (arithmetic), four doubling widths repeated five times
    /// (semi-logarithmic), ten doubling widths (logarithmic, Cole-Cole); programmable and the
    /// resistivity-only modes get none.
    /// </summary>
    internal static void electretomo960_IpTiming_GetIpWindow(EIpTiming mode, int timeMs, out int[] windows, out int mDelay, out int vDelay)
    {
        windows = new int[20];
        vDelay = timeMs / 2;
        mDelay = timeMs / 20;
        int rest = timeMs - mDelay;
        switch (mode)
        {
            case EIpTiming.Arithmetic:
                for (int i = 0; i < 20; i++) windows[i] = rest / 20;
                break;
            case EIpTiming.SemiLogarithmic:
                for (int i = 0; i < 20; i++) windows[i] = rest / 75 << (i % 4);
                break;
            case EIpTiming.Logarithmic:
            case EIpTiming.ColeCole:
                for (int i = 0; i < 10; i++) windows[i] = rest / 1023 << i;
                break;
        }
    }
}
