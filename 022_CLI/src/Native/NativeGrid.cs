// Native half of the Wrapper library, written in C#: electrode grids, level grids and the
// geometry of the electrode arrays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace CLI;

public partial class ManagedFunction
{
    /// <summary>
    /// Electrode-grid state, kept per grid address in s_objects rather than in native memory.
    /// </summary>
    internal class GridModel
    {
        /// <summary>
        /// The defaults are spacing 1 and offset 0 on every axis, and a single node per axis.
        /// </summary>
        public float[] Spacing = { 1, 1, 1 }, Offset = new float[3];
        public int[] Size = { 1, 1, 1 };
        public ETypeOfMeasurement Type;
        public bool Auto;
        /// <summary>id -> x, y, z, depth</summary>
        public SortedDictionary<int, double[]> Electrodes = new();

        /// <summary>
        /// Arrays and electrode positions are copied, so a grid assigned through
        /// electretomo960_Sequence_set_Grid shares no mutable data with its source. MemberwiseClone
        /// carries Type and Auto over.
        /// </summary>
        public GridModel Clone()
        {
            GridModel copy = (GridModel)MemberwiseClone();
            copy.Spacing = (float[])Spacing.Clone(); copy.Offset = (float[])Offset.Clone(); copy.Size = (int[])Size.Clone();
            copy.Electrodes = new(Electrodes.ToDictionary(e => e.Key, e => (double[])e.Value.Clone()));
            return copy;
        }

        /// <summary>Surface (and 2.5D) rows run along Y, borehole rows along Z; the other types are one line.</summary>
        public int RowAxis => Type is ETypeOfMeasurement.Surface or ETypeOfMeasurement.Type2_5D ? 1 : 2;

        /// <summary>
        /// Every measurement type other than surface, 2.5D and borehole is treated as a single line
        /// along X.
        /// </summary>
        public bool IsLine => Type is not (ETypeOfMeasurement.Surface or ETypeOfMeasurement.Type2_5D or ETypeOfMeasurement.Borehole);

        /// <summary>
        /// Surface and 2.5D grids take their row count from Size[1] and borehole grids from
        /// Size[2]; line types have one row.
        /// </summary>
        public int Rows => IsLine ? 1 : Size[RowAxis];

        /// <summary>
        /// Rounds a position to the nearest grid index. Math.Round sends midpoints to the even
        /// index: with spacing 5 and offset 0, x = 12.4 gives 2, 12.6 gives 3 and 12.5 gives 2.
        /// </summary>
        public (int x, int row) Node(double[] e)
            => ((int)Math.Round((e[0] - Offset[0]) / Spacing[0]), IsLine ? 0 : (int)Math.Round((e[RowAxis] - Offset[RowAxis]) / Spacing[RowAxis]));

        /// <summary>Positions of the electrodes of the quadripole that stand on the grid (not at infinity).</summary>
        public IEnumerable<double[]> Positions(Sequence.TQuadripole q) => new[] { q.A, q.B, q.M, q.N }.Where(Electrodes.ContainsKey).Select(id => Electrodes[id]);

        /// <summary>
        /// Scans electrodes in ascending id order, so when two electrodes round to the same node
        /// the lower id is returned. Returns 0 when no electrode stands there.
        /// </summary>
        public int IdAt(int x, int row)
        {
            foreach (var e in Electrodes) if (Node(e.Value) == (x, row)) return e.Key;
            return 0;
        }

        /// <summary>Node ids [row, x] (0 where no electrode stands).</summary>
        public int[,] Nodes()
        {
            // Electrodes that round outside the grid are left out. When two share a node, the
            // higher id, written later, is kept.
            int[,] ids = new int[Rows, Size[0]];
            foreach (var e in Electrodes)
            {
                var (x, row) = Node(e.Value);
                if (x >= 0 && x < Size[0] && row >= 0 && row < Rows) ids[row, x] = e.Key;
            }
            return ids;
        }

        /// <summary>
        /// Ids run row by row from 1, as id = row × Size[0] + x + 1; on an 8 × 8 surface grid, row
        /// 2 at x = 3 gets id 20. All previous electrodes are removed first.
        /// </summary>
        public void Generate()
        {
            Electrodes.Clear();
            for (int row = 0; row < Rows; row++)
                for (int x = 0; x < Size[0]; x++)
                {
                    double[] e = { x * Spacing[0] + Offset[0], 0, 0, 0 };
                    if (!IsLine) e[RowAxis] = row * Spacing[RowAxis] + Offset[RowAxis];
                    // For boreholes the stored depth equals the z coordinate.
                    if (Type == ETypeOfMeasurement.Borehole) e[3] = e[2];
                    Electrodes[row * Size[0] + x + 1] = e;
                }
            Auto = true;
        }
    }

    internal static unsafe GridModel Grid(void* grid) => Obj<GridModel>(grid);

    internal static unsafe float electretomo960_GridElectrodeModifiable_XGridSpacing(void* grid) => Grid(grid).Spacing[0];
    internal static unsafe float electretomo960_GridElectrodeModifiable_YGridSpacing(void* grid) => Grid(grid).Spacing[1];
    internal static unsafe float electretomo960_GridElectrodeModifiable_ZGridSpacing(void* grid) => Grid(grid).Spacing[2];
    internal static unsafe float electretomo960_GridElectrodeModifiable_XGridOffset(void* grid) => Grid(grid).Offset[0];
    internal static unsafe float electretomo960_GridElectrodeModifiable_YGridOffset(void* grid) => Grid(grid).Offset[1];
    internal static unsafe float electretomo960_GridElectrodeModifiable_ZGridOffset(void* grid) => Grid(grid).Offset[2];
    internal static unsafe int electretomo960_GridElectrodeModifiable_XNoGridSize(void* grid) => Grid(grid).Size[0];
    internal static unsafe int electretomo960_GridElectrodeModifiable_YNoGridSize(void* grid) => Grid(grid).Size[1];
    internal static unsafe int electretomo960_GridElectrodeModifiable_ZNoGridSize(void* grid) => Grid(grid).Size[2];
    /// <summary>
    /// These setters route to SetAxis, so axis 0 is X, 1 is Y and 2 is Z for spacing, offset and
    /// size alike.
    /// </summary>
    internal static unsafe void electretomo960_GridElectrodeModifiable_SetXGrid(void* grid, float spacing, float offset, int size) => SetAxis(grid, 0, spacing, offset, size);
    internal static unsafe void electretomo960_GridElectrodeModifiable_SetYGrid(void* grid, float spacing, float offset, int size) => SetAxis(grid, 1, spacing, offset, size);
    internal static unsafe void electretomo960_GridElectrodeModifiable_SetZGrid(void* grid, float spacing, float offset, int size) => SetAxis(grid, 2, spacing, offset, size);

    /// <summary>Electrodes generated automatically follow the new axis; others stay where they are.</summary>
    static unsafe void SetAxis(void* grid, int axis, float spacing, float offset, int size)
    {
        // Only an automatically generated grid is rebuilt. Electrodes added by hand or loaded from
        // a file keep their positions even when they no longer fall on the new nodes.
        GridModel g = Grid(grid);
        (g.Spacing[axis], g.Offset[axis], g.Size[axis]) = (spacing, offset, size);
        if (g.Auto) g.Generate();
    }

    internal static unsafe ETypeOfMeasurement electretomo960_GridElectrode_TypeOfMeasurement(void* grid) => Grid(grid).Type;

    /// <summary>
    /// The type decides the row axis and the row count, so an automatic grid is regenerated to
    /// match the new type.
    /// </summary>
    internal static unsafe void electretomo960_GridElectrodeModifiable_set_TypeOfMeasurement(void* grid, ETypeOfMeasurement type)
    {
        Grid(grid).Type = type;
        if (Grid(grid).Auto) Grid(grid).Generate();
    }

    /// <summary>
    /// Only the Surface type uses y as the row; every other type passes z. For line types Node
    /// always gives row 0, so only z = 0 can match.
    /// </summary>
    internal static unsafe int electretomo960_GridElectrode_ElectrodeId(void* grid, int x, int y, int z)
        => Grid(grid).IdAt(x, Grid(grid).Type == ETypeOfMeasurement.Surface ? y : z);

    /// <summary>
    /// Electrodes are sorted by id, so this is the smallest id and LastElectrodeNum gives the
    /// largest; both return 0 on an empty grid.
    /// </summary>
    internal static unsafe int electretomo960_GridElectrode_FirstElectrodeNum(void* grid) => Grid(grid).Electrodes.Count == 0 ? 0 : Grid(grid).Electrodes.Keys.First();

    internal static unsafe int electretomo960_GridElectrode_LastElectrodeNum(void* grid) => Grid(grid).Electrodes.Count == 0 ? 0 : Grid(grid).Electrodes.Keys.Last();

    internal static unsafe uint electretomo960_GridElectrode_NbElectrodes(void* grid) => (uint)Grid(grid).Electrodes.Count;

    internal static unsafe bool electretomo960_GridElectrode_ElectrodeGeneratedAutomatically(void* grid) => Grid(grid).Auto;

    internal static unsafe int[] electretomo960_GridElectrode_ElectrodeIds(void* grid) => Grid(grid).Electrodes.Keys.ToArray();

    /// <summary>Writes x, y, z and depth of electrode id; false when the grid has no such electrode.</summary>
    internal static unsafe bool electretomo960_GridElectrode_GetElectrode(void* grid, int id, double* xyzDepth)
    {
        // Writes four doubles, so the caller's buffer must hold at least four.
        if (!Grid(grid).Electrodes.TryGetValue(id, out double[] e)) return false;
        for (int i = 0; i < 4; i++) xyzDepth[i] = e[i];
        return true;
    }

    /// <summary>
    /// An existing id is overwritten. Auto is cleared so later axis or type changes do not
    /// regenerate over the hand-placed electrode.
    /// </summary>
    internal static unsafe void electretomo960_GridElectrodeModifiable_AddElectrode(void* grid, int id, double x, double y, double z, double depth)
    {
        Grid(grid).Electrodes[id] = new[] { x, y, z, depth };
        Grid(grid).Auto = false;
    }

    /// <summary>Electrodes numbered row by row from 1 on every node, as the automatic fill numbers them, are generated automatically.</summary>
    internal static unsafe void electretomo960_GridElectrodeModifiable_UpdateGeneratedAutomatically(void* grid)
    {
        // Cast<int> reads the node ids row by row, matching Generate's numbering. On a 2 × 3 grid
        // the ids must be 1 2 3 / 4 5 6, and the electrode count must also be 6, so an extra
        // electrode off the grid clears the flag.
        int[,] ids = Grid(grid).Nodes();
        Grid(grid).Auto = Grid(grid).Electrodes.Count == ids.Length && ids.Cast<int>().SequenceEqual(Enumerable.Range(1, ids.Length));
    }

    internal static unsafe void electretomo960_GridElectrodeModifiable_RemoveElectrode(void* grid, int id)
    {
        Grid(grid).Electrodes.Remove(id);
        Grid(grid).Auto = false;
    }

    internal static unsafe void electretomo960_GridElectrodeModifiable_ClearElectrodes(void* grid)
    {
        Grid(grid).Electrodes.Clear();
        Grid(grid).Auto = false;
    }

    /// <summary>
    /// The line default has 24 electrodes. The surface default is 8 × 8 = 64. The borehole default
    /// is 2 holes of 12 electrodes each, since its rows run along Z.
    /// </summary>
    internal static unsafe void electretomo960_GridElectrodeModifiable_InitDefaultLine(void* grid) => InitDefault(grid, ETypeOfMeasurement.Line, 24, 1, 1);
    internal static unsafe void electretomo960_GridElectrodeModifiable_InitDefaultSurface(void* grid) => InitDefault(grid, ETypeOfMeasurement.Surface, 8, 8, 1);
    internal static unsafe void electretomo960_GridElectrodeModifiable_InitDefaultBorehole(void* grid) => InitDefault(grid, ETypeOfMeasurement.Borehole, 2, 1, 12);

    /// <summary>5 m between electrodes along X and Y, 2 m down a borehole, no offset.</summary>
    static unsafe void InitDefault(void* grid, ETypeOfMeasurement type, int sizeX, int sizeY, int sizeZ)
    {
        // Fresh arrays are assigned rather than filled in place, and Generate then sets Auto.
        GridModel g = Grid(grid);
        g.Type = type;
        g.Size = new[] { sizeX, sizeY, sizeZ };
        g.Spacing = new float[] { 5, 5, 2 };
        g.Offset = new float[3];
        g.Generate();
    }

    internal static unsafe void electretomo960_GridElectrode__dtor(void* grid) => Drop(grid);

    /// <summary>
    /// Replaces the model at the target address with a deep copy, so later edits to rhs do not
    /// reach this grid.
    /// </summary>
    internal static unsafe void electretomo960_Sequence_set_Grid(void* grid, void* rhs) => s_objects[(nint)grid] = Grid(rhs).Clone();

    // ---- level grid: spacing coefficient -> levels, both 0-based as ElectreTerra passes and reads them ----
    internal class LevelModel : SortedDictionary<int, SortedSet<int>> { }

    /// <summary>
    /// Maps a spacing coefficient to its set of levels; both keys and sets stay sorted.
    /// </summary>
    internal static unsafe LevelModel Levels(void* levelGrid) => Obj<LevelModel>(levelGrid);

    /// <summary>
    /// Adding a pair that is already present changes nothing.
    /// </summary>
    internal static unsafe void electretomo960_GridLevel_AddLevel(void* levelGrid, int spacing, int level)
    {
        LevelModel levels = Levels(levelGrid);
        if (!levels.TryGetValue(spacing, out var set)) levels[spacing] = set = new SortedSet<int>();
        set.Add(level);
    }

    /// <summary>
    /// The range includes both ends; when firstLevel is greater than lastLevel nothing is added.
    /// </summary>
    internal static unsafe void electretomo960_GridLevel_AddLevels(void* levelGrid, int spacing, int firstLevel, int lastLevel)
    {
        for (int level = firstLevel; level <= lastLevel; level++) electretomo960_GridLevel_AddLevel(levelGrid, spacing, level);
    }

    internal static unsafe void electretomo960_GridLevel_RemoveLevel(void* levelGrid, int spacing, int level)
    {
        LevelModel levels = Levels(levelGrid);
        // A spacing whose last level is removed is dropped as well, so GetNbLevel, Grid and the
        // .sqt Level lines never show an empty spacing.
        if (levels.TryGetValue(spacing, out var set) && set.Remove(level) && set.Count == 0) levels.Remove(spacing);
    }

    internal static unsafe void electretomo960_GridLevel_RemoveAllLevel(void* levelGrid) => Levels(levelGrid).Clear();

    /// <summary>
    /// Counts every (spacing, level) pair; for example {0: {0, 1}, 2: {3}} gives 3.
    /// </summary>
    internal static unsafe uint electretomo960_GridLevel_NbLevels(void* levelGrid) => (uint)Levels(levelGrid).Values.Sum(s => s.Count);

    internal static unsafe uint electretomo960_GridLevel_GetNbLevel(void* levelGrid, int spacing) => Levels(levelGrid).TryGetValue(spacing, out var set) ? (uint)set.Count : 0;

    internal static unsafe bool electretomo960_GridLevel_ContainLevel(void* levelGrid, int level) => Levels(levelGrid).Values.Any(s => s.Contains(level));

    /// <summary>
    /// Returns a copy, so changes made to it do not affect the level grid.
    /// </summary>
    internal static unsafe Dictionary<int, List<int>> electretomo960_GridLevel_Grid(void* levelGrid) => Levels(levelGrid).ToDictionary(e => e.Key, e => e.Value.ToList());

    internal static unsafe void electretomo960_GridLevel__dtor(void* levelGrid) => Drop(levelGrid);

    /// <summary>
    /// Each level set is copied, so later changes to rhs do not reach this level grid.
    /// </summary>
    internal static unsafe void electretomo960_Sequence_set_LevelGrid(void* levelGrid, void* rhs)
    {
        LevelModel copy = new();
        foreach (var e in Levels(rhs)) copy[e.Key] = new SortedSet<int>(e.Value);
        s_objects[(nint)levelGrid] = copy;
    }

    /// <summary>
    /// Tries spacings 1 to 64 and every allowed level, keeps the patterns that fit within
    /// nbElectrode, and rounds the deepest up. Example: Wenner with 24 electrodes fits up to a = 7
    /// (span 21), giving 0.519 × 7 × 5 m = 18.165, so 19.
    /// </summary>
    internal static int electretomo960_GridLevel_GetDepthMax(EElectArrayType elArray, int nbElectrode, float minSpacing, ETypeOfMeasurement typeOfMeasurement)
    {
        double max = 0;
        for (int a = 1; a <= 64; a++)
            for (int n = 1; n <= MaxLevel(elArray); n++)
                if (Span(elArray, a, n) < nbElectrode) max = Math.Max(max, PatternDepth(elArray, a, n) * minSpacing);
        return (int)Math.Ceiling(max);
    }

    /// <summary>Last start index of the (spacing, level) pattern on a line of gridSize electrodes; negative when it does not fit.</summary>
    internal static int electretomo960_GridLevel_GetMaxIndex(int spacing, int level, EElectArrayType elArray, int gridSize, ETypeOfMeasurement typeOfMeasurement, bool x)
        => gridSize - 1 - Span(elArray, spacing + 1, level + 1);

    /// <summary>Distance from the first electrode to the first report point of the pattern.</summary>
    internal static unsafe double electretomo960_GridLevel_ReportPointX(void* levelGrid, int kSpacing, int level, EElectArrayType elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurement typeOfMeasurement)
        => Span(elArray, kSpacing + 1, level + 1) / 2.0 * xGridSpacing;

    /// <summary>Pseudo-depth of the pattern.</summary>
    internal static unsafe double electretomo960_GridLevel_ReportPointYZ(void* levelGrid, int kSpacing, int level, EElectArrayType elArray, int yzGridSize, double yzGridSpacing, ETypeOfMeasurement typeOfMeasurement)
        => PatternDepth(elArray, kSpacing + 1, level + 1) * yzGridSpacing;

    /// <summary>
    /// Only stored pairs whose pattern fits xGridSize are counted; with none the result is 0.
    /// </summary>
    internal static unsafe double electretomo960_GridLevel_MaxReportPointX(void* levelGrid, EElectArrayType elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurement typeOfMeasurement)
        => Fitting(levelGrid, elArray, xGridSize).Select(p => electretomo960_GridLevel_ReportPointX(levelGrid, p.a, p.n, elArray, xGridSize, xGridSpacing, typeOfMeasurement)).DefaultIfEmpty().Max();

    /// <summary>
    /// int.MaxValue removes the size limit, so only array types without a pattern are excluded
    /// here.
    /// </summary>
    internal static unsafe double electretomo960_GridLevel_MaxReportPointYZ(void* levelGrid, EElectArrayType elArray, int yzGridSize, double yzGridSpacing, ETypeOfMeasurement typeOfMeasurement)
        => Fitting(levelGrid, elArray, int.MaxValue).Select(p => electretomo960_GridLevel_ReportPointYZ(levelGrid, p.a, p.n, elArray, yzGridSize, yzGridSpacing, typeOfMeasurement)).DefaultIfEmpty().Max();

    /// <summary>
    /// Stored pairs are 0-based while Rule and Span take 1-based spacing and level, hence the + 1.
    /// The Any() check is what drops array types with no pattern when the size limit is
    /// int.MaxValue.
    /// </summary>
    static unsafe IEnumerable<(int a, int n)> Fitting(void* levelGrid, EElectArrayType elArray, int gridSize)
        => Levels(levelGrid).SelectMany(e => e.Value.Select(n => (a: e.Key, n))).Where(p => Span(elArray, p.a + 1, p.n + 1) < gridSize && Rule(elArray, p.a + 1, p.n + 1).Any());

    /// <summary>
    /// Every (spacing, level) pattern that fits on the line and reaches no deeper than
    /// depthMaxExpected (when that is above 0).
    /// </summary>
    internal static unsafe void electretomo960_GridLevel_FillGrid(void* levelGrid, EElectArrayType elArray, int xGridSize, double xGridSpacing, ETypeOfMeasurement typeOfMeasurement, EWaveForm waveForm, double depthMaxExpected, double estimatedRho)
    {
        // The grid is cleared, then refilled with 0-based pairs. The inner loop stops at the first
        // level that no longer fits, because spans grow with n. Example: dipole-dipole on 24
        // electrodes at a = 1 has span 2 + n, so levels 1 to 21 fit.
        Levels(levelGrid).Clear();
        for (int a = 1; a <= 64; a++)
            for (int n = 1; n <= MaxLevel(elArray) && Span(elArray, a, n) < xGridSize; n++)
                if (depthMaxExpected <= 0 || PatternDepth(elArray, a, n) * xGridSpacing <= depthMaxExpected)
                    electretomo960_GridLevel_AddLevel(levelGrid, a - 1, n - 1);
    }

    // ---- array geometry: offsets along a line of A, B, M, N for spacing a and level n; -1 is an electrode at infinity ----
    static int MaxLevel(EElectArrayType t) => t is EElectArrayType.Wenner or EElectArrayType.WennerAlpha ? 1 : 255;

    /// <summary>
    /// Gives A, B, M and N offsets from the first electrode of a pattern; -1 marks an electrode at
    /// infinity. Spacing a and level n both start at 1.
    /// </summary>
    internal static IEnumerable<int[]> Rule(EElectArrayType t, int a, int n)
    {
        switch (t)
        {
            case EElectArrayType.Mixed:
                // Mixed yields the Wenner-Schlumberger pattern and the dipole-dipole pattern for
                // each (a, n).
                return Rule(EElectArrayType.WennerSchlumberger, a, n).Concat(Rule(EElectArrayType.DipoleDipole, a, n));
            case EElectArrayType.DipoleDipole:
            case EElectArrayType.DipoleDipoleEquatorial:
            case EElectArrayType.DipoleDipoleDiagonal:
                // Example with a = 2 and n = 3: A 0, B 2, M 8, N 10.
                return new[] { new[] { 0, a, a + n * a, 2 * a + n * a } };
            case EElectArrayType.PoleDipoleForward:
            case EElectArrayType.PoleDipoleDiagonalForward:
                // B is at infinity and M sits n spacings past A. For example, a = 1 and n = 2 give
                // 0, -1, 2, 3.
                return new[] { new[] { 0, -1, n * a, n * a + a } };
            case EElectArrayType.PoleDipoleReverse:
            case EElectArrayType.PoleDipoleDiagonalReverse:
                // The forward pattern mirrored: A takes the far end and N sits at 0.
                return new[] { new[] { n * a + a, -1, a, 0 } };
            case EElectArrayType.PoleDipoleComplete:
                return Rule(EElectArrayType.PoleDipoleForward, a, n).Concat(Rule(EElectArrayType.PoleDipoleReverse, a, n));
            case EElectArrayType.Wenner:
            case EElectArrayType.WennerAlpha:
                // n plays no part here, and MaxLevel allows only level 1 for these types.
                return new[] { new[] { 0, 3 * a, a, 2 * a } };
            case EElectArrayType.WennerSchlumberger:
            case EElectArrayType.Schlumberger:
                // Example with a = 1 and n = 2: A 0, B 5, M 2, N 3, so MN is centred between A and
                // B.
                return new[] { new[] { 0, 2 * n * a + a, n * a, n * a + a } };
            case EElectArrayType.SchlumbergerReciprocal:
                // The current and potential roles are swapped: MN sits outside and AB inside.
                return new[] { new[] { n * a, n * a + a, 0, 2 * n * a + a } };
            case EElectArrayType.Gradient:
            case EElectArrayType.MultiGradient:
                // Yields n patterns sharing A = 0 and B = (n + 2)a, with MN stepping between them.
                // For a = 1 and n = 2 this gives {0, 4, 1, 2} and {0, 4, 2, 3}.
                return Enumerable.Range(1, n).Select(k => new[] { 0, (n + 2) * a, k * a, (k + 1) * a });
            case EElectArrayType.CompletePolePole:
            case EElectArrayType.CrossDiagonalPolePole:
                // Both B and N are at infinity; only A and M stand on the line.
                return new[] { new[] { 0, -1, n * a, -1 } };
            default:
                // Other types have no pattern. Their Span is int.MaxValue - 1, so they fit no real
                // grid.
                return Array.Empty<int[]>();
        }
    }

    /// <summary>
    /// An offset of -1 never raises the maximum. With no pattern the result is int.MaxValue - 1, so
    /// every `&lt; gridSize` test fails for a real grid size.
    /// </summary>
    internal static int Span(EElectArrayType t, int a, int n) => Rule(t, a, n).SelectMany(q => q).DefaultIfEmpty(int.MaxValue - 1).Max();

    /// <summary>
    /// Takes the deepest of the type's patterns, which matters for Mixed, Gradient and
    /// PoleDipoleComplete; with no pattern it is 0.
    /// </summary>
    static double PatternDepth(EElectArrayType t, int a, int n) => Rule(t, a, n).Select(q => Depth(t, a, n, q)).DefaultIfEmpty().Max();

    /// <summary>Median depth of investigation, in electrode spacings.</summary>
    internal static double Depth(EElectArrayType t, int a, int n, int[] q)
    {
        // Both B and N at infinity is the pole-pole case; for example a = 1 and n = 3 give 2.601.
        if (q[1] < 0 && q[3] < 0) return 0.867 * n * a;
        // With only B at infinity this is a pole-dipole pattern; a = 1 and n = 3 give 0.52 + 0.8 =
        // 1.32.
        if (q[1] < 0) return a * (0.52 + 0.4 * (n - 1));
        if (t is EElectArrayType.Wenner or EElectArrayType.WennerAlpha) return 0.519 * a;
        // Multiplies 0.38 by the distance from the middle of MN to the nearer current electrode.
        // For {0, 4, 1, 2} the midpoint is 1.5, the nearer distance is 1.5, and the depth is 0.57.
        if (t == EElectArrayType.Gradient || t == EElectArrayType.MultiGradient)
            return 0.38 * Math.Min((q[2] + q[3]) / 2.0 - q[0], q[1] - (q[2] + q[3]) / 2.0);
        // Dipole-dipole means both current electrodes lie before both potential electrodes.
        // Schlumberger-type patterns then give 0.519a at n = 1, or for example 0.19 × 5 = 0.95 at
        // a = 1 and n = 2, while dipole-dipole at a = 1 and n = 3 gives 0.936.
        bool dipoleDipole = Math.Max(q[0], q[1]) < Math.Min(q[2], q[3]);
        return dipoleDipole ? a * (0.416 + 0.26 * (n - 1)) : n == 1 ? 0.519 * a : 0.19 * (2 * n + 1) * a;
    }
}
