/*
 * Holds the point set, polydata and optional RGBA colour array that the 3D subset subclasses
 * share, and fills them from Point3D lists. Subclasses build their pipeline once in New and
 * refresh it in Update. The array names are built from Name, so subsets with different names carry
 * distinct array names.
 */
using Kitware.VTK;

using System;
using System.Collections.Generic;

namespace VtkHelper
{
    public abstract class SubsetElement3D : Subset
    {
        public vtkUnsignedCharArray m_colors;

        public abstract void New(List<Point3D> points);
        public abstract void New(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255);
        public abstract void Update(List<Point3D> points, List<Point3D> colors);
        public abstract void Update(List<Point3D> points);

        /// <summary>
        /// For Name "A" this gives "InputIdA".
        /// </summary>
        public string NameIdArray
        {
            get
            {
                return $"InputId{Name}";
            }
        }

        public string NameColorsArray
        {
            get
            {
                return $"Colors{Name}";
            }
        }

        protected void FillPoints(List<Point3D> points)
        {
            // Reset clears the points so the list replaces them rather than appending.
            m_points.Reset();

            foreach (Point3D p in points)
            {
                m_points.InsertNextPoint(p.X, p.Y, p.Z);
            }
        }

        /// <summary>
        /// Each colour's X, Y and Z are stored as red, green and blue in unsigned-char components,
        /// with colorOpacity as the fourth component, one tuple per point.
        /// </summary>
        protected virtual void FillPoints(List<Point3D> points, List<Point3D> colors, int colorOpacity = 255)
        {
            if (m_colors == null)
            {
                m_colors = vtkUnsignedCharArray.New();
            }
            else
            {
                m_colors.Reset();
            }

            m_colors.SetName(NameColorsArray);
            m_colors.SetNumberOfComponents(4);

            // Pads the caller's own list with black so every point has a colour; for 3 points and
            // 1 colour, two (0,0,0) entries are appended.
            if (colors.Count < points.Count)
            {
                for (int i = colors.Count; i < points.Count; i++)
                {
                    colors.Add(new Point3D(0, 0, 0));
                }
            }

            m_points.Reset();
            for (int i = 0; i < points.Count; i++)
            {
                m_points.InsertNextPoint(points[i].X, points[i].Y, points[i].Z);

                m_colors.InsertNextTuple4(colors[i].X, colors[i].Y, colors[i].Z, colorOpacity);
            }
        }

        public vtkPoints m_points = vtkPoints.New();
        public vtkPolyData m_polyData = vtkPolyData.New();

        protected SubsetElement3D()
            : base()
        {
        }
    }
}
