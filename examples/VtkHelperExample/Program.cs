// Example of VtkHelper: points coloured through a lookup table, a surface and cube axes in a
// RenderWindowControl, seen from above; with a path on the command line the view is saved there
// as PNG and the window closes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kitware.VTK;
using VtkHelper;

namespace VtkHelperExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var form = new Form { Text = "VtkHelper example", Width = 640, Height = 480 };
            var control = new RenderWindowControl { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            // The scene is built once the form has been shown, so the control is already on screen
            // when its render window is wrapped.
            form.Shown += (s, e) =>
            {
                var window = new RenderWindow(control.RenderWindow);
                window.SetBackground(255, 255, 255);

                var points = new List<Point3D>();
                var values = new List<double>();
                // This builds a 10 by 10 grid at height 2. Each point's value is i + j, from 0 to
                // 18; for example, point (3, 4) has value 7.
                for (int i = 0; i < 10; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        var p = new Point3DValue(i, j, 2, StatePoint.Used, i + j);
                        points.Add(p);
                        values.Add(p.Value);
                    }
                }
                // The table is generated from the same values that it then colours.
                LookupTable lookup = LookupTable.GenerateRainbow(values, false);
                window.AddLookup(lookup);
                var colors = new List<Point3D>();
                foreach (double v in values)
                {
                    double[] c = lookup.GetColor(v);
                    // The lookup colour components are multiplied by 255, the same scale used by
                    // the background and the grey surface.
                    colors.Add(new Point3D(c[0] * 255, c[1] * 255, c[2] * 255));
                }
                var subset = new SubsetPoint3D(points, colors, "Points");
                subset.SetActorPointSize(6);
                int pointsIndex = window.AddPoints(subset);

                // A square spans the point grid at height 0, two units below the points, with one
                // grey colour for each corner.
                var corners = new List<Point3D> { new Point3D(0, 0, 0), new Point3D(9, 0, 0), new Point3D(9, 9, 0), new Point3D(0, 9, 0) };
                var grey = corners.ConvertAll(c => new Point3D(200, 200, 200));
                var surface = new SubsetSurface(corners, grey, "Surface");
                surface.SetActorPointSize(4);
                int surfaceIndex = window.AddSurface(surface);

                // The indices returned by AddPoints and AddSurface name the two subsets that the
                // axes are added for.
                window.AddCubeAxe(new List<int> { pointsIndex, surfaceIndex });
                window.XYView();
                window.Azimuth(20);
                window.Elevation(-30);
                if (args.Length > 0)
                {
                    // Saving comes before closing, so the view is written while the window still
                    // exists.
                    window.SaveAsImage(args[0]);
                    form.Close();
                }
            };
            Application.Run(form);
        }
    }
}
