/*
 * Builds a 3D cube-axes actor around a fixed bounding box, with titles, labels and gridlines drawn
 * in black and its camera taken from a renderer. The three color properties read and write the VTK
 * text properties of one axis each. Update moves the box without touching the styling set in the
 * constructor.
 */
using Kitware.VTK;
using System.Drawing;
namespace VtkHelper;

public class CubeAxe
{
    public Color ColorAxisX
    {
        get
        {
            // The getter reads only the title color; VTK stores components from 0 to 1 and the
            // cast truncates, so 0.5 becomes 127 rather than 128.
            var rgb=m_actor.GetTitleTextProperty(0).GetColor();
            return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }
        set
        {
            // Title and label get one color, so setting the axis keeps both in step.
            m_actor.GetTitleTextProperty(0).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
            m_actor.GetLabelTextProperty(0).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
        }
    }

    public Color ColorAxisY
    {
        get
        {
            var rgb = m_actor.GetTitleTextProperty(1).GetColor();
            return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }
        set
        {
            m_actor.GetTitleTextProperty(1).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
            m_actor.GetLabelTextProperty(1).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
        }
    }

    public Color ColorAxisZ
    {
        get
        {
            var rgb = m_actor.GetTitleTextProperty(2).GetColor();
            return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
        }
        set
        {
            m_actor.GetTitleTextProperty(2).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
            m_actor.GetLabelTextProperty(2).SetColor(value.R / 255.0, value.G / 255.0, value.B / 255.0);
        }
    }

    public string LabelAxisX
    {
        get
        {
            return m_actor.GetXTitle();
        }
        set
        {
            m_actor.SetXTitle(value);
        }
    }

    public string LabelAxisY
    {
        get
        {
            return m_actor.GetYTitle();
        }
        set
        {
            m_actor.SetYTitle(value);
        }
    }

    public string LabelAxisZ
    {
        get
        {
            return m_actor.GetZTitle();
        }
        set
        {
            m_actor.SetZTitle(value);
        }
    }

    public vtkCubeAxesActor m_actor = vtkCubeAxesActor.New();

    /// <summary>
    /// Bounds must hold at least six values in VTK order xmin, xmax, ymin, ymax, zmin, zmax; fewer
    /// throw IndexOutOfRangeException.
    /// </summary>
    public CubeAxe(double[] bounds, vtkRenderer renderer)
    {
        m_actor.SetUseTextActor3D(true);
        m_actor.SetBounds(bounds[0], bounds[1], bounds[2], bounds[3], bounds[4], bounds[5]);
        // The actor lays out its labels from this camera, so it is tied to whichever camera is
        // active in the renderer at construction time.
        m_actor.SetCamera(renderer.GetActiveCamera());

        Color c = Color.Black;
        this.ColorAxisX = c;
        this.ColorAxisY = c;
        this.ColorAxisZ = c;

        m_actor.DrawXGridlinesOn();
        m_actor.DrawYGridlinesOn();
        m_actor.DrawZGridlinesOn();
        m_actor.SetGridLineLocation(2);

        m_actor.XAxisMinorTickVisibilityOff();
        m_actor.YAxisMinorTickVisibilityOff();
        m_actor.ZAxisMinorTickVisibilityOff();

        m_actor.DrawXInnerGridlinesOff();
        m_actor.DrawYInnerGridlinesOff();
        m_actor.DrawZInnerGridlinesOff();
        m_actor.SetTickLocation(1);
        m_actor.SetLabelScaling(false, 0, 0, 0);

        m_actor.SetFlyMode(0);

        m_actor.SetUse2DMode(true);
    }

    /// <summary>
    /// Only the box changes; Modified flags the actor so the next render rebuilds the axes from the
    /// new bounds.
    /// </summary>
    public void Update(double[] bounds)
    {
        m_actor.SetBounds(bounds[0], bounds[1], bounds[2], bounds[3], bounds[4], bounds[5]);
        m_actor.Modified();
    }
}
