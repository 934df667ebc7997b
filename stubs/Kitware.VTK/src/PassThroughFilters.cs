// Stand-in for the VTK .NET wrapper (Kitware.VTK): filters and sources that only code nothing
// calls uses (029's demos, 010's cones and surfaces, 028's arrows). These are PLAIN STAND-INS:
// the filters hand their input on unchanged (no triangulation, curvature, edges, tubes,
// elevation, hole filling, selection, glyphs, normals or ICP is computed) and the sources put out
// one point at their centre. They keep their settings so their callers run.

namespace Kitware.VTK
{
    public partial class vtkPassThroughPolyDataFilter : vtkPolyDataAlgorithm
    {
        internal override void RequestData()
        {
            PassInputThrough();
        }
    }

    public partial class vtkDelaunay2D : vtkPassThroughPolyDataFilter
    {
        private double m_tolerance;

        public static new vtkDelaunay2D New()
        {
            return new vtkDelaunay2D();
        }

        public void SetTolerance(double t)
        {
            m_tolerance = t;
        }
    }

    public partial class vtkDelaunay3D : vtkUnstructuredGridAlgorithm
    {
        public static new vtkDelaunay3D New()
        {
            return new vtkDelaunay3D();
        }

        internal override void RequestData()
        {
            PassInputThrough();
        }
    }

    public partial class vtkDataSetSurfaceFilter : vtkPassThroughPolyDataFilter
    {
        public static new vtkDataSetSurfaceFilter New()
        {
            return new vtkDataSetSurfaceFilter();
        }
    }

    public partial class vtkExtractSelection : vtkDataSetAlgorithm
    {
        public static new vtkExtractSelection New()
        {
            return new vtkExtractSelection();
        }

        internal override void RequestData()
        {
            PassInputThrough();
        }
    }

    public partial class vtkPolyDataNormals : vtkPassThroughPolyDataFilter
    {
        private bool m_flip;

        public static new vtkPolyDataNormals New()
        {
            return new vtkPolyDataNormals();
        }

        public void FlipNormalsOn()
        {
            m_flip = true;
        }
    }

    public partial class vtkTriangleFilter : vtkPassThroughPolyDataFilter
    {
        public static new vtkTriangleFilter New()
        {
            return new vtkTriangleFilter();
        }
    }

    public partial class vtkExtractEdges : vtkPassThroughPolyDataFilter
    {
        public static new vtkExtractEdges New()
        {
            return new vtkExtractEdges();
        }
    }

    public partial class vtkTubeFilter : vtkPassThroughPolyDataFilter
    {
        private double m_radius;
        private int m_sides;

        public static new vtkTubeFilter New()
        {
            return new vtkTubeFilter();
        }

        public void SetRadius(double r)
        {
            m_radius = r;
        }

        public void SetNumberOfSides(int n)
        {
            m_sides = n;
        }
    }

    public partial class vtkCurvatures : vtkPassThroughPolyDataFilter
    {
        private int m_type;

        public static new vtkCurvatures New()
        {
            return new vtkCurvatures();
        }

        public void SetCurvatureTypeToMinimum()
        {
            m_type = 2;
        }
    }

    public partial class vtkSimpleElevationFilter : vtkDataSetAlgorithm
    {
        private double[] m_vector = { 0, 0, 1 };

        public static new vtkSimpleElevationFilter New()
        {
            return new vtkSimpleElevationFilter();
        }

        public void SetVector(double x, double y, double z)
        {
            m_vector = new[] { x, y, z };
        }

        internal override void RequestData()
        {
            PassInputThrough();
        }
    }

    public partial class vtkFillHolesFilter : vtkPassThroughPolyDataFilter
    {
        public static new vtkFillHolesFilter New()
        {
            return new vtkFillHolesFilter();
        }
    }

    public partial class vtkGlyph3D : vtkPassThroughPolyDataFilter
    {
        private double m_scaleFactor = 1;
        private string m_pointIdsName;
        private bool m_scaling = true;
        private bool m_generatePointIds;

        public static new vtkGlyph3D New()
        {
            return new vtkGlyph3D();
        }

        public void SetSourceConnection(vtkAlgorithmOutput source)
        {
            SetInputConnection(1, source);
        }

        public void SetSource(vtkPolyData source)
        {
            SetInputData(1, source);
        }

        public void SetScaleFactor(double f)
        {
            m_scaleFactor = f;
        }

        public void SetVectorModeToUseNormal()
        {
        }

        public void SetColorModeToColorByScalar()
        {
        }

        public void GeneratePointIdsOn()
        {
            m_generatePointIds = true;
        }

        public void SetPointIdsName(string name)
        {
            m_pointIdsName = name;
        }

        public void ScalingOff()
        {
            m_scaling = false;
        }
    }

    /// <summary>Puts out one point at its centre.</summary>
    public partial class vtkPointSource : vtkPolyDataAlgorithm
    {
        private double[] m_center = { 0, 0, 0 };

        internal override void RequestData()
        {
            vtkPolyData output = GetOutput();
            output.Initialize();
            vtkPoints p = new vtkPoints();
            p.InsertNextPoint(m_center);
            output.SetPoints(p);
            vtkCellArray v = new vtkCellArray();
            v.InsertNextCell(1);
            v.InsertCellPoint(0);
            output.SetVerts(v);
        }
    }

    public partial class vtkSphereSource : vtkPointSource
    {
        private double m_radius = 0.5;
        private int m_theta = 8, m_phi = 8;

        public static new vtkSphereSource New()
        {
            return new vtkSphereSource();
        }

        public void SetRadius(double r)
        {
            m_radius = r;
        }

        public void SetThetaResolution(int n)
        {
            m_theta = n;
        }

        public void SetPhiResolution(int n)
        {
            m_phi = n;
        }
    }

    public partial class vtkConeSource : vtkPointSource
    {
        private double[] m_direction = { 1, 0, 0 };

        public static new vtkConeSource New()
        {
            return new vtkConeSource();
        }

        public void SetDirection(double x, double y, double z)
        {
            m_direction = new[] { x, y, z };
        }
    }

    public partial class vtkArrowSource : vtkPointSource
    {
        private double m_tipLength = 0.35, m_tipRadius = 0.1;

        public static new vtkArrowSource New()
        {
            return new vtkArrowSource();
        }

        public void SetTipLength(double l)
        {
            m_tipLength = l;
        }

        public void SetTipRadius(double r)
        {
            m_tipRadius = r;
        }
    }

    public partial class vtkRegularPolygonSource : vtkPointSource
    {
        public static new vtkRegularPolygonSource New()
        {
            return new vtkRegularPolygonSource();
        }
    }
}
