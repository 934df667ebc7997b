// Stand-in for the VTK .NET wrapper (Kitware.VTK): scalar bar, cube axes and text properties.
// These are PLAIN STAND-INS: they keep their settings and draw nothing; the cube axes count in
// the bounds that ResetCamera fits.

namespace Kitware.VTK
{
    public partial class vtkTextProperty : vtkObject
    {
        private double[] m_color = { 1, 1, 1 };
        private int m_fontSize = 12;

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
            m_fontSize = size;
        }
    }

    public partial class vtkActor2D : vtkProp
    {
        private double m_width = 0.1, m_height = 0.1;

        public void SetWidth(double w)
        {
            m_width = w;
        }

        public void SetHeight(double h)
        {
            m_height = h;
        }
    }

    public partial class vtkScalarBarActor : vtkActor2D
    {
        private vtkScalarsToColors m_lookupTable;
        private string m_title;
        private int m_numberOfLabels = 5;
        private bool m_horizontal;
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
            m_title = title;
        }

        public void SetNumberOfLabels(int n)
        {
            m_numberOfLabels = n;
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
            m_horizontal = true;
        }

        public void SetOrientationToVertical()
        {
            m_horizontal = false;
        }
    }

    public partial class vtkCubeAxesActor : vtkActor
    {
        private double[] m_bounds = { -1, 1, -1, 1, -1, 1 };
        private vtkCamera m_camera;
        private readonly string[] m_titles = { "X-Axis", "Y-Axis", "Z-Axis" };
        private readonly vtkTextProperty[] m_titleText = { new vtkTextProperty(), new vtkTextProperty(), new vtkTextProperty() };
        private readonly vtkTextProperty[] m_labelText = { new vtkTextProperty(), new vtkTextProperty(), new vtkTextProperty() };
        private readonly bool[] m_gridlines = new bool[3], m_innerGridlines = new bool[3], m_minorTicks = { true, true, true };
        private int m_gridLineLocation, m_tickLocation, m_flyMode;
        private bool m_use2DMode, m_useTextActor3D, m_labelScaling = true;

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
            m_camera = camera;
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

        public void DrawXGridlinesOn() { m_gridlines[0] = true; }
        public void DrawYGridlinesOn() { m_gridlines[1] = true; }
        public void DrawZGridlinesOn() { m_gridlines[2] = true; }
        public void DrawXInnerGridlinesOff() { m_innerGridlines[0] = false; }
        public void DrawYInnerGridlinesOff() { m_innerGridlines[1] = false; }
        public void DrawZInnerGridlinesOff() { m_innerGridlines[2] = false; }
        public void XAxisMinorTickVisibilityOff() { m_minorTicks[0] = false; }
        public void YAxisMinorTickVisibilityOff() { m_minorTicks[1] = false; }
        public void ZAxisMinorTickVisibilityOff() { m_minorTicks[2] = false; }

        public void SetGridLineLocation(int location) { m_gridLineLocation = location; }
        public void SetTickLocation(int location) { m_tickLocation = location; }
        public void SetFlyMode(int mode) { m_flyMode = mode; }
        public void SetUse2DMode(bool use) { m_use2DMode = use; }
        public void SetUseTextActor3D(bool use) { m_useTextActor3D = use; }

        public void SetLabelScaling(bool autoScale, int upowX, int upowY, int upowZ)
        {
            m_labelScaling = autoScale;
        }
    }
}
