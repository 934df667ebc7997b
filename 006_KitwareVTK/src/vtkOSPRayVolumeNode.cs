/*
 * Wraps a native volume node from the ray tracing rendering library so managed code can use it.
 * Each member forwards to a Cdecl entry point in Kitware.VTK.RenderingRayTracing.Unmanaged.dll,
 * passing the native pointer from GetCppThis and marshalling type names as UTF-8. New, NewInstance
 * and SafeDownCast share one pattern: three status values go by reference into the native call,
 * and the mummy runtime turns the returned pointer plus those values into a managed wrapper. The
 * static constructor registers the type with that runtime before any of this runs.
 */
namespace Kitware.VTK {
    using System;
    using System.Runtime.InteropServices;
    public class vtkOSPRayVolumeNode : vtkVolumeNode {
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayVolumeNode";
        /// <summary>
        /// Set once in the static constructor; it is the key under which the type is registered
        /// with the mummy runtime.
        /// </summary>
        public static readonly string MRClassNameKey;
        /// <summary>
        /// The creation entry points take mteStatus, mteIndex and rawRefCount by reference, and the
        /// calling methods hand those values on to CreateWrappedObject or SetCppThis.
        /// </summary>
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_New", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_GetMTime_01", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ulong vtkOSPRayVolumeNode_GetMTime_01(HandleRef pThis);
        /// <summary>
        /// LPUTF8Str makes type names cross to native code as UTF-8 strings.
        /// </summary>
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBase_02", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBase_02(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBaseType_03", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBaseType_03([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_IsA_04", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayVolumeNode_IsA_04(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_IsTypeOf_05", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayVolumeNode_IsTypeOf_05([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_NewInstance_07", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeNode_NewInstance_07(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayVolumeNode_SafeDownCast_08", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeNode_SafeDownCast_08(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Runs once before the first use of the type, pairing MRClassNameKey with
        /// typeof(vtkOSPRayVolumeNode) in the executing assembly.
        /// </summary>
        static vtkOSPRayVolumeNode() {
            MRClassNameKey = "class vtkOSPRayVolumeNode";
            global::Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, typeof(vtkOSPRayVolumeNode));
        }
        /// <summary>
        /// Adopts an existing native pointer; nothing is created here, and all three arguments go
        /// unchanged to the base constructor.
        /// </summary>
        public vtkOSPRayVolumeNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong) {
        }
        /// <summary>
        /// Returns null when the native call yields IntPtr.Zero; otherwise the cast throws
        /// InvalidCastException if the runtime's wrapper is not a vtkOSPRayVolumeNode.
        /// </summary>
        public static new vtkOSPRayVolumeNode New() {
            vtkOSPRayVolumeNode ret = null;
            uint mteStatus = ((uint)(0));
            // Starts at uint.MaxValue, the largest uint, and the native call receives it by
            // reference.
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayVolumeNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
            }
            return ret;
        }
        /// <summary>
        /// Builds the base with no pointer, then attaches the new native object through SetCppThis;
        /// unlike New, it passes the pointer on without a zero check.
        /// </summary>
        public vtkOSPRayVolumeNode() : 
                base(IntPtr.Zero, false, false) {
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // The last argument is true only when mteStatus is nonzero and rawRefCount is at least
            // 2: status 1 with count 2 gives true, while status 1 with count 1, or status 0 with
            // any count, gives false.
            base.SetCppThis(tmpCxxValue, true, ((((mteStatus != ((uint)(0))) 
                            && (rawRefCount >= ((uint)(2)))) 
                            ? 1 : 0) != 0));
        }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
        /// <summary>
        /// Reads the modification time from the native object as an unsigned 64-bit value.
        /// </summary>
        public override ulong GetMTime() {
            ulong ret = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_GetMTime_01(this.GetCppThis());
            return ret;
        }
        public override long GetNumberOfGenerationsFromBase(string type) {
            long ret = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBase_02(this.GetCppThis(), type);
            return ret;
        }
        public static long GetNumberOfGenerationsFromBaseType(string type) {
            long ret = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_GetNumberOfGenerationsFromBaseType_03(type);
            return ret;
        }
        public override int IsA(string type) {
            int ret = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_IsA_04(this.GetCppThis(), type);
            return ret;
        }
        public static int IsTypeOf(string type) {
            int ret = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_IsTypeOf_05(type);
            return ret;
        }
        /// <summary>
        /// Asks the native object for a fresh instance of its own class; like New, it yields null
        /// on a zero pointer and skips the extra Register.
        /// </summary>
        public new vtkOSPRayVolumeNode NewInstance() {
            vtkOSPRayVolumeNode ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_NewInstance_07(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayVolumeNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
            }
            return ret;
        }
        /// <summary>
        /// A null o is sent as a HandleRef around IntPtr.Zero instead of being dereferenced, and a
        /// zero native result comes back as null.
        /// </summary>
        public static new vtkOSPRayVolumeNode SafeDownCast(vtkObjectBase o) {
            vtkOSPRayVolumeNode ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayVolumeNode.vtkOSPRayVolumeNode_SafeDownCast_08((((o) != null) 
                            ? o.GetCppThis() 
                            : new HandleRef(null, IntPtr.Zero)), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayVolumeNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
                // Only an exact wrapper gets the added Register(null) reference; New and
                // NewInstance never call it.
                if ((isExact == true)) {
                    ret.Register(null);
                }
            }
            return ret;
        }
    }
}
