// Stand-in for the VTK .NET wrapper (Kitware.VTK): scalar bar, cube axes and text properties.
// These are PLAIN STAND-INS: they draw nothing and keep only the settings their callers read
// back; the cube axes count in the bounds that ResetCamera fits.

namespace Kitware.VTK
{
    public partial class vtkTextProperty : vtkObject
    {
        private double[] m_color = { 1, 1, 1 };

        public void SetColor(double r, double g, double b)
        {
            m_color = new[] { r, g, b };
        }

        public double[] GetColor()
        {
            return (double[])m_color.Clone();
        }

        public void SetFontSize(int size)
        {
        }
    }

    public partial class vtkActor2D : vtkProp
    {
        public void SetWidth(double w)
        {
        }

        public void SetHeight(double h)
        {
        }
    }

    public partial class vtkScalarBarActor : vtkActor2D
    {
        private vtkScalarsToColors m_lookupTable;
        private readonly vtkTextProperty m_labelText = new vtkTextProperty();
        private readonly vtkTextProperty m_titleText = new vtkTextProperty();

        public static new vtkScalarBarActor New()
        {
            return new vtkScalarBarActor();
        }

        public void SetLookupTable(vtkScalarsToColors lut)
        {
            m_lookupTable = lut;
        }

        public vtkScalarsToColors GetLookupTable()
        {
            return m_lookupTable;
        }

        public void SetTitle(string title)
        {
        }

        public void SetNumberOfLabels(int n)
        {
        }

        public vtkTextProperty GetLabelTextProperty()
        {
            return m_labelText;
        }

        public vtkTextProperty GetTitleTextProperty()
        {
            return m_titleText;
        }

        public void SetOrientationToHorizontal()
        {
        }

        public void SetOrientationToVertical()
        {
        }
    }

    public partial class vtkCubeAxesActor : vtkActor
    {
        private double[] m_bounds = { -1, 1, -1, 1, -1, 1 };
        private readonly string[] m_titles = { "X-Axis", "Y-Axis", "Z-Axis" };
        private readonly vtkTextProperty[] m_titleText = { new vtkTextProperty(), new vtkTextProperty(), new vtkTextProperty() };
        private readonly vtkTextProperty[] m_labelText = { new vtkTextProperty(), new vtkTextProperty(), new vtkTextProperty() };

        public static new vtkCubeAxesActor New()
        {
            return new vtkCubeAxesActor();
        }

        public void SetBounds(double xmin, double xmax, double ymin, double ymax, double zmin, double zmax)
        {
            m_bounds = new[] { xmin, xmax, ymin, ymax, zmin, zmax };
            Modified();
        }

        public override double[] GetBounds()
        {
            return (double[])m_bounds.Clone();
        }

        public void SetCamera(vtkCamera camera)
        {
        }

        public vtkTextProperty GetTitleTextProperty(int axis)
        {
            return m_titleText[axis];
        }

        public vtkTextProperty GetLabelTextProperty(int axis)
        {
            return m_labelText[axis];
        }

        public void SetXTitle(string t) { m_titles[0] = t; }
        public string GetXTitle() { return m_titles[0]; }
        public void SetYTitle(string t) { m_titles[1] = t; }
        public string GetYTitle() { return m_titles[1]; }
        public void SetZTitle(string t) { m_titles[2] = t; }
        public string GetZTitle() { return m_titles[2]; }

        public void DrawXGridlinesOn() { }
        public void DrawYGridlinesOn() { }
        public void DrawZGridlinesOn() { }
        public void DrawXInnerGridlinesOff() { }
        public void DrawYInnerGridlinesOff() { }
        public void DrawZInnerGridlinesOff() { }
        public void XAxisMinorTickVisibilityOff() { }
        public void YAxisMinorTickVisibilityOff() { }
        public void ZAxisMinorTickVisibilityOff() { }

        public void SetGridLineLocation(int location) { }
        public void SetTickLocation(int location) { }
        public void SetFlyMode(int mode) { }
        public void SetUse2DMode(bool use) { }
        public void SetUseTextActor3D(bool use) { }

        public void SetLabelScaling(bool autoScale, int upowX, int upowY, int upowZ)
        {
        }
    }
}
