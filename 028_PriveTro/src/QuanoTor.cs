/*
 * A Windows Forms control that loads a PLY point cloud and shows it in a VTK render window,
 * coloring each point by its height. ShowCloud fills the shared cloud field from the file, copies
 * its points into VTK data, asks GetRGB for per-point colors, then swaps the new actor into the
 * first renderer of the embedded window. CreateSingleVectorArrowData and GenerateNormalsArrow
 * together turn one origin and direction into a colored arrow actor, which Axes uses to draw three
 * axis arrows.
 */
using System.Windows.Forms;
using Kitware.VTK;
using Q_PclSharp;

namespace PriveTro
{
    public partial class QuanoTor : UserControl
    {
        /// <summary>
        /// Held for the control's lifetime and reused by each ShowCloud call, which clears it
        /// before loading.
        /// </summary>
        PointCloudXYZ cloud = new PointCloudXYZ();
        public QuanoTor()
        {
            InitializeComponent();
            // The render control is created here, after InitializeComponent, because panel1 only
            // exists once that has run; filling the panel makes it take the whole control.
            renderWindowControl1 = new RenderWindowControl();
            this.renderWindowControl1.Dock = DockStyle.Fill;
            panel1.Controls.Add(renderWindowControl1);
        }
        /// <summary>
        /// 根据Z值与RGB三个颜色分量的关系赋值颜色
        /// </summary>
        private vtkUnsignedCharArray GetRGB(PointCloudXYZ cloud)
        {
            vtkUnsignedCharArray vectorColor = vtkUnsignedCharArray.New();
            double[] bounds = new double[6];
            cloud.GetMinMaxXYZ(bounds);
            // The code treats bounds[4] as the lowest Z and bounds[5] as the highest, so Z_1 is
            // half the height range.
            double Z1 = bounds[5] - bounds[4];
            double Z_1 = Z1 / 2.0;
            vectorColor.SetNumberOfComponents(3);
            double r, g, b;
            r = g = b = 0.0;
            for (int i = 0; i < cloud.Size; i++)
            {

                // Points in the upper half fade from green to red and the lower half from blue to
                // green; e.g. Z from 0 to 10 gives Z_1 = 5, so Z = 7.5 yields (127.5, 127.5, 0)
                // and Z = 2.5 yields (0, 127.5, 127.5).
                if ((cloud.GetZ(i) - bounds[4]) > Z_1)
                {
                    r = 255.0 * ((cloud.GetZ(i) - bounds[4] - Z_1) / Z_1);
                    g = 255.0 * (1.0 - ((cloud.GetZ(i) - bounds[4] - Z_1) / Z_1));
                    b = 0.0;
                    vectorColor.InsertNextTuple3(r, g, b);
                }
                else
                {
                    r = 0.0;
                    g = 255.0 * ((cloud.GetZ(i) - bounds[4]) / Z_1);
                    b = 255.0 * (1.0 - ((cloud.GetZ(i) - bounds[4]) / Z_1));
                    vectorColor.InsertNextTuple3(r, g, b);
                }
            }
            return vectorColor;
        }
        /// <summary>
        /// 根据法向夹角创建坐标轴
        /// </summary>
        private vtkPolyData CreateSingleVectorArrowData(double[] origin, double[] target, double length)
        {
            // The caller's target array is changed in place to the direction from origin; with the
            // zero origin Axes passes, it stays as given.
            target[0] -= origin[0];
            target[1] -= origin[1];
            target[2] -= origin[2];
            // Points
            vtkPoints points = vtkPoints.New();
            points.InsertNextPoint(origin[0], origin[1], origin[2]);
            // Cells
            vtkVertex vertex = vtkVertex.New();
            vertex.GetPointIds().SetNumberOfIds(points.GetNumberOfPoints());
            for (int i = 0; i < points.GetNumberOfPoints(); i++)
            {
                vertex.GetPointIds().SetId(i, i);
            }
            // Normals
            vtkDoubleArray pointNormalsArray = vtkDoubleArray.New();
            pointNormalsArray.SetNumberOfComponents(3);
            // The direction is stored as the point's normal, which the glyph filter later reads to
            // orient the arrow.
            pointNormalsArray.InsertNextTuple3(target[0], target[1], target[2]);

           

            vtkDoubleArray pointData= vtkDoubleArray.New();
            pointData.SetNumberOfComponents(1);
            pointData.SetName("scalars");
            // The length travels as the point's single scalar, under the name "scalars".
            pointData.InsertNextTuple1(length);

            // Dataset Preparation
            vtkCellArray vertices = vtkCellArray.New();
            vertices.InsertNextCell(vertex);
            vtkPolyData pointsPolydata = vtkPolyData.New();
            pointsPolydata.SetPoints(points);
            pointsPolydata.SetVerts(vertices);
            pointsPolydata.GetPointData().SetNormals(pointNormalsArray);
            pointsPolydata.GetPointData().SetScalars(pointData);
            return pointsPolydata;
        }
        private vtkActor GenerateNormalsArrow(vtkPolyData polyData, double r = 0.0, double g = 0.0, double b = 1.0)
        {
            vtkArrowSource glyphSource = vtkArrowSource.New();
            glyphSource.SetTipLength(0.2);
            glyphSource.SetTipRadius(0.06);
            glyphSource.Update();
            vtkGlyph3D glyph3D = vtkGlyph3D.New();
            glyph3D.SetInput(polyData);
            glyph3D.SetSource(glyphSource.GetOutput());
            glyph3D.SetScaleFactor(0.1);
            // Arrows point along each input point's normal, that is, the direction set in
            // CreateSingleVectorArrowData.
            glyph3D.SetVectorModeToUseNormal();
            glyph3D.Update();

            vtkPolyDataMapper mapper = vtkPolyDataMapper.New();
            mapper.SetInput(glyph3D.GetOutput());
            // With scalar coloring off, the actor color set below decides the arrow's color
            // instead of the length scalar.
            mapper.ScalarVisibilityOff();
            vtkActor _NormalsArrow = vtkActor.New();
            _NormalsArrow.SetMapper(mapper);
            _NormalsArrow.GetProperty().SetColor(r, g, b);
            return _NormalsArrow;
        }

        private void Axes()
        {
            double[] o = { 0, 0, 0 };
            double[] x_axis = { 1, 0, 0 };
            double[] y_axis = { 0, 1, 0 };
            double[] z_axis = { 0, 0, 1 };
            // The color arguments map red to X, green to Y and blue to Z.
            vtkActor xaxis = GenerateNormalsArrow(CreateSingleVectorArrowData(o, x_axis,50), 1, 0, 0);
            vtkActor yaxis = GenerateNormalsArrow(CreateSingleVectorArrowData(o, y_axis, 50), 0, 1, 0);
            vtkActor zaxis = GenerateNormalsArrow(CreateSingleVectorArrowData(o, z_axis, 50), 0, 0, 1);
            vtkRenderer _renderer = this.renderWindowControl1.RenderWindow.GetRenderers().GetFirstRenderer();
            _renderer.AddActor(xaxis);
            _renderer.AddActor(yaxis);
            _renderer.AddActor(zaxis);

        }
        public void ShowCloud(string filestr)
        {
            cloud.Clear();
            // The file is read straight into the native cloud through its pointer, so the managed
            // wrapper sees the new points afterwards.
            Q_PclSharp.IO.loadPlyFile(filestr, cloud.PointCloudXYZPointer);
            vtkPoints vPts = vtkPoints.New();
            for (int i = 0; i < cloud.Size; i++)
            {
                vPts.InsertNextPoint(cloud.GetX(i), cloud.GetY(i), cloud.GetZ(i));
            }
            // Colors are built in the same index order as vPts, so tuple i matches point i.
            vtkUnsignedCharArray colors = GetRGB(cloud);
            vtkPolyData polydata = vtkPolyData.New();
            polydata.SetPoints(vPts);
            polydata.GetPointData().SetScalars(colors);

            // Adds a vertex cell for each point, since the polydata has points but no cells to
            // draw.
            vtkVertexGlyphFilter vertexGlyphFilter = vtkVertexGlyphFilter.New();
            vertexGlyphFilter.SetInputConnection(polydata.GetProducerPort());

            vtkPolyDataMapper mapper = vtkPolyDataMapper.New();
            mapper.SetScalarVisibility(2);
            mapper.SetInputConnection(vertexGlyphFilter.GetOutputPort());

            vtkActor actor = vtkActor.New();
            actor.SetMapper(mapper);

            vtkScalarBarActor scalarBar = vtkScalarBarActor.New();
            scalarBar.SetLookupTable(mapper.GetLookupTable());
            scalarBar.SetTitle("Point Cloud");
            scalarBar.SetHeight(0.5);
            scalarBar.SetWidth(0.1);
            scalarBar.SetNumberOfLabels(10);
            scalarBar.GetLabelTextProperty().SetFontSize(2);

            vtkRenderer _renderer = this.renderWindowControl1.RenderWindow.GetRenderers().GetFirstRenderer();
            // Actors from the previous cloud are removed and disposed before the new ones are
            // added.
            for (uint i = 0; i < _renderer.GetActors().GetNumberOfItems(); i++)
            {
                var item = _renderer.GetActors().GetItemAsObject((int)i);
                _renderer.RemoveActor((vtkActor)item);
                item.Dispose();
            }
            _renderer.AddActor(actor);
            _renderer.AddActor(scalarBar);
            // Fits the camera to the new cloud's extent before the control repaints.
            _renderer.ResetCamera();
            this.Refresh();
        }
    }
}
