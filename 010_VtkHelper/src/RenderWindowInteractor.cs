/*
 * Creates a VTK interactor for the given render window and gives it trackball-camera style, so
 * mouse drags turn, pan and zoom the camera.
 */
using Kitware.VTK;



namespace VtkHelper;

public class RenderWindowInteractor
{
    public vtkInteractorStyleTrackballCamera m_style = vtkInteractorStyleTrackballCamera.New();
    public vtkRenderWindowInteractor m_renderWindowInteractor = vtkRenderWindowInteractor.New();

    public RenderWindowInteractor(vtkRenderWindow renWin)
    {
        m_renderWindowInteractor.SetRenderWindow(renWin);
        m_renderWindowInteractor.SetInteractorStyle(m_style);
    }
}
