/*
 * A Windows Forms window hosts a VTK render control and lets the user load a point cloud, a 2D
 * image or a VTK mesh file from a Models folder beside the executable. Point clouds pass through
 * ShowPolyData into VisualizeActor, which adds them to the control's first renderer without
 * removing earlier ones, so successive clouds accumulate. Images and meshes are tracked in
 * imgProp, which holds at most one prop; it is removed and disposed before each new open and
 * disposed when the form closes. A separate static routine builds a Delaunay mesh in its own
 * render window, blocks while that window runs, then disposes its pipeline objects.
 */
using System;

namespace VTK_Kinect
{
    public class FormVTK : System.Windows.Forms.Form
    {
        // we dispose instantiated objects at the end of this function only!
        // otherwise the visualisation is just showing the last object and does not concatenate them

        private static Kitware.VTK.vtkPoints points;
        /// <summary>
        /// These static fields, from points down to iren, hold every stage of the standalone
        /// Delaunay pipeline so deleteAllVTKObjects can dispose them once its window closes; they
        /// stay null until ShowDelaunyTriangulatedMesh runs.
        /// </summary>
        private static Kitware.VTK.vtkPolyData profile;
        private static Kitware.VTK.vtkDelaunay2D del;
        private static Kitware.VTK.vtkPolyDataMapper mapMesh;
        private static Kitware.VTK.vtkActor meshActor;
        private static Kitware.VTK.vtkExtractEdges extract;
        private static Kitware.VTK.vtkTubeFilter tubes;
        private static Kitware.VTK.vtkPolyDataMapper mapEdges;
        private static Kitware.VTK.vtkActor edgeActor;
        private static Kitware.VTK.vtkSphereSource ball;
        private static Kitware.VTK.vtkGlyph3D balls;
        private static Kitware.VTK.vtkPolyDataMapper mapBalls;
        private static Kitware.VTK.vtkActor ballActor;
        private static Kitware.VTK.vtkRenderer ren1;
        private static Kitware.VTK.vtkRenderWindow renWin;
        private static Kitware.VTK.vtkRenderWindowInteractor iren;


        // an 2D image that was read also
        public Kitware.VTK.vtkProp3D imgProp = null;

        /// <summary>
        /// The render control is created in InitRenderControl rather than in InitializeComponent,
        /// so it only exists after the constructor has run both.
        /// </summary>
        private Kitware.VTK.RenderWindowControl renderWindowControl1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openPointCloudToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openA2DImageToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;

        public FormVTK()
        {
            InitializeComponent();
            // InitializeComponent runs first so the menu strip is already on the form when the
            // render control, docked to fill, is added after it.
            InitRenderControl();
        }
        private void InitRenderControl()
        {
            renderWindowControl1 = new global::Kitware.VTK.RenderWindowControl();

            renderWindowControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            renderWindowControl1.Location = new System.Drawing.Point(12, 38);
            renderWindowControl1.Name = "renderWindowControl1";
            renderWindowControl1.Size = new System.Drawing.Size(554, 276);
            renderWindowControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            renderWindowControl1.TestText = null;
            renderWindowControl1.TabIndex = 0;
            this.Controls.Add(this.renderWindowControl1);
        }
  
        private void menuICP_Click(object sender, EventArgs e)
        {
        }
        
        private void menuEdges_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Adds every actor of a list, such as the one ICPUtils.ICP returns, to the control's first
        /// renderer; earlier actors stay in the scene, and ResetCamera then frames all of them
        /// together.
        /// </summary>
        private void VisualizeActors(System.Collections.Generic.IList<Kitware.VTK.vtkActor> listActors)
        {
            // The vtkRenderWindowControl uses its own vtkRenderWindow and it own vtkRenderer
            Kitware.VTK.vtkRenderWindow rw = this.renderWindowControl1.RenderWindow;
            Kitware.VTK.vtkRenderer ren = rw.GetRenderers().GetFirstRenderer();
            // Visualisation: Background color
            ren.SetBackground(0.2, 0.3, 0.4);

            for (int i = 0; i < listActors.Count; i++) {
                ren.AddActor(listActors[i]);
            }

            ren.ResetCamera();
            // when you ResetCamera, show the complete PointCloud

            this.renderWindowControl1.Refresh();
        }
        /// <summary>
        /// Single-actor counterpart of VisualizeActors with the same renderer, background and
        /// camera reset, so each call adds to what is already shown.
        /// </summary>
        private void VisualizeActor(Kitware.VTK.vtkActor actor)
        {
            Kitware.VTK.vtkRenderWindow rw = this.renderWindowControl1.RenderWindow;
            Kitware.VTK.vtkRenderer ren = rw.GetRenderers().GetFirstRenderer();
            ren.SetBackground(0.2, 0.3, 0.4);

            ren.AddActor(actor);
            ren.ResetCamera();
            // when you ResetCamera, show the complete PointCloud

            this.renderWindowControl1.Refresh();
        }

        /// <summary>
        /// Each field is checked for null first, so calling this when the Delaunay pipeline was
        /// never built, or only partly built, disposes only the objects that exist.
        /// </summary>
        public static void deleteAllVTKObjects()
        {
            #region DELETE THEM ALL
            if (points != null)
            {
                points.Dispose();
            }
            if (profile != null)
            {
                profile.Dispose();
            }
            if (del != null)
            {
                del.Dispose();
            }
            if (mapMesh != null)
            {
                mapMesh.Dispose();
            }
            if (meshActor != null)
            {
                meshActor.Dispose();
            }
            if (extract != null)
            {
                extract.Dispose();
            }
            if (tubes != null)
            {
                tubes.Dispose();
            }
            if (mapEdges != null)
            {
                mapEdges.Dispose();
            }
            if (edgeActor != null)
            {
                edgeActor.Dispose();
            }
            if (ball != null)
            {
                ball.Dispose();
            }
            if (balls != null)
            {
                balls.Dispose();
            }
            if (mapBalls != null)
            {
                mapBalls.Dispose();
            }
            if (ballActor != null)
            {
                ballActor.Dispose();
            }
            if (ren1 != null)
            {
                ren1.Dispose();
            }
            if (renWin != null)
            {
                renWin.Dispose();
            }
            if (iren != null)
            {
                iren.Dispose();
            }
            #endregion
        }
        private static void ShowDelaunyTriangulatedMesh()
        {
            // Models is taken relative to the executable's folder, not the working directory, so
            // 1.txt must sit in a Models folder beside the assembly.
            string baseDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string modelsDirectory = baseDirectory + "\\" + "Models";
            points = PointCloudUtils.ReadListOfPoints("1.txt", modelsDirectory);
            #region Visualization
            // Create a mapper and actor for initial dataset
            profile =
                Kitware.VTK.vtkPolyData.New();
            profile.SetPoints(points);

            del =
                Kitware.VTK.vtkDelaunay2D.New();
            del.SetInput(profile);
            // Points closer together than this fraction of the input's bounding-box diagonal are
            // treated as one during triangulation.
            del.SetTolerance(0.001);
            mapMesh =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapMesh.SetInputConnection(del.GetOutputPort());
            meshActor =
                Kitware.VTK.vtkActor.New();
            meshActor.SetMapper(mapMesh);
            meshActor.GetProperty().SetColor(0.1, 0.2, 0.4);

            // Compute a couple of edges
            extract =
                Kitware.VTK.vtkExtractEdges.New();
            extract.SetInputConnection(del.GetOutputPort());
            tubes =
                Kitware.VTK.vtkTubeFilter.New();
            tubes.SetInputConnection(extract.GetOutputPort());
            // Radius 0.001 is in the data's own units and thinner than the 0.0025 spheres placed
            // on the points, so edges read as lines between the balls.
            tubes.SetRadius(.001);
            tubes.SetNumberOfSides(6);
            mapEdges =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapEdges.SetInputConnection(tubes.GetOutputPort());
            edgeActor =
                Kitware.VTK.vtkActor.New();
            edgeActor.SetMapper(mapEdges);
            edgeActor.GetProperty().SetColor(0.2, 0.63, 0.79);
            edgeActor.GetProperty().SetSpecularColor(1, 1, 1);
            edgeActor.GetProperty().SetSpecular(.3);
            edgeActor.GetProperty().SetSpecularPower(20);
            edgeActor.GetProperty().SetAmbient(.2);
            edgeActor.GetProperty().SetDiffuse(.8);
            // Glyph the points
            ball =
                Kitware.VTK.vtkSphereSource.New();
            ball.SetRadius(0.0025);
            ball.SetThetaResolution(12);
            ball.SetPhiResolution(12);
            balls =
                Kitware.VTK.vtkGlyph3D.New();
            // Glyph3D places one copy of the sphere at every point of the Delaunay output, marking
            // each vertex of the mesh.
            balls.SetInputConnection(del.GetOutputPort());
            balls.SetSourceConnection(ball.GetOutputPort());
            mapBalls =
                Kitware.VTK.vtkPolyDataMapper.New();
            mapBalls.SetInputConnection(balls.GetOutputPort());
            ballActor =
                Kitware.VTK.vtkActor.New();
            ballActor.SetMapper(mapBalls);
            ballActor.GetProperty().SetColor(1, (double)0.4118, (double)0.7059);
            ballActor.GetProperty().SetSpecularColor(1, 1, 1);
            ballActor.GetProperty().SetSpecular(.3);
            ballActor.GetProperty().SetSpecularPower(20);
            ballActor.GetProperty().SetAmbient(.2);
            ballActor.GetProperty().SetDiffuse(.8);

            // Create the RenderWindow, Renderer and both Actors
            ren1 =
                Kitware.VTK.vtkRenderer.New();
            renWin =
                Kitware.VTK.vtkRenderWindow.New();
            renWin.AddRenderer(ren1);
            // This window and interactor are separate from the form's render control, so the mesh
            // appears in its own 800 by 800 window.
            iren = Kitware.VTK.vtkRenderWindowInteractor.New();
            iren.SetRenderWindow(renWin);


            // Add the actors to the renderer, set the background and size
            ren1.AddActor(ballActor);
            ren1.AddActor(edgeActor);
            ren1.SetBackground(1, 1, 1);
            renWin.SetSize(800, 800);
            ren1.ResetCamera();
            // Zoom 1.5 after ResetCamera enlarges the view so the framed mesh fills more of the
            // window.
            ren1.GetActiveCamera().Zoom(1.5);

            // render the image
            iren.Initialize();
            // Start runs the interactor's event loop and returns only when that window is closed,
            // so the disposal call below waits until then and the objects must live in fields
            // meanwhile.
            iren.Start();

            deleteAllVTKObjects();
            #endregion
        }
        private void menuMesh_Click(object sender, EventArgs e)
        {
        }
        #region OPEN / SHOW
        /// <summary>
        /// Disposes the current image or mesh prop and the render control when the window closes,
        /// then forces a garbage collection.
        /// </summary>
        private void Form1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // dispose image prop
            if (this.imgProp != null)
            {
                this.imgProp.Dispose();
            }
            // dispose render window control within window
            if (this.renderWindowControl1 != null)
            {
                this.renderWindowControl1.Dispose();
            }
            // garbage collection: for unmanaged stuff
            GC.Collect();
        }
        private void openPointCloudToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + "Models";
            this.openFileDialog1.FileName = "*.xyz";

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileNameExtended = this.openFileDialog1.FileName;
                // The check is a substring test, so any chosen name containing .xyz, such as
                // scan.xyz.txt, is passed on, and other names are ignored without a message.
                if (fileNameExtended.Contains(".xyz"))
                {
                    this.ShowPointCloud(fileNameExtended);
                }
            }
        }
        private void openA2DImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + "Models";

            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string fileNameExtended = this.openFileDialog1.FileName;

                // Item 0 is the same first renderer that VisualizeActor draws into, so images and
                // meshes share the scene with loaded point clouds.
                Kitware.VTK.vtkRenderer renderer = (Kitware.VTK.vtkRenderer)(this.renderWindowControl1.RenderWindow.GetRenderers().GetItemAsObject(0));

                // firstly remove (now is last!) image data if present
                if (this.imgProp != null)
                {
                    // The previous prop is removed before the file type is checked, so picking an
                    // unsupported file, or one the factory cannot read, still clears the old image
                    // or mesh from the view.
                    renderer.RemoveActor(this.imgProp);
                    this.imgProp.Dispose();
                    this.imgProp = null;
                }

                // Like the point cloud check these are substring tests on the whole path, so a
                // folder name containing one of these extensions also matches.
                if ((fileNameExtended.Contains(".png")) ||
                    (fileNameExtended.Contains(".jpg")) || (fileNameExtended.Contains(".jpeg")) ||
                    (fileNameExtended.Contains(".tif")) || (fileNameExtended.Contains(".slc")) ||
                    (fileNameExtended.Contains(".dicom")) || (fileNameExtended.Contains(".minc")) ||
                    (fileNameExtended.Contains(".bmp")) || (fileNameExtended.Contains(".pmn")))
                {

                    // The factory picks a reader by file content; for an unknown format it yields
                    // null and nothing is shown.
                    Kitware.VTK.vtkImageReader2 reader = Kitware.VTK.vtkImageReader2Factory.CreateImageReader2(fileNameExtended);
                    if (reader == null)
                    {
                        return;
                    }
                    reader.SetFileName(fileNameExtended);
                    reader.Update();
                    // The image actor is fed the reader's output after Update, so the pixel data
                    // is already loaded when it is attached.
                    this.imgProp = Kitware.VTK.vtkImageActor.New();
                    ((Kitware.VTK.vtkImageActor)this.imgProp).SetInput(reader.GetOutput());
                    reader.Dispose();
                }
                else if (fileNameExtended.Contains(".vtk"))
                {
                    #region 3D surface mesh from vtk file
                    Kitware.VTK.vtkDataSetReader reader =
                        Kitware.VTK.vtkDataSetReader.New();
                    //Visualisation
                    Kitware.VTK.vtkDataSetMapper meshMapper =
                        Kitware.VTK.vtkDataSetMapper.New();
                    Kitware.VTK.vtkActor actor = Kitware.VTK.vtkActor.New();
                    // The actor is stored in imgProp before loading, so the removal step above and
                    // the form-closing handler treat the mesh the same way as an image.
                    this.imgProp = actor;

                    reader.SetFileName(fileNameExtended);
                    reader.Update();
                    // A data set mapper accepts any VTK data set the reader produces, not only
                    // polygonal data, so grid types in .vtk files can be drawn as well.
                    meshMapper.SetInput(reader.GetOutput());
                    actor.SetMapper(meshMapper);
                    meshMapper.Dispose();
                    meshMapper = null;
                    reader.Dispose();
                    reader = null;
                    #endregion
                }
                else
                {
                    return;
                }

                renderer.AddActor(this.imgProp);
                renderer.ResetCamera();

                // Rendering the window redraws the control with the new prop and with the camera
                // just reset to frame all props.
                renderWindowControl1.RenderWindow.Render();
                renderer.Render();
            }
        }

        /// <summary>
        /// Takes a full path, while the overload below takes a short name and a directory; both end
        /// in ShowPolyData.
        /// </summary>
        public void ShowPointCloud(string fileNameLong)
        {
            Kitware.VTK.vtkPolyData polydata = PointCloudUtils.ReadPointCloud(fileNameLong);
            this.ShowPolyData(polydata);
        }
        public void ShowPointCloud(string fileNameShort, string path)
        {
            Kitware.VTK.vtkPolyData polydata = PointCloudUtils.ReadPointCloud(fileNameShort, path);
            this.ShowPolyData(polydata);
        }
        private void ShowPolyData(Kitware.VTK.vtkPolyData polydata)
        {
            try
            {
                // The vertex glyph filter gives each point a vertex cell, so a cloud that has
                // points but no cells still renders.
                Kitware.VTK.vtkVertexGlyphFilter vertexFilter
                  = Kitware.VTK.vtkVertexGlyphFilter.New();
                {
                    vertexFilter.SetInputConnection(polydata.GetProducerPort());
                }
                // Visualization
                Kitware.VTK.vtkPolyDataMapper mapper =
                    Kitware.VTK.vtkPolyDataMapper.New();
                Kitware.VTK.vtkActor actor =
                  Kitware.VTK.vtkActor.New();
                {
                    mapper.SetInputConnection(vertexFilter.GetOutputPort());
                    actor.SetMapper(mapper);
                    actor.GetProperty().SetPointSize(1);
                    actor.GetProperty().SetColor(1, 0.5, 0);
                }
                this.VisualizeActor(actor);
            }
            catch (Exception ex)
            {
                // Any exception while building or showing the actor is reported in a message box
                // whose text and caption are both the exception message.
                System.Windows.Forms.MessageBox.Show(ex.Message, ex.Message,
                  System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
        #endregion OPEN / SHOW

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu strip with one File menu holding the two open commands, wires their
        /// Click handlers and the FormClosed handler, and sets the form size; the render control is
        /// added separately by InitRenderControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPointCloudToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openA2DImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // openFileDialog1
            this.openFileDialog1.FileName = "openFileDialog1";
            // menuStrip1
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(982, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // fileToolStripMenuItem
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openPointCloudToolStripMenuItem,
            this.openA2DImageToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // openPointCloudToolStripMenuItem
            this.openPointCloudToolStripMenuItem.Name = "openPointCloudToolStripMenuItem";
            this.openPointCloudToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.openPointCloudToolStripMenuItem.Text = "Open Point Cloud";
            this.openPointCloudToolStripMenuItem.Click += new System.EventHandler(this.openPointCloudToolStripMenuItem_Click);
            // openA2DImageToolStripMenuItem
            this.openA2DImageToolStripMenuItem.Name = "openA2DImageToolStripMenuItem";
            this.openA2DImageToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.openA2DImageToolStripMenuItem.Text = "Open a 2D Image";
            this.openA2DImageToolStripMenuItem.Click += new System.EventHandler(this.openA2DImageToolStripMenuItem_Click);
            // FormVTK
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(982, 613);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormVTK";
            this.Text = "VTK (Kitware) Visualisation";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
