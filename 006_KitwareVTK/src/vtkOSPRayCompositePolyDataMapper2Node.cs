/*
 * Wraps a native composite poly-data mapper node (the "2" variant) for managed callers. Each
 * public method forwards to a Cdecl P/Invoke entry point in the unmanaged ray-tracing rendering
 * library, passing the native pointer from GetCppThis. Instances come from New, NewInstance and
 * SafeDownCast, which hand the native pointer and three status values to the runtime's
 * CreateWrappedObject, or from the parameterless constructor, which binds the pointer itself with
 * SetCppThis. The static constructor registers this type with the runtime once, before the type is
 * first used.
 */
using System;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
    public class vtkOSPRayCompositePolyDataMapper2Node : vtkOSPRayPolyDataMapperNode
    {
        /// <summary>
        /// Must equal this class's namespace-qualified name exactly, because the static constructor
        /// resolves the Type from it with Type.GetType, which yields null on a mismatch.
        /// </summary>
        public const String MRFullTypeName = "Kitware.VTK.vtkOSPRayCompositePolyDataMapper2Node";
        /// <summary>
        /// Imports bind by the EntryPoint string rather than the C# method name, so the string must
        /// match the native export; the three ref uints are filled in by native code and then read
        /// by the wrapping runtime.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_New")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapper2Node_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBase_01")]
        internal static extern long vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBaseType_02")]
        internal static extern long vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// The native side takes the flag as a byte, so the managed overrides below convert bool to
        /// 1 or 0 before calling.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_Invalidate_03")]
        internal static extern void vtkOSPRayCompositePolyDataMapper2Node_Invalidate_03(HandleRef pThis, byte prepass);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_IsA_04")]
        internal static extern int vtkOSPRayCompositePolyDataMapper2Node_IsA_04(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_IsTypeOf_05")]
        internal static extern int vtkOSPRayCompositePolyDataMapper2Node_IsTypeOf_05([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_NewInstance_07")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapper2Node_NewInstance_07(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_Render_08")]
        internal static extern void vtkOSPRayCompositePolyDataMapper2Node_Render_08(HandleRef pThis, byte prepass);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapper2Node_SafeDownCast_09")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapper2Node_SafeDownCast_09(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// C# runs static field initializers before the static constructor body, so MRClassNameKey
        /// already holds its value here even though it is declared below.
        /// </summary>
        static vtkOSPRayCompositePolyDataMapper2Node()
        {
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(vtkOSPRayCompositePolyDataMapper2Node.MRFullTypeName));
        }
        public static readonly String MRClassNameKey = "class vtkOSPRayCompositePolyDataMapper2Node";
        /// <summary>
        /// Binds to an existing native pointer; callDisposalMethod and strong pass to the base
        /// unchanged.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapper2Node(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
            :
                base(rawCppThis, callDisposalMethod, strong)
        {
        }

        public static vtkOSPRayCompositePolyDataMapper2Node New()
        {
            vtkOSPRayCompositePolyDataMapper2Node o = null;
            // mteIndex starts at uint.MaxValue and the other two at 0; the native call overwrites
            // them through ref before CreateWrappedObject reads them.
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapper2Node_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // A zero pointer means no native object was made; New then returns null rather than
            // throwing.
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                // newObjectReturned is ignored here, unlike in SafeDownCast, so no extra Register
                // call is made for a new object.
                o = (vtkOSPRayCompositePolyDataMapper2Node)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
            }
            return o;
        }

        /// <summary>
        /// The base starts with a zero pointer and no disposal, and the real pointer is attached
        /// below; unlike New, a zero result from native is not checked.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapper2Node()
            :
                base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapper2Node_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // The third argument is true only when mteStatus is nonzero and rawRefCount is at
            // least 2: status 1 with count 2 gives true, status 1 with count 1 gives false, and
            // status 0 gives false for any count.
            SetCppThis(rawCppThis, true, 0 != mteStatus && 2 <= rawRefCount);
        }
        /// <summary>
        /// Only forwards to the base; this class adds no cleanup of its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// The type name crosses to native as UTF-8, and the native long is returned unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(String type)
        {
            long oldValRetVal = vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBase_01(GetCppThis(), type);
            return oldValRetVal;
        }

        /// <summary>
        /// Static, so it needs no instance and calls the native export with the type name alone.
        /// </summary>
        public static long GetNumberOfGenerationsFromBaseType(String type)
        {
            long oldValRetVal = vtkOSPRayCompositePolyDataMapper2Node_GetNumberOfGenerationsFromBaseType_02(type);
            return oldValRetVal;
        }

        public override void Invalidate(bool prepass)
        {
            // true is sent as 1 and false as 0.
            vtkOSPRayCompositePolyDataMapper2Node_Invalidate_03(GetCppThis(), (byte)(prepass? 1 : 0));
        }

        public override int IsA(String type)
        {
            int oldValRetVal = vtkOSPRayCompositePolyDataMapper2Node_IsA_04(GetCppThis(), type);
            return oldValRetVal;
        }

        public static int IsTypeOf(String type)
        {
            int oldValRetVal = vtkOSPRayCompositePolyDataMapper2Node_IsTypeOf_05(type);
            return oldValRetVal;
        }

        /// <summary>
        /// The new native object is made through this instance's pointer; a zero result gives null.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapper2Node NewInstance()
        {
            vtkOSPRayCompositePolyDataMapper2Node o = null;
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapper2Node_NewInstance_07(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                o = (vtkOSPRayCompositePolyDataMapper2Node)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
            }
            return o;
        }

        public override void Render(bool prepass)
        {
            // Same bool-to-byte conversion as Invalidate.
            vtkOSPRayCompositePolyDataMapper2Node_Render_08(GetCppThis(), (byte)(prepass? 1 : 0));
        }

        public static vtkOSPRayCompositePolyDataMapper2Node SafeDownCast(vtkObjectBase o)
        {
            vtkOSPRayCompositePolyDataMapper2Node ret = null;
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            // The (object) cast makes the null test a reference comparison, bypassing any
            // overloaded ==; a null o sends a HandleRef around IntPtr.Zero instead of calling
            // GetCppThis on null.
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapper2Node_SafeDownCast_09((object)o!=null? o.GetCppThis() : new HandleRef(null, IntPtr.Zero), ref mteStatus, ref mteIndex, ref rawRefCount);
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                ret = (vtkOSPRayCompositePolyDataMapper2Node)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
                // Register(null) runs only when CreateWrappedObject reports a freshly built
                // wrapper; an existing wrapper is returned without it.
                if (newObjectReturned)
                {
                    ret.Register(null);
                }
            }
            // Null when o was null or the native cast returned zero.
            return ret;
        }
    }
}
