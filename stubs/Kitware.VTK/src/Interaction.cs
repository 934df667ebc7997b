// Stand-in for the VTK .NET wrapper (Kitware.VTK): interactor, interactor styles, pickers and
// widgets. The interactor receives the mouse and keys of the RenderWindowControl; the trackball
// camera style turns the camera while the left button is held; the prop picker picks the actor
// with a drawn point nearest the given window position. Widgets are PLAIN STAND-INS that draw
// nothing.
using System;

namespace Kitware.VTK
{
    public partial class vtkRenderWindowInteractor : vtkObject
    {
        private vtkRenderWindow m_renderWindow;
        private vtkInteractorObserver m_style;
        private string m_keySym;
        private int[] m_eventPosition = { 0, 0 };

        public vtkRenderWindowInteractor()
        {
            SetInteractorStyle(new vtkInteractorStyleTrackballCamera());
        }

        public static new vtkRenderWindowInteractor New()
        {
            return new vtkRenderWindowInteractor();
        }

        public static vtkRenderWindowInteractor SafeDownCast(vtkObjectBase o)
        {
            return o as vtkRenderWindowInteractor;
        }

        /// <summary>The window's interactor becomes this one, as in VTK.</summary>
        public void SetRenderWindow(vtkRenderWindow renderWindow)
        {
            m_renderWindow = renderWindow;
            renderWindow?.SetInteractor(this);
        }

        public vtkRenderWindow GetRenderWindow()
        {
            return m_renderWindow;
        }

        public void SetInteractorStyle(vtkInteractorObserver style)
        {
            m_style = style;
            style?.SetInteractor(this);
        }

        public void SetPicker(vtkAbstractPicker picker)
        {
        }

        public string GetKeySym()
        {
            return m_keySym;
        }

        public void SetKeySym(string keySym)
        {
            m_keySym = keySym;
        }

        /// <summary>Position of the last event in pixels, origin at the bottom left as in VTK.</summary>
        public int[] GetEventPosition()
        {
            return (int[])m_eventPosition.Clone();
        }

        public void SetEventPosition(int x, int y)
        {
            m_eventPosition = new[] { x, y };
        }

        public void Initialize()
        {
        }

        /// <summary>VTK runs its own event loop here; windows here are shown by their control, so this only renders.</summary>
        public void Start()
        {
            Render();
        }

        public void Render()
        {
            m_renderWindow?.Render();
        }

        /// <summary>Hands an event to the observers of the interactor, then to the style.</summary>
        internal void Dispatch(uint eventId)
        {
            InvokeEvent(eventId);
            (m_style as vtkInteractorStyle)?.Dispatch(eventId);
        }
    }

    public partial class vtkInteractorObserver : vtkObject
    {
        private vtkRenderWindowInteractor m_interactor;

        public virtual void SetInteractor(vtkRenderWindowInteractor interactor)
        {
            m_interactor = interactor;
        }

        public vtkRenderWindowInteractor GetInteractor()
        {
            return m_interactor;
        }

        /// <summary>Widgets are not drawn by this stand-in; switching one on or off changes nothing shown.</summary>
        public void On()
        {
        }

        public void Off()
        {
        }

        /// <summary>The renderer under the position: the window's first renderer, the only one drawn full size here.</summary>
        public vtkRenderer FindPokedRenderer(int x, int y)
        {
            return m_interactor?.GetRenderWindow()?.GetRenderers().GetFirstRenderer();
        }
    }

    public partial class vtkInteractorStyle : vtkInteractorObserver
    {
        private bool m_rotating;
        private int[] m_last = { 0, 0 };

        /// <summary>As in VTK, an event with observers on the style goes to them instead of the style's own handling.</summary>
        internal void Dispatch(uint eventId)
        {
            if (HasObserver(eventId))
            {
                InvokeEvent(eventId);
                return;
            }
            switch (eventId)
            {
                case LeftButtonPressEvent: OnLeftButtonDown(); break;
                case LeftButtonReleaseEvent: OnLeftButtonUp(); break;
                case MouseMoveEvent: OnMouseMove(); break;
            }
        }

        public virtual void OnLeftButtonDown()
        {
            if (GetInteractor() == null)
            {
                return;
            }
            m_rotating = true;
            m_last = GetInteractor().GetEventPosition();
        }

        public virtual void OnLeftButtonUp()
        {
            m_rotating = false;
        }

        /// <summary>While rotating, turns the camera by the mouse's move, as the trackball camera style does.</summary>
        public virtual void OnMouseMove()
        {
            vtkRenderWindowInteractor iren = GetInteractor();
            if (!m_rotating || iren == null)
            {
                return;
            }
            int[] pos = iren.GetEventPosition();
            vtkRenderer ren = FindPokedRenderer(pos[0], pos[1]);
            int[] size = iren.GetRenderWindow()?.GetSize();
            if (ren == null || size == null)
            {
                return;
            }
            vtkCamera camera = ren.GetActiveCamera();
            camera.Azimuth(-200.0 * (pos[0] - m_last[0]) / Math.Max(1, size[0]));
            camera.Elevation(-200.0 * (pos[1] - m_last[1]) / Math.Max(1, size[1]));
            camera.OrthogonalizeViewUp();
            m_last = pos;
            iren.Render();
        }
    }

    public partial class vtkInteractorStyleTrackballCamera : vtkInteractorStyle
    {
        public static new vtkInteractorStyleTrackballCamera New()
        {
            return new vtkInteractorStyleTrackballCamera();
        }
    }

    public partial class vtkAbstractPicker : vtkObject
    {
        internal double[] m_pickPosition = { 0, 0, 0 };

        public virtual int Pick(double x, double y, double z, vtkRenderer renderer)
        {
            return 0;
        }

        public double[] GetPickPosition()
        {
            return (double[])m_pickPosition.Clone();
        }
    }

    public partial class vtkAbstractPropPicker : vtkAbstractPicker
    {
        internal vtkActor m_actor;

        public vtkActor GetActor()
        {
            return m_actor;
        }
    }

    public partial class vtkPropPicker : vtkAbstractPropPicker
    {
        // How far, in pixels, a drawn point may lie from the position and still be picked.
        private const double Tolerance = 4;

        public static new vtkPropPicker New()
        {
            return new vtkPropPicker();
        }

        /// <summary>
        /// Picks the visible actor with the drawn point nearest the display position x, y (origin
        /// bottom left); the nearer point wins a tie. Returns 1 and sets the pick position to that
        /// point, or 0 with no actor.
        /// </summary>
        public override int Pick(double x, double y, double z, vtkRenderer renderer)
        {
            m_actor = null;
            m_pickPosition = new double[] { 0, 0, 0 };
            int[] size = renderer?.GetRenderWindow()?.GetSize();
            if (size == null)
            {
                return 0;
            }
            vtkCamera camera = renderer.GetActiveCamera();
            double sy = size[1] - 1 - y, best = Tolerance * Tolerance, bestDepth = double.MaxValue;
            foreach (vtkProp prop in renderer.m_props)
            {
                if (!(prop is vtkActor actor) || actor.GetVisibility() == 0 || actor.GetMapper() == null)
                {
                    continue;
                }
                actor.GetMapper().Update();
                vtkDataSet input = actor.GetMapper().GetInput();
                long n = input == null ? 0 : input.GetNumberOfPoints();
                for (long i = 0; i < n; i++)
                {
                    double[] p = input.GetPoint(i);
                    double[] w = { p[0] + actor.m_position[0], p[1] + actor.m_position[1], p[2] + actor.m_position[2] };
                    if (!camera.Project(w[0], w[1], w[2], size[0], size[1], out double px, out double py, out double depth))
                    {
                        continue;
                    }
                    double d = (px - x) * (px - x) + (py - sy) * (py - sy);
                    if (d < best || (d == best && depth < bestDepth))
                    {
                        best = d;
                        bestDepth = depth;
                        m_actor = actor;
                        m_pickPosition = w;
                    }
                }
            }
            return m_actor != null ? 1 : 0;
        }
    }

    public partial class vtkAbstractWidget : vtkInteractorObserver
    {
    }

    public partial class vtkWidgetRepresentation : vtkProp
    {
    }

    public partial class vtkBorderRepresentation : vtkWidgetRepresentation
    {
        private double[] m_position = { 0.05, 0.05 };

        public void SetPosition(double x, double y)
        {
            m_position = new[] { x, y };
        }

        public double[] GetPosition()
        {
            return (double[])m_position.Clone();
        }

        public void SetPosition2(double x, double y)
        {
        }
    }

    public partial class vtkBorderWidget : vtkAbstractWidget
    {
        private readonly vtkBorderRepresentation m_representation = new vtkBorderRepresentation();

        public vtkBorderRepresentation GetBorderRepresentation()
        {
            return m_representation;
        }
    }

    public partial class vtkScalarBarWidget : vtkBorderWidget
    {
        private vtkScalarBarActor m_actor;

        public static new vtkScalarBarWidget New()
        {
            return new vtkScalarBarWidget();
        }

        public void SetScalarBarActor(vtkScalarBarActor actor)
        {
            m_actor = actor;
        }
    }

    public partial class vtkCameraOrientationWidget : vtkAbstractWidget
    {
        public static new vtkCameraOrientationWidget New()
        {
            return new vtkCameraOrientationWidget();
        }

        public void SetParentRenderer(vtkRenderer renderer)
        {
        }
    }
}
