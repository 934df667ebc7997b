// Stand-in for the VTK .NET wrapper (Kitware.VTK): 4x4 matrices and linear transforms. The
// iterative closest point transform is a PLAIN STAND-IN that stays the identity (no alignment
// is computed); it is used only by a demo nothing calls.

namespace Kitware.VTK
{
    public partial class vtkMatrix4x4 : vtkObject
    {
        internal double[,] m_e = new double[4, 4];

        public vtkMatrix4x4()
        {
            Identity();
        }

        public void Identity()
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    m_e[i, j] = i == j ? 1 : 0;
                }
            }
            Modified();
        }

        public void DeepCopy(vtkMatrix4x4 source)
        {
            m_e = (double[,])source.m_e.Clone();
            Modified();
        }

        public double[] MultiplyPoint(double[] p)
        {
            double[] r = new double[4];
            for (int i = 0; i < 4; i++)
            {
                r[i] = m_e[i, 0] * p[0] + m_e[i, 1] * p[1] + m_e[i, 2] * p[2] + m_e[i, 3] * p[3];
            }
            return r;
        }

        /// <summary>The point x, y, z (w = 1) through the matrix, divided by w.</summary>
        internal double[] Apply(double x, double y, double z)
        {
            double[] r = MultiplyPoint(new[] { x, y, z, 1 });
            double w = r[3] == 0 ? 1 : r[3];
            return new[] { r[0] / w, r[1] / w, r[2] / w };
        }

        /// <summary>this = this x b.</summary>
        internal void PostMultiplyBy(double[,] b)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        r[i, j] += m_e[i, k] * b[k, j];
                    }
                }
            }
            m_e = r;
            Modified();
        }
    }

    public partial class vtkAbstractTransform : vtkObject
    {
        /// <summary>
        /// Does nothing in this stub, whereas in VTK Update recomputes a transform whose inputs
        /// changed; here every operation is already in the matrix when it is applied.
        /// </summary>
        public virtual void Update()
        {
        }

        public double[] TransformPoint(double[] p)
        {
            return TransformDoublePoint(p[0], p[1], p[2]);
        }

        internal virtual double[] TransformDoublePoint(double x, double y, double z)
        {
            return new[] { x, y, z };
        }
    }

    public partial class vtkHomogeneousTransform : vtkAbstractTransform
    {
        internal readonly vtkMatrix4x4 m_matrix = new vtkMatrix4x4();

        public vtkMatrix4x4 GetMatrix()
        {
            Update();
            return m_matrix;
        }

        internal override double[] TransformDoublePoint(double x, double y, double z)
        {
            Update();
            return m_matrix.Apply(x, y, z);
        }
    }

    public partial class vtkLinearTransform : vtkHomogeneousTransform
    {
        /// <summary>Appends each point of inPts, moved, to outPts.</summary>
        public virtual void TransformPoints(vtkPoints inPts, vtkPoints outPts)
        {
            long n = inPts.GetNumberOfPoints();
            for (long i = 0; i < n; i++)
            {
                outPts.InsertNextPoint(TransformPoint(inPts.GetPoint(i)));
            }
        }
    }

    /// <summary>Operations are concatenated in VTK's default PreMultiply order: the last one given acts first.</summary>
    public partial class vtkTransform : vtkLinearTransform
    {
        public static new vtkTransform New()
        {
            return new vtkTransform();
        }

        public void Identity()
        {
            m_matrix.Identity();
        }

        public void Translate(double x, double y, double z)
        {
            m_matrix.PostMultiplyBy(new double[,] { { 1, 0, 0, x }, { 0, 1, 0, y }, { 0, 0, 1, z }, { 0, 0, 0, 1 } });
            Modified();
        }

        public void Scale(double x, double y, double z)
        {
            m_matrix.PostMultiplyBy(new double[,] { { x, 0, 0, 0 }, { 0, y, 0, 0 }, { 0, 0, z, 0 }, { 0, 0, 0, 1 } });
            Modified();
        }
    }

    public partial class vtkLandmarkTransform : vtkLinearTransform
    {
        /// <summary>
        /// Leaves the landmark transform unchanged in this stub, unlike VTK, which switches it to
        /// rigid-body fitting (rotation and translation only).
        /// </summary>
        public void SetModeToRigidBody()
        {
        }
    }

    public partial class vtkIterativeClosestPointTransform : vtkLinearTransform
    {
        private readonly vtkLandmarkTransform m_landmark = new vtkLandmarkTransform();

        /// <summary>
        /// Ignores its argument in this stub, unlike VTK, which keeps the data set to align;
        /// SetTarget and SetMaximumNumberOfIterations below are ignored likewise.
        /// </summary>
        public void SetSource(vtkDataSet source)
        {
        }

        public void SetTarget(vtkDataSet target)
        {
        }

        public vtkLandmarkTransform GetLandmarkTransform()
        {
            return m_landmark;
        }

        public void SetMaximumNumberOfIterations(int n)
        {
        }
    }
}
