/*
 * Shows a VTK scalar bar for one lookup table as a movable widget on a given interactor; On, Off
 * and the setters change that widget's display.
 */
using Kitware.VTK;

namespace VtkHelper;

public class ScalarBarWidget : Widget
{
    public vtkScalarBarWidget m_scalarBarWidget = vtkScalarBarWidget.New();
    public vtkScalarBarActor m_scalarBar = vtkScalarBarActor.New();

    public ScalarBarWidget(vtkRenderWindowInteractor iter, LookupTable lookup)
    {
        // The bar uses the wrapper's VTK table, so rebuilding that LookupTable recolors the bar.
        m_scalarBar.SetLookupTable(lookup.m_lut);
        m_scalarBarWidget.SetInteractor(iter);
        m_scalarBarWidget.SetScalarBarActor(m_scalarBar);
    }

    public void SetBorderPosition(double topX, double topY, double bottomX, double bottomY) {
        m_scalarBarWidget.GetBorderRepresentation().SetPosition(bottomX, bottomY);
        m_scalarBarWidget.GetBorderRepresentation().SetPosition2(topX, topY);
    }

    public override void On()
    {
        m_scalarBarWidget.On();
    }

    public override void Off()
    {
        m_scalarBarWidget.Off();
    }

    public void SetOrientation(bool horizontal)
    {
        if (horizontal)
        {
            m_scalarBar.SetOrientationToHorizontal();
        }
        else
        {
            m_scalarBar.SetOrientationToVertical();
        }
    }
}
