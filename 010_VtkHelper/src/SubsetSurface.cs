/*
 * Builds a solid from the points by 3D Delaunay tetrahedralization and draws it with flat shading
 * through a dataset mapper. When every point shares one value on an axis, a copy of each point
 * shifted 0.01 along that axis is appended, giving a thin slab instead of a flat set. On the
 * coloured path the colour and id arrays are extended to match the grown point count. Unlike the
 * other subsets, Update reruns the tetrahedralization at once and re-sets the mapper and actor.
 */
using Kitware.VTK;

using System.Collections.Generic;
using System.Linq;

namespace VtkHelper
{
    public class SubsetSurface : SubsetElement3D
    {
        /// <summary>
        /// Stays null until a coloured fill creates it.
        /// </summary>
        public vtkIntArray m_arrayId = null;
        public vtkDelaunay3D m_delaunay3D = vtkDelaunay3D.New();
        public vtkDataSetMapper m_delaunayMapper = vtkDataSetMapper.New();

        public SubsetSurface()
            : base()
        {
        }

        public SubsetSurface(List<Point3D> points)
        {
            New(points);
        }

        public SubsetSurface(List<Point3D> points, List<Point3D> colors, string name)
        {
            Name = name;
            New(points, colors, 255);
        }

        /// <summary>
        /// The base fill writes n points and n colours first; the shifted copies then follow with
        /// their source point's colours, so both arrays stay index-aligned.
        /// </summary>
        protected override void FillPoints(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            base.FillPoints(points, colors, colorOpacity);

            // This call has no count check, so points must be non-empty here: Enumerable.Min
            // throws InvalidOperationException on an empty list.
            AddFlatSetThickness(points, i => m_colors.InsertNextTuple4(colors[i].X, colors[i].Y, colors[i].Z, colorOpacity));

            if (m_arrayId == null)
            {
                m_arrayId = vtkIntArray.New();
            }
            else
            {
                m_arrayId.Reset();
            }

            m_arrayId.SetName(NameIdArray);
            m_arrayId.SetNumberOfComponents(1);

            // Counts the stored points rather than the input list, so the ids also cover the
            // shifted copies; 4 points flat in z give ids 0 to 7.
            for (int i = 0; i < m_points.GetNumberOfPoints(); i++)
            {
                m_arrayId.InsertNextTuple1(i);
            }
        }

        public override void New(List<Point3D> points)
        {
            FillPoints(points);
            // Guards against empty input, since Min and Max throw on an empty list.
            if (points.Count > 0)
            {
                AddFlatSetThickness(points);
            }

            m_polyData.SetPoints(m_points);

            m_polyData.GetPointData().AddArray(m_arrayId);

            m_delaunay3D.SetInputData(m_polyData);
            m_delaunay3D.Update();

            m_delaunayMapper.SetInputConnection(m_delaunay3D.GetOutputPort());
            // Colours cells from point data rather than cell data.
            m_delaunayMapper.SetScalarModeToUsePointData();

            m_actor.SetMapper(m_delaunayMapper);
            // Flat interpolation gives each face a single shade.
            m_actor.GetProperty().SetInterpolationToFlat();
        }

        // addColour, when given, adds the colour of point i for its shifted copy.
        private void AddFlatSetThickness(List<Point3D> points, System.Action<int> addColour = null)
        {
            // An axis counts as flat only when its minimum and maximum are exactly equal.
            bool xIsSamePlane = points.Min(p => p.X) == points.Max(p => p.X);
            bool yIsSamePlane = points.Min(p => p.Y) == points.Max(p => p.Y);
            bool zIsSamePlane = points.Min(p => p.Z) == points.Max(p => p.Z);

            // For (0,0,0), (1,0,0) and (0,1,0), only z is flat, so copies at z = 0.01 are
            // appended; identical points shift by 0.01 on all three axes.
            if (xIsSamePlane || yIsSamePlane || zIsSamePlane)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    double x = points[i].X;
                    double y = points[i].Y;
                    double z = points[i].Z;

                    if (xIsSamePlane)
                    {
                        x += 0.01;
                    }

                    if (yIsSamePlane)
                    {
                        y += 0.01;
                    }

                    if (zIsSamePlane)
                    {
                        z += 0.01;
                    }

                    m_points.InsertNextPoint(x, y, z);
                    // Keeps the colour array in step with each appended copy.
                    addColour?.Invoke(i);
                }
            }
        }

        public override void New(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            FillPoints(points, colors, colorOpacity);

            m_polyData.SetPoints(m_points);

            if (m_colors != null)
            {
                m_polyData.GetPointData().SetScalars(m_colors);
            }

            m_polyData.GetPointData().AddArray(m_arrayId);

            m_delaunay3D.SetInputData(m_polyData);
            m_delaunay3D.Update();

            m_delaunayMapper.SetInputConnection(m_delaunay3D.GetOutputPort());
            m_delaunayMapper.SetScalarModeToUsePointData();

            m_actor.SetMapper(m_delaunayMapper);
            m_actor.GetProperty().SetInterpolationToFlat();
        }

        public override void Update(List<Point3D> points, List<Point3D> colors)
        {
            // Opacity is reset to 255 here.
            FillPoints(points, colors, 255);

            m_points.Modified();
            if (m_colors != null)
            {
                m_colors.Modified();
            }

            if (m_arrayId != null)
            {
                m_arrayId.Modified();
            }

            m_polyData.SetPoints(m_points);
            m_polyData.GetPointData().SetScalars(m_colors);
            m_polyData.GetPointData().RemoveArray(NameIdArray);
            m_polyData.GetPointData().AddArray(m_arrayId);

            m_polyData.Modified();
            m_delaunay3D.SetInputData(m_polyData);
            // Executes the tetrahedralization immediately, so the result is ready before the actor
            // is touched again.
            m_delaunay3D.Update();
            m_delaunay3D.Modified();
            m_delaunayMapper.SetInputConnection(m_delaunay3D.GetOutputPort());
            m_delaunayMapper.Modified();
            m_actor.SetMapper(m_delaunayMapper);
            m_actor.Modified();
        }

        public override void Update(List<Point3D> points)
        {
            // Adds the same thickness as New does for plain points, guarded the same way against
            // empty input.
            FillPoints(points);
            if (points.Count > 0)
            {
                AddFlatSetThickness(points);
            }

            m_points.Modified();
            if (m_colors != null)
            {
                m_colors.Modified();
            }
            if (m_arrayId != null)
            {
                m_arrayId.Modified();
            }

            m_polyData.SetPoints(m_points);
            m_polyData.GetPointData().SetScalars(m_colors);
            m_polyData.GetPointData().RemoveArray(NameIdArray);
            m_polyData.GetPointData().AddArray(m_arrayId);

            m_polyData.Modified();
            m_delaunay3D.SetInputData(m_polyData);
            m_delaunay3D.Update();
            m_delaunay3D.Modified();
            m_delaunayMapper.SetInputConnection(m_delaunay3D.GetOutputPort());
            m_delaunayMapper.Modified();
            m_actor.SetMapper(m_delaunayMapper);
            m_actor.Modified();
        }
    }
}
