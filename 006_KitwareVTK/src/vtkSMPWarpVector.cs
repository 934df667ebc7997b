/*
 * Wraps a native warp-vector filter that subclasses vtkWarpVector, adding only construction, type
 * queries and casting in managed code. Every method forwards to a DllImport entry point in the
 * FiltersSMP unmanaged library, passing this object's handle from GetCppThis. New, NewInstance and
 * the default constructor pass native status, index and reference-count values to the runtime.
 * SafeDownCast wraps an existing object and may add a reference. The static constructor registers
 * the class key first, so the runtime can map the key to this type.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using Runtime = Kitware.mummy.Runtime;

    /// <summary> 
    /// <para>
    ///  WarpVector using SMP execution.
    /// </para>
    /// </summary>
    public class vtkSMPWarpVector : vtkWarpVector
    {
        /// <summary>
        /// Resolved by Type.GetType in the static constructor; it must match this class's namespace
        /// and name exactly, or the registered type is null.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkSMPWarpVector";
        /// <summary>
        /// Hides the base class key with new, so this class registers under its own key.
        /// </summary>
        public static new readonly string MRClassNameKey = "class vtkSMPWarpVector";
        #region Define the PInvoke methods
        /// <summary>
        /// Each entry point uses the Cdecl convention; creating calls return a pointer and report
        /// three values through ref uint arguments.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPWarpVector_New(
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkSMPWarpVector_GetNumberOfGenerationsFromBase_01(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkSMPWarpVector_GetNumberOfGenerationsFromBaseType_02(
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkSMPWarpVector_IsA_03(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkSMPWarpVector_IsTypeOf_04(
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPWarpVector_NewInstance_06(
HandleRef pThis,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkSMPWarpVector_SafeDownCast_07(
HandleRef o,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        #endregion

        /// <summary>
        /// Runs once before the class is first used, so the key is registered before any wrapper of
        /// this type exists.
        /// </summary>
        static vtkSMPWarpVector()
        {
            Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }


        /// <summary>
        /// Returns null for a zero native pointer; otherwise the runtime wraps it using the three
        /// reported values, and no Register call follows.
        /// </summary>
        public static vtkSMPWarpVector New()
        {
            vtkSMPWarpVector ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPWarpVector_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPWarpVector)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        /// PInvoke Constructor
        public vtkSMPWarpVector(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }


        /// <summary>
        /// The base is given a zero pointer and no disposal; the real pointer is attached with
        /// SetCppThis after the native call.
        /// </summary>
        public vtkSMPWarpVector() : base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPWarpVector_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            // The final flag is true only for nonzero status with a count of 2 or more; for
            // example, status 1 and count 1 give false.
            this.SetCppThis(ptr, true, ((mteStatus != 0) && (rawRefCount >= 2)));
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing); // Call the superclass method.
            return;
        }



        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long ret = vtkSMPWarpVector_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return ret;
        }


        public static new long GetNumberOfGenerationsFromBaseType(string type)
        {
            long ret = vtkSMPWarpVector_GetNumberOfGenerationsFromBaseType_02(type);
            return ret;
        }


        /// <summary>
        /// The native result is an int, not a bool; nonzero means the type matches.
        /// </summary>
        public override int IsA(string type)
        {
            int ret = vtkSMPWarpVector_IsA_03(this.GetCppThis(), type);
            return ret;
        }


        public static new int IsTypeOf(string type)
        {
            int ret = vtkSMPWarpVector_IsTypeOf_04(type);
            return ret;
        }


        /// <summary>
        /// Creates through this instance's native handle and wraps the result as New does,
        /// returning null on a zero pointer.
        /// </summary>
        public vtkSMPWarpVector NewInstance()
        {
            vtkSMPWarpVector ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkSMPWarpVector_NewInstance_06(this.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPWarpVector)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        public new static vtkSMPWarpVector SafeDownCast(vtkObjectBase o)
        {
            vtkSMPWarpVector ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // A null argument becomes a zero handle, so the cast sees a null pointer and the
            // method returns null.
            IntPtr ptr = vtkSMPWarpVector_SafeDownCast_07((o == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkSMPWarpVector)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
                // A cast result is not newly created, so when the runtime reports it, Register(null)
                // gives the wrapper a reference of its own to release later.
                if (createCalledDispose)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
    }
}
