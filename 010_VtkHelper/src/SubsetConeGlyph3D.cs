/*
 * Renders a list of points as equal-sized cones pointing down the negative z axis, optionally
 * coloured per point. New fills the shared points and colour arrays into the polydata, feeds that
 * polydata to a glyph filter that places a cone source at each point, and connects the filter to
 * the mapper and actor. Update refills the same arrays and marks the pipeline modified, so the
 * next render regenerates the glyphs without rewiring. New must run before Update, since only New
 * connects the glyph filter to the mapper.
 */
using Kitware.VTK;

using System.Collections.Generic;

namespace VtkHelper
{
    public class SubsetConeGlyph3D : SubsetElement3D
    {
        private vtkConeSource m_coneSource = vtkConeSource.New();
        private vtkGlyph3D m_glyph3D = vtkGlyph3D.New();

        public SubsetConeGlyph3D()
            : base()
        { }

        public SubsetConeGlyph3D(List<Point3D> points)
        {
            New(points);
        }

        public SubsetConeGlyph3D(List<Point3D> points, List<Point3D> colors, string name)
        {
            Name = name;
            New(points, colors, 255);
        }

        public override void New(List<Point3D> points)
        {
            FillPoints(points);

            m_polyData.SetPoints(m_points);

            // Points each cone along the negative z axis.
            m_coneSource.SetDirection(0, 0, -1);

            // Each output glyph point gets an array holding the id of the input point it came
            // from, named after this subset, so a picked cone can be traced back to its source
            // point.
            m_glyph3D.GeneratePointIdsOn();

            m_glyph3D.SetPointIdsName(NameIdArray);


            // Colours glyphs from the point scalars, which the coloured overload sets to the RGBA
            // array.
            m_glyph3D.SetColorModeToColorByScalar();
            m_glyph3D.SetSourceConnection(m_coneSource.GetOutputPort());
            m_glyph3D.SetInputData(m_polyData);

            // Keeps every cone the size of the cone source, whatever the scalar values.
            m_glyph3D.ScalingOff();

            m_glyph3D.Update();


            m_mapper.SetInputConnection(m_glyph3D.GetOutputPort());

            m_actor.SetMapper(m_mapper);
        }

        public override void New(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            FillPoints(points, colors, colorOpacity);

            m_polyData.SetPoints(m_points);

            m_polyData.GetPointData().SetScalars(m_colors);

            m_coneSource.SetDirection(0, 0, -1);

            m_glyph3D.GeneratePointIdsOn();

            m_glyph3D.SetPointIdsName(NameIdArray);


            m_glyph3D.SetColorModeToColorByScalar();
            m_glyph3D.SetSourceConnection(m_coneSource.GetOutputPort());
            m_glyph3D.SetInputData(m_polyData);

            m_glyph3D.ScalingOff();

            m_glyph3D.Update();


            m_mapper.SetInputConnection(m_glyph3D.GetOutputPort());

            m_actor.SetMapper(m_mapper);
        }

        public override void Update(List<Point3D> points, List<Point3D> colors)
        {
            // Opacity is reset to 255 here, even if New used another value.
            FillPoints(points, colors, 255);

            // FillPoints reuses the same arrays in place, so marking them modified is what makes
            // the glyph filter re-execute on the next render.
            m_points.Modified();
            // The colour array stays null if only the uncoloured New or Update has run.
            if (m_colors != null)
            {
                m_colors.Modified();
            }

            m_polyData.SetPoints(m_points);
            if (m_colors != null)
            {
                m_polyData.GetPointData().SetScalars(m_colors);
            }

            m_polyData.Modified();
            m_glyph3D.SetInputData(m_polyData);
            m_glyph3D.Modified();
        }

        public override void Update(List<Point3D> points)
        {
            FillPoints(points);

            m_points.Modified();
            if (m_colors != null)
            {
                m_colors.Modified();
            }

            m_polyData.SetPoints(m_points);
            if (m_colors != null)
            {
                m_polyData.GetPointData().SetScalars(m_colors);
            }

            m_polyData.Modified();
            m_glyph3D.SetInputData(m_polyData);
            m_glyph3D.Modified();
        }
    }
}
