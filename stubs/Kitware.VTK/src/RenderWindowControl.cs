// Stand-in for the VTK .NET wrapper (Kitware.VTK): the WinForms control that shows a render
// window. It owns a render window with one renderer and an interactor from construction on,
// paints what the window draws, and hands mouse and keys to the window's interactor.
// AddTestActors and TestText are kept but show nothing.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Kitware.VTK
{
    public partial class RenderWindowControl : UserControl
    {
        private readonly vtkRenderWindow m_renderWindow = new vtkRenderWindow();

        public RenderWindowControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            m_renderWindow.m_control = this;
            m_renderWindow.AddRenderer(new vtkRenderer());
            new vtkRenderWindowInteractor().SetRenderWindow(m_renderWindow);
        }

        public vtkRenderWindow RenderWindow
        {
            get { return m_renderWindow; }
        }

        [DefaultValue(false)]
        public bool AddTestActors { get; set; }

        [DefaultValue(null)]
        public string TestText { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Bitmap picture = m_renderWindow.Capture())
            {
                e.Graphics.DrawImageUnscaled(picture, 0, 0);
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // Only the left button reaches the interactor here, and wheel events are not passed on
            // at all. The VTK control's interactor also gets middle-button, right-button and wheel
            // events.
            if (e.Button == MouseButtons.Left)
            {
                Send(e, vtkObject.LeftButtonPressEvent);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                Send(e, vtkObject.LeftButtonReleaseEvent);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Send(e, vtkObject.MouseMoveEvent);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            string keySym = null;
            switch (e.KeyCode)
            {
                case Keys.Home: keySym = "Home"; break;
                case Keys.End: keySym = "End"; break;
                case Keys.PageUp: keySym = "Prior"; break;
                case Keys.PageDown: keySym = "Next"; break;
                case Keys.Left: keySym = "Left"; break;
                case Keys.Right: keySym = "Right"; break;
                case Keys.Up: keySym = "Up"; break;
                case Keys.Down: keySym = "Down"; break;
            }
            if (keySym != null)
            {
                SendKey(keySym);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsControl(e.KeyChar))
            {
                SendKey(e.KeyChar.ToString());
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        private void SendKey(string keySym)
        {
            vtkRenderWindowInteractor iren = m_renderWindow.GetInteractor();
            if (iren != null)
            {
                iren.SetKeySym(keySym);
                iren.Dispatch(vtkObject.KeyPressEvent);
            }
        }

        private void Send(MouseEventArgs e, uint eventId)
        {
            vtkRenderWindowInteractor iren = m_renderWindow.GetInteractor();
            if (iren != null)
            {
                // VTK counts rows from the bottom.
                iren.SetEventPosition(e.X, ClientSize.Height - 1 - e.Y);
                iren.Dispatch(eventId);
            }
        }
    }
}
