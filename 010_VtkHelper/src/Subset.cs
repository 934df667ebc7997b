/*
 * Abstract base for drawable scene parts, each owning one VTK actor and one polydata mapper; the
 * render window adds or removes m_actor, and these methods change its position, point size, color
 * and visibility.
 */
using Kitware.VTK;

namespace VtkHelper;

public abstract class Subset
{
    public string Name { get; set; } = "";
    public vtkActor m_actor = vtkActor.New();
    public vtkPolyDataMapper m_mapper = vtkPolyDataMapper.New();

    protected Subset() 
    { 
    }

    public void Modified()
    {
        m_actor.Modified();
    }

    public void SetPosition(double x, double y, double z)
    {
        m_actor.SetPosition(x, y, z);
    }

    public void SetActorPointSize(float size)
    {
        m_actor.GetProperty().SetPointSize(size);
    }

    public void SetActorColor(double r, double g, double b)
    {
        m_actor.GetProperty().SetColor(r, g, b);
    }

    /// <summary>
    /// Hiding here keeps the actor in the renderer, unlike RenderWindow.HideSubset, which removes
    /// it.
    /// </summary>
    public void SetVisibility(bool visible)
    {
        if (visible)
        {
            m_actor.VisibilityOn();
        }
        else
        {
            m_actor.VisibilityOff();
        }
    }
}
