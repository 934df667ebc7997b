using System.Collections.Generic;

namespace GarviTor.General.Comparers
{
    /// <summary>
    /// Orders indices by the values they index in an array, smallest value first.
    /// </summary>
    public class DoubleArrayAscendingComparer : IComparer<int>
    {
        private readonly double[] m_Values;

        public DoubleArrayAscendingComparer(double[] values)
        {
            m_Values = values;
        }

        public int Compare(int x, int y) => m_Values[x].CompareTo(m_Values[y]);
    }
}
