/*
 * Renders points as single vertices: a vertex glyph filter gives each point a vertex cell so the
 * mapper draws it. The coloured path also attaches an integer array under the id array name that
 * numbers the points 0 to n-1. Update refills the arrays in place, re-attaches them to the
 * polydata and marks the filter modified, so the next render picks up the change. New has to run
 * first to connect the filter to the mapper and actor.
 */
using Kitware.VTK;

using System.Collections.Generic;

namespace VtkHelper
{
    public class SubsetPoint3D : SubsetElement3D
    {
        /// <summary>
        /// Stays null until a coloured fill creates it.
        /// </summary>
        public vtkIntArray m_arrayId = null;

        public vtkVertexGlyphFilter m_glyphFilter = vtkVertexGlyphFilter.New();

        public SubsetPoint3D()
            : base()
        { }

        public SubsetPoint3D(List<Point3D> points)
        {
            New(points);
        }
        public SubsetPoint3D(List<Point3D> points, List<Point3D> colors, string name, int colorOpacity = 255)
        {
            Name = name;
            New(points, colors, colorOpacity);
        }

        /// <summary>
        /// Adds the id array after the base fill; for 3 points it holds 0, 1, 2.
        /// </summary>
        protected override void FillPoints(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            base.FillPoints(points, colors, colorOpacity);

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

            for (int i = 0; i < points.Count; i++)
            {
                m_arrayId.InsertNextTuple1(i);
            }
        }

        public override void New(List<Point3D> points)
        {
            FillPoints(points);

            m_polyData.SetPoints(m_points);

            m_glyphFilter.SetInputData(m_polyData);
            m_glyphFilter.Update();

            m_mapper.SetInputConnection(m_glyphFilter.GetOutputPort());

            m_actor.SetMapper(m_mapper);
        }

        public override void New(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            FillPoints(points, colors, colorOpacity);

            m_polyData.SetPoints(m_points);

            if (m_colors != null)
            {
                m_polyData.GetPointData().SetScalars(m_colors);
            }

            // Attaches the id array beside the colour scalars.
            m_polyData.GetPointData().AddArray(m_arrayId);

            m_glyphFilter.SetInputData(m_polyData);
            m_glyphFilter.Update();

            m_mapper.SetInputConnection(m_glyphFilter.GetOutputPort());
            
            m_actor.SetMapper(m_mapper);
        }

        public override void Update(List<Point3D> points, List<Point3D> colors)
        {
            // Opacity goes back to 255 on every coloured update.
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
            // The id array is removed by name and added again, so the point data carries the
            // refilled array under that name.
            m_polyData.GetPointData().RemoveArray(NameIdArray);
            m_polyData.GetPointData().AddArray(m_arrayId);

            m_polyData.Modified();
            m_glyphFilter.SetInputData(m_polyData);
            // Unlike New, nothing is executed here; marking the filter modified defers the work to
            // the next render.
            m_glyphFilter.Modified();
        }

        public override void Update(List<Point3D> points)
        {
            // The plain fill leaves colours and ids as they were after the last coloured fill, and
            // they are re-attached unchanged.
            FillPoints(points);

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
            m_glyphFilter.SetInputData(m_polyData);
            m_glyphFilter.Modified();
        }
    }
}
