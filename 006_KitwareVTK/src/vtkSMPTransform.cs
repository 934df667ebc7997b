/*
 * Wraps a native transform whose point, vector and normal transforms are overridden here, so
 * managed code can create it, query its type and run those three transforms. Every method forwards
 * to a DllImport entry point in the FiltersSMP unmanaged library and passes the native object
 * through GetCppThis. New, NewInstance and the default constructor take status, index and
 * reference-count values back from native code and hand them to the runtime. SafeDownCast wraps an
 * existing object and may add a reference. The static constructor registers the class key with the
 * runtime before any of this runs.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using Runtime = Kitware.mummy.Runtime;

    /// <summary> 
    /// <para>
    ///  Implementation of SMP threaded apply to transform data
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    ///  This transform implements TransformPoints, TransformVectors, and
    ///  TransformNormals in a threaded fashion based on the SMP framework
    ///  within VTK.
    /// </para>
    /// <para>
    ///  It can be chosen as an internal transform by a user who is interested
    ///  in some moderate transform acceleration, and has not already
    ///  implemented any threaded transform themselves.
    /// </para>
    /// </remarks>
    public class vtkSMPTransform : vtkTransform
    {
        /// <summary>
        /// Full .NET type name that the static constructor resolves with Type.GetType; it must
        /// match this class's namespace and name exactly, or the lookup yields null and a null type
        /// is registered.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkSMPTransform";
        /// <summary>
        /// Key under which the static constructor registers this class; new hides the base class
        /// field of the same name, so this subclass registers its own key rather than the base's.
        /// </summary>
        public static new readonly string MRClassNameKey = "class vtkSMPTransform";
        #region Define the PInvoke methods
        /// <summary>
        /// Every entry point below uses the Cdecl convention and takes the native object as a
        /// HandleRef; the creating ones take three ref uint values whose contents after the call go
        /// to the runtime.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPTransform_New(
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkSMPTransform_GetNumberOfGenerationsFromBase_01(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkSMPTransform_GetNumberOfGenerationsFromBaseType_02(
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkSMPTransform_IsA_03(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkSMPTransform_IsTypeOf_04(
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPTransform_NewInstance_06(
HandleRef pThis,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPTransform_SafeDownCast_07(
HandleRef o,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkSMPTransform_TransformNormals_08(
HandleRef pThis,
HandleRef inNms,
HandleRef outNms);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkSMPTransform_TransformPoints_09(
HandleRef pThis,
HandleRef inPts,
HandleRef outPts);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkSMPTransform_TransformVectors_10(
HandleRef pThis,
HandleRef inVrs,
HandleRef outVrs);

        #endregion

        /// <summary>
        /// The language runs this once before the first instance is made or any static member is
        /// used, so the key-to-type mapping exists before any wrapper of this class is created.
        /// </summary>
        static vtkSMPTransform()
        {
            Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }


        /// <summary>
        /// Returns null when the native call yields a zero pointer; otherwise the runtime builds
        /// the wrapper from the three values left in the ref arguments. Unlike SafeDownCast, no
        /// Register follows.
        /// </summary>
        public static vtkSMPTransform New()
        {
            vtkSMPTransform ret = null;
            uint mteStatus = 0;
            // The index starts at uint.MaxValue, while status and count start at zero; the native
            // call receives all three by reference.
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPTransform_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPTransform)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        /// PInvoke Constructor
        public vtkSMPTransform(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }


        /// <summary>
        /// The base call attaches no pointer; the native object is created afterwards and attached
        /// with SetCppThis.
        /// </summary>
        public vtkSMPTransform() : base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPTransform_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            // The last argument is true only when status is nonzero and the count is at least 2:
            // status 1 with count 1 gives false, status 1 with count 2 gives true, and status 0
            // always gives false.
            this.SetCppThis(ptr, true, ((mteStatus != 0) && (rawRefCount >= 2)));
        }


        /// <summary>
        /// Adds no cleanup of its own; all release work stays in the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing); // Call the superclass method.
            return;
        }



        /// <summary>
        /// Sends the type name and this object's handle to native code and returns the count it
        /// reports unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long ret = vtkSMPTransform_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return ret;
        }


        public static new long GetNumberOfGenerationsFromBaseType(string type)
        {
            long ret = vtkSMPTransform_GetNumberOfGenerationsFromBaseType_02(type);
            return ret;
        }


        /// <summary>
        /// Returns the native int as-is rather than a bool, so callers test it against zero.
        /// </summary>
        public override int IsA(string type)
        {
            int ret = vtkSMPTransform_IsA_03(this.GetCppThis(), type);
            return ret;
        }


        public static new int IsTypeOf(string type)
        {
            int ret = vtkSMPTransform_IsTypeOf_04(type);
            return ret;
        }


        /// <summary>
        /// Creates a new native object through this instance's handle and wraps it the same way New
        /// does, including returning null for a zero pointer.
        /// </summary>
        public vtkSMPTransform NewInstance()
        {
            vtkSMPTransform ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPTransform_NewInstance_06(this.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPTransform)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        public new static vtkSMPTransform SafeDownCast(vtkObjectBase o)
        {
            vtkSMPTransform ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // A null argument becomes a zero handle, so the native cast receives a null pointer; a
            // zero result leaves ret null.
            IntPtr ptr = vtkSMPTransform_SafeDownCast_07((o == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPTransform)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
                // The cast hands back an object that is already referenced elsewhere, so the
                // wrapper takes its own reference with Register(null) when the runtime reports it.
                if (createCalledDispose)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }


        /// <summary>
        /// Each null array becomes a zero handle; all of the work happens inside the single native
        /// call.
        /// </summary>
        public override void TransformNormals(vtkDataArray inNms, vtkDataArray outNms)
        {
            vtkSMPTransform_TransformNormals_08(this.GetCppThis(), (inNms == null) ? new HandleRef(null, IntPtr.Zero) : inNms.GetCppThis(), (outNms == null) ? new HandleRef(null, IntPtr.Zero) : outNms.GetCppThis());
        }


        /// <summary>
        /// Same forwarding as TransformNormals, with vtkPoints in place of data arrays.
        /// </summary>
        public override void TransformPoints(vtkPoints inPts, vtkPoints outPts)
        {
            vtkSMPTransform_TransformPoints_09(this.GetCppThis(), (inPts == null) ? new HandleRef(null, IntPtr.Zero) : inPts.GetCppThis(), (outPts == null) ? new HandleRef(null, IntPtr.Zero) : outPts.GetCppThis());
        }


        /// <summary>
        /// Same forwarding as TransformNormals, for vector arrays.
        /// </summary>
        public override void TransformVectors(vtkDataArray inVrs, vtkDataArray outVrs)
        {
            vtkSMPTransform_TransformVectors_10(this.GetCppThis(), (inVrs == null) ? new HandleRef(null, IntPtr.Zero) : inVrs.GetCppThis(), (outVrs == null) ? new HandleRef(null, IntPtr.Zero) : outVrs.GetCppThis());
        }
    }
}
