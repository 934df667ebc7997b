// Stand-in for the VTK .NET wrapper (Kitware.VTK): data arrays and the attribute sets that hold
// them. Arrays keep what is put in them, tuple by tuple.
using System;
using System.Collections.Generic;

namespace Kitware.VTK
{
    public partial class vtkAbstractArray : vtkObject
    {
        internal List<double> m_values = new List<double>();
        private string m_name;
        private int m_components = 1;

        public void SetName(string name)
        {
            m_name = name;
        }

        public string GetName()
        {
            return m_name;
        }

        public void SetNumberOfComponents(int n)
        {
            m_components = Math.Max(1, n);
        }

        public int GetNumberOfComponents()
        {
            return m_components;
        }

        public long GetNumberOfTuples()
        {
            return m_values.Count / m_components;
        }

        public virtual void Reset()
        {
            m_values.Clear();
        }

        public virtual void Initialize()
        {
            m_values.Clear();
        }

        /// <summary>Rounds a value the way the array's element type stores it.</summary>
        internal virtual double Store(double v)
        {
            return v;
        }

        internal void InsertNext(params double[] tuple)
        {
            // A tuple of another width than the array's is padded or cut, so tuples stay aligned.
            for (int c = 0; c < m_components; c++)
            {
                m_values.Add(Store(c < tuple.Length ? tuple[c] : 0));
            }
        }

        public virtual void DeepCopy(vtkAbstractArray other)
        {
            m_name = other.m_name;
            m_components = other.m_components;
            m_values = new List<double>(other.m_values);
        }
    }

    public partial class vtkDataArray : vtkAbstractArray
    {
        public static vtkDataArray SafeDownCast(vtkObjectBase o)
        {
            return o as vtkDataArray;
        }

        public long InsertNextTuple1(double v)
        {
            InsertNext(v);
            return GetNumberOfTuples() - 1;
        }

        public long InsertNextTuple3(double a, double b, double c)
        {
            InsertNext(a, b, c);
            return GetNumberOfTuples() - 1;
        }

        public long InsertNextTuple4(double a, double b, double c, double d)
        {
            InsertNext(a, b, c, d);
            return GetNumberOfTuples() - 1;
        }

        public double[] GetTuple(long i)
        {
            int n = GetNumberOfComponents();
            double[] t = new double[n];
            m_values.CopyTo((int)i * n, t, 0, n);
            return t;
        }

        public double GetComponent(long i, int c)
        {
            return m_values[(int)i * GetNumberOfComponents() + c];
        }

        /// <summary>Range of one component, or of the tuple magnitude for component -1.</summary>
        public double[] GetRange(int component)
        {
            double[] r = { 0, 1 };
            long n = GetNumberOfTuples();
            for (long i = 0; i < n; i++)
            {
                double v;
                if (component < 0)
                {
                    double s = 0;
                    foreach (double x in GetTuple(i))
                    {
                        s += x * x;
                    }
                    v = Math.Sqrt(s);
                }
                else
                {
                    v = GetComponent(i, component);
                }
                if (i == 0 || v < r[0])
                {
                    r[0] = v;
                }
                if (i == 0 || v > r[1])
                {
                    r[1] = v;
                }
            }
            return r;
        }

        public double[] GetRange()
        {
            return GetRange(0);
        }
    }

    public partial class vtkUnsignedCharArray : vtkDataArray
    {
        public static new vtkUnsignedCharArray New()
        {
            return new vtkUnsignedCharArray();
        }

        internal override double Store(double v)
        {
            return double.IsNaN(v) ? 0 : Math.Max(0, Math.Min(255, Math.Truncate(v)));
        }
    }

    public partial class vtkIntArray : vtkDataArray
    {
        public static new vtkIntArray New()
        {
            return new vtkIntArray();
        }

        internal override double Store(double v)
        {
            return Math.Truncate(v);
        }
    }

    public partial class vtkIdTypeArray : vtkDataArray
    {
        public static new vtkIdTypeArray New()
        {
            return new vtkIdTypeArray();
        }

        internal override double Store(double v)
        {
            return Math.Truncate(v);
        }

        public long InsertNextValue(long v)
        {
            m_values.Add(v);
            return m_values.Count - 1;
        }
    }

    public partial class vtkFloatArray : vtkDataArray
    {
        public static new vtkFloatArray SafeDownCast(vtkObjectBase o)
        {
            return o as vtkFloatArray;
        }

        internal override double Store(double v)
        {
            return (float)v;
        }

        public float GetValue(long i)
        {
            return (float)m_values[(int)i];
        }
    }

    public partial class vtkDoubleArray : vtkDataArray
    {
        public static new vtkDoubleArray New()
        {
            return new vtkDoubleArray();
        }
    }

    public partial class vtkFieldData : vtkObject
    {
        internal readonly List<vtkAbstractArray> m_arrays = new List<vtkAbstractArray>();

        public static new vtkFieldData New()
        {
            return new vtkFieldData();
        }

        /// <summary>An array with the name of one already held replaces it; returns its index.</summary>
        public int AddArray(vtkAbstractArray array)
        {
            if (array == null)
            {
                return -1;
            }
            int i = IndexOf(array.GetName());
            if (i >= 0 && array.GetName() != null)
            {
                m_arrays[i] = array;
                return i;
            }
            m_arrays.Add(array);
            return m_arrays.Count - 1;
        }

        public void RemoveArray(string name)
        {
            int i = IndexOf(name);
            if (i >= 0)
            {
                RemoveArrayAt(i);
            }
        }

        internal virtual void RemoveArrayAt(int i)
        {
            m_arrays.RemoveAt(i);
        }

        public vtkDataArray GetArray(string name)
        {
            int i = IndexOf(name);
            return i >= 0 ? m_arrays[i] as vtkDataArray : null;
        }

        public virtual void ShallowCopy(vtkFieldData other)
        {
            m_arrays.Clear();
            m_arrays.AddRange(other.m_arrays);
        }

        public virtual void Initialize()
        {
            m_arrays.Clear();
        }

        private int IndexOf(string name)
        {
            if (name == null)
            {
                return -1;
            }
            return m_arrays.FindIndex(a => a.GetName() == name);
        }
    }

    public partial class vtkDataSetAttributes : vtkFieldData
    {
        private vtkDataArray m_scalars;
        private vtkDataArray m_normals;

        public static new vtkDataSetAttributes New()
        {
            return new vtkDataSetAttributes();
        }

        /// <summary>The active scalars are also held as an array of the set, as in VTK.</summary>
        public int SetScalars(vtkDataArray scalars)
        {
            m_arrays.Remove(m_scalars);
            m_scalars = scalars;
            return scalars == null ? -1 : AddArray(scalars);
        }

        public vtkDataArray GetScalars()
        {
            return m_scalars;
        }

        public int SetNormals(vtkDataArray normals)
        {
            m_arrays.Remove(m_normals);
            m_normals = normals;
            return normals == null ? -1 : AddArray(normals);
        }

        internal override void RemoveArrayAt(int i)
        {
            if (m_arrays[i] == m_scalars)
            {
                m_scalars = null;
            }
            if (m_arrays[i] == m_normals)
            {
                m_normals = null;
            }
            base.RemoveArrayAt(i);
        }

        public override void ShallowCopy(vtkFieldData other)
        {
            base.ShallowCopy(other);
            vtkDataSetAttributes a = other as vtkDataSetAttributes;
            m_scalars = a?.m_scalars;
            m_normals = a?.m_normals;
        }

        public override void Initialize()
        {
            base.Initialize();
            m_scalars = null;
            m_normals = null;
        }
    }

    public partial class vtkPointData : vtkDataSetAttributes
    {
    }

    public partial class vtkCellData : vtkDataSetAttributes
    {
    }
}
