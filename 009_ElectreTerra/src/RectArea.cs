/*
 * Computes the axis-aligned bounding box of a list of WPF points and compares two boxes field by
 * field. Top is the smallest Y and Bottom the largest, which matches screen coordinates where Y
 * grows downward.
 */
using System.Collections.Generic;
using System.Windows;

namespace Electre_Terra
{
    internal class RectArea
    {
        internal double Top { get; private set; }
        internal double Left { get; private set; }
        internal double Bottom { get; private set; }
        internal double Right { get; private set; }

        internal RectArea(List<Point> points)
        {
            // An empty list gives an all-zero box rather than leaving the extreme seed values
            // below in place.
            if (points.Count == 0)
            {
                Left = 0;
                Top = 0;
                Right = 0;
                Bottom = 0;
                return;
            }

            // Seeding with the opposite extremes lets the first point set all four edges. For
            // example, points (1,5) and (3,2) give Left 1, Right 3, Top 2 and Bottom 5.
            Left = double.MaxValue;
            Top = double.MaxValue;
            Right = double.MinValue;
            Bottom = double.MinValue;

            foreach (Point pt in points)
            {
                if (pt.X < Left)
                    Left = pt.X;
                if (pt.X > Right)
                    Right = pt.X;

                if (pt.Y < Top)
                    Top = pt.Y;
                if (pt.Y > Bottom)
                    Bottom = pt.Y;
            }
        }

        public override string ToString()
        {
            return "Top = " + Top.ToString() + ", Left = " + Left.ToString() + ", Bottom = " + Bottom.ToString() + ", Right = " + Right.ToString();
        }

        /// <summary>
        /// Two boxes are equal when all four edges match exactly as doubles, with no tolerance.
        /// </summary>
        public static bool operator ==(RectArea lhs, RectArea rhs)
        {
            return lhs.Left == rhs.Left && lhs.Top == rhs.Top && lhs.Right == rhs.Right && lhs.Bottom == rhs.Bottom;
        }

        public static bool operator !=(RectArea lhs, RectArea rhs)
        {
            return !(lhs == rhs);
        }
    }
}
