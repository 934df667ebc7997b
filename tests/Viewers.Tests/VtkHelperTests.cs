/*
 * Exercises the VtkHelper RenderWindow wrapper on small 3 x 3 grids: adding and replacing point
 * and surface subsets under cube axes, building lookup tables, moving the camera, picking a point
 * and saving the view as PNG. Each test builds its own window through NewWindow. Camera, pick and
 * pixel checks come after a view is set, because their results depend on where the camera looks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Kitware.VTK;
using VtkHelper;
using Xunit;

namespace Viewers.Tests
{
    public class VtkHelperTests
    {
        // A 3 x 3 grid at height z, shifted by dx: its middle point (index 4) is its centre.
        static List<Point3D> Grid(double dx, double z)
        {
            // The point at index i + 3j sits at (dx + 2i, 2j, z), so x spans dx..dx+4 and y spans
            // 0..4; index 4 is at (dx+2, 2, z).
            var points = new List<Point3D>();
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 3; i++)
                    points.Add(new Point3DValue(dx + 2 * i, 2 * j, z, StatePoint.NotUsed, i + j));
            return points;
        }

        static List<Point3D> Grey(int n) => Enumerable.Repeat(0, n).Select(_ => new Point3D(128, 128, 128)).ToList();

        static RenderWindow NewWindow(out RenderWindowControl control)
        {
            // The fixed 200 x 160 size is what the pick and image tests halve to reach the centre
            // pixel (100, 80).
            control = new RenderWindowControl { Width = 200, Height = 160 };
            control.CreateControl();
            return new RenderWindow(control.RenderWindow);
        }

        [Fact]
        public void AddAndReplace_PointsAndSurface_UpdatesActorsAndCubeAxes()
        {
            RenderWindow window = NewWindow(out _);
            int points = window.AddPoints(Grid(0, 0));
            int surface = window.AddSurface(new SubsetSurface(Grid(0, -1), Grey(9), "Surface"));
            int axes = window.AddCubeAxe(new List<int> { points, surface });
            // Points and surface take indices 0 and 1 from one shared subset list, while the cube
            // axes count from 0 in their own list.
            Assert.Equal(new[] { 0, 1, 0 }, new[] { points, surface, axes });
            // The bounds are xmin, xmax, ymin, ymax, zmin, zmax taken over both subsets: x and y
            // span 0..4, and z runs from the surface's -1 to the points' 0.
            Assert.Equal(new double[] { 0, 4, 0, 4, -1, 0 }, window.getBoundsListSubset(new List<int> { points, surface }));

            var newPoints = new SubsetPoint3D(Grid(10, 3), Grey(9), "Points");
            window.ReplacePoints(points, newPoints);
            window.ReplaceSurface(surface, new SubsetSurface(Grid(10, 2), Grey(9), "Surface"));
            window.UpdateAllCubeAxe(new List<List<int>> { new List<int> { points, surface } });

            Assert.Same(newPoints, window.m_subsets[points]);
            // Three actors (points, surface, axes) show that the replace calls swap actors in
            // place instead of adding new ones.
            Assert.Equal(3, window.Renderer.GetActors().GetNumberOfItems());
            Assert.Equal(new double[] { 10, 14, 0, 4, 2, 3 }, window.getBoundsListSubset(new List<int> { points, surface }));
            // Both grids moved to x 10..14 and to heights 3 and 2; UpdateAllCubeAxe refits the
            // axes so their actor bounds match the subsets' new bounds.
            Assert.Equal(new double[] { 10, 14, 0, 4, 2, 3 }, window.m_listCubeAxeActor[axes].m_actor.GetBounds());
        }

        [Fact]
        public void LookupTable_ColoursByValue_RangeOrAnnotatedIndex()
        {
            var data = new List<double> { 0, 5, 10 };
            LookupTable range = LookupTable.GenerateRainbow(data, false);
            // Over the data range 0..10 the rainbow runs from red at 0 through green at 5 to blue
            // at 10.
            Assert.Equal(new double[] { 1, 0, 0 }, range.GetColor(0).Take(3).Select(c => Math.Round(c, 2)));
            Assert.Equal(new double[] { 0, 0, 1 }, range.GetColor(10).Take(3).Select(c => Math.Round(c, 2)));
            Assert.Equal(new double[] { 0, 1, 0 }, range.GetColor(5).Take(3).Select(c => Math.Round(c, 2)));

            // Indexed: the colour is the one of the value's annotation, whatever the value's place in the range.
            LookupTable indexed = LookupTable.GenerateRainbow(new List<double> { 10, 0, 5 }, true, new List<string> { "a", "b", "c" });
            // Value 10 is first in the list, so it takes red, and 0 is second, so it takes green,
            // even though by range 10 would be blue.
            Assert.Equal(new double[] { 1, 0, 0 }, indexed.GetColor(10).Take(3).Select(c => Math.Round(c, 2)));
            Assert.Equal(new double[] { 0, 1, 0 }, indexed.GetColor(0).Take(3).Select(c => Math.Round(c, 2)));

            LookupTable scheme = LookupTable.Generate(data, vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET1, vtkColorSeries.LUTMode.CATEGORICAL, new List<string> { "a", "b", "c" });
            // Categorical: the series' colours in the order of the values (Brewer Set1 starts E41A1C, 377EB8).
            Assert.Equal(new double[] { 228, 26, 28 }, scheme.GetColor(0).Take(3).Select(c => Math.Round(c * 255)));
            Assert.Equal(new double[] { 55, 126, 184 }, scheme.GetColor(5).Take(3).Select(c => Math.Round(c * 255)));
        }

        static double[] Direction(vtkCamera camera)
        {
            double[] p = camera.GetPosition(), f = camera.GetFocalPoint();
            double[] d = { p[0] - f[0], p[1] - f[1], p[2] - f[2] };
            double n = Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
            // Unit vector from the focal point to the camera, rounded to three places; adding 0.0
            // turns a rounded negative zero into 0.
            return d.Select(v => Math.Round(v / n, 3) + 0.0).ToArray();
        }

        [Fact]
        public void Views_ZoomAndRotation_MoveTheCamera()
        {
            RenderWindow window = NewWindow(out _);
            window.AddPoints(Grid(0, 0));
            vtkCamera camera = window.Renderer.GetActiveCamera();

            window.XYView();
            Assert.Equal(new double[] { 0, 0, 1 }, Direction(camera));
            Assert.Equal(new double[] { 2, 2, 0 }, camera.GetFocalPoint());
            window.XZView();
            Assert.Equal(new double[] { 0, -1, 0 }, Direction(camera));
            window.YZView();
            Assert.Equal(new double[] { 1, 0, 0 }, Direction(camera));

            window.XYView();
            window.Azimuth(90);
            Assert.Equal(new double[] { 1, 0, 0 }, Direction(camera));
            window.XYView();
            window.Elevation(90);
            Assert.Equal(new double[] { 0, 1, 0 }, Direction(camera));

            double angle = camera.GetViewAngle();
            window.ZoomIn();
            // ZoomIn divides the view angle by 1.1 and ZoomOut then divides it by 0.9. So 30
            // degrees becomes about 27.27, then about 30.30, and does not return to 30.
            Assert.Equal(angle / 1.1, camera.GetViewAngle(), 6);
            window.ZoomOut();
            Assert.Equal(angle / 1.1 / 0.9, camera.GetViewAngle(), 6);
        }

        [Fact]
        public void Pick_FindsThePointNearestThePosition_OrNothing()
        {
            RenderWindow window = NewWindow(out RenderWindowControl control);
            window.AddPoints(new SubsetPoint3D(Grid(0, 0), Grey(9), "Points"));
            window.XYView();
            // The picker is set up before Pick. In the XY view the centre pixel falls on grid
            // point 4, and pixel (1, 1) near the corner hits no point, which reads as -1.
            window.InitPointPicker();

            window.Pick(control.Width / 2, control.Height / 2, 0);
            Assert.Equal(4, window.GetPointIdPicked());

            window.Pick(1, 1, 0);
            Assert.Equal(-1, window.GetPointIdPicked());
        }

        [Fact]
        public void SaveAsImage_WritesThePaintedViewAsPng()
        {
            RenderWindow window = NewWindow(out RenderWindowControl control);
            window.SetBackground(255, 255, 255);
            var points = new SubsetPoint3D(Grid(0, 0), Enumerable.Repeat(new Point3D(255, 0, 0), 9).ToList(), "Points");
            points.SetActorPointSize(5);
            window.AddPoints(points);
            window.XYView();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");

            window.SaveAsImage(path);

            // The Bitmap is disposed before File.Delete because GDI+ keeps the file it was loaded
            // from locked while the Bitmap is open.
            using (var image = new Bitmap(path))
            {
                Assert.Equal(new Size(control.Width, control.Height), image.Size);
                // The centre pixel shows the enlarged red point 4 at the focal point, and corner
                // pixel (1, 1) shows the white background.
                Color centre = image.GetPixel(control.Width / 2, control.Height / 2);
                Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), centre.ToArgb());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(1, 1).ToArgb());
            }
            File.Delete(path);
        }
    }
}
