// Native half of the Wrapper library, written in C#: sequences (computation, injections,
// roll-along, estimates) and the Terra device that holds one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace CLI;

public partial class ManagedFunction
{
    /// <summary>Most quadripoles the instrument memory holds.</summary>
    internal const int MaxQuadripole = 61300;

    internal class SequenceModel
    {
        public List<Sequence.TQuadripole> Quads = new();
        public nint Store;
        /// <summary>x, y, z of the electrodes A, B, M, N standing at infinity.</summary>
        public double[][] Inf = Enumerable.Range(0, 4).Select(_ => new[] { GridCLI.ElectrodeInfiniDefaultValue, GridCLI.ElectrodeInfiniDefaultValue, 0.0 }).ToArray();
    }

    /// <summary>Injections in acquisition order: A, B and the M/N pairs measured at once.</summary>
    internal class InjectionsModel : List<(int a, int b, List<Tuple<int, int>> mn)> { }

    static readonly ConcurrentDictionary<uint, nint> s_handles = new();
    static int s_lastHandle;

    internal static unsafe uint NewHandle(void* p)
    {
        uint handle = (uint)Interlocked.Increment(ref s_lastHandle);
        s_handles[handle] = (nint)p;
        return handle;
    }

    internal static unsafe void* vc_handle_get(uint handle) => s_handles.TryGetValue(handle, out nint p) ? (void*)p : null;

    internal static unsafe SequenceModel Seq(void* seq) => Obj<SequenceModel>(seq);

    internal static unsafe Sequence* electretomo960_Sequence_ctor()
    {
        void* s = New(192);
        electretomo960_GridElectrodeModifiable_InitDefaultLine((byte*)s + 20);
        I(s, 148) = (int)EElectArrayType.Wenner;
        B(s, 160) = 1; I(s, 164) = 10; F(s, 176) = 100;
        return (Sequence*)s;
    }

    internal static unsafe void electretomo960_Sequence__dtor(void* seq)
    {
        NativeMemory.Free((void*)Seq(seq).Store);
        foreach (int offset in new[] { 20, 128, 184 }) Drop((byte*)seq + offset);
        foreach (var h in s_handles.Where(h => h.Value == (nint)seq)) s_handles.TryRemove(h.Key, out _);
    }

    /// <summary>Copies settings, grid, levels and infinite electrodes; quadripoles are not copied.</summary>
    internal static unsafe void CopySequence(void* dst, void* src)
    {
        foreach (int offset in new[] { 148, 160, 164, 168, 172, 176, 180 }) I(dst, offset) = I(src, offset);
        electretomo960_Sequence_set_Grid((byte*)dst + 20, (byte*)src + 20);
        electretomo960_Sequence_set_LevelGrid((byte*)dst + 128, (byte*)src + 128);
        Seq(dst).Inf = Seq(src).Inf.Select(e => (double[])e.Clone()).ToArray();
    }

    /// <summary>
    /// Keeps the quadripoles in the native model and lays them out as 28-byte records whose begin
    /// and end addresses go to +136 and +140 as 4-byte values, as the 32-bit original did.
    /// </summary>
    internal static unsafe void SetQuadripoles(void* seq, List<Sequence.TQuadripole> quads)
    {
        SequenceModel model = Seq(seq);
        NativeMemory.Free((void*)model.Store);
        model.Quads = quads;
        model.Store = (nint)NativeMemory.Alloc((nuint)Math.Max(1, quads.Count * 28));
        CollectionsMarshal.AsSpan(quads).CopyTo(new Span<Sequence.TQuadripole>((void*)model.Store, quads.Count));
        I(seq, 136) = (int)model.Store;
        I(seq, 140) = I(seq, 144) = (int)(model.Store + quads.Count * 28);
        electretomo960_Calcul_ComputeInjection(seq, null);
    }

    internal static unsafe ElectrodeDisposition electretomo960_Sequence_EDisposition(void* seq) => (ElectrodeDisposition)Grid((byte*)seq + 20).Type;

    internal static unsafe uint electretomo960_EstimateSequence_NbChannelsMax(void* seq) => (uint)I(seq, 164);

    internal static unsafe void electretomo960_EstimateEvaluationPositionToDepth_MaxNbChannel(void* seq, uint value) => I(seq, 164) = (int)value;

    internal static unsafe double electretomo960_InvSequence_MaxInvDepthX(void* seq) => MaxDepth(seq, true);

    internal static unsafe double electretomo960_InvSequence_MaxInvDepthYOrZ(void* seq) => MaxDepth(seq, false);

    /// <summary>Deepest quadripole whose electrodes share one row (along X) or not (along Y or Z).</summary>
    static unsafe double MaxDepth(void* seq, bool alongX)
    {
        GridModel g = Grid((byte*)seq + 20);
        return Seq(seq).Quads.Where(q => Rows(g, q).Distinct().Count() == 1 == alongX).Select(q => (double)q.Depth).DefaultIfEmpty().Max();
    }

    static IEnumerable<int> Rows(GridModel g, Sequence.TQuadripole q)
        => g.Positions(q).Select(e => g.Node(e).row);

    internal static unsafe double[] electretomo960_Sequence_InfElectrode(void* seq, int index) => Seq(seq).Inf[index];

    /// <summary>
    /// Groups consecutive quadripoles of the same A/B into injections of at most MaxNbChannel
    /// M/N pairs, and writes NbInjection (+152) and NbChannelUsed (+156).
    /// </summary>
    internal static unsafe void electretomo960_Calcul_ComputeInjection(void* seq, void* progress)
    {
        var (injections, used) = Inject(Seq(seq).Quads, Math.Max(1, I(seq, 164)));
        s_objects[(nint)((byte*)seq + 184)] = injections;
        I(seq, 152) = injections.Count;
        I(seq, 156) = used;
        Progress(progress, 1, 1);
    }

    static (InjectionsModel, int) Inject(List<Sequence.TQuadripole> quads, int channels)
    {
        InjectionsModel injections = new();
        foreach (var q in quads)
        {
            if (injections.Count == 0 || injections[^1].a != q.A || injections[^1].b != q.B || injections[^1].mn.Count == channels)
                injections.Add((q.A, q.B, new List<Tuple<int, int>>()));
            injections[^1].mn.Add(Tuple.Create(q.M, q.N));
        }
        return (injections, injections.Select(i => i.mn.Count).DefaultIfEmpty().Max());
    }

    internal static unsafe bool electretomo960_Injections_empty(void* injections) => Obj<InjectionsModel>(injections).Count == 0;

    internal static unsafe Dictionary<Tuple<int, int>, List<List<Tuple<int, int>>>> electretomo960_Injections_List(void* injections)
    {
        var list = new Dictionary<Tuple<int, int>, List<List<Tuple<int, int>>>>();
        foreach (var (a, b, mn) in Obj<InjectionsModel>(injections))
        {
            if (!list.TryGetValue(Tuple.Create(a, b), out var groups)) list[Tuple.Create(a, b)] = groups = new();
            groups.Add(mn);
        }
        return list;
    }

    internal static unsafe void electretomo960_Injections__dtor(void* injections) => Drop(injections);

    internal static unsafe void electretomo960_Injection__dtor(void* injection) => Drop(injection);

    /// <summary>
    /// Computes the quadripoles of the array at +148 for every (spacing, level) of the level grid
    /// along every line of the grid (rows, columns on a surface, diagonals for the diagonal
    /// arrays). A quadripole already listed is left out and, without high depth resolution, so
    /// is one with a report point already measured. Optimisation (+160) gathers the quadripoles
    /// of one A/B into as few injections as the channels allow, the gap filler (+168) fills free
    /// channels with deeper levels of the same A/B (their level negated, as ElectreTerra tells
    /// gap fillers), and deleting the polarisation effect (+169) orders injections so that no M
    /// or N was A or B of the previous one. Returns false when cancelled or when nothing fits.
    /// </summary>
    internal static unsafe bool electretomo960_Calcul_ComputeArray(void* seq, void* progress, bool highResolution, out bool maxQuadReached, out int[] withoutOpti, out TimeSpan timeWithoutOpti, void* config, bool syscalTerra)
    {
        maxQuadReached = false;
        withoutOpti = new int[3];
        timeWithoutOpti = TimeSpan.Zero;
        B(seq, 180) = (byte)(highResolution ? 1 : 0);
        var t = (EElectArrayType)I(seq, 148);
        GridModel g = Grid((byte*)seq + 20);
        var pairs = Levels((byte*)seq + 128).SelectMany(e => e.Value.Select(n => (a: e.Key + 1, n: n + 1))).ToList();
        var quads = new List<Sequence.TQuadripole>();
        var seen = new HashSet<(double, double, double, float)>();
        for (int i = 0; i < pairs.Count; i++)
        {
            if (Progress(progress, i, pairs.Count)) return false;
            foreach (var q in Generate(g, t, pairs[i].a, pairs[i].n))
                if (seen.Add(highResolution ? (q.A, q.B, q.M, q.N) : ReportKey(seq, q))) quads.Add(q);
        }
        if (quads.Count == 0)
        {
            Log(SeverityLogger.Error, Rule(t, 1, 1).Any() ? $"Not enough electrodes for the array {t} and the levels of the level grid" : $"No quadripole is defined for the array {t}");
            SetQuadripoles(seq, quads);
            return false;
        }
        int channels = Math.Max(1, I(seq, 164));
        var (raw, rawUsed) = Inject(quads, channels);
        withoutOpti = new[] { quads.Count, raw.Count, rawUsed };
        timeWithoutOpti = AcquisitionTime(config, raw.Count, syscalTerra);
        if (B(seq, 160) != 0)
        {
            var groups = quads.GroupBy(q => (q.A, q.B)).Select(grp => grp.ToList()).ToList();
            if (B(seq, 168) != 0) FillGaps(g, t, groups, channels);
            if (B(seq, 169) != 0) groups = AvoidPolarisation(groups);
            quads = groups.SelectMany(grp => grp).ToList();
        }
        if (quads.Count > MaxQuadripole)
        {
            maxQuadReached = true;
            quads.RemoveRange(MaxQuadripole, quads.Count - MaxQuadripole);
        }
        SetQuadripoles(seq, quads);
        Progress(progress, 1, 1);
        return true;
    }

    static unsafe (double, double, double, float) ReportKey(void* seq, Sequence.TQuadripole q)
    {
        double[] mid = MidPoint(Grid((byte*)seq + 20), Seq(seq), q);
        return (Math.Round(mid[0], 3), Math.Round(mid[1], 3), Math.Round(mid[2], 3), q.Depth);
    }

    /// <summary>Mean position of the electrodes of the quadripole that are not at infinity.</summary>
    internal static double[] MidPoint(GridModel g, SequenceModel s, Sequence.TQuadripole q)
    {
        var points = g.Positions(q).ToList();
        return Enumerable.Range(0, 3).Select(axis => points.Average(p => p[axis])).ToArray();
    }

    internal static double Distance(double[] p1, double[] p2) => Math.Sqrt(Enumerable.Range(0, 3).Sum(i => (p1[i] - p2[i]) * (p1[i] - p2[i])));

    /// <summary>Geometric factor 2π / (1/AM - 1/BM - 1/AN + 1/BN); electrodes at infinity drop out.</summary>
    internal static double KFactor(GridModel g, SequenceModel s, Sequence.TQuadripole q)
    {
        double[] P(int id, int inf) => id != 0 && g.Electrodes.TryGetValue(id, out double[] e) ? e : s.Inf[inf];
        double Inv(double[] p1, double[] p2)
        {
            double d = Distance(p1, p2);
            return d == 0 || p1[0] >= 99999 || p2[0] >= 99999 ? 0 : 1 / d;
        }
        double[] a = P(q.A, 0), b = P(q.B, 1), m = P(q.M, 2), n = P(q.N, 3);
        double sum = Inv(a, m) - Inv(b, m) - Inv(a, n) + Inv(b, n);
        return sum == 0 ? 0 : 2 * Math.PI / sum;
    }

    /// <summary>Node ids along every line the array uses, with the distance between neighbours.</summary>
    static List<(int[] ids, double step)> Lines(GridModel g, EElectArrayType t)
    {
        int[,] nodes = g.Nodes();
        int rows = nodes.GetLength(0), cols = nodes.GetLength(1);
        double dx = g.Spacing[0], dr = g.Spacing[g.RowAxis];
        var lines = new List<(int[] ids, double step)>();
        for (int r = 0; r < rows; r++) lines.Add((Enumerable.Range(0, cols).Select(c => nodes[r, c]).ToArray(), dx));
        if (g.IsLine) return lines;
        if (g.Type == ETypeOfMeasurement.Borehole) lines.Clear();
        for (int c = 0; c < cols; c++) lines.Add((Enumerable.Range(0, rows).Select(r => nodes[r, c]).ToArray(), dr));
        bool diagonal = t is EElectArrayType.CrossDiagonalPolePole or EElectArrayType.DipoleDipoleDiagonal or EElectArrayType.PoleDipoleDiagonalForward or EElectArrayType.PoleDipoleDiagonalReverse;
        if (diagonal && g.RowAxis == 1)
            for (int d = -rows + 1; d < cols; d++)
            {
                lines.Add((Enumerable.Range(0, rows).Where(r => r + d >= 0 && r + d < cols).Select(r => nodes[r, r + d]).ToArray(), Math.Sqrt(dx * dx + dr * dr)));
                lines.Add((Enumerable.Range(0, rows).Where(r => cols - 1 - r - d >= 0 && cols - 1 - r - d < cols).Select(r => nodes[r, cols - 1 - r - d]).ToArray(), Math.Sqrt(dx * dx + dr * dr)));
            }
        return lines;
    }

    /// <summary>
    /// Quadripoles of one (spacing, level) pattern. The equatorial dipole-dipole puts M/N on the
    /// row level rows away from A/B, and needs a surface; the gradient moves its A/B spread by
    /// its whole length, the multi-gradient by one electrode. Each rule of the array runs as far
    /// as it fits.
    /// </summary>
    static IEnumerable<Sequence.TQuadripole> Generate(GridModel g, EElectArrayType t, int a, int n)
    {
        int span = Rule(t, a, n).Select(r => r.Max()).DefaultIfEmpty(int.MaxValue - 1).Min();
        if (t == EElectArrayType.DipoleDipoleEquatorial)
        {
            int[,] nodes = g.Nodes();
            if (g.RowAxis != 1) yield break;
            for (int r = 0; r + n < nodes.GetLength(0); r++)
                for (int s = 0; s + a < nodes.GetLength(1); s++)
                {
                    var q = new Sequence.TQuadripole { A = nodes[r, s], B = nodes[r, s + a], M = nodes[r + n, s + a], N = nodes[r + n, s], SpacingCoef = a, Level = n, Depth = (float)(Depth(t, a, n, new[] { 0, a, a + n, a + n }) * g.Spacing[0]) };
                    if (q.A != 0 && q.B != 0 && q.M != 0 && q.N != 0) yield return q;
                }
            yield break;
        }
        foreach (var (ids, step) in Lines(g, t))
            for (int s = 0; s + span < ids.Length; s += t == EElectArrayType.Gradient ? span : 1)
                foreach (int[] r in Rule(t, a, n).Where(r => s + r.Max() < ids.Length))
                {
                    int[] q = r.Select(o => o < 0 ? 0 : ids[s + o]).ToArray();
                    if (r.Where((o, i) => o >= 0 && q[i] == 0).Any()) continue;
                    yield return new Sequence.TQuadripole { A = q[0], B = q[1], M = q[2], N = q[3], SpacingCoef = a, Level = n, Depth = (float)(Depth(t, a, n, r) * step) };
                }
    }

    static void FillGaps(GridModel g, EElectArrayType t, List<List<Sequence.TQuadripole>> groups, int channels)
    {
        var have = groups.SelectMany(grp => grp).Select(q => (q.A, q.B, q.M, q.N)).ToHashSet();
        foreach (var grp in groups.Where(grp => grp.Count % channels != 0))
            for (int n = 1; n <= 255 && grp.Count % channels != 0; n++)
                foreach (var q in Generate(g, t, grp[0].SpacingCoef, n).Where(q => q.A == grp[0].A && q.B == grp[0].B && have.Add((q.A, q.B, q.M, q.N))))
                    if (grp.Count % channels != 0) grp.Add(q with { Level = -n });
    }

    static List<List<Sequence.TQuadripole>> AvoidPolarisation(List<List<Sequence.TQuadripole>> groups)
    {
        var ordered = new List<List<Sequence.TQuadripole>>();
        while (groups.Count > 0)
        {
            var last = ordered.LastOrDefault()?[0];
            int i = last == null ? 0 : Math.Max(0, groups.FindIndex(grp => grp.All(q => q.M != last.Value.A && q.M != last.Value.B && q.N != last.Value.A && q.N != last.Value.B)));
            ordered.Add(groups[i]);
            groups.RemoveAt(i);
        }
        return ordered;
    }

    /// <summary>
    /// Each injection stacks StackMin cycles of 2 (100 % duty) or 4 (50 % duty) times TimeMs;
    /// a Syscal Terra adds the node commutation time (540 ms) before each.
    /// </summary>
    internal static unsafe TimeSpan AcquisitionTime(void* config, int nbInjection, bool syscalTerra)
        => TimeSpan.FromMilliseconds(nbInjection * ((double)I(config, 4) * I(config, 12) * (I(config, 132) == 0 ? 2 : 4) + (syscalTerra ? 540 : 0)));

    // ---- roll-along ----
    /// <summary>
    /// The sequence after moving the spread nbMoveX times by moveX electrodes along X and nbMoveY
    /// times by moveY along Y: the same grid shifted, keeping the quadripoles that use at least
    /// one electrode a single move brings to a new position. Returns the handle of the new
    /// sequence; oldMemory tells that it had to be cut to the instrument memory.
    /// </summary>
    internal static unsafe uint electretomo960_RollAlong_Compute(void* seq, uint moveX, uint moveY, bool highResolution, out bool oldMemory, uint nbMoveX = 1, uint nbMoveY = 1)
    {
        void* roll = electretomo960_Sequence_ctor();
        CopySequence(roll, seq);
        B(roll, 180) = (byte)(highResolution ? 1 : 0);
        GridModel g = Grid((byte*)roll + 20);
        int rowMove = g.IsLine ? 0 : (int)moveY;
        foreach (double[] e in g.Electrodes.Values)
        {
            e[0] += moveX * nbMoveX * g.Spacing[0];
            e[g.RowAxis] += rowMove * nbMoveY * g.Spacing[g.RowAxis];
        }
        g.Offset[0] += moveX * nbMoveX * g.Spacing[0];
        g.Offset[g.RowAxis] += rowMove * nbMoveY * g.Spacing[g.RowAxis];
        g.Auto = false;
        GridModel g0 = Grid((byte*)seq + 20);
        var quads = Seq(seq).Quads.Where(q => g0.Positions(q).Select(g0.Node)
            .Any(p => (moveX * nbMoveX > 0 && p.x >= g0.Size[0] - moveX) || (rowMove * nbMoveY > 0 && p.row >= g0.Rows - rowMove))).ToList();
        oldMemory = quads.Count > MaxQuadripole;
        if (oldMemory) quads.RemoveRange(MaxQuadripole, quads.Count - MaxQuadripole);
        SetQuadripoles(roll, quads);
        return NewHandle(roll);
    }

    internal static unsafe void electretomo960_RollAlong_Clear(void* rollAlong)
    {
        void* seq = vc_handle_get(*(uint*)rollAlong);
        if (seq != null)
        {
            electretomo960_Sequence__dtor(seq);
            vc_cppcli_delete(seq, 192);
        }
        *(uint*)rollAlong = 0;
    }
}
