// Stand-in for the VTK .NET wrapper (Kitware.VTK): filters and sources that only code nothing
// calls uses (029's demos, 010's cones, 028's arrows), and two whose result the point-painting
// stand-in would draw no differently (010's surfaces through vtkDelaunay3D, 026's normals). These
// are PLAIN STAND-INS: the filters hand their input on unchanged (no triangulation, curvature,
// edges, tubes, elevation, hole filling, selection, glyphs, normals or ICP is computed) and the
// sources put out one point at the origin. Their setters keep nothing, and their callers run.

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
        public static new vtkDelaunay2D New()
        {
            return new vtkDelaunay2D();
        }

        public void SetTolerance(double t)
        {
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
        public static new vtkPolyDataNormals New()
        {
            return new vtkPolyDataNormals();
        }

        public void FlipNormalsOn()
        {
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
        public static new vtkTubeFilter New()
        {
            return new vtkTubeFilter();
        }

        public void SetRadius(double r)
        {
        }

        public void SetNumberOfSides(int n)
        {
        }
    }

    public partial class vtkCurvatures : vtkPassThroughPolyDataFilter
    {
        public static new vtkCurvatures New()
        {
            return new vtkCurvatures();
        }

        public void SetCurvatureTypeToMinimum()
        {
        }
    }

    public partial class vtkSimpleElevationFilter : vtkDataSetAlgorithm
    {
        public static new vtkSimpleElevationFilter New()
        {
            return new vtkSimpleElevationFilter();
        }

        public void SetVector(double x, double y, double z)
        {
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
        public static new vtkGlyph3D New()
        {
            return new vtkGlyph3D();
        }

        public void SetSourceConnection(vtkAlgorithmOutput source)
        {
            // The source is kept on input port 1, but RequestData never reads it, so no glyph
            // appears; VTK's vtkGlyph3D copies the source at every input point.
            SetInputConnection(1, source);
        }

        public void SetSource(vtkPolyData source)
        {
            SetInputData(1, source);
        }

        public void SetScaleFactor(double f)
        {
        }

        public void SetVectorModeToUseNormal()
        {
        }

        public void SetColorModeToColorByScalar()
        {
        }

        public void GeneratePointIdsOn()
        {
        }

        public void SetPointIdsName(string name)
        {
        }

        public void ScalingOff()
        {
        }
    }

    /// <summary>Puts out one point at the origin.</summary>
    public partial class vtkPointSource : vtkPolyDataAlgorithm
    {
        internal override void RequestData()
        {
            // VTK's vtkPointSource by default puts out ten random points within radius 0.5 of its
            // center, not this single point at the origin.
            vtkPolyData output = GetOutput();
            output.Initialize();
            vtkPoints p = new vtkPoints();
            p.InsertNextPoint(0, 0, 0);
            output.SetPoints(p);
            vtkCellArray v = new vtkCellArray();
            v.InsertNextCell(1);
            v.InsertCellPoint(0);
            output.SetVerts(v);
        }
    }

    public partial class vtkSphereSource : vtkPointSource
    {
        public static new vtkSphereSource New()
        {
            return new vtkSphereSource();
        }

        public void SetRadius(double r)
        {
        }

        public void SetThetaResolution(int n)
        {
        }

        public void SetPhiResolution(int n)
        {
        }
    }

    public partial class vtkConeSource : vtkPointSource
    {
        public static new vtkConeSource New()
        {
            return new vtkConeSource();
        }

        public void SetDirection(double x, double y, double z)
        {
        }
    }

    public partial class vtkArrowSource : vtkPointSource
    {
        public static new vtkArrowSource New()
        {
            return new vtkArrowSource();
        }

        public void SetTipLength(double l)
        {
        }

        public void SetTipRadius(double r)
        {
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
