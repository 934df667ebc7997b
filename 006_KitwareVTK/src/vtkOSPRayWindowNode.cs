/*
 * Exposes a native window node from the ray tracing rendering library to managed code, including a
 * Render call that takes a prepass flag. Every member is a thin forward to a Cdecl export of
 * Kitware.VTK.RenderingRayTracing.Unmanaged.dll, with the instance's native pointer coming from
 * GetCppThis. Object creation runs through the mummy runtime: the native call fills status, index
 * and reference count values, and CreateWrappedObject or SetCppThis turns them and the pointer
 * into a managed object. The static constructor must register the type first so the runtime knows
 * it.
 */
namespace Kitware.VTK {
    using System;
    using System.Runtime.InteropServices;
    public class vtkOSPRayWindowNode : vtkWindowNode {
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayWindowNode";
        /// <summary>
        /// Assigned in the static constructor and used as the registration key with the mummy
        /// runtime.
        /// </summary>
        public static readonly string MRClassNameKey;
        /// <summary>
        /// The creation exports write mteStatus, mteIndex and rawRefCount back through ref
        /// parameters for the wrapper code to use.
        /// </summary>
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_New", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayWindowNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_GetNumberOfGenerationsFromBase_01", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayWindowNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_GetNumberOfGenerationsFromBaseType_02", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayWindowNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_IsA_03", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayWindowNode_IsA_03(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_IsTypeOf_04", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayWindowNode_IsTypeOf_04([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_NewInstance_06", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayWindowNode_NewInstance_06(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// prepass crosses as a single byte because of UnmanagedType.I1.
        /// </summary>
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_Render_07", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayWindowNode_Render_07(HandleRef pThis, [MarshalAs(UnmanagedType.I1)] bool prepass);
        [DllImport(@"Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint=@"vtkOSPRayWindowNode_SafeDownCast_08", CallingConvention = CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayWindowNode_SafeDownCast_08(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Registers MRClassNameKey against typeof(vtkOSPRayWindowNode) for the executing assembly,
        /// once, before the type is first used.
        /// </summary>
        static vtkOSPRayWindowNode() {
            MRClassNameKey = "class vtkOSPRayWindowNode";
            global::Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, typeof(vtkOSPRayWindowNode));
        }
        /// <summary>
        /// Wraps a pointer that already exists; the three arguments go untouched to vtkWindowNode's
        /// constructor.
        /// </summary>
        public vtkOSPRayWindowNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong) {
        }
        /// <summary>
        /// A zero pointer from native code gives null; any other pointer is wrapped by the runtime
        /// and cast, which throws InvalidCastException if the wrapper has another type.
        /// </summary>
        public static vtkOSPRayWindowNode New() {
            vtkOSPRayWindowNode ret = null;
            uint mteStatus = ((uint)(0));
            // uint.MaxValue, the largest uint, is the value passed in by reference.
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayWindowNode.vtkOSPRayWindowNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayWindowNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
            }
            return ret;
        }
        /// <summary>
        /// The base starts with IntPtr.Zero, and SetCppThis then attaches the natively created
        /// object, with no check that the pointer is nonzero.
        /// </summary>
        public vtkOSPRayWindowNode() : 
                base(IntPtr.Zero, false, false) {
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayWindowNode.vtkOSPRayWindowNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // Status 2 with count 3 passes true here; a count below 2 or a zero status passes
            // false.
            base.SetCppThis(tmpCxxValue, true, ((((mteStatus != ((uint)(0))) 
                            && (rawRefCount >= ((uint)(2)))) 
                            ? 1 : 0) != 0));
        }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
        /// <summary>
        /// Both type queries hand the name to native code as UTF-8 and return its answer unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type) {
            long ret = vtkOSPRayWindowNode.vtkOSPRayWindowNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return ret;
        }
        public static long GetNumberOfGenerationsFromBaseType(string type) {
            long ret = vtkOSPRayWindowNode.vtkOSPRayWindowNode_GetNumberOfGenerationsFromBaseType_02(type);
            return ret;
        }
        public override int IsA(string type) {
            int ret = vtkOSPRayWindowNode.vtkOSPRayWindowNode_IsA_03(this.GetCppThis(), type);
            return ret;
        }
        public static int IsTypeOf(string type) {
            int ret = vtkOSPRayWindowNode.vtkOSPRayWindowNode_IsTypeOf_04(type);
            return ret;
        }
        /// <summary>
        /// Creates another native object of the same class as this one; a zero result gives null,
        /// and no Register call follows.
        /// </summary>
        public new vtkOSPRayWindowNode NewInstance() {
            vtkOSPRayWindowNode ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayWindowNode.vtkOSPRayWindowNode_NewInstance_06(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayWindowNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
            }
            return ret;
        }
        /// <summary>
        /// Overrides the base Render and forwards straight to native code, with no managed work
        /// before or after.
        /// </summary>
        public override void Render(bool prepass) {
            vtkOSPRayWindowNode.vtkOSPRayWindowNode_Render_07(this.GetCppThis(), prepass);
        }
        /// <summary>
        /// For a null o the native call gets a HandleRef wrapping IntPtr.Zero, so no member of o is
        /// read; a zero result from native code gives null.
        /// </summary>
        public static new vtkOSPRayWindowNode SafeDownCast(vtkObjectBase o) {
            vtkOSPRayWindowNode ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpCxxValue = vtkOSPRayWindowNode.vtkOSPRayWindowNode_SafeDownCast_08((((o) != null) 
                            ? o.GetCppThis() 
                            : new HandleRef(null, IntPtr.Zero)), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((IntPtr.Zero != tmpCxxValue)) {
                bool isExact;
                ret = ((vtkOSPRayWindowNode)(global::Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpCxxValue, true, out isExact)));
                // The wrapper gets an extra Register(null) reference only when CreateWrappedObject
                // reports an exact match.
                if ((isExact == true)) {
                    ret.Register(null);
                }
            }
            return ret;
        }
    }
}
