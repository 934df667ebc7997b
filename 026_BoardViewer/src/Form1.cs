/*
 * Shows a layered 3D model of a circuit board built from a folder of text files, and lets the user
 * navigate, save, load and export it. Every reload goes through addVTKControl, which swaps in a
 * fresh render control; that control's Load event calls Render inside EnglishCulture. Render reads
 * Parameters.txt, then asks _Actor to turn each layer file into VTK geometry stacked at heights
 * derived from Thickness and copperHeight. _Actor records each mesh in _layers for ExportSTL, and
 * Render stores the starting camera in _cameraHome for the Home and End shortcuts shared by keys
 * and menu items.
 */
using Kitware.VTK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using BoardViewer.Properties;
using System.Windows.Forms.VisualStyles;

namespace BoardViewer
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Board thickness from the third line of Parameters.txt; Render uses it as the height of the
    /// top face, and BoardThicknessDialog starts from it.
    /// </summary>
    public double Thickness;
    public Units CurUnits;
    private SplashScreen _splash;

    /// <summary>
    /// Copper thickness from the fourth line of Parameters.txt; Render also uses it as the step
    /// that spaces the mask, paste, silkscreen and stencil outward from both faces.
    /// </summary>
    private double copperHeight;

    /// <summary>
    /// Source of all layer files; the old folder is disposed before it is replaced when new data is
    /// opened or dropped.
    /// </summary>
    private BoardDataFolder boardDataFolder = new BoardDataFolder(null, true);

    private Dimension solderHeight = new Dimension(0.59, new Units(Units.Kind.mil));

    /// <summary>
    /// Board name from the fifth line of non-version-1 parameters, or null for version 1; used to
    /// suggest the save file name.
    /// </summary>
    private string _boardName;

    /// <summary>
    /// Mesh of each layer built by the last Render, keyed by file base name such as "CPU". Render
    /// clears it first, so it holds only layers that were both enabled and present; ExportSTL reads
    /// it.
    /// </summary>
    private Dictionary<string, vtkPolyData> _layers = new Dictionary<string, vtkPolyData>();

    /// <summary>
    /// Snapshot of a camera's focal point, clipping range, position and view-up, taken once per
    /// Render so that Home and End can return to the initial view.
    /// </summary>
    private class CameraHome
    {
      public CameraHome(vtkCamera camera)
      {
        _focalPoint = camera.GetFocalPoint();
        _clippingRange = camera.GetClippingRange();
        _position = camera.GetPosition();
        _viewUp = camera.GetViewUp();
      }

      /// <summary>
      /// Builds a new camera from the stored values; ComputeViewPlaneNormal makes its view-plane
      /// normal match the restored position and focal point.
      /// </summary>
      public vtkCamera Restore()
      {
        vtkCamera camera = vtkCamera.New();
        camera.SetFocalPoint(_focalPoint[0], _focalPoint[1], _focalPoint[2]);
        camera.SetClippingRange(_clippingRange[0], _clippingRange[1]);
        camera.SetPosition(_position[0], _position[1], _position[2]);
        camera.SetViewUp(_viewUp[0], _viewUp[1], _viewUp[2]);
        camera.ComputeViewPlaneNormal();
        return camera;
      }

      private double[] _focalPoint;
      private double[] _clippingRange;
      private double[] _position;
      private double[] _viewUp;
    };

    private CameraHome _cameraHome;

    /// <summary>
    /// One vertex given as two space-separated numbers, e.g. " 1.5 2.25" gives x = 1.5, y = 2.25.
    /// Outer blanks are trimmed, any third number is ignored, and a doubled inner space yields an
    /// empty field that Double.Parse rejects.
    /// </summary>
    private class Point
    {
      public double x, y;
      public Point(string text)
      {
        string[] array = text.Trim().Split(' ');
        x = Double.Parse(array[0]);
        y = Double.Parse(array[1]);
      }
    }

    private const string ParametersName = "Parameters.txt";
    public Form1(string input, SplashScreen splash)
    {
      InitializeComponent();
      _splash = splash;
      boardDataFolder = new BoardDataFolder(input, true);
      // Because a fresh control is swapped in, the first Render is triggered by that control's
      // Load event, not by this constructor.
      addVTKControl();
    }

    private void renderWindowControl1_Load(object sender, EventArgs e)
    {
      // With no input, nothing is drawn until data is opened or dropped.
      if (boardDataFolder.IsEmpty)
      {
        return;
      }
      using (new WaitCursor(this))
      {
        try
        {
          // Render's Double.Parse calls run in the same EnglishCulture scope that _ChangeThickness
          // uses when writing, so reading and writing share one number format.
          using (new EnglishCulture())
          {
            Render();
          }
        }
        catch (Exception ex)
        {
          Program.ShowError(ex.Message);
        }
      }
    }

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var myAboutBox = new AboutBox();
      myAboutBox.ShowDialog();
    }

    /// <summary>
    /// Shows the copy cursor only for exactly one item that BoardDataFolder accepts; otherwise
    /// Effect is left unchanged.
    /// </summary>
    private void Form1_DragOver(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
        if (array.Length == 1 && BoardDataFolder.IsAcceptableInput(array[0]))
        {
          e.Effect = DragDropEffects.Copy;
        }
      }
    }

    /// <summary>
    /// Accepts a single dropped path, disposes the current folder, opens the new one and rebuilds
    /// the view through addVTKControl. It does not repeat the IsAcceptableInput check from
    /// DragOver.
    /// </summary>
    private void Form1_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
        if (array.Length == 1)
        {
          using (new WaitCursor(this))
          {
            try
            {
              boardDataFolder.Dispose();
              boardDataFolder = new BoardDataFolder(array[0], false);
              addVTKControl();
            }
            catch (Exception ex)
            {
              Program.ShowError(ex.Message);
            }
          }
        }
      }
    }

    /// <summary>
    /// The rectangle doesn't resize properly in a lot of situations.
    /// This awkward fix solves the problem
    /// </summary>
    private void addVTKControl()
    {
      // Adding the replacement to the panel lets its Load event run renderWindowControl1_Load, so
      // every caller of this method gets a full Render from the current folder and Layers menu
      // state.
      panel1.Controls.Clear();
      renderWindowControl1.Dispose();
      RenderWindowControl newRenderWindowControl1 = new RenderWindowControl();
      newRenderWindowControl1.Name = renderWindowControl1.Name;
      newRenderWindowControl1.AddTestActors = this.renderWindowControl1.AddTestActors;
      newRenderWindowControl1.Anchor = this.renderWindowControl1.Anchor;
      newRenderWindowControl1.Location = this.renderWindowControl1.Location;
      newRenderWindowControl1.Size = this.renderWindowControl1.Size;
      newRenderWindowControl1.TabIndex = this.renderWindowControl1.TabIndex;
      newRenderWindowControl1.TestText = this.renderWindowControl1.TestText;
      // Load is wired again because the designer's subscription belonged to the disposed control.
      newRenderWindowControl1.Load += new System.EventHandler(this.renderWindowControl1_Load);
      renderWindowControl1 = newRenderWindowControl1;
      panel1.Controls.Add(renderWindowControl1);
    }

    private void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!String.IsNullOrEmpty(_boardName))
      {
        // For example, a board named "Board1" suggests "Board1.Image.zip"; with no name, the
        // dialog keeps its previous file name.
        saveFileDialog1.FileName = _boardName + ".Image.zip";
      }
      saveFileDialog1.ShowDialog();
    }

    private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        using (new WaitCursor(this))
        {
          // ZipFile.CreateFromDirectory throws if the target file exists, so a file the user chose
          // to overwrite is removed first; File.Delete does nothing when the file is absent.
          File.Delete(saveFileDialog1.FileName);
          // Zips the whole data folder, whose path comes from its ToString, including any
          // thickness written through the Settings menu.
          ZipFile.CreateFromDirectory(boardDataFolder.ToString(), saveFileDialog1.FileName);
        }
      }
      catch (Exception ex)
      {
        Program.ShowError(ex.Message);
      }
    }

    private void exportSTLToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (srlFolderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
          string files;
          using (new WaitCursor(this))
          {
            // ExportSTL returns the written paths joined by newlines, or an empty string when no
            // layer has been rendered.
            files = ExportSTL(srlFolderBrowserDialog.SelectedPath);
          }
          if (String.IsNullOrEmpty(files))
          {
            Program.ShowError("There was not data to export");
          }
          else
          {
            Program.ShowInfo("Exported files:" + Environment.NewLine + files);
          }
        }
      }
      catch (Exception ex)
      {
        Program.ShowError(ex.Message);
      }
    }

    private void loadToolStripMenuItem_Click(object sender, EventArgs e)
    {
      openFileDialog1.ShowDialog();
    }

    /// <summary>
    /// Disposes the current folder, creates one over the directory from
    /// Utilities.GetTemporaryDirectory and extracts the zip into it; nothing is rendered here.
    /// </summary>
    private void _OpenZip(string filePath)
    {
      if (boardDataFolder != null)
      {
        boardDataFolder.Dispose();
      }
      boardDataFolder = new BoardDataFolder(Utilities.GetTemporaryDirectory(), true);

      ZipFile.ExtractToDirectory(filePath, boardDataFolder.ToString());
    }

    private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        using (new WaitCursor(this))
        {
          boardDataFolder.Dispose();
          // The chosen zip path goes straight to BoardDataFolder, and addVTKControl then triggers
          // a Render of the new data.
          boardDataFolder = new BoardDataFolder(openFileDialog1.FileName, true);
          addVTKControl();
        }
      }
      catch (Exception ex)
      {
        Program.ShowError(ex.Message);
      }
    }

    private void Form1_Load(object sender, EventArgs e)
    {
      // Saved bounds apply only once a nonzero size has been stored, so a first run keeps the
      // designer layout.
      if (!Settings.Default.Size.IsEmpty)
      {
        this.Location = Settings.Default.Location;
        this.Size = Settings.Default.Size;
      }

      _splash.Hide();
    }

    /// <summary>
    /// Tells _Actor where to place geometry. TwoSided repeats each triangle at every given height,
    /// and the other types use only the first height. ViaBot also skips wall segments outside VB/VE
    /// blocks.
    /// </summary>
    enum ActorType { TwoSided, OneSided, ViaTop, ViaBot };

    private void boardThicknessToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (var form = new BoardThicknessDialog(Thickness, CurUnits))
      {
        // The view is rebuilt only when the user confirms and the new thickness was written to
        // Parameters.txt; Render then reads it back.
        if (form.ShowDialog(this) == DialogResult.OK && _ChangeThickness(form.Thickness))
        {
          addVTKControl();
        }
      }
    }

    /// <summary>
    /// Each Layers item is CheckOnClick, so when CheckStateChanged fires its Checked value is
    /// current, and the rebuild reads every layer again from the menu state.
    /// </summary>
    private void layersToolStripMenuItem_Click(object sender, EventArgs e)
    {
      addVTKControl();
    }

    private void shortcutKeysToolStripMenuItem_Click(object sender, EventArgs e)
    {
      var myShortcutKeys = new ShortcutKeysDialog();
      myShortcutKeys.ShowDialog();
    }

    private void Form1_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Bounds are saved only in the Normal state, so a maximized or minimized window does not
      // overwrite the restorable size.
      if (this.WindowState == FormWindowState.Normal)
      {
        Settings.Default.Location = this.Location;
        Settings.Default.Size = this.Size;
        Settings.Default.Save();
      }
    }

    private void Form1_FormClosed(object sender, FormClosedEventArgs e)
    {
      Application.Exit();
    }

    /// <summary>
    /// Heights stack outward from the faces at 0 and Thickness in multiples of copperHeight. With
    /// Thickness 1.6 and copperHeight 0.035, top copper spans 1.6 to 1.635, mask and paste sit at
    /// 1.6665, silkscreen spans 1.6665 to 1.698 and stencil sits at 1.803. The bottom side mirrors
    /// these values below zero.
    /// </summary>
    private void Render()
    {
      _layers.Clear();
      _ReadParameters();

      // At least one copper file must exist, although each copper actor is optional. The board
      // outline must be either the BOLU/BOLL pair or a single BOL.
      if (!boardDataFolder.FileExists("CPU.txt") && !boardDataFolder.FileExists("CPL.txt"))
      {
        _NotImageData();
      }

      bool viaFormat = boardDataFolder.FileExists("BOLU.txt") && boardDataFolder.FileExists("BOLL.txt");
      if (!viaFormat && !boardDataFolder.FileExists("BOL.txt"))
      {
        _NotImageData();
      }

      vtkRenderWindow renderWindow = this.renderWindowControl1.RenderWindow;
      vtkRenderer renderer = renderWindow.GetRenderers().GetFirstRenderer();
      // _RgbV(210) is about 0.82, a light gray.
      renderer.SetBackground(_RgbV(210), _RgbV(210), _RgbV(210));

      double z, z0;

      if (viaFormat)
      {
        // BOLU gets faces at Thickness, full-height walls down to 0, and VB/VE walls capped at
        // Thickness / 2. BOLL gets faces at 0 and only VB/VE walls, capped at Thickness / 2.
        vtkActor actorU = _Actor("BOLU", new double[] { Thickness, Thickness / 2.0, 0 }, false, ActorType.ViaTop);
        _SetBoardColor(actorU);
        renderer.AddActor(actorU);

        vtkActor actorL = _Actor("BOLL", new double[] { 0, Thickness / 2.0 }, false, ActorType.ViaBot);
        _SetBoardColor(actorL);
        renderer.AddActor(actorL);
      }
      else
      {
        // A single outline file gets faces at both 0 and Thickness, with walls between them.
        vtkActor actorBoard = _Actor("BOL", new double[] { 0, Thickness }, false, ActorType.TwoSided);
        _SetBoardColor(actorBoard);
        renderer.AddActor(actorBoard);
      }

      // z tracks the outer height of the newest band and z0 the one before it; the bottom side
      // uses the same values negated.
      z0 = copperHeight;

      z = z0;
      if (copperToolStripMenuItem.Checked)
      {
        // Copper faces sit copperHeight beyond each surface, with walls back to the surface; a
        // missing file is skipped.
        vtkActor actorCPU = _Actor("CPU", new double[] { Thickness + z0, Thickness }, true, ActorType.OneSided);
        if (actorCPU != null)
        {
          _SetCopperColor(actorCPU);
          renderer.AddActor(actorCPU);
        }

        vtkActor actorCPL = _Actor("CPL", new double[] { -z0, 0 }, true, ActorType.OneSided);
        if (actorCPL != null)
        {
          _SetCopperColor(actorCPL);
          renderer.AddActor(actorCPL);
        }
      }

      z0 = z;
      // Mask and paste share the next height, 0.9 copperHeight further out; with a single height
      // they get faces only.
      z += copperHeight * 0.9;
      if (soldermaskToolStripMenuItem.Checked)
      {
        vtkActor actorMSU = _Actor("MSU", new double[] { Thickness + z }, true, ActorType.OneSided);
        if (actorMSU != null)
        {
          // Opacity 0.35 leaves the copper beneath visible through the mask.
          setSolderMaskColor(actorMSU);
          renderer.AddActor(actorMSU);
        }

        vtkActor actorMSL = _Actor("MSL", new double[] { -z }, true, ActorType.OneSided);
        if (actorMSL != null)
        {
          setSolderMaskColor(actorMSL);
          renderer.AddActor(actorMSL);
        }
      }

      if (pasteToolStripMenuItem.Checked)
      {
        vtkActor actorSPU = _Actor("SPU", new double[] { Thickness + z }, true, ActorType.OneSided);
        if (actorSPU != null)
        {
          _SetActorColor(actorSPU, 112, 128, 144, 1);
          renderer.AddActor(actorSPU);
        }

        vtkActor actorSPL = _Actor("SPL", new double[] { -z }, true, ActorType.OneSided);
        if (actorSPL != null)
        {
          _SetActorColor(actorSPL, 112, 128, 144, 1);
          renderer.AddActor(actorSPL);
        }
      }

      z0 = z;
      // Silkscreen spans from the mask height to another 0.9 copperHeight out, with walls between
      // the two.
      z += copperHeight * 0.9;
      if (silkscreenToolStripMenuItem.Checked)
      {
        vtkActor actorSKU = _Actor("SKU", new double[] { Thickness + z, Thickness + z0 }, true, ActorType.OneSided);
        if (actorSKU != null)
        {
          _SetActorColor(actorSKU, 255, 255, 255, 1);
          renderer.AddActor(actorSKU);
        }

        vtkActor actorSKL = _Actor("SKL", new double[] { -z, -z0 }, true, ActorType.OneSided);
        if (actorSKL != null)
        {
          _SetActorColor(actorSKL, 255, 255, 255, 1);
          renderer.AddActor(actorSKL);
        }
      }

      z0 = z;
      // Stencil sits 3 copperHeight beyond the silkscreen and starts unchecked in the Layers menu.
      z += copperHeight * 3;
      if (stencilToolStripMenuItem.Checked)
      {
        vtkActor actorSTU = _Actor("STU", new double[] { Thickness + z }, true, ActorType.OneSided);
        if (actorSTU != null)
        {
          _SetActorColor(actorSTU, 90, 90, 90, 1);
          renderer.AddActor(actorSTU);
        }

        vtkActor actorSTL = _Actor("STL", new double[] { -z }, true, ActorType.OneSided);
        if (actorSTL != null)
        {
          _SetActorColor(actorSTL, 90, 90, 90, 1);
          renderer.AddActor(actorSTL);
        }
      }

      renderer.ResetCamera();
      // The home view is captured right after ResetCamera, so Home and End return to the framing
      // of the whole board.
      _cameraHome = new CameraHome(renderer.GetActiveCamera());

      // The handler attaches to the current window's interactor; because addVTKControl replaces
      // the control before each Render, each new window gets it.
      renderWindow.GetInteractor().KeyPressEvt += new vtkObject.vtkObjectEventHandler(renderWindow_KeyPressEvt);
    }

    private static void _NotImageData()
    {
      // The Load and file handlers catch this and show its message.
      throw new Exception("This is not TeldeVan board image data. Please generate with CAM software.");
    }

    /// <summary>
    /// Lines before the first empty or '*' line are triangles, each given as three comma-separated
    /// "x y" points. When z holds more than one height, the following lines are two-point wall
    /// segments, each turned into a quad from z[0] up to the last height. Inside VB/VE blocks the
    /// quad goes only to z[1] instead. Returns null only for a missing optional file.
    /// </summary>
    private vtkActor _Actor(string fileName, double[] z, bool optional, ActorType type)
    {
      var inPath = boardDataFolder.FilePath(fileName + ".txt");
      // Required files are not checked here; if one is missing, the StreamReader throws.
      if (optional && !File.Exists(inPath))
      {
        return null;
      }

      vtkPoints vtkPoints = vtkPoints.New();
      vtkCellArray vtkCells = vtkCellArray.New();
      int vCount = 0;
      using (StreamReader sr = new StreamReader(inPath))
      {
        string line;
        const int SIZE = 3;
        List<double> z0 = new List<double>();

        // TwoSided takes every height, so BOL with { 0, Thickness } puts a copy of each triangle
        // on both faces.
        if (type == ActorType.TwoSided)
        {
          foreach (double d in z)
          {
            z0.Add(d);
          }
        }
        else
        {
          z0.Add(z[0]);
        }

        // First pass to collect points and cells representing pad data.
        while (true)
        {
          line = sr.ReadLine();
          if (string.IsNullOrEmpty(line) || line[0] == '*')
            break;

          string[] array = line.Split(',');

          List<Point> vIZ = new List<Point>();
          foreach (string item in array)
          {
            vIZ.Add(new Point(item));
          }

          foreach (double d in z0)
          {
            foreach (Point p in vIZ)
            {
              vtkPoints.InsertNextPoint(p.x, p.y, d);
            }

            // Each cell takes the next three point indices, so every triangle line must hold
            // exactly three points to keep vCount in step with the inserted points.
            vtkCells.InsertNextCell(SIZE);
            for (int i = 0; i < SIZE; i++)
            {
              vtkCells.InsertCellPoint(vCount++);
            }
          }
        }

        // Second pass to collect vertical strips
        if (z.Count() > 1)
        {
          // Walls start at z[0]. zTop defaults to the last height, e.g. 0 for BOLU's { Thickness,
          // Thickness / 2, 0 }, which gives full-thickness walls.
          double zBottom = z[0];
          double zTop = z[z.Length - 1];
          List<long> stack = null;
          while (true)
          {
            line = sr.ReadLine();
            if (string.IsNullOrEmpty(line))
              break;
            if (line[0] == '*')
              break;
            // VB starts a capped block: walls stop at z[1] and their upper points are gathered in
            // order.
            if (line == "VB")
            {
              zTop = z[1];
              stack = new List<long>();
              continue;
            }
            if (line == "VE")
            {
              // VE turns the gathered points into one cap polygon, then restores the full wall
              // height.
              vtkCells.InsertNextCell(stack.Count());
              foreach (long v in stack)
              {
                vtkCells.InsertCellPoint(v);
              }
              zTop = z[z.Length - 1];
              stack = null;
              continue;
            }

            // ViaBot keeps only the walls inside VB/VE blocks.
            if (type == ActorType.ViaBot && stack == null)
            {
              continue;
            }

            string[] array = line.Split(',');

            Point[] vIZ = new Point[2];
            vIZ[0] = new Point(array[0]);
            vIZ[1] = new Point(array[1]);

            // Corners go in as bottom p0, bottom p1, top p1, top p0, so the quad runs around the
            // segment's outline.
            vtkPoints.InsertNextPoint(vIZ[0].x, vIZ[0].y, zBottom);
            vtkPoints.InsertNextPoint(vIZ[1].x, vIZ[1].y, zBottom);
            long vTop1 = vtkPoints.InsertNextPoint(vIZ[1].x, vIZ[1].y, zTop);
            long vBottom0 = vtkPoints.InsertNextPoint(vIZ[0].x, vIZ[0].y, zTop);

            vtkCells.InsertNextCell(4);
            for (int i = 0; i < 4; i++)
            {
              vtkCells.InsertCellPoint(vCount++);
            }

            if (stack != null)
            {
              stack.Add(vBottom0);
              stack.Add(vTop1);
            }
          }
        }
      }

      vtkPolyData vtkObject = vtkPolyData.New();
      vtkObject.SetPoints(vtkPoints);
      vtkObject.SetPolys(vtkCells);
      // The mesh is stored before the normals filter, so ExportSTL writes the raw geometry.
      _layers[fileName] = vtkObject;

      // This is require to avoid backface-rendering-color bug in VTK
      vtkPolyDataNormals normalsFilter = vtkPolyDataNormals.New();
      normalsFilter.SetInputData(vtkObject);
      normalsFilter.FlipNormalsOn();

      vtkPolyDataMapper vMapperObject = vtkPolyDataMapper.New();
      vMapperObject.SetInputConnection(normalsFilter.GetOutputPort());

      vtkActor actornew = vtkActor.New();
      actornew.SetMapper(vMapperObject);

      return actornew;
    }

    /// <summary>
    /// The first line is one leading character followed by the version, e.g. "V2" gives 2. Units,
    /// thickness and copper height follow; later versions add the board name and a size text.
    /// </summary>
    private void _ReadParameters()
    {
      if (!boardDataFolder.FileExists(ParametersName))
      {
        _NotImageData();
      }
      using (StreamReader sr = new StreamReader(boardDataFolder.FilePath(ParametersName)))
      {
        string line = sr.ReadLine();
        int version = 0;
        if (line.Length < 2 || !Int32.TryParse(line.Substring(1), out version))
        {
          _NotImageData();
        }

        const int MyMaxVersion = 2;
        if (version > MyMaxVersion)
        {
          throw new Exception("This is an unsupported version of the 3D data");
        }

        CurUnits = new Units(sr.ReadLine());
        Thickness = Double.Parse(sr.ReadLine());
        copperHeight = Double.Parse(sr.ReadLine());

        // Version 1 stops after the copper height and clears the name and the info label.
        if (version == 1)
        {
          _boardName = null;
          _boardInfoLabel.Text = string.Empty;
          return;
        }
        _boardName = sr.ReadLine();
        // For example, name "Board1" with size text "100x80" shows "Board1      Size=100x80".
        _boardInfoLabel.Text = string.Format("{0}      Size={1}", _boardName, sr.ReadLine());
      }
    }

    /// <summary>
    /// Maps 0–255 to 0–1, e.g. 128 gives about 0.502.
    /// </summary>
    private static double _RgbV(int byteV)
    {
      return byteV / 255.0;
    }

    private static void _SetActorColor(vtkActor actor, int red, int green, int blue, double opacity)
    {
      vtkProperty property = actor.GetProperty();
      property.SetColor(_RgbV(red), _RgbV(green), _RgbV(blue));
      property.SetOpacity(opacity);
    }

    private static void setSolderMaskColor(vtkActor actor)
    {
      _SetActorColor(actor, 5, 125, 5, 0.35);
    }

    private static void _SetBoardColor(vtkActor actor)
    {
      _SetActorColor(actor, 55, 55, 55, 1);
    }

    private static void _SetCopperColor(vtkActor actor)
    {
      _SetActorColor(actor, 255, 240, 0, 1);
    }

    /// <summary>
    /// Rewrites only the third line, the thickness. A file with fewer than three lines throws into
    /// the catch, which reports the error and returns false, so no rebuild follows.
    /// </summary>
    private bool _ChangeThickness(double thickness)
    {
      try
      {
        using (new EnglishCulture())
        {
          var filePath = boardDataFolder.FilePath(ParametersName);
          string[] lines = System.IO.File.ReadAllLines(filePath);
          lines[2] = thickness.ToString();
          System.IO.File.WriteAllLines(filePath, lines);
        }
        return true;
      }
      catch (Exception ex)
      {
        Program.ShowError(ex.Message);
      }
      return false;
    }

    private void renderWindow_KeyPressEvt(vtkObject sender, vtkObjectEventArgs e)
    {
      vtkRenderWindowInteractor interactor = vtkRenderWindowInteractor.SafeDownCast(sender);
      if(interactor != null)
      {
        string key = interactor.GetKeySym();

        // Only these keys are forwarded, with o accepted in either case; PgUp and PgDn arrive as
        // "Prior" and "Next".
        if (key == "Home" || key == "End" || key == "Prior" || key == "Next" || key == "o" || key == "O")
        {
          doShortcut(key);
        }
      }
    }

    /// <summary>
    /// Shared by key presses and Navigate menu items; every case ends with a redraw.
    /// </summary>
    private void doShortcut(string key)
    {
      vtkRenderWindow renderWindow = this.renderWindowControl1.RenderWindow;
      vtkRenderer renderer = renderWindow.GetRenderers().GetFirstRenderer();

      switch (key)
      {
        case "Home":
          // Before the first Render has stored a home view, Home and End only redraw.
          if (_cameraHome == null)
          {
            break;
          }
          renderer.SetActiveCamera(_cameraHome.Restore());
          renderer.ResetCamera();
          break;

        case "End":
          if (_cameraHome == null)
          {
            break;
          }
          renderer.SetActiveCamera(_cameraHome.Restore());
          renderer.ResetCamera();
          // End is the home view seen from the opposite face.
          otherSide(renderer);
          break;

        case "Prior":
          // The factors 1.25 and 0.8 are inverses, so one zoom in followed by one zoom out
          // restores the view.
          renderer.GetActiveCamera().Zoom(1.25);
          break;

        case "Next":
          renderer.GetActiveCamera().Zoom(0.8);
          break;

        case "o":
        case "O":
          otherSide(renderer);
          break;

        default:
          break;
      }

      renderWindow.Render();
    }

    private void frontHomeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doShortcut("Home");
    }

    private void backHomeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doShortcut("End");
    }

    private void switchToOtherSideToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doShortcut("o");
    }

    private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doShortcut("Prior");
    }

    private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      doShortcut("Next");
    }

    /// <summary>
    /// Reflects the camera position across the z = 0 plane and keeps the focal point and view-up,
    /// e.g. (10, 5, 300) becomes (10, 5, -300).
    /// </summary>
    private void otherSide(vtkRenderer renderer)
    {
      vtkCamera camera = renderer.GetActiveCamera();

      double x = 0;
      double y = 0;
      double z = 0;
      camera.GetPosition(ref x, ref y, ref z);
      z = -z;
      camera.SetPosition(x, y, z);
    }

    /// <summary>
    /// Writes each mesh in _layers to the folder as name.stl and returns the paths joined by
    /// newlines; an empty _layers gives an empty string.
    /// </summary>
    public string ExportSTL(string folder)
    {
      List<string> files = new List<string>();
      using (var writer = vtkSTLWriter.New())
      {
        foreach (var fileName in _layers.Keys)
        {
          var fullPath = Path.Combine(folder, fileName + ".stl");
          writer.SetFileName(fullPath);
          writer.SetInputData(_layers[fileName]);
          writer.Write();
          files.Add(fullPath);
        }
      }
      return string.Join(Environment.NewLine, files);
    }
  }
}
