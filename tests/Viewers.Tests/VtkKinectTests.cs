using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Kitware.VTK;
using VTK_Kinect;
using Xunit;

namespace Viewers.Tests
{
    /// <summary>
    /// FormVTK's File menu, clicked as a user does: a timer answers the open-file dialog that the
    /// menu handler shows, with a made file or with Cancel.
    /// </summary>
    public class VtkKinectTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "vtkkinect-" + Guid.NewGuid().ToString("N"));
        private FormVTK m_form;

        public VtkKinectTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Runs the test with a shown form. The form is made on the test's own thread: Mono keeps
        /// window messages and timers per thread, and the constructor may run on another.
        /// </summary>
        private void WithForm(Action test)
        {
            m_form = new FormVTK();
            m_form.Show();
            try
            {
                test();
            }
            finally
            {
                m_form.Close();
            }
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private vtkRenderer Renderer
        {
            get { return Field<RenderWindowControl>(m_form, "renderWindowControl1").RenderWindow.GetRenderers().GetFirstRenderer(); }
        }

        /// <summary>
        /// Clicks the menu item and picks the file in the dialog it opens (null cancels it). A
        /// helper thread waits for the dialog and answers it through the dialog's own message
        /// queue; if the click has not returned after 10 s, it closes whatever else is open
        /// (such as a message box), so a fault fails the test rather than hanging it.
        /// </summary>
        private void Open(string menuItem, string file)
        {
            // The dialog opens in the Models folder beside the program, as shipped.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(typeof(FormVTK).Assembly.Location), "Models"));
            bool answered = false, returned = false;
            var helper = new System.Threading.Thread(() =>
            {
                for (int wait = 0; wait < 100 && !returned; wait++)
                {
                    System.Threading.Thread.Sleep(100);
                    foreach (Form f in answered ? new Form[0] : new System.Collections.ArrayList(Application.OpenForms).ToArray())
                    {
                        if (f == m_form || !f.Visible || !f.IsHandleCreated || f.AcceptButton == null || f.CancelButton == null || FileNameBox(f) == null)
                        {
                            continue;
                        }
                        answered = true;
                        f.BeginInvoke(new Action(() =>
                        {
                            if (file == null)
                            {
                                f.CancelButton.PerformClick();
                            }
                            else
                            {
                                FileNameBox(f).Text = file;
                                f.AcceptButton.PerformClick();
                            }
                        }));
                    }
                }
                // Until the click returns, keep closing what it left open, one layer after another.
                for (int wait = 0; wait < 60 && !returned; wait++)
                {
                    answered = false;
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        if (f != m_form && f.IsHandleCreated)
                        {
                            f.BeginInvoke(new Action(() =>
                            {
                                f.CancelButton?.PerformClick();
                                f.Close();
                            }));
                        }
                    }
                    System.Threading.Thread.Sleep(500);
                }
            });
            helper.Start();
            Field<ToolStripMenuItem>(m_form, menuItem).PerformClick();
            returned = true;
            helper.Join();
            Assert.True(answered, "the open-file dialog was not answered in time");
        }

        /// <summary>The combo box beside the dialog's "File name:" label.</summary>
        private static Control FileNameBox(Form dialog)
        {
            Control label = null;
            foreach (Control c in dialog.Controls)
            {
                if (c is Label && c.Text.StartsWith("File name"))
                {
                    label = c;
                }
            }
            if (label == null)
            {
                return null;
            }
            Control box = null;
            foreach (Control c in dialog.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && (box == null || Math.Abs(c.Top - label.Top) < Math.Abs(box.Top - label.Top)))
                {
                    box = c;
                }
            }
            return box;
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private string WritePng()
        {
            string path = Path.Combine(m_dir, "picture.png");
            using (var b = new Bitmap(4, 3))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Blue);
                }
                b.SetPixel(0, 0, Color.Red);
                b.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        private const string LegacyVtk = "# vtk DataFile Version 3.0\nmade by the test\nASCII\nDATASET POLYDATA\n"
            + "POINTS 4 float\n0 0 0\n2 0 0\n2 1 0\n0 1 5\nVERTICES 1 2\n1 3\nLINES 1 3\n2 0 1\nPOLYGONS 1 4\n3 0 1 2\n";

        [Fact]
        public void OpenPointCloud_ShowsThePointsOfTheXyzFile()
        {
            WithForm(() =>
            {
                Open("openPointCloudToolStripMenuItem", Write("cloud.xyz", "1 2 3\n-4 5 6\n7 -8 9\n"));

                Assert.Equal(1, Renderer.GetActors().GetNumberOfItems());
                var actor = (vtkActor)Renderer.GetActors().GetItemAsObject(0);
                vtkDataSet shown = actor.GetMapper().GetInput();
                Assert.Equal(3, shown.GetNumberOfPoints());
                Assert.Equal(new double[] { -4, 5, 6 }, shown.GetPoint(1));
                Assert.Equal(new double[] { -4, 7, -8, 5, 3, 9 }, actor.GetBounds());
                Assert.Equal(new double[] { 1, 0.5, 0 }, actor.GetProperty().GetColor());
            });
        }

        [Fact]
        public void OpenPointCloud_ReadsDecimalCoordinates()
        {
            WithForm(() =>
            {
                Open("openPointCloudToolStripMenuItem", Write("decimal.xyz", "0.5 1.25 -2.75\n"));

                var actor = (vtkActor)Renderer.GetActors().GetItemAsObject(0);
                Assert.Equal(new double[] { 0.5, 1.25, -2.75 }, actor.GetMapper().GetInput().GetPoint(0));
            });
        }

        [Fact]
        public void OpenPointCloud_AHeaderLineAddsNoPoint()
        {
            WithForm(() =>
            {
                Open("openPointCloudToolStripMenuItem", Write("header.xyz", "2\n1 2 3\n-4 5 6\n"));

                vtkDataSet shown = ((vtkActor)Renderer.GetActors().GetItemAsObject(0)).GetMapper().GetInput();
                Assert.Equal(2, shown.GetNumberOfPoints());
                Assert.Equal(new double[] { 1, 2, 3 }, shown.GetPoint(0));
            });
        }

        [Fact]
        public void OpenImage_ShowsThePngAsAnImageActor()
        {
            WithForm(() =>
            {
                Open("openA2DImageToolStripMenuItem", WritePng());

                var image = Assert.IsType<vtkImageActor>(m_form.imgProp);
                Assert.Equal(new[] { 4, 3, 1 }, image.GetInput().GetDimensions());
                // VTK keeps the bottom row first, so the top-left red pixel is the first of the last row.
                vtkDataArray pixels = image.GetInput().GetPointData().GetScalars();
                Assert.Equal(new double[] { 255, 0, 0, 255 }, pixels.GetTuple(8));
                Assert.Equal(new double[] { 0, 0, 255, 255 }, pixels.GetTuple(0));
            });
        }

        [Fact]
        public void OpenImage_ShowsThePointsOfALegacyVtkFile()
        {
            WithForm(() =>
            {
                Open("openA2DImageToolStripMenuItem", Write("mesh.vtk", LegacyVtk));

                var actor = Assert.IsType<vtkActor>(m_form.imgProp);
                Assert.Equal(1, Renderer.GetActors().GetNumberOfItems());
                var shown = Assert.IsType<vtkPolyData>(actor.GetMapper().GetInput());
                Assert.Equal(4, shown.GetNumberOfPoints());
                Assert.Equal(new double[] { 0, 1, 5 }, shown.GetPoint(3));
                Assert.Equal(new long[] { 1, 1, 1 }, new[] { shown.GetNumberOfVerts(), shown.GetNumberOfLines(), shown.GetNumberOfPolys() });
            });
        }

        [Fact]
        public void OpenImage_OfAnAcceptedExtensionNoReaderReads_ShowsNothing()
        {
            WithForm(() =>
            {
                Open("openA2DImageToolStripMenuItem", Write("volume.slc", "1 2 3\n"));

                Assert.Null(m_form.imgProp);
                Assert.Equal(0, Renderer.GetViewProps().GetNumberOfItems());
            });
        }

        [Fact]
        public void OtherExtensionsOrCancel_AddNothing_AndAnotherImageFileDropsTheShownImage()
        {
            WithForm(() =>
            {
                string picture = WritePng();
                Open("openA2DImageToolStripMenuItem", picture);
                Assert.NotNull(m_form.imgProp);
                // The next dialogs open in the picture's folder. Mono's file dialog makes thumbnails
                // of the images it lists on a thread that can deadlock with the dialog closing, so
                // the folder is left without one.
                File.Delete(picture);

                // Cancelling leaves the image; a file of an unknown extension takes it away and adds nothing.
                Open("openA2DImageToolStripMenuItem", null);
                Assert.NotNull(m_form.imgProp);
                Open("openA2DImageToolStripMenuItem", Write("notes.txt", "1 2 3\n"));
                Assert.Null(m_form.imgProp);
                Assert.Equal(0, Renderer.GetViewProps().GetNumberOfItems());

                // The point cloud menu reads only .xyz files.
                Open("openPointCloudToolStripMenuItem", Write("cloud.txt", "1 2 3\n"));
                Assert.Equal(0, Renderer.GetViewProps().GetNumberOfItems());
            });
        }
    }
}
