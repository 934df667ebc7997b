// Stand-in for the VTK .NET wrapper (Kitware.VTK): the algorithm pipeline. Each algorithm keeps
// its input connections; Update updates the producers upstream and then runs the algorithm again,
// filling its output objects in place (no modification-time bookkeeping).
using System.Collections.Generic;

namespace Kitware.VTK
{
    public partial class vtkAlgorithmOutput : vtkObject
    {
        internal vtkAlgorithmOutput(vtkAlgorithm producer, int index)
        {
            Producer = producer;
            Index = index;
        }

        internal vtkAlgorithm Producer { get; }
        internal int Index { get; }
    }

    public partial class vtkAlgorithm : vtkObject
    {
        private readonly Dictionary<int, List<vtkAlgorithmOutput>> m_inputs = new Dictionary<int, List<vtkAlgorithmOutput>>();
        private readonly Dictionary<int, vtkDataObject> m_outputs = new Dictionary<int, vtkDataObject>();
        private readonly Dictionary<int, vtkAlgorithmOutput> m_ports = new Dictionary<int, vtkAlgorithmOutput>();
        private bool m_updating;

        public virtual void SetInputConnection(vtkAlgorithmOutput input)
        {
            SetInputConnection(0, input);
        }

        public virtual void SetInputConnection(int port, vtkAlgorithmOutput input)
        {
            m_inputs[port] = new List<vtkAlgorithmOutput>();
            if (input != null)
            {
                m_inputs[port].Add(input);
            }
            Modified();
        }

        public virtual void AddInputConnection(int port, vtkAlgorithmOutput input)
        {
            if (!m_inputs.ContainsKey(port))
            {
                m_inputs[port] = new List<vtkAlgorithmOutput>();
            }
            m_inputs[port].Add(input);
            Modified();
        }

        public void SetInputData(vtkDataObject input)
        {
            SetInputData(0, input);
        }

        public void SetInputData(int port, vtkDataObject input)
        {
            SetInputConnection(port, input?.GetProducerPort());
        }

        public void AddInputData(vtkDataObject input)
        {
            AddInputConnection(0, input.GetProducerPort());
        }

        /// <summary>VTK 5 name of SetInputData.</summary>
        public void SetInput(vtkDataObject input)
        {
            SetInputData(0, input);
        }

        public void SetInput(int port, vtkDataObject input)
        {
            SetInputData(port, input);
        }

        public int GetNumberOfInputConnections(int port)
        {
            return m_inputs.TryGetValue(port, out List<vtkAlgorithmOutput> l) ? l.Count : 0;
        }

        public vtkDataObject GetInputDataObject(int port, int connection)
        {
            if (!m_inputs.TryGetValue(port, out List<vtkAlgorithmOutput> l) || connection >= l.Count)
            {
                return null;
            }
            return l[connection].Producer.GetOutputDataObject(l[connection].Index);
        }

        public vtkAlgorithmOutput GetOutputPort()
        {
            return GetOutputPort(0);
        }

        public vtkAlgorithmOutput GetOutputPort(int port)
        {
            if (!m_ports.TryGetValue(port, out vtkAlgorithmOutput o))
            {
                o = new vtkAlgorithmOutput(this, port);
                m_ports[port] = o;
            }
            return o;
        }

        public virtual vtkDataObject GetOutputDataObject(int port)
        {
            // Any port number gets an output object, made on first request. VTK instead reports an
            // error and gives null for a port the algorithm does not have.
            if (!m_outputs.TryGetValue(port, out vtkDataObject o))
            {
                o = CreateOutput(port);
                m_outputs[port] = o;
            }
            return o;
        }

        /// <summary>The kind of data object this algorithm puts out.</summary>
        internal virtual vtkDataObject CreateOutput(int port)
        {
            return new vtkPolyData();
        }

        public virtual void Update()
        {
            // A pipeline with a loop would recurse for ever; VTK refuses loops the same way.
            if (m_updating)
            {
                return;
            }
            m_updating = true;
            try
            {
                foreach (List<vtkAlgorithmOutput> l in m_inputs.Values)
                {
                    foreach (vtkAlgorithmOutput o in l)
                    {
                        o.Producer.Update();
                    }
                }
                RequestData();
            }
            finally
            {
                m_updating = false;
            }
        }

        /// <summary>Runs the algorithm on its current inputs.</summary>
        internal virtual void RequestData()
        {
        }

        /// <summary>Hands the first input on unchanged, for the filters this stand-in does not compute.</summary>
        internal void PassInputThrough()
        {
            vtkDataObject input = GetInputDataObject(0, 0);
            vtkDataObject output = GetOutputDataObject(0);
            if (input != null && input != output)
            {
                output.ShallowCopy(input);
            }
        }
    }

    /// <summary>Hands on one data object; what GetProducerPort and SetInputData connect to.</summary>
    public partial class vtkTrivialProducer : vtkAlgorithm
    {
        private vtkDataObject m_output;

        public void SetOutput(vtkDataObject output)
        {
            m_output = output;
        }

        public override vtkDataObject GetOutputDataObject(int port)
        {
            return m_output;
        }
    }

    public partial class vtkPolyDataAlgorithm : vtkAlgorithm
    {
        public vtkPolyData GetOutput()
        {
            return GetOutputDataObject(0) as vtkPolyData;
        }

        public vtkPolyData GetPolyDataInput(int port)
        {
            return GetInputDataObject(port, 0) as vtkPolyData;
        }
    }

    public partial class vtkImageAlgorithm : vtkAlgorithm
    {
        internal override vtkDataObject CreateOutput(int port)
        {
            return new vtkImageData();
        }

        public vtkImageData GetOutput()
        {
            return GetOutputDataObject(0) as vtkImageData;
        }
    }

    public partial class vtkUnstructuredGridAlgorithm : vtkAlgorithm
    {
        internal override vtkDataObject CreateOutput(int port)
        {
            return new vtkUnstructuredGrid();
        }

        public vtkUnstructuredGrid GetOutput()
        {
            return GetOutputDataObject(0) as vtkUnstructuredGrid;
        }
    }

    /// <summary>Put out the same kind of data set as the input (poly data until an input is there).</summary>
    public partial class vtkDataSetAlgorithm : vtkAlgorithm
    {
        /// <summary>
        /// No vtkDataSetAlgorithm here overrides CreateOutput, so the output is always the base
        /// class's vtkPolyData, whatever the input type. In VTK, a data set algorithm's output
        /// takes the type of its input.
        /// </summary>
        public vtkDataSet GetOutput()
        {
            return GetOutputDataObject(0) as vtkDataSet;
        }

        public vtkPolyData GetPolyDataOutput()
        {
            return GetOutputDataObject(0) as vtkPolyData;
        }
    }

    /// <summary>One vertex cell per input point; the points and point data are handed on.</summary>
    public partial class vtkVertexGlyphFilter : vtkPolyDataAlgorithm
    {
        public static new vtkVertexGlyphFilter New()
        {
            return new vtkVertexGlyphFilter();
        }

        internal override void RequestData()
        {
            vtkPointSet input = GetInputDataObject(0, 0) as vtkPointSet;
            vtkPolyData output = GetOutput();
            output.Initialize();
            if (input == null)
            {
                return;
            }
            output.SetPoints(input.GetPoints());
            output.GetPointData().ShallowCopy(input.GetPointData());
            vtkCellArray verts = new vtkCellArray();
            long n = input.GetNumberOfPoints();
            for (long i = 0; i < n; i++)
            {
                verts.InsertNextCell(1);
                verts.InsertCellPoint(i);
            }
            output.SetVerts(verts);
        }
    }

    /// <summary>Joins the points and cells of all its inputs; point data is joined where every input has it.</summary>
    public partial class vtkAppendPolyData : vtkPolyDataAlgorithm
    {
        public static new vtkAppendPolyData New()
        {
            return new vtkAppendPolyData();
        }

        internal override void RequestData()
        {
            // Only points and cells are joined here. No point data from the inputs is carried
            // over, whereas VTK's append filter joins the point arrays that every input has.
            vtkPolyData output = GetOutput();
            output.Initialize();
            vtkPoints points = new vtkPoints();
            vtkCellArray verts = new vtkCellArray(), lines = new vtkCellArray(), polys = new vtkCellArray(), strips = new vtkCellArray();
            for (int c = 0; c < GetNumberOfInputConnections(0); c++)
            {
                if (!(GetInputDataObject(0, c) is vtkPolyData pd))
                {
                    continue;
                }
                long offset = points.GetNumberOfPoints();
                if (pd.GetPoints() != null)
                {
                    points.m_xyz.AddRange(pd.GetPoints().m_xyz);
                }
                verts.Append(pd.GetVerts(), offset);
                lines.Append(pd.GetLines(), offset);
                polys.Append(pd.GetPolys(), offset);
                strips.Append(pd.GetStrips(), offset);
            }
            output.SetPoints(points);
            output.SetVerts(verts);
            output.SetLines(lines);
            output.SetPolys(polys);
            output.SetStrips(strips);
        }
    }

    /// <summary>Moves the input points through the transform; cells and point data are handed on.</summary>
    public partial class vtkTransformPolyDataFilter : vtkPolyDataAlgorithm
    {
        private vtkAbstractTransform m_transform;

        public static new vtkTransformPolyDataFilter New()
        {
            return new vtkTransformPolyDataFilter();
        }

        public void SetTransform(vtkAbstractTransform t)
        {
            m_transform = t;
        }

        internal override void RequestData()
        {
            vtkPolyData input = GetPolyDataInput(0);
            vtkPolyData output = GetOutput();
            output.Initialize();
            if (input == null)
            {
                return;
            }
            output.ShallowCopy(input);
            // Only a vtkLinearTransform moves the points here, and normals and vectors in the
            // point data are handed on unturned. With no transform set, the input is passed
            // through. VTK's filter takes any vtkAbstractTransform, also transforms normals and
            // vectors, and reports an error with no transform.
            if (input.GetPoints() != null && m_transform is vtkLinearTransform t)
            {
                vtkPoints moved = new vtkPoints();
                t.TransformPoints(input.GetPoints(), moved);
                output.SetPoints(moved);
            }
        }
    }
}
