// Stand-in for the VTK .NET wrapper (Kitware.VTK): the static point locator, answering by a
// search over all points of its data set.

namespace Kitware.VTK
{
    public partial class vtkLocator : vtkObject
    {
        internal vtkDataSet m_dataSet;

        public void SetDataSet(vtkDataSet dataSet)
        {
            m_dataSet = dataSet;
        }

        public virtual void BuildLocator()
        {
        }
    }

    public partial class vtkAbstractPointLocator : vtkLocator
    {
        /// <summary>Id of the point nearest to x, y, z, or -1 when the data set has no points.</summary>
        public long FindClosestPoint(double x, double y, double z)
        {
            long best = -1;
            double bestD = double.MaxValue;
            long n = m_dataSet == null ? 0 : m_dataSet.GetNumberOfPoints();
            for (long i = 0; i < n; i++)
            {
                double[] p = m_dataSet.GetPoint(i);
                double d = (p[0] - x) * (p[0] - x) + (p[1] - y) * (p[1] - y) + (p[2] - z) * (p[2] - z);
                if (d < bestD)
                {
                    bestD = d;
                    best = i;
                }
            }
            return best;
        }
    }

    public partial class vtkStaticPointLocator : vtkAbstractPointLocator
    {
        public static new vtkStaticPointLocator New()
        {
            return new vtkStaticPointLocator();
        }
    }
}
