// Stand-in for the VTK .NET wrapper (Kitware.VTK): points, cells and data sets. They keep what
// is put in them; bounds are computed from the points.
using System;
using System.Collections.Generic;

namespace Kitware.VTK
{
    public partial class vtkPoints : vtkObject
    {
        // x, y, z of each point in turn; a shallow copy shares this list, as VTK shares the array.
        internal List<double> m_xyz = new List<double>();

        public static new vtkPoints New()
        {
            return new vtkPoints();
        }

        public long InsertNextPoint(double x, double y, double z)
        {
            m_xyz.Add(x);
            m_xyz.Add(y);
            m_xyz.Add(z);
            return m_xyz.Count / 3 - 1;
        }

        public long InsertNextPoint(double[] p)
        {
            return InsertNextPoint(p[0], p[1], p[2]);
        }

        /// <summary>Grows the list as needed; points skipped over stay at the origin.</summary>
        public void InsertPoint(long id, double x, double y, double z)
        {
            while (m_xyz.Count < (id + 1) * 3)
            {
                m_xyz.Add(0);
            }
            SetPoint(id, x, y, z);
        }

        public void SetPoint(long id, double x, double y, double z)
        {
            m_xyz[(int)id * 3] = x;
            m_xyz[(int)id * 3 + 1] = y;
            m_xyz[(int)id * 3 + 2] = z;
        }

        public double[] GetPoint(long id)
        {
            int i = (int)id * 3;
            return new double[] { m_xyz[i], m_xyz[i + 1], m_xyz[i + 2] };
        }

        public long GetNumberOfPoints()
        {
            return m_xyz.Count / 3;
        }

        public void Reset()
        {
            m_xyz.Clear();
        }

        public void Initialize()
        {
            m_xyz.Clear();
        }

        public void ShallowCopy(vtkPoints other)
        {
            m_xyz = other == null ? new List<double>() : other.m_xyz;
            Modified();
        }

        public void DeepCopy(vtkPoints other)
        {
            m_xyz = new List<double>(other.m_xyz);
            Modified();
        }

        /// <summary>xmin, xmax, ymin, ymax, zmin, zmax; VTK's uninitialised (1, -1, ...) when empty.</summary>
        public double[] GetBounds()
        {
            double[] b = { 1, -1, 1, -1, 1, -1 };
            for (int i = 0; i < m_xyz.Count; i += 3)
            {
                for (int k = 0; k < 3; k++)
                {
                    double v = m_xyz[i + k];
                    if (i == 0 || v < b[2 * k])
                    {
                        b[2 * k] = v;
                    }
                    if (i == 0 || v > b[2 * k + 1])
                    {
                        b[2 * k + 1] = v;
                    }
                }
            }
            return b;
        }
    }

    public partial class vtkIdList : vtkObject
    {
        internal List<long> m_ids = new List<long>();

        public void SetNumberOfIds(long n)
        {
            while (m_ids.Count > n)
            {
                m_ids.RemoveAt(m_ids.Count - 1);
            }
            while (m_ids.Count < n)
            {
                m_ids.Add(0);
            }
        }

        public long GetNumberOfIds()
        {
            return m_ids.Count;
        }

        public void SetId(long i, long id)
        {
            m_ids[(int)i] = id;
        }

        public void Reset()
        {
            m_ids.Clear();
        }
    }

    public partial class vtkCell : vtkObject
    {
        private readonly vtkIdList m_pointIds = new vtkIdList();

        public vtkIdList GetPointIds()
        {
            return m_pointIds;
        }

        public long GetNumberOfPoints()
        {
            return m_pointIds.GetNumberOfIds();
        }
    }

    public partial class vtkVertex : vtkCell
    {
        public static new vtkVertex New()
        {
            return new vtkVertex();
        }
    }

    public partial class vtkCellArray : vtkObject
    {
        internal readonly List<List<long>> m_cells = new List<List<long>>();

        public static new vtkCellArray New()
        {
            return new vtkCellArray();
        }

        /// <summary>Starts a cell of npts points, filled by the InsertCellPoint calls that follow.</summary>
        public long InsertNextCell(long npts)
        {
            m_cells.Add(new List<long>((int)Math.Max(0, npts)));
            return m_cells.Count - 1;
        }

        public long InsertNextCell(vtkCell cell)
        {
            m_cells.Add(new List<long>(cell.GetPointIds().m_ids));
            return m_cells.Count - 1;
        }

        public void InsertCellPoint(long id)
        {
            if (m_cells.Count == 0)
            {
                InsertNextCell(1);
            }
            m_cells[m_cells.Count - 1].Add(id);
        }

        public long GetNumberOfCells()
        {
            return m_cells.Count;
        }

        public void Reset()
        {
            m_cells.Clear();
        }

        internal IEnumerable<List<long>> Cells()
        {
            return m_cells;
        }

        internal void Append(vtkCellArray other, long offset)
        {
            foreach (List<long> c in other.m_cells)
            {
                m_cells.Add(c.ConvertAll(id => id + offset));
            }
        }
    }

    public partial class vtkDataObject : vtkObject
    {
        private vtkTrivialProducer m_producer;

        public static new vtkDataObject New()
        {
            return new vtkDataObject();
        }

        /// <summary>The output port of a producer that hands on this very object (VTK 5 style).</summary>
        public vtkAlgorithmOutput GetProducerPort()
        {
            if (m_producer == null)
            {
                m_producer = new vtkTrivialProducer();
                m_producer.SetOutput(this);
            }
            return m_producer.GetOutputPort();
        }

        public virtual void ShallowCopy(vtkDataObject src)
        {
            Modified();
        }

        public virtual void DeepCopy(vtkDataObject src)
        {
            // Here a deep copy is a shallow copy, so point and cell data stay shared with src,
            // whereas VTK duplicates them. Only vtkPointSet goes further, giving itself its own
            // points.
            ShallowCopy(src);
        }

        public virtual void Initialize()
        {
        }
    }

    public partial class vtkDataSet : vtkDataObject
    {
        private vtkPointData m_pointData = new vtkPointData();
        private vtkCellData m_cellData = new vtkCellData();

        public static vtkDataSet SafeDownCast(vtkObjectBase o)
        {
            return o as vtkDataSet;
        }

        public vtkPointData GetPointData()
        {
            return m_pointData;
        }

        public virtual long GetNumberOfPoints()
        {
            return 0;
        }

        public virtual double[] GetPoint(long id)
        {
            return new double[3];
        }

        public virtual long GetNumberOfCells()
        {
            return 0;
        }

        public virtual double[] GetBounds()
        {
            double[] b = { 1, -1, 1, -1, 1, -1 };
            long n = GetNumberOfPoints();
            for (long i = 0; i < n; i++)
            {
                double[] p = GetPoint(i);
                for (int k = 0; k < 3; k++)
                {
                    if (i == 0 || p[k] < b[2 * k])
                    {
                        b[2 * k] = p[k];
                    }
                    if (i == 0 || p[k] > b[2 * k + 1])
                    {
                        b[2 * k + 1] = p[k];
                    }
                }
            }
            return b;
        }

        /// <summary>Range of the active point scalars (then cell scalars), (0, 1) when there are none.</summary>
        public double[] GetScalarRange()
        {
            vtkDataArray s = m_pointData.GetScalars() ?? m_cellData.GetScalars();
            return s == null ? new double[] { 0, 1 } : s.GetRange(0);
        }

        public override void ShallowCopy(vtkDataObject src)
        {
            base.ShallowCopy(src);
            if (src is vtkDataSet ds)
            {
                m_pointData.ShallowCopy(ds.m_pointData);
                m_cellData.ShallowCopy(ds.m_cellData);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            m_pointData.Initialize();
            m_cellData.Initialize();
        }
    }

    public partial class vtkPointSet : vtkDataSet
    {
        private vtkPoints m_points;

        public static new vtkPointSet SafeDownCast(vtkObjectBase o)
        {
            return o as vtkPointSet;
        }

        public virtual void SetPoints(vtkPoints points)
        {
            m_points = points;
            Modified();
        }

        public vtkPoints GetPoints()
        {
            return m_points;
        }

        public override long GetNumberOfPoints()
        {
            return m_points == null ? 0 : m_points.GetNumberOfPoints();
        }

        public override double[] GetPoint(long id)
        {
            return m_points.GetPoint(id);
        }

        public override double[] GetBounds()
        {
            return m_points == null ? new double[] { 1, -1, 1, -1, 1, -1 } : m_points.GetBounds();
        }

        public override void ShallowCopy(vtkDataObject src)
        {
            base.ShallowCopy(src);
            if (src is vtkPointSet ps)
            {
                m_points = ps.m_points;
            }
        }

        public override void DeepCopy(vtkDataObject src)
        {
            // ShallowCopy is virtual, so for vtkPolyData the verts, lines, polys and strips arrays
            // stay shared with src. Only the points are duplicated, where VTK copies the cells as
            // well.
            ShallowCopy(src);
            if (src is vtkPointSet ps && ps.m_points != null)
            {
                m_points = new vtkPoints();
                m_points.DeepCopy(ps.m_points);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            m_points = null;
        }
    }

    public partial class vtkPolyData : vtkPointSet
    {
        private vtkCellArray m_verts = new vtkCellArray();
        private vtkCellArray m_lines = new vtkCellArray();
        private vtkCellArray m_polys = new vtkCellArray();
        private vtkCellArray m_strips = new vtkCellArray();

        public static new vtkPolyData New()
        {
            return new vtkPolyData();
        }

        public static new vtkPolyData SafeDownCast(vtkObjectBase o)
        {
            return o as vtkPolyData;
        }

        public void SetVerts(vtkCellArray c)
        {
            // Null becomes an empty array. None of the four cell setters calls Modified, so
            // GetMTime keeps its value, unlike VTK's setters.
            m_verts = c ?? new vtkCellArray();
        }

        public vtkCellArray GetVerts()
        {
            return m_verts;
        }

        public void SetLines(vtkCellArray c)
        {
            m_lines = c ?? new vtkCellArray();
        }

        public vtkCellArray GetLines()
        {
            return m_lines;
        }

        public void SetPolys(vtkCellArray c)
        {
            m_polys = c ?? new vtkCellArray();
        }

        public vtkCellArray GetPolys()
        {
            return m_polys;
        }

        public void SetStrips(vtkCellArray c)
        {
            m_strips = c ?? new vtkCellArray();
        }

        public vtkCellArray GetStrips()
        {
            return m_strips;
        }

        public long GetNumberOfVerts()
        {
            return m_verts.GetNumberOfCells();
        }

        public long GetNumberOfLines()
        {
            return m_lines.GetNumberOfCells();
        }

        public long GetNumberOfPolys()
        {
            return m_polys.GetNumberOfCells();
        }

        public override long GetNumberOfCells()
        {
            return m_verts.GetNumberOfCells() + m_lines.GetNumberOfCells() + m_polys.GetNumberOfCells() + m_strips.GetNumberOfCells();
        }

        public override void ShallowCopy(vtkDataObject src)
        {
            base.ShallowCopy(src);
            if (src is vtkPolyData pd)
            {
                m_verts = pd.m_verts;
                m_lines = pd.m_lines;
                m_polys = pd.m_polys;
                m_strips = pd.m_strips;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            m_verts = new vtkCellArray();
            m_lines = new vtkCellArray();
            m_polys = new vtkCellArray();
            m_strips = new vtkCellArray();
        }
    }

    public partial class vtkUnstructuredGrid : vtkPointSet
    {
    }

    /// <summary>Points on a regular grid; the scalars of the point data hold the pixels, row 0 at the bottom.</summary>
    public partial class vtkImageData : vtkDataSet
    {
        private int[] m_dims = { 0, 0, 0 };
        private double[] m_spacing = { 1, 1, 1 };
        private double[] m_origin = { 0, 0, 0 };

        public void SetDimensions(int x, int y, int z)
        {
            // There is no Modified call here, unlike VTK. Spacing and origin have no setters here,
            // so they stay 1 and 0 unless ShallowCopy brings in other values.
            m_dims = new[] { x, y, z };
        }

        public int[] GetDimensions()
        {
            return (int[])m_dims.Clone();
        }

        public double[] GetSpacing()
        {
            return (double[])m_spacing.Clone();
        }

        public double[] GetOrigin()
        {
            return (double[])m_origin.Clone();
        }

        public override long GetNumberOfPoints()
        {
            return (long)m_dims[0] * m_dims[1] * m_dims[2];
        }

        public override double[] GetPoint(long id)
        {
            long i = id % m_dims[0];
            long j = id / m_dims[0] % m_dims[1];
            long k = id / ((long)m_dims[0] * m_dims[1]);
            return new[] { m_origin[0] + i * m_spacing[0], m_origin[1] + j * m_spacing[1], m_origin[2] + k * m_spacing[2] };
        }

        public override double[] GetBounds()
        {
            if (GetNumberOfPoints() == 0)
            {
                return new double[] { 1, -1, 1, -1, 1, -1 };
            }
            double[] b = new double[6];
            for (int k = 0; k < 3; k++)
            {
                double a = m_origin[k], c = m_origin[k] + (m_dims[k] - 1) * m_spacing[k];
                b[2 * k] = Math.Min(a, c);
                b[2 * k + 1] = Math.Max(a, c);
            }
            return b;
        }

        public override void ShallowCopy(vtkDataObject src)
        {
            base.ShallowCopy(src);
            if (src is vtkImageData im)
            {
                m_dims = im.GetDimensions();
                m_spacing = im.GetSpacing();
                m_origin = im.GetOrigin();
            }
        }
    }

    public partial class vtkSelectionNode : vtkObject
    {
        private static readonly vtkInformationIntegerKey s_inverse = new vtkInformationIntegerKey("INVERSE");
        private readonly vtkInformation m_properties = new vtkInformation();

        public static new vtkSelectionNode New()
        {
            return new vtkSelectionNode();
        }

        public static vtkInformationIntegerKey INVERSE()
        {
            return s_inverse;
        }

        /// <summary>
        /// The field type, content type and selection list are all dropped, so the node keeps
        /// nothing but its properties object. VTK stores them on the node.
        /// </summary>
        public void SetFieldType(int t)
        {
        }

        public void SetContentType(int t)
        {
        }

        public void SetSelectionList(vtkAbstractArray list)
        {
        }

        public vtkInformation GetProperties()
        {
            return m_properties;
        }
    }

    public partial class vtkSelection : vtkDataObject
    {
        public static new vtkSelection New()
        {
            return new vtkSelection();
        }

        /// <summary>
        /// The node is dropped, so this selection always stays empty, whereas VTK's vtkSelection
        /// keeps the nodes added to it.
        /// </summary>
        public void AddNode(vtkSelectionNode node)
        {
        }
    }
}
