// Stand-in for the VTK .NET wrapper (Kitware.VTK): render windows, renderers, camera, actors,
// properties and mappers. Drawing is a PLAIN STAND-IN for VTK's OpenGL rendering: a renderer
// paints, with GDI+, the points of each visible actor's input data projected through its active
// camera (one square of the point size each, in the actor's colour or the per-point scalar
// colours), and each image actor's image; no surfaces, lines, lighting, 2D actors or depth test.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
    public partial class vtkWindow : vtkObject
    {
        internal int[] m_size = { 300, 300 };

        public virtual void SetSize(int w, int h)
        {
            m_size = new[] { w, h };
        }

        public virtual int[] GetSize()
        {
            return (int[])m_size.Clone();
        }
    }

    public partial class vtkRenderWindow : vtkWindow
    {
        private readonly vtkRendererCollection m_renderers = new vtkRendererCollection();
        private vtkRenderWindowInteractor m_interactor;
        // The control that shows this window, when one does.
        internal RenderWindowControl m_control;

        public static new vtkRenderWindow New()
        {
            return new vtkRenderWindow();
        }

        public void AddRenderer(vtkRenderer renderer)
        {
            if (m_renderers.IsItemPresent(renderer) == 0)
            {
                m_renderers.AddItem(renderer);
            }
            renderer.m_window = this;
        }

        public vtkRendererCollection GetRenderers()
        {
            return m_renderers;
        }

        public vtkRenderWindowInteractor GetInteractor()
        {
            return m_interactor;
        }

        public void SetInteractor(vtkRenderWindowInteractor interactor)
        {
            m_interactor = interactor;
        }

        public override int[] GetSize()
        {
            if (m_control != null && m_control.ClientSize.Width > 0 && m_control.ClientSize.Height > 0)
            {
                return new[] { m_control.ClientSize.Width, m_control.ClientSize.Height };
            }
            return base.GetSize();
        }

        /// <summary>Has the control that shows this window repaint it.</summary>
        public void Render()
        {
            if (m_control != null && !m_control.IsDisposed)
            {
                // Nothing is drawn here: the control is only marked for repaint, and the picture
                // is made later in its paint handler. VTK's Render draws at once. A window that no
                // control shows is never drawn by Render.
                m_control.Invalidate();
            }
        }

        /// <summary>A picture of the window as it is drawn now.</summary>
        internal Bitmap Capture()
        {
            int[] size = GetSize();
            Bitmap bitmap = new Bitmap(Math.Max(1, size[0]), Math.Max(1, size[1]), PixelFormat.Format32bppArgb);
            // Every renderer here fills the whole picture, starting by clearing it to its own
            // background. With several renderers, each later one paints over all earlier ones. VTK
            // places each renderer in its own viewport.
            for (int i = 0; i < m_renderers.GetNumberOfItems(); i++)
            {
                ((vtkRenderer)m_renderers.GetItemAsObject(i)).Draw(bitmap);
            }
            return bitmap;
        }
    }

    public partial class vtkRendererCollection : vtkCollection
    {
        public vtkRenderer GetFirstRenderer()
        {
            return GetItemAsObject(0) as vtkRenderer;
        }
    }

    public partial class vtkPropCollection : vtkCollection
    {
    }

    public partial class vtkActorCollection : vtkPropCollection
    {
    }

    public partial class vtkViewport : vtkObject
    {
        internal readonly List<vtkProp> m_props = new List<vtkProp>();
        private double[] m_background = { 0, 0, 0 };

        public void SetBackground(double r, double g, double b)
        {
            m_background = new[] { r, g, b };
        }

        public double[] GetBackground()
        {
            return (double[])m_background.Clone();
        }

        public void AddViewProp(vtkProp p)
        {
            if (p != null && !m_props.Contains(p))
            {
                m_props.Add(p);
            }
        }

        public void RemoveViewProp(vtkProp p)
        {
            m_props.Remove(p);
        }

        public vtkPropCollection GetViewProps()
        {
            // A new collection is filled on each call, so adding to it or removing from it does
            // not change this renderer's props. VTK hands back the renderer's own collection.
            vtkPropCollection c = new vtkPropCollection();
            m_props.ForEach(c.AddItem);
            return c;
        }
    }

    public partial class vtkRenderer : vtkViewport
    {
        private vtkCamera m_camera;
        internal vtkRenderWindow m_window;

        public static new vtkRenderer New()
        {
            return new vtkRenderer();
        }

        public void AddActor(vtkProp p)
        {
            AddViewProp(p);
        }

        public void RemoveActor(vtkProp p)
        {
            RemoveViewProp(p);
        }

        /// <summary>The vtkActor props only, as in VTK (2D actors and image actors are left out).</summary>
        public vtkActorCollection GetActors()
        {
            vtkActorCollection c = new vtkActorCollection();
            foreach (vtkProp p in m_props)
            {
                if (p is vtkActor)
                {
                    c.AddItem(p);
                }
            }
            return c;
        }

        public vtkCamera GetActiveCamera()
        {
            if (m_camera == null)
            {
                m_camera = new vtkCamera();
            }
            return m_camera;
        }

        public void SetActiveCamera(vtkCamera camera)
        {
            m_camera = camera;
        }

        public vtkRenderWindow GetRenderWindow()
        {
            return m_window;
        }

        public void Render()
        {
            m_window?.Render();
        }

        /// <summary>Union of the bounds of the visible props, VTK's uninitialised bounds when there are none.</summary>
        public double[] ComputeVisiblePropBounds()
        {
            double[] all = { 1, -1, 1, -1, 1, -1 };
            foreach (vtkProp p in m_props)
            {
                double[] b = p.GetVisibility() != 0 ? p.GetBounds() : null;
                if (b == null || b[0] > b[1])
                {
                    continue;
                }
                for (int k = 0; k < 3; k++)
                {
                    all[2 * k] = all[0] > all[1] ? b[2 * k] : Math.Min(all[2 * k], b[2 * k]);
                    all[2 * k + 1] = all[0] > all[1] ? b[2 * k + 1] : Math.Max(all[2 * k + 1], b[2 * k + 1]);
                }
            }
            return all;
        }

        public void ResetCamera()
        {
            ResetCamera(ComputeVisiblePropBounds());
        }

        /// <summary>Looks at the centre of the bounds from where the whole box just fits, keeping the view direction.</summary>
        public void ResetCamera(double[] bounds)
        {
            if (bounds[0] > bounds[1])
            {
                return;
            }
            GetActiveCamera().Fit(bounds);
        }

        /// <summary>Paints the background, then the image actors, then the points of the actors.</summary>
        internal void Draw(Bitmap bitmap)
        {
            int w = bitmap.Width, h = bitmap.Height;
            vtkCamera camera = GetActiveCamera();
            double[] bg = GetBackground();
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(ToColor(bg[0], bg[1], bg[2], 1));
                foreach (vtkProp p in m_props)
                {
                    if (p is vtkImageActor ia && p.GetVisibility() != 0)
                    {
                        ia.Draw(g, camera, w, h);
                    }
                }
            }
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixels = new int[data.Stride / 4 * h];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            foreach (vtkProp p in m_props)
            {
                if (p is vtkActor a && p.GetVisibility() != 0)
                {
                    a.DrawPoints(pixels, data.Stride / 4, w, h, camera);
                }
            }
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bitmap.UnlockBits(data);
        }

        internal static Color ToColor(double r, double g, double b, double a)
        {
            return Color.FromArgb(Byte(a), Byte(r), Byte(g), Byte(b));
        }

        private static int Byte(double v)
        {
            return (int)Math.Max(0, Math.Min(255, Math.Round(v * 255)));
        }
    }

    public partial class vtkCamera : vtkObject
    {
        private double[] m_position = { 0, 0, 1 };
        private double[] m_focalPoint = { 0, 0, 0 };
        private double[] m_viewUp = { 0, 1, 0 };
        private double[] m_clippingRange = { 0.01, 1000.01 };
        private double m_viewAngle = 30;
        private readonly vtkMatrix4x4 m_model = new vtkMatrix4x4();

        public static new vtkCamera New()
        {
            return new vtkCamera();
        }

        public void SetPosition(double x, double y, double z)
        {
            m_position = new[] { x, y, z };
            Modified();
        }

        public double[] GetPosition()
        {
            return (double[])m_position.Clone();
        }

        public void GetPosition(ref double x, ref double y, ref double z)
        {
            x = m_position[0];
            y = m_position[1];
            z = m_position[2];
        }

        public void SetFocalPoint(double x, double y, double z)
        {
            m_focalPoint = new[] { x, y, z };
            Modified();
        }

        public double[] GetFocalPoint()
        {
            return (double[])m_focalPoint.Clone();
        }

        public void SetViewUp(double x, double y, double z)
        {
            m_viewUp = Normalize(new[] { x, y, z });
            Modified();
        }

        public double[] GetViewUp()
        {
            return (double[])m_viewUp.Clone();
        }

        public void SetClippingRange(double near, double far)
        {
            m_clippingRange = new[] { near, far };
        }

        public double[] GetClippingRange()
        {
            return (double[])m_clippingRange.Clone();
        }

        public void SetViewAngle(double a)
        {
            m_viewAngle = Math.Max(0.00000001, Math.Min(179, a));
            Modified();
        }

        public double GetViewAngle()
        {
            return m_viewAngle;
        }

        public double[] GetDirectionOfProjection()
        {
            return Normalize(Sub(m_focalPoint, m_position));
        }

        /// <summary>VTK computes the view plane normal from position and focal point; here it is always current.</summary>
        public void ComputeViewPlaneNormal()
        {
        }

        /// <summary>Narrows the view angle by the factor, as VTK's perspective zoom does.</summary>
        public void Zoom(double factor)
        {
            if (factor > 0)
            {
                SetViewAngle(m_viewAngle / factor);
            }
        }

        /// <summary>Turns the position about the view up through the focal point.</summary>
        public void Azimuth(double angle)
        {
            m_position = Add(m_focalPoint, Rotate(Sub(m_position, m_focalPoint), m_viewUp, angle));
            Modified();
        }

        /// <summary>Turns the position about the cross of the reversed view direction and the view up.</summary>
        public void Elevation(double angle)
        {
            double[] axis = Cross(Scale(GetDirectionOfProjection(), -1), m_viewUp);
            if (Length(axis) == 0)
            {
                return;
            }
            m_position = Add(m_focalPoint, Rotate(Sub(m_position, m_focalPoint), axis, angle));
            Modified();
        }

        public void OrthogonalizeViewUp()
        {
            double[] f = GetDirectionOfProjection();
            double[] right = Cross(f, m_viewUp);
            if (Length(right) > 0)
            {
                m_viewUp = Normalize(Cross(Normalize(right), f));
            }
        }

        public void SetModelTransformMatrix(vtkMatrix4x4 m)
        {
            m_model.DeepCopy(m);
            Modified();
        }

        internal void Fit(double[] b)
        {
            // The corners are taken through the model transform, so a scaled scene is fitted.
            double[] lo = { double.MaxValue, double.MaxValue, double.MaxValue }, hi = { double.MinValue, double.MinValue, double.MinValue };
            for (int c = 0; c < 8; c++)
            {
                double[] p = m_model.Apply(b[(c & 1)], b[2 + ((c >> 1) & 1)], b[4 + ((c >> 2) & 1)]);
                for (int k = 0; k < 3; k++)
                {
                    lo[k] = Math.Min(lo[k], p[k]);
                    hi[k] = Math.Max(hi[k], p[k]);
                }
            }
            double[] center = { (lo[0] + hi[0]) / 2, (lo[1] + hi[1]) / 2, (lo[2] + hi[2]) / 2 };
            double radius = Length(Sub(hi, lo)) / 2;
            if (radius == 0)
            {
                radius = 1;
            }
            // VTK resets the zoom here, so the whole box fits again.
            m_viewAngle = 30;
            double distance = radius / Math.Sin(m_viewAngle * Math.PI / 360);
            double[] back = Scale(GetDirectionOfProjection(), -1);
            if (Length(Cross(back, m_viewUp)) < 1e-9)
            {
                m_viewUp = new[] { -back[2], back[0], back[1] };
            }
            m_focalPoint = center;
            m_position = Add(center, Scale(back, distance));
            m_clippingRange = new[] { Math.Max(0.001 * distance, distance - radius * 1.01), distance + radius * 1.01 };
            Modified();
        }

        /// <summary>Pixel position (origin top left) and depth of a world point; false when it is behind the camera.</summary>
        internal bool Project(double x, double y, double z, int w, int h, out double sx, out double sy, out double depth)
        {
            double[] p = m_model.Apply(x, y, z);
            double[] f = GetDirectionOfProjection();
            double[] right = Normalize(Cross(f, m_viewUp));
            double[] up = Cross(right, f);
            double[] d = Sub(p, m_position);
            depth = Dot(d, f);
            sx = sy = 0;
            if (depth <= 1e-12)
            {
                return false;
            }
            // The clipping range plays no part here. Points nearer than the near plane or past the
            // far plane are still projected and drawn, unlike VTK, which clips them away.
            double scale = h / 2.0 / Math.Tan(m_viewAngle * Math.PI / 360);
            sx = w / 2.0 + scale * Dot(d, right) / depth;
            sy = h / 2.0 - scale * Dot(d, up) / depth;
            return true;
        }

        private static double[] Rotate(double[] v, double[] axis, double degrees)
        {
            double[] k = Normalize(axis);
            double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
            double[] kxv = Cross(k, v);
            double kv = Dot(k, v);
            return new[]
            {
                v[0] * c + kxv[0] * s + k[0] * kv * (1 - c),
                v[1] * c + kxv[1] * s + k[1] * kv * (1 - c),
                v[2] * c + kxv[2] * s + k[2] * kv * (1 - c)
            };
        }

        private static double[] Add(double[] a, double[] b) => new[] { a[0] + b[0], a[1] + b[1], a[2] + b[2] };
        private static double[] Sub(double[] a, double[] b) => new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        private static double[] Scale(double[] a, double s) => new[] { a[0] * s, a[1] * s, a[2] * s };
        private static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        private static double Length(double[] a) => Math.Sqrt(Dot(a, a));
        private static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };

        private static double[] Normalize(double[] a)
        {
            double l = Length(a);
            return l == 0 ? a : Scale(a, 1 / l);
        }
    }

    public partial class vtkProp : vtkObject
    {
        private bool m_visible = true;

        public void VisibilityOn()
        {
            m_visible = true;
        }

        public void VisibilityOff()
        {
            m_visible = false;
        }

        public void SetVisibility(int v)
        {
            m_visible = v != 0;
        }

        public int GetVisibility()
        {
            return m_visible ? 1 : 0;
        }

        /// <summary>World bounds, or null for a prop that has none (2D props).</summary>
        public virtual double[] GetBounds()
        {
            return null;
        }
    }

    public partial class vtkProp3D : vtkProp
    {
        internal double[] m_position = { 0, 0, 0 };

        public void SetPosition(double x, double y, double z)
        {
            m_position = new[] { x, y, z };
            Modified();
        }

        public double[] GetPosition()
        {
            return (double[])m_position.Clone();
        }

        internal double[] Shift(double[] b)
        {
            if (b == null || b[0] > b[1])
            {
                return b;
            }
            return new[] { b[0] + m_position[0], b[1] + m_position[0], b[2] + m_position[1], b[3] + m_position[1], b[4] + m_position[2], b[5] + m_position[2] };
        }
    }

    public partial class vtkActor : vtkProp3D
    {
        private vtkMapper m_mapper;
        private vtkProperty m_property;

        public static new vtkActor New()
        {
            return new vtkActor();
        }

        public void SetMapper(vtkMapper mapper)
        {
            m_mapper = mapper;
            Modified();
        }

        public vtkMapper GetMapper()
        {
            return m_mapper;
        }

        public vtkProperty GetProperty()
        {
            if (m_property == null)
            {
                m_property = new vtkProperty();
            }
            return m_property;
        }

        public override double[] GetBounds()
        {
            return m_mapper == null ? null : Shift(m_mapper.GetBounds());
        }

        /// <summary>Sets one square of the point size for each point of the mapper's input.</summary>
        internal void DrawPoints(int[] pixels, int stride, int w, int h, vtkCamera camera)
        {
            if (m_mapper == null)
            {
                return;
            }
            // The mapper's pipeline runs again on every paint, because Update here always reruns
            // each algorithm upstream whether or not anything changed.
            m_mapper.Update();
            vtkDataSet input = m_mapper.GetInput();
            if (input == null)
            {
                return;
            }
            vtkProperty prop = GetProperty();
            double[] c = prop.GetColor();
            int actorColor = vtkRenderer.ToColor(c[0], c[1], c[2], 1).ToArgb();
            int size = Math.Max(1, (int)Math.Round(prop.GetPointSize()));
            Func<long, int> scalarColor = m_mapper.ScalarColors(input);
            long n = input.GetNumberOfPoints();
            for (long i = 0; i < n; i++)
            {
                double[] p = input.GetPoint(i);
                if (!camera.Project(p[0] + m_position[0], p[1] + m_position[1], p[2] + m_position[2], w, h, out double sx, out double sy, out double _))
                {
                    continue;
                }
                int color = scalarColor != null ? scalarColor(i) : actorColor;
                int x0 = (int)Math.Floor(sx - (size - 1) / 2.0), y0 = (int)Math.Floor(sy - (size - 1) / 2.0);
                for (int y = Math.Max(0, y0); y < Math.Min(h, y0 + size); y++)
                {
                    for (int x = Math.Max(0, x0); x < Math.Min(w, x0 + size); x++)
                    {
                        pixels[y * stride + x] = color;
                    }
                }
            }
        }
    }

    public partial class vtkImageSlice : vtkProp3D
    {
    }

    public partial class vtkImageActor : vtkImageSlice
    {
        private vtkImageData m_input;
        private Bitmap m_bitmap;
        private ulong m_bitmapTime;

        public static new vtkImageActor New()
        {
            return new vtkImageActor();
        }

        /// <summary>VTK 5 name of SetInputData.</summary>
        public void SetInput(vtkImageData image)
        {
            SetInputData(image);
        }

        public void SetInputData(vtkImageData image)
        {
            m_input = image;
            Modified();
        }

        public vtkImageData GetInput()
        {
            return m_input;
        }

        public override double[] GetBounds()
        {
            return m_input == null ? null : Shift(m_input.GetBounds());
        }

        /// <summary>Draws the image onto the plane its corners span.</summary>
        internal void Draw(Graphics g, vtkCamera camera, int w, int h)
        {
            double[] b = GetBounds();
            if (b == null || b[0] > b[1])
            {
                return;
            }
            if (m_bitmap == null || m_bitmapTime != m_input.GetMTime())
            {
                m_bitmap?.Dispose();
                m_bitmap = ImageBitmap.FromImageData(m_input);
                m_bitmapTime = m_input.GetMTime();
            }
            if (m_bitmap == null)
            {
                return;
            }
            // Corners: top left, top right and bottom left of the picture; its bottom row is at y min.
            double[][] corners = { new[] { b[0], b[3], b[4] }, new[] { b[1], b[3], b[4] }, new[] { b[0], b[2], b[4] } };
            // The image is placed by an affine map through three projected corners, so under
            // perspective it is not foreshortened as in VTK. If any of the three corners is behind
            // the camera, the whole image is skipped rather than clipped.
            PointF[] dest = new PointF[3];
            for (int i = 0; i < 3; i++)
            {
                if (!camera.Project(corners[i][0], corners[i][1], corners[i][2], w, h, out double sx, out double sy, out double _))
                {
                    return;
                }
                dest[i] = new PointF((float)sx, (float)sy);
            }
            g.DrawImage(m_bitmap, dest);
        }
    }

    public partial class vtkProperty : vtkObject
    {
        private double[] m_color = { 1, 1, 1 };
        private float m_pointSize = 1;

        public void SetColor(double r, double g, double b)
        {
            m_color = new[] { r, g, b };
        }

        public double[] GetColor()
        {
            return (double[])m_color.Clone();
        }

        /// <summary>
        /// Opacity is ignored: every point and image here is drawn opaque, where VTK blends by it.
        /// </summary>
        public void SetOpacity(double o)
        {
        }

        public void SetPointSize(float s)
        {
            m_pointSize = s;
        }

        public float GetPointSize()
        {
            return m_pointSize;
        }

        /// <summary>
        /// This setter and the lighting, representation and interpolation setters below all ignore
        /// their arguments. VTK uses these settings when it shades surfaces and lines, which are
        /// not drawn here.
        /// </summary>
        public void SetSpecularColor(double r, double g, double b)
        {
        }

        public void SetSpecular(double v)
        {
        }

        public void SetSpecularPower(double v)
        {
        }

        public void SetAmbient(double v)
        {
        }

        public void SetDiffuse(double v)
        {
        }

        public void SetRepresentationToWireframe()
        {
        }

        public void SetInterpolationToFlat()
        {
        }
    }

    public partial class vtkAbstractMapper : vtkAlgorithm
    {
    }

    public partial class vtkAbstractMapper3D : vtkAbstractMapper
    {
    }

    public partial class vtkMapper : vtkAbstractMapper3D
    {
        private vtkScalarsToColors m_lookupTable;
        private double[] m_scalarRange = { 0, 1 };
        private bool m_scalarVisibility = true;

        public vtkDataSet GetInput()
        {
            return GetInputDataObject(0, 0) as vtkDataSet;
        }

        public override double[] GetBounds()
        {
            Update();
            vtkDataSet input = GetInput();
            return input?.GetBounds();
        }

        public void SetLookupTable(vtkScalarsToColors lut)
        {
            m_lookupTable = lut;
        }

        /// <summary>The table set, or a default one (red to blue) made on first use, as in VTK.</summary>
        public vtkScalarsToColors GetLookupTable()
        {
            if (m_lookupTable == null)
            {
                m_lookupTable = new vtkLookupTable();
            }
            return m_lookupTable;
        }

        public void SetScalarRange(double min, double max)
        {
            m_scalarRange = new[] { min, max };
        }

        public double[] GetScalarRange()
        {
            return (double[])m_scalarRange.Clone();
        }

        public void ScalarVisibilityOff()
        {
            m_scalarVisibility = false;
        }

        public void SetScalarVisibility(int v)
        {
            m_scalarVisibility = v != 0;
        }

        /// <summary>
        /// Only point scalars are ever read here, so this call changes nothing. In VTK's default
        /// scalar mode, cell scalars are used when there are no point scalars.
        /// </summary>
        public void SetScalarModeToUsePointData()
        {
        }

        /// <summary>
        /// The colour of each point from the point scalars, or null to use the actor's colour.
        /// Unsigned char scalars are colours themselves (VTK's default colour mode); other scalars
        /// go through the lookup table over the mapper's scalar range.
        /// </summary>
        internal Func<long, int> ScalarColors(vtkDataSet input)
        {
            vtkDataArray s = m_scalarVisibility ? input.GetPointData().GetScalars() : null;
            if (s == null || s.GetNumberOfTuples() < input.GetNumberOfPoints())
            {
                return null;
            }
            int nc = s.GetNumberOfComponents();
            if (s is vtkUnsignedCharArray)
            {
                return i =>
                {
                    double[] t = s.GetTuple(i);
                    double r = t[0], g = nc > 2 ? t[1] : r, b = nc > 2 ? t[2] : r;
                    // A fourth (alpha) component is dropped, and two components are read as grey
                    // from the first, so every point is drawn opaque. VTK's default colour mode
                    // keeps the alpha.
                    return Color.FromArgb((int)r, (int)g, (int)b).ToArgb();
                };
            }
            vtkScalarsToColors lut = GetLookupTable();
            lut.SetRange(m_scalarRange[0], m_scalarRange[1]);
            lut.Build();
            return i =>
            {
                double[] c = lut.GetColor(s.GetComponent(i, 0));
                return vtkRenderer.ToColor(c[0], c[1], c[2], 1).ToArgb();
            };
        }
    }

    public partial class vtkPolyDataMapper : vtkMapper
    {
        public static new vtkPolyDataMapper New()
        {
            return new vtkPolyDataMapper();
        }
    }

    public partial class vtkDataSetMapper : vtkMapper
    {
        public static new vtkDataSetMapper New()
        {
            return new vtkDataSetMapper();
        }
    }

    /// <summary>Takes a picture of a render window: what it would show now, drawn off screen.</summary>
    public partial class vtkWindowToImageFilter : vtkImageAlgorithm
    {
        private vtkWindow m_window;
        private bool m_rgba;

        public void SetInput(vtkWindow window)
        {
            m_window = window;
        }

        public void SetInputBufferTypeToRGBA()
        {
            m_rgba = true;
        }

        /// <summary>
        /// There are no frame buffers here; the picture is always drawn afresh by Capture,
        /// whichever buffer VTK would read.
        /// </summary>
        public void ReadFrontBufferOff()
        {
        }

        internal override void RequestData()
        {
            if (!(m_window is vtkRenderWindow rw))
            {
                return;
            }
            using (Bitmap bitmap = rw.Capture())
            {
                ImageBitmap.ToImageData(bitmap, GetOutput(), m_rgba ? 4 : 3);
            }
        }
    }
}
