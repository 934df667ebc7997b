// Stand-in for Q_PclSharp.PointCloudXYZ (a PCL point cloud wrapper, not available): the points are
// held in managed memory, and the "pointer" is a handle that IO.loadPlyFile resolves back to it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Q_PclSharp
{
    public class PointCloudXYZ
    {
        internal readonly List<float[]> Points = new List<float[]>();
        private GCHandle handle;

        public PointCloudXYZ()
        {
            handle = GCHandle.Alloc(this, GCHandleType.Weak);
        }

        ~PointCloudXYZ()
        {
            if (handle.IsAllocated) handle.Free();
        }

        public IntPtr PointCloudXYZPointer => GCHandle.ToIntPtr(handle);

        public int Size => Points.Count;

        public float GetX(int i) => Points[i][0];
        public float GetY(int i) => Points[i][1];
        public float GetZ(int i) => Points[i][2];

        public void Clear() => Points.Clear();

        /// <summary>Fills xmin, xmax, ymin, ymax, zmin, zmax; all zero for an empty cloud.</summary>
        public void GetMinMaxXYZ(double[] minMax)
        {
            for (int k = 0; k < 6; k++) minMax[k] = 0;
            for (int i = 0; i < Points.Count; i++)
            {
                for (int c = 0; c < 3; c++)
                {
                    double v = Points[i][c];
                    if (i == 0 || v < minMax[2 * c]) minMax[2 * c] = v;
                    if (i == 0 || v > minMax[2 * c + 1]) minMax[2 * c + 1] = v;
                }
            }
        }

        internal static PointCloudXYZ FromPointer(IntPtr pointer)
        {
            var cloud = pointer == IntPtr.Zero ? null : GCHandle.FromIntPtr(pointer).Target as PointCloudXYZ;
            if (cloud == null) throw new ArgumentException("Not a PointCloudXYZ pointer", nameof(pointer));
            return cloud;
        }
    }
}
