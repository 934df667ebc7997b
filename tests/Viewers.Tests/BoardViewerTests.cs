/*
 * Opens BoardViewer's Form1 on board folders written by MakeBoard and drives it through its
 * private handlers and fields by reflection. The tests cover loading from an argument, a zip or a
 * drag-drop, saving, STL export, layer toggling, the thickness dialog, camera moves and load
 * errors. Modal dialogs are answered by a Windows Forms timer that runs inside the dialog's
 * message loop and looks through Application.OpenForms. STL output is checked by counting
 * vertices, three per triangle.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BoardViewer;
using Kitware.VTK;
using Xunit;

// The WinForms tests answer modal dialogs by looking through Application.OpenForms, which every
// test class shares, so the classes of this assembly run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Viewers.Tests
{
    /// <summary>BoardViewer's Form1 on board data the tests write, driven through its own handlers.</summary>
    public class BoardViewerTests
    {
        /// <summary>
        /// Public and non-public instance members, so private handlers and designer fields can be
        /// reached.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>A 100 x 50 board: two outline triangles and four walls, one copper pad on each side.</summary>
        private static string MakeBoard(string version = "?2")
        {
            string folder = Utilities.GetTemporaryDirectory();
            // The third line (62) is read as the board thickness. On export the top copper lies at
            // 62 + 1.4 (see the CPU vertex check).
            File.WriteAllLines(Path.Combine(folder, "Parameters.txt"), new[] { version, "mil", "62", "1.4", "TestBoard", "100x50" });
            // Lines before "*" are three-point triangles and lines after it are two-point walls.
            File.WriteAllLines(Path.Combine(folder, "BOL.txt"), new[] { "0 0,100 0,100 50", "0 0,100 50,0 50", "*", "0 0,100 0", "100 0,100 50", "100 50,0 50", "0 50,0 0" });
            File.WriteAllLines(Path.Combine(folder, "CPU.txt"), new[] { "10 10,20 10,20 20", "*" });
            File.WriteAllLines(Path.Combine(folder, "CPL.txt"), new[] { "30 10,40 10,40 20", "*" });
            return folder;
        }

        private static Form1 Show(string input)
        {
            // A null input opens the form with no board.
            var form = new Form1(input, new SplashScreen());
            form.Show();
            // Pumps pending messages once so the form has handled its load before the test
            // inspects it.
            Application.DoEvents();
            return form;
        }

        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        private static string[] Layers(Form1 form)
        {
            // Sorted keys make the comparison independent of dictionary order.
            return Field<System.Collections.IDictionary>(form, "_layers").Keys.Cast<string>().OrderBy(k => k).ToArray();
        }

        private static vtkRenderer Renderer(Form1 form)
        {
            return Field<RenderWindowControl>(form, "renderWindowControl1").RenderWindow.GetRenderers().GetFirstRenderer();
        }

        /// <summary>Runs the action; each form it opens modally that <paramref name="respond"/> takes is answered and closed.</summary>
        private static void WhileModal(Action action, Func<Form, bool> respond)
        {
            // A Windows Forms timer ticks on the UI thread, so its ticks still run inside the
            // modal loop that the action starts. Every 50 ms each open form is offered to respond.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // A snapshot is taken because closing a form changes OpenForms during the
                    // loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (respond(f))
                        {
                            f.Close();
                        }
                    }
                };
                timer.Start();
                // The timer is disposed only after the action, and so every modal it opened, has
                // returned.
                action();
            }
        }

        /// <summary>The text of each message box the action shows (Mono's message box keeps it in msgbox_text).</summary>
        private static string[] Messages(Action action)
        {
            var messages = new System.Collections.Generic.List<string>();
            WhileModal(action, f =>
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                // Forms without that field are not message boxes and are left open.
                if (text == null)
                {
                    return false;
                }
                messages.Add((string)text.GetValue(f));
                return true;
            });
            return messages.ToArray();
        }

        /// <summary>The vertices of an ASCII STL file, three to a facet.</summary>
        private static double[][] Vertices(string path)
        {
            // Keeps "vertex x y z" lines and parses the three numbers with the invariant culture.
            return File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.StartsWith("vertex "))
                .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1)
                    .Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
                .ToArray();
        }

        private static bool HasVertex(double[][] vertices, double x, double y, double z)
        {
            // Matches when the summed absolute differences are below 1e-9.
            return vertices.Any(v => Math.Abs(v[0] - x) + Math.Abs(v[1] - y) + Math.Abs(v[2] - z) < 1e-9);
        }

        [Fact]
        public void ArgumentFolderLoadsBoardAndLayers()
        {
            using (Form1 form = Show(MakeBoard()))
            {
                Assert.Equal(new[] { "BOL", "CPL", "CPU" }, Layers(form));
                // One actor per layer.
                Assert.Equal(3, Renderer(form).GetActors().GetNumberOfItems());
                Assert.Equal("TestBoard      Size=100x50", Field<Label>(form, "_boardInfoLabel").Text);
                // 62 is the third line of Parameters.txt.
                Assert.Equal(62, form.Thickness);
                Assert.Equal(Units.Kind.mil, form.CurUnits.Value);
            }
        }

        [Fact]
        public void FileLoadOpensZipIntoTemporaryFolderRemovedOnReload()
        {
            string zip = Path.Combine(Utilities.GetTemporaryDirectory(), "board.Image.zip");
            ZipFile.CreateFromDirectory(MakeBoard(), zip);
            using (Form1 form = Show(null))
            {
                Assert.Empty(Layers(form));
                // Setting FileName and calling the FileOk handler directly loads the file without
                // showing the dialog.
                Field<OpenFileDialog>(form, "openFileDialog1").FileName = zip;
                Call(form, "openFileDialog1_FileOk", form, new System.ComponentModel.CancelEventArgs());
                Application.DoEvents();
                Assert.Equal(new[] { "BOL", "CPL", "CPU" }, Layers(form));
                // The folder the zip was unpacked into.
                string unzipped = Field<object>(form, "boardDataFolder").ToString();
                Assert.True(File.Exists(Path.Combine(unzipped, "BOL.txt")));

                // Loading again must delete the previous unpacked folder.
                Call(form, "openFileDialog1_FileOk", form, new System.ComponentModel.CancelEventArgs());
                Assert.False(Directory.Exists(unzipped));
            }
        }

        [Fact]
        public void DragDropTakesOneFolderOrZipOnly()
        {
            string board = MakeBoard();
            using (Form1 form = Show(null))
            {
                Func<string[], DragEventArgs> drag = files => new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                // A single plain file, two folders, and a path that does not exist must all be
                // refused.
                foreach (string[] refused in new[] { new[] { Path.Combine(board, "BOL.txt") }, new[] { board, board }, new[] { Path.Combine(board, "missing") } })
                {
                    DragEventArgs over = drag(refused);
                    Call(form, "Form1_DragOver", form, over);
                    Assert.Equal(DragDropEffects.None, over.Effect);
                }
                DragEventArgs accepted = drag(new[] { board });
                Call(form, "Form1_DragOver", form, accepted);
                Assert.Equal(DragDropEffects.Copy, accepted.Effect);

                Call(form, "Form1_DragDrop", form, accepted);
                Application.DoEvents();
                Assert.Equal(new[] { "BOL", "CPL", "CPU" }, Layers(form));
            }
        }

        [Fact]
        public void SaveWritesZipThatLoadsAgain()
        {
            string zip = Path.Combine(Utilities.GetTemporaryDirectory(), "TestBoard.Image.zip");
            // An existing file at the target shows that saving overwrites it.
            File.WriteAllText(zip, "an older file the dialog agreed to overwrite");
            using (Form1 form = Show(MakeBoard()))
            {
                Field<SaveFileDialog>(form, "saveFileDialog1").FileName = zip;
                // The form is disposed before the saved zip is loaded into a new one.
                Call(form, "saveFileDialog1_FileOk", form, new System.ComponentModel.CancelEventArgs());
            }
            using (Form1 again = Show(zip))
            {
                Assert.Equal(new[] { "BOL", "CPL", "CPU" }, Layers(again));
            }
        }

        [Fact]
        public void ExportSTLWritesEachLayersTriangles()
        {
            string folder = Utilities.GetTemporaryDirectory();
            using (Form1 form = Show(MakeBoard()))
            {
                // ExportSTL returns the written paths joined by new lines.
                string[] files = form.ExportSTL(folder).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(new[] { "BOL.stl", "CPL.stl", "CPU.stl" }, files.Select(Path.GetFileName).OrderBy(f => f));
            }
            // The outline: two triangles on each face and four walls of two triangles each.
            Assert.Equal(12 * 3, Vertices(Path.Combine(folder, "BOL.stl")).Length);
            double[][] cpu = Vertices(Path.Combine(folder, "CPU.stl"));
            // The single copper pad is one triangle.
            Assert.Equal(3, cpu.Length);
            // The pad's top lies at the 62 thickness plus 1.4.
            Assert.True(HasVertex(cpu, 20, 20, 62 + 1.4));
        }

        [Fact]
        public void ViaFormatBuildsTopAndBottomHalvesWithClosedWallGroups()
        {
            string board = MakeBoard();
            // A pad, a wall outside any group, and a group of two walls that VE closes at half thickness.
            string[] half = { "0 0,10 0,10 10", "*", "0 0,10 0", "VB", "20 20,30 20", "30 20,30 30", "VE" };
            File.WriteAllLines(Path.Combine(board, "BOLU.txt"), half);
            File.WriteAllLines(Path.Combine(board, "BOLL.txt"), half);
            string folder = Utilities.GetTemporaryDirectory();
            using (Form1 form = Show(board))
            {
                // BOL.txt is still in the folder, yet the layer list has BOLL and BOLU in its
                // place.
                Assert.Equal(new[] { "BOLL", "BOLU", "CPL", "CPU" }, Layers(form));
                form.ExportSTL(folder);
            }
            double[][] top = Vertices(Path.Combine(folder, "BOLU.stl"));
            // Top: the pad, the lone wall, the two group walls and the closing polygon of four points.
            Assert.Equal((1 + 2 + 4 + 2) * 3, top.Length);
            // 31 is half of the 62 thickness, where VE closes the group. The lone wall reaches Z
            // 0, and the group has no vertex at Z 0.
            Assert.True(HasVertex(top, 30, 30, 31) && HasVertex(top, 10, 0, 0) && !HasVertex(top, 30, 30, 0));
            // Bottom: the lone wall is left to the top half.
            Assert.Equal((1 + 4 + 2) * 3, Vertices(Path.Combine(folder, "BOLL.stl")).Length);
        }

        [Fact]
        public void LayerToggleRendersWithoutThatLayer()
        {
            using (Form1 form = Show(MakeBoard()))
            {
                // Unchecking the copper item drops both copper layers and their actors once
                // messages are pumped.
                Field<ToolStripMenuItem>(form, "copperToolStripMenuItem").Checked = false;
                Application.DoEvents();
                Assert.Equal(new[] { "BOL" }, Layers(form));
                Assert.Equal(1, Renderer(form).GetActors().GetNumberOfItems());
            }
        }

        [Fact]
        public void BoardThicknessRewritesParametersAndRerenders()
        {
            string board = MakeBoard();
            using (Form1 form = Show(board))
            {
                bool asked = false;
                // The respond function returns false so WhileModal does not Close the dialog; the
                // accept click ends it.
                WhileModal(() => Call(form, "boardThicknessToolStripMenuItem_Click", form, EventArgs.Empty), f =>
                {
                    if (!(f is BoardThicknessDialog))
                    {
                        return false;
                    }
                    asked = true;
                    TextBox box = f.Controls.OfType<TextBox>().Single();
                    // The box opens with the current thickness.
                    Assert.Equal("62", box.Text);
                    box.Text = "40.5";
                    f.AcceptButton.PerformClick();
                    return false;
                });
                Application.DoEvents();
                Assert.True(asked);
                // The new value replaces the third line of Parameters.txt.
                Assert.Equal("40.5", File.ReadAllLines(Path.Combine(board, "Parameters.txt"))[2]);
                Assert.Equal(40.5, form.Thickness);
            }
        }

        [Fact]
        public void NavigateMenuAndKeysMoveTheCamera()
        {
            using (Form1 form = Show(MakeBoard()))
            {
                Func<vtkCamera> camera = () => Renderer(form).GetActiveCamera();
                double[] home = camera().GetPosition();
                double angle = camera().GetViewAngle();

                Call(form, "zoomInToolStripMenuItem_Click", form, EventArgs.Empty);
                // Zooming in divides the view angle by 1.25.
                Assert.Equal(angle / 1.25, camera().GetViewAngle(), 6);
                Call(form, "switchToOtherSideToolStripMenuItem_Click", form, EventArgs.Empty);
                // Switching sides mirrors the camera's Z.
                Assert.Equal(-home[2], camera().GetPosition()[2], 6);
                Call(form, "frontHomeToolStripMenuItem_Click", form, EventArgs.Empty);
                // Front home restores the exact starting position.
                Assert.Equal(home, camera().GetPosition());

                // Keys reach Form1 through the render control's interactor (KeyPressEvt).
                RenderWindowControl control = Field<RenderWindowControl>(form, "renderWindowControl1");
                Call(control, "OnKeyDown", new KeyEventArgs(Keys.End));
                // End has the same effect as switching to the other side.
                Assert.Equal(-home[2], camera().GetPosition()[2], 6);
                Call(control, "OnKeyPress", new KeyPressEventArgs('o'));
                // 'o' brings Z back to the front side.
                Assert.Equal(home[2], camera().GetPosition()[2], 6);
                Call(control, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
                // angle / 0.8 is 1.25 times the starting angle.
                Assert.Equal(angle / 0.8, camera().GetViewAngle(), 6);
            }
        }

        [Fact]
        public void HomeAndEndBeforeAnyBoardLeaveTheBlankView()
        {
            using (Form1 form = Show(null))
            {
                Call(form, "frontHomeToolStripMenuItem_Click", form, EventArgs.Empty);
                Call(form, "backHomeToolStripMenuItem_Click", form, EventArgs.Empty);
                // With no board loaded, the home commands leave the renderer without actors.
                Assert.Equal(0, Renderer(form).GetActors().GetNumberOfItems());
            }
        }

        [Fact]
        public void AboutAndShortcutKeysDialogsOpen()
        {
            using (Form1 form = Show(null))
            {
                var shown = new System.Collections.Generic.List<Type>();
                Func<Form, bool> close = f =>
                {
                    // Only these two dialogs are recorded and closed.
                    bool dialog = f is AboutBox || f is ShortcutKeysDialog;
                    if (dialog)
                    {
                        shown.Add(f.GetType());
                    }
                    return dialog;
                };
                // PerformClick opens the dialog modally, so it must run inside WhileModal.
                WhileModal(() => Field<ToolStripMenuItem>(form, "aboutToolStripMenuItem").PerformClick(), close);
                WhileModal(() => Field<ToolStripMenuItem>(form, "shortcutKeysToolStripMenuItem").PerformClick(), close);
                Assert.Equal(new[] { typeof(AboutBox), typeof(ShortcutKeysDialog) }, shown);
            }
        }

        [Fact]
        public void BadBoardDataReportsWhatTheCodeSays()
        {
            string newer = MakeBoard("?3");
            Form1 form = null;
            // The message appears while the form is built and shown, so Show runs inside Messages.
            // The form is assigned in the lambda so it can be disposed afterwards.
            Assert.Equal(new[] { "This is an unsupported version of the 3D data" }, Messages(() => form = Show(newer)));
            form.Dispose();

            string noCopper = MakeBoard();
            // With both copper files removed, the folder is reported as not board data.
            File.Delete(Path.Combine(noCopper, "CPU.txt"));
            File.Delete(Path.Combine(noCopper, "CPL.txt"));
            Assert.Equal(new[] { "This is not TeldeVan board image data. Please generate with CAM software." }, Messages(() => form = Show(noCopper)));
            form.Dispose();

        }
    }
}
