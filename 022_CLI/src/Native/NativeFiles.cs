// Native half of the Wrapper library, written in C#: the Terra device, its files (.sqt, .sqz,
// .txt, .scr) and the instrument port. The file layouts are the plainest text forms; the README
// describes them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace CLI;

public partial class ManagedFunction
{
    internal class DeviceModel
    {
        public EOriginFile OriginFile;
        public bool SyscalTerraSequence = true;
        public bool MaxQuadReached;
    }

    /// <summary>
    /// Builds a 32-byte zeroed device block. The pointer at offset 4 is the 192-byte sequence block
    /// and the pointer at offset 20 is the 200-byte settings block. Offset 12 is the roll-along
    /// area cleared in the destructor. Everything else about the device lives in DeviceModel, which
    /// is created on first access under the device's address.
    /// </summary>
    internal static unsafe TerraDevice* electretomo960_TerraDevice_ctor()
    {
        void* d = New(32);
        P(d, 4) = (nint)electretomo960_Sequence_ctor();
        P(d, 20) = (nint)electretomo960_ConfigSyscalTerra_ctor();
        return (TerraDevice*)d;
    }

    /// <summary>
    /// Teardown order matters: each sub-block's own destructor runs before its memory is freed,
    /// because the destructors drop models keyed by addresses inside those blocks (for example the
    /// sequence name at settings + 108). The sizes passed are not read by vc_cppcli_delete. It
    /// drops the block's own model and frees it. The final Drop removes the DeviceModel, but the
    /// device block itself is not freed here.
    /// </summary>
    internal static unsafe void electretomo960_TerraDevice__dtor(void* device)
    {
        electretomo960_RollAlong_Clear((byte*)device + 12);
        electretomo960_Sequence__dtor((void*)P(device, 4));
        vc_cppcli_delete((void*)P(device, 4), 192);
        electretomo960_ConfigSyscalTerra__dtor((void*)P(device, 20));
        vc_cppcli_delete((void*)P(device, 20), 200);
        Drop(device);
    }

    internal static unsafe DeviceModel Device(void* device) => Obj<DeviceModel>(device);

    /// <summary>
    /// Every number in these files is written and parsed with the invariant culture, so a file
    /// written on a machine using a decimal comma still reads back elsewhere; for example 0.5 is
    /// always "0.5".
    /// </summary>
    static readonly CultureInfo C = CultureInfo.InvariantCulture;

    /// <summary>Settings written to .sqt and .sqz: name, offset, kind (i int, f float, b byte, d double).</summary>
    static readonly (string name, int offset, char kind)[] s_config =
    {
        ("StackMin", 4, 'i'), ("StackMax", 8, 'i'), ("TimeMs", 12, 'i'), ("Duty50", 132, 'i'), ("RxStart", 136, 'b'), ("Iab", 140, 'f'),
        ("TypeReg", 144, 'i'), ("VabRequest", 148, 'i'), ("InputSignalLevel", 152, 'i'), ("VabMax", 156, 'f'), ("NoiseRejection", 164, 'i'),
        ("Notch50Hz", 168, 'b'), ("FullwaveData", 172, 'i'), ("GpsStamped", 176, 'b'), ("QRho", 184, 'd'), ("QMpp", 192, 'd'),
    };

    /// <summary>
    /// Offsets into the sequence block. The same block also carries the electrode grid model at +
    /// 20 and the level grid model at + 128, which are written separately from these fields.
    /// </summary>
    static readonly (string name, int offset, char kind)[] s_sequence =
    {
        ("ElArray", 148, 'i'), ("AllowOptimization", 160, 'b'), ("MaxNbChannel", 164, 'i'), ("AllowGapfiller", 168, 'b'), ("DeletePolarizationEffect", 169, 'b'),
        ("MaximumDepth", 172, 'f'), ("RhoEstimated", 176, 'f'), ("SeqOptHighDepthResolution", 180, 'b'), ("SwapABMN", 181, 'b'),
    };

    /// <summary>
    /// Writes one "Name=value" line per field, in table order. Floats and doubles use the "R"
    /// format so parsing gives back the identical value. Byte flags are written as plain numbers
    /// such as 0 or 1.
    /// </summary>
    static unsafe void WriteFields(List<string> lines, void* p, (string name, int offset, char kind)[] fields)
    {
        foreach (var (name, offset, kind) in fields)
            lines.Add(name + "=" + (kind switch { 'i' => I(p, offset).ToString(C), 'f' => F(p, offset).ToString("R", C), 'b' => B(p, offset).ToString(C), _ => D(p, offset).ToString("R", C) }));
    }

    /// <summary>
    /// Only fields whose key appears are overwritten; a missing key leaves the current value in the
    /// block. With duplicate keys the first line wins. A value that is not a number throws
    /// FormatException partway through, so fields earlier in the table are already changed when
    /// that happens.
    /// </summary>
    static unsafe void ReadFields(ILookup<string, string> values, void* p, (string name, int offset, char kind)[] fields)
    {
        foreach (var (name, offset, kind) in fields.Where(f => values.Contains(f.name)))
        {
            string v = values[name].First();
            switch (kind)
            {
                case 'i': I(p, offset) = int.Parse(v, C); break;
                case 'f': F(p, offset) = float.Parse(v, C); break;
                case 'b': B(p, offset) = byte.Parse(v, C); break;
                default: D(p, offset) = double.Parse(v, C); break;
            }
        }
    }

    static string Join(params object[] values) => string.Join(" ", values.Select(v => Convert.ToString(v, C)));

    /// <summary>
    /// Splits on single spaces but drops empty pieces, so runs of spaces are tolerated. An empty
    /// line gives an empty array, and any non-numeric piece throws FormatException.
    /// </summary>
    static double[] Numbers(string line) => line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, C)).ToArray();

    static unsafe void WriteConfig(List<string> lines, void* config)
    {
        WriteFields(lines, config, s_config);
        lines.Add("SequenceName=" + GetString((byte*)config + 108));
        // There are 23 ints from offset 16 to 104, which is the whole IP timing block: the mode at
        // 16, the 20 window widths at 20 to 96, the M delay at 100 and the V delay at 104. LoadSqt
        // reads them back in the same order.
        lines.Add("IpTiming=" + Join(Enumerable.Range(0, 23).Select(i => (object)I(config, 16 + 4 * i)).ToArray()));
    }

    /// <summary>
    /// The .sqt form (sqt true) writes the type, the grid geometry, the sequence fields, the levels
    /// and the full quadripole columns. The .sqz form keeps only the infinite electrodes, the
    /// electrodes and A B M N per quadripole.
    /// </summary>
    static unsafe void WriteSequence(List<string> lines, void* seq, bool sqt)
    {
        GridModel g = Grid((byte*)seq + 20);
        if (sqt)
        {
            lines.Add("TypeOfMeasurement=" + (int)g.Type);
            lines.Add("Grid=" + Join(g.Spacing[0], g.Spacing[1], g.Spacing[2], g.Offset[0], g.Offset[1], g.Offset[2], g.Size[0], g.Size[1], g.Size[2], g.Auto ? 1 : 0));
            WriteFields(lines, seq, s_sequence);
            // Writes one line per (spacing, level) pair, in ascending order. For example, spacing
            // 0 holding levels {0, 1} gives "Level=0 0" and "Level=0 1".
            lines.AddRange(Levels((byte*)seq + 128).SelectMany(e => e.Value.Select(n => "Level=" + Join(e.Key, n))));
        }
        lines.AddRange(Seq(seq).Inf.Select(e => "Infinite=" + Join(e[0], e[1], e[2])));
        // Each electrode line has five numbers, id x y z depth, in ascending id order;
        // LoadElectrodesAndQuadripoles needs all five.
        lines.AddRange(g.Electrodes.Select(e => "Electrode=" + Join(e.Key, e.Value[0], e.Value[1], e.Value[2], e.Value[3])));
        lines.AddRange(Seq(seq).Quads.Select(q => "Quadripole=" + (sqt ? Join(q.A, q.B, q.M, q.N, q.SpacingCoef, q.Level, q.Depth) : Join(q.A, q.B, q.M, q.N))));
    }

    // ---- .sqt: "ElectreTerraSqt=1" then Key=Value lines ----
    class SqtModel { public List<string> Lines = new() { "ElectreTerraSqt=1", "TypeOfMeasurement=0" }; }

    /// <summary>
    /// Splits at the first '=' only, so a value may itself contain '='; lines without '=' (such as
    /// blank ones) are ignored. The lookup is rebuilt from the lines on every call, so it always
    /// reflects the latest edit.
    /// </summary>
    static unsafe ILookup<string, string> Values(void* sqt)
        => Obj<SqtModel>(sqt).Lines.Select(l => l.Split('=', 2)).Where(kv => kv.Length == 2).ToLookup(kv => kv[0], kv => kv[1]);

    /// <summary>
    /// The 624-byte block stays zeroed; the file's content is the SqtModel line list keyed by this
    /// address. A fresh model already holds a TypeOfMeasurement line, so the getter and setter work
    /// before any Open.
    /// </summary>
    internal static unsafe SqtNative* electretomo_Sqt_ctor() => (SqtNative*)New(624);

    internal static unsafe void electretomo_Sqt_dtor(void* sqt) => Drop(sqt);

    /// <summary>
    /// Throws if no TypeOfMeasurement line exists. Every path that fills Lines (the default model,
    /// Open's check, ConvertToSqt) provides one.
    /// </summary>
    internal static unsafe ETypeOfMeasurement electretomo_Sqt_get_TypeOfMeasurement(void* sqt) => (ETypeOfMeasurement)int.Parse(Values(sqt)["TypeOfMeasurement"].First(), C);

    internal static unsafe void electretomo_Sqt_set_TypeOfMeasurement(void* sqt, ETypeOfMeasurement type)
    {
        List<string> lines = Obj<SqtModel>(sqt).Lines;
        // Replaces the first matching line in place; the order of the other lines is kept. If
        // there were no such line, FindIndex would give -1 and the list indexer would throw.
        lines[lines.FindIndex(l => l.StartsWith("TypeOfMeasurement="))] = "TypeOfMeasurement=" + (int)type;
    }

    /// <summary>Throws InvalidDataException when the file is missing or is no .sqt.</summary>
    internal static unsafe bool electretomo_Sqt_Open(void* sqt, string filename)
    {
        // A missing file is treated as an empty one, so it fails the header check below and raises
        // the same InvalidDataException as a wrong file. The method never returns false.
        string[] lines = File.Exists(filename) ? File.ReadAllLines(filename) : Array.Empty<string>();
        if (lines.FirstOrDefault() != "ElectreTerraSqt=1" || !lines.Any(l => l.StartsWith("TypeOfMeasurement=")))
        {
            throw new InvalidDataException("Not a sequence file: " + filename);
        }
        // The model's lines are replaced only after the check passes, so a rejected file leaves
        // the previous content untouched.
        Obj<SqtModel>(sqt).Lines = lines.ToList();
        return true;
    }

    internal static unsafe bool electretomo_Sqt_Save(void* sqt, string filename) => WriteLines(filename, Obj<SqtModel>(sqt).Lines);

    /// <summary>False, with the error logged, when the file cannot be written.</summary>
    static bool WriteLines(string filename, IEnumerable<string> lines)
    {
        // Only IO and permission errors are turned into a logged message and false. Any other
        // exception, such as one for an invalid path string, propagates to the caller.
        try
        {
            File.WriteAllLines(filename, lines);
            return true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            Log(SeverityLogger.Error, e.Message);
            return false;
        }
    }

    /// <summary>
    /// Rebuilds the whole line list from the device's current state, discarding whatever the .sqt
    /// held before. The order is header, settings, origin, Terra flag, then the sequence with its
    /// TypeOfMeasurement line.
    /// </summary>
    internal static unsafe void electretomo960_TerraDevice_ConvertToSqt(void* device, void* sqt)
    {
        var lines = new List<string> { "ElectreTerraSqt=1" };
        WriteConfig(lines, (void*)P(device, 20));
        lines.Add("OriginFile=" + (int)Device(device).OriginFile);
        lines.Add("SyscalTerraSequence=" + (Device(device).SyscalTerraSequence ? 1 : 0));
        WriteSequence(lines, (void*)P(device, 4), true);
        Obj<SqtModel>(sqt).Lines = lines;
    }

    /// <summary>A sequence read from a .sqt comes from that file, unless it was imported from a .txt.</summary>
    internal static unsafe void electretomo960_TerraDevice_LoadSqt(void* device, void* sqt)
    {
        var v = Values(sqt);
        void* config = (void*)P(device, 20), seq = (void*)P(device, 4);
        ReadFields(v, config, s_config);
        SetString((byte*)config + 108, v["SequenceName"].FirstOrDefault() ?? "");
        double[] ip = Numbers(v["IpTiming"].FirstOrDefault() ?? "");
        // At most 23 numbers are stored, each truncated to int. Fewer numbers leave the remaining
        // IP timing ints unchanged.
        for (int i = 0; i < ip.Length && i < 23; i++) I(config, 16 + 4 * i) = (int)ip[i];
        // TXT is chosen only when the value is exactly TXT's number; any other value, or a missing
        // line, gives SQT.
        Device(device).OriginFile = v["OriginFile"].FirstOrDefault() == ((int)EOriginFile.TXT).ToString(C) ? EOriginFile.TXT : EOriginFile.SQT;
        // The flag is false only for an explicit "0"; a missing line keeps it true.
        Device(device).SyscalTerraSequence = v["SyscalTerraSequence"].FirstOrDefault() != "0";
        ReadFields(v, seq, s_sequence);
        GridModel g = Grid((byte*)seq + 20);
        // Without a Grid line the default is spacing 1 on each axis, offset 0, size 1 and Auto
        // off. A Grid line with fewer than ten numbers makes the ranges below throw.
        double[] grid = Numbers(v["Grid"].FirstOrDefault() ?? "1 1 1 0 0 0 1 1 1 0");
        g.Type = electretomo_Sqt_get_TypeOfMeasurement(sqt);
        (g.Spacing, g.Offset, g.Size, g.Auto) = (grid[..3].Select(x => (float)x).ToArray(), grid[3..6].Select(x => (float)x).ToArray(), grid[6..9].Select(x => (int)x).ToArray(), grid[9] != 0);
        LoadElectrodesAndQuadripoles(v, seq);
        // The levels are cleared first, so the result is exactly the file's Level lines. Each line
        // is read as spacing then level, for example "Level=2 5" adds level 5 under spacing 2.
        Levels((byte*)seq + 128).Clear();
        foreach (double[] level in v["Level"].Select(Numbers)) electretomo960_GridLevel_AddLevel((byte*)seq + 128, (int)level[0], (int)level[1]);
    }

    /// <summary>
    /// The electrodes are always replaced. The infinite electrodes are replaced only when the file
    /// has Infinite lines, otherwise the existing ones are kept. Quadripoles with only A B M N (as
    /// in .sqz and .txt) get SpacingCoef, Level and Depth set to 0.
    /// </summary>
    static unsafe void LoadElectrodesAndQuadripoles(ILookup<string, string> v, void* seq)
    {
        GridModel g = Grid((byte*)seq + 20);
        g.Electrodes.Clear();
        foreach (double[] e in v["Electrode"].Select(Numbers)) g.Electrodes[(int)e[0]] = e[1..5];
        if (v.Contains("Infinite")) Seq(seq).Inf = v["Infinite"].Select(l => Numbers(l)).ToArray();
        SetQuadripoles(seq, v["Quadripole"].Select(Numbers).Select(q => new Sequence.TQuadripole
        {
            A = (int)q[0], B = (int)q[1], M = (int)q[2], N = (int)q[3], SpacingCoef = q.Length > 4 ? (int)q[4] : 0, Level = q.Length > 5 ? (int)q[5] : 0, Depth = q.Length > 6 ? (float)q[6] : 0,
        }).ToList());
    }

    // ---- .sqz: "ElectreTerraSqz=1", the settings, the electrodes and "Quadripole=A B M N" lines ----
    internal static unsafe void electretomo_Sqz__dtor(void* sqz) => Drop(sqz);

    /// <summary>
    /// The file is written with no exception handling, so write errors reach the caller as
    /// exceptions rather than as false.
    /// </summary>
    internal static unsafe bool electretomo_Sqz_Write(void* sqz, string filename, void* config, void* seq)
    {
        var lines = new List<string> { "ElectreTerraSqz=1" };
        WriteConfig(lines, config);
        WriteSequence(lines, seq, false);
        File.WriteAllLines(filename, lines);
        return true;
    }

    // ---- .txt: "#Electrode id x y z" lines then "#Quadripole A B M N" lines ----
    internal static unsafe void sequence_file_Txt_Free(void* txt) => Drop(txt);

    /// <summary>
    /// Electrode lines carry x y z but no depth; sequence_file_Txt_Read appends a 0 depth when it
    /// reads them back.
    /// </summary>
    internal static unsafe bool sequence_file_Txt_Write(string filename, void* seq)
    {
        var lines = new List<string> { "#Electrode id x y z" };
        lines.AddRange(Grid((byte*)seq + 20).Electrodes.Select(e => Join(e.Key, e.Value[0], e.Value[1], e.Value[2])));
        lines.Add("#Quadripole A B M N");
        lines.AddRange(Seq(seq).Quads.Select(q => Join(q.A, q.B, q.M, q.N)));
        return WriteLines(filename, lines);
    }

    /// <summary>
    /// Reads a .txt sequence into the sequence: its electrodes replace the grid's, its quadripoles
    /// the sequence's. Returns the lines that could not be read (none on success); nothing changes
    /// then.
    /// </summary>
    internal static unsafe List<string> sequence_file_Txt_Read(string filename, void* seq)
    {
        var bad = new List<string>();
        var v = new List<string>();
        string section = null;
        // Lines that are blank or contain only whitespace are skipped entirely and are never
        // reported as bad.
        foreach (string line in File.ReadAllLines(filename).Where(l => l.Trim().Length > 0))
        {
            // An unknown '#' header sets the section to null, so every data line after it is
            // reported bad until a known header appears. The same happens to data lines before the
            // first header.
            if (line.StartsWith("#")) { section = line.StartsWith("#Electrode") ? "Electrode" : line.StartsWith("#Quadripole") ? "Quadripole" : null; continue; }
            double[] n = null;
            try { n = Numbers(line.Trim()); } catch (FormatException) { }
            // Every data line needs exactly four numbers: electrodes are id x y z and quadripoles
            // are A B M N.
            if (section == null || n == null || n.Length != 4) bad.Add(line);
            else v.Add(section + "=" + (section == "Electrode" ? line.Trim() + " 0" : line.Trim()));
        }
        var values = v.Select(l => l.Split('=', 2)).ToLookup(kv => kv[0], kv => kv[1]);
        var ids = values["Electrode"].Select(l => (int)Numbers(l)[0]).ToHashSet();
        // A quadripole naming an electrode that the file does not list is bad; id 0 is allowed.
        // For example, with electrodes 1 to 4, "1 0 3 4" passes and "1 2 3 5" is reported.
        bad.AddRange(values["Quadripole"].Where(l => Numbers(l).Any(id => id != 0 && !ids.Contains((int)id))));
        // A readable file with no quadripoles is reported by its own filename, so an empty result
        // always means a loaded sequence.
        if (!values["Quadripole"].Any() && bad.Count == 0) bad.Add(filename);
        // This return comes before any change to the sequence, so on any bad line the grid and
        // quadripoles stay as they were.
        if (bad.Count > 0) return bad;
        LoadElectrodesAndQuadripoles(values, seq);
        // Auto is cleared because the electrodes come from the file, not from the grid's
        // generator. Axis or type changes then keep them in place.
        Grid((byte*)seq + 20).Auto = false;
        GridModel g = Grid((byte*)seq + 20);
        // Each depth is 0.19 times the quadripole's largest electrode separation. For example,
        // electrodes at x = 0, 5, 10, 15 used as 1 2 3 4 give a spread of 15 and a depth of 2.85.
        SetQuadripoles(seq, Seq(seq).Quads.Select(q => { q.Depth = (float)(0.19 * Spread(g, q)); return q; }).ToList());
        return bad;
    }

    /// <summary>Largest distance between two electrodes of the quadripole that are not at infinity.</summary>
    static double Spread(GridModel g, Sequence.TQuadripole q)
    {
        // Ids missing from the grid, such as 0, are left out, so only electrodes with a position
        // count.
        var p = g.Positions(q).ToList();
        // Every ordered pair is compared, including each electrode with itself. With no positioned
        // electrode, DefaultIfEmpty yields 0.
        return p.SelectMany(e1 => p.Select(e2 => Distance(e1, e2))).DefaultIfEmpty().Max();
    }

    // ---- .scr monitoring scripts: one tab-separated line per command ----
    class ScriptModel { public List<Script> Scripts = new(); }

    /// <summary>
    /// Builds an 8-byte block whose int at offset 4 holds the number returned by NewHandle for a
    /// separate 1-byte block. Scripts(handle) keys the script list by the address vc_handle_get
    /// returns for that number.
    /// </summary>
    internal static unsafe ScriptMonitoring* vc_common_ScriptMonitor_ctor()
    {
        void* p = New(8);
        I(p, 4) = (int)NewHandle(New(1));
        return (ScriptMonitoring*)p;
    }

    /// <summary>
    /// Looks up the block, removes the handle from s_handles, then drops the block's script list
    /// and frees it. The 8-byte outer block is not freed here.
    /// </summary>
    internal static unsafe void vc_common_ScriptMonitor_free(uint handle)
    {
        void* p = vc_handle_get(handle);
        s_handles.TryRemove(handle, out _);
        vc_cppcli_delete(p, 1);
    }

    internal static unsafe List<Script> Scripts(uint handle) => Obj<ScriptModel>(vc_handle_get(handle)).Scripts;

    /// <summary>
    /// Columns: TypeOfScript, Cmd, Arg1, Arg2, ScheduleDate, FirstElectrode, LastElectrode,
    /// SequenceFilename, then the 13 full-wave settings in TFullwaveConfig order.
    /// </summary>
    internal static unsafe bool vc_common_ScriptMonitor_load(uint handle, string filename)
    {
        // The file is parsed into a local list and the held scripts are replaced only after every
        // line is read. A bad line therefore throws with the previous scripts intact.
        var scripts = new List<Script>();
        foreach (string line in File.ReadAllLines(filename).Where(l => l.Length > 0))
        {
            string[] c = line.Split('\t');
            // Columns must number exactly 21: 8 script columns and 13 full-wave columns.
            // Enum.TryParse takes either the name the writer produces or a number.
            if (c.Length != 21 || !Enum.TryParse(c[0], out ETypeOfScript type))
            {
                throw new InvalidDataException($"Bad script line in {filename}: {line}");
            }
            // Parsed as a double and then truncated, so "3.0" reads as 3 and "3.9" as 3.
            int N(int column) => (int)double.Parse(c[column], C);
            var fw = new TFullwaveConfig
            {
                FileNumber = N(8), Iab = float.Parse(c[9], C), InjectionTimeMs = N(10), InputSignalLevel = (EInputSignalLevel)N(11), NbrStackRecord = (uint)N(12),
                NoiseRejection = (ENoiseRejectionCLI)N(13), Notch = (ENotch)N(14), RecordingTimeS = N(15), SamplingRate = N(16),
                TypeOfFullwaveStart = (ETypeOfFullwaveStart)N(17), TypeReg = (ETypeReg)N(18), VabV = (EVabV)N(19), VabMax = float.Parse(c[20], C),
            };
            // Index is the script's position among the loaded lines, starting at 0.
            scripts.Add(new Script { TypeOfScript = type, Cmd = c[1], Arg1 = c[2], Arg2 = c[3], ScheduleDate = (uint)N(4), FirstElectrode = N(5), LastElectrode = N(6), SequenceFilename = c[7], Index = scripts.Count, FullwaveConfig = fw });
        }
        Scripts(handle).Clear();
        Scripts(handle).AddRange(scripts);
        return true;
    }

    internal static unsafe bool vc_common_ScriptMonitor_updateAndSave(uint handle, List<Script> scripts, string filename)
    {
        // Indexes are renumbered to list positions, and the held list is replaced before the file
        // is written. If the write throws, the new scripts are still in memory.
        for (int i = 0; i < scripts.Count; i++) scripts[i].Index = i;
        Scripts(handle).Clear();
        Scripts(handle).AddRange(scripts);
        // Tabs inside text columns become spaces so each line keeps 21 columns. The script type is
        // written by its enum name and the full-wave enums as ints, which is what the loader
        // parses.
        var lines = scripts.Select(s =>
        {
            TFullwaveConfig f = s.FullwaveConfig;
            return string.Join("\t", new object[] { s.TypeOfScript, s.Cmd, s.Arg1, s.Arg2, s.ScheduleDate, s.FirstElectrode, s.LastElectrode, s.SequenceFilename,
                f.FileNumber, f.Iab, f.InjectionTimeMs, (int)f.InputSignalLevel, f.NbrStackRecord, (int)f.NoiseRejection, (int)f.Notch, f.RecordingTimeS, f.SamplingRate,
                (int)f.TypeOfFullwaveStart, (int)f.TypeReg, (int)f.VabV, f.VabMax }.Select(x => Convert.ToString(x, C)?.Replace('\t', ' ')));
        });
        File.WriteAllLines(filename, lines);
        return true;
    }

    // ---- instrument port (USB stand-in in stubs/SyscalUsb) ----
    class PortModel { public SyscalUsb.UsbPort Port; }

    internal static unsafe TPortUSB* vc_TPortUSB_ctor() => (TPortUSB*)New(16);

    /// <summary>
    /// The port search runs only while no port is held, and the first port found is kept. When none
    /// is found the result is false and a later Open searches again.
    /// </summary>
    internal static unsafe bool vc_TPortVirt_Open(void* port) => (Obj<PortModel>(port).Port ??= SyscalUsb.UsbPort.Find()) != null;

    /// <summary>
    /// Requires a successful Open on the same port address first; otherwise the held port is null.
    /// </summary>
    internal static unsafe int vc_TPortVirt_Upload(void* port, byte[] sqz) => Obj<PortModel>(port).Port.Upload(sqz);

    internal static unsafe void vc_TPortVirt_Close(void* port)
    {
        // The model is dropped after closing, so a later Open on the same address searches for a
        // port again.
        Obj<PortModel>(port).Port?.Close();
        Drop(port);
    }
}
