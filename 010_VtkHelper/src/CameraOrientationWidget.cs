/*
 * Wraps a VTK camera orientation widget attached to one renderer at construction; On and Off only
 * show or hide that same widget.
 */
using Kitware.VTK;
namespace VtkHelper;

public class CameraOrientationWidget : Widget
{
    public vtkCameraOrientationWidget m_camOrientManipulator = vtkCameraOrientationWidget.New();
    
    public CameraOrientationWidget(vtkRenderer renderer)
    {
        m_camOrientManipulator.SetParentRenderer(renderer);
    }

    public override void Off()
    {
        m_camOrientManipulator.Off();
    }

    public override void On()
    {
        m_camOrientManipulator.On();
    }
}
