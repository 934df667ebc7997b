/*
 * Wraps a native composite poly-data mapper node for managed code, with the same shape as the "2"
 * variant but bound to its own native exports. Every instance method passes GetCppThis to a Cdecl
 * import in the unmanaged ray-tracing rendering library, and each static method calls its import
 * directly. Native pointers become managed objects either through CreateWrappedObject (New,
 * NewInstance, SafeDownCast) or through SetCppThis in the parameterless constructor. A static
 * constructor registers the class-name key against this type once, before first use.
 */
using System;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
    public class vtkOSPRayCompositePolyDataMapperNode : vtkOSPRayPolyDataMapperNode
    {
        /// <summary>
        /// Type.GetType in the static constructor looks the class up by this string, so it has to
        /// stay identical to the namespace plus class name.
        /// </summary>
        public const String MRFullTypeName = "Kitware.VTK.vtkOSPRayCompositePolyDataMapperNode";
        /// <summary>
        /// Only the EntryPoint string must match the native export; the C# method name is free. The
        /// ref uints come back from native and feed CreateWrappedObject or SetCppThis.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_New")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapperNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBase_01")]
        internal static extern long vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBaseType_02")]
        internal static extern long vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// prepass crosses as a byte, not a bool, so callers pass 1 or 0.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_Invalidate_03")]
        internal static extern void vtkOSPRayCompositePolyDataMapperNode_Invalidate_03(HandleRef pThis, byte prepass);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_IsA_04")]
        internal static extern int vtkOSPRayCompositePolyDataMapperNode_IsA_04(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_IsTypeOf_05")]
        internal static extern int vtkOSPRayCompositePolyDataMapperNode_IsTypeOf_05([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_NewInstance_07")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapperNode_NewInstance_07(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_Render_08")]
        internal static extern void vtkOSPRayCompositePolyDataMapperNode_Render_08(HandleRef pThis, byte prepass);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="vtkOSPRayCompositePolyDataMapperNode_SafeDownCast_09")]
        internal static extern IntPtr vtkOSPRayCompositePolyDataMapperNode_SafeDownCast_09(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// MRClassNameKey is initialized before this body runs, since static field initializers
        /// precede the static constructor in C#.
        /// </summary>
        static vtkOSPRayCompositePolyDataMapperNode()
        {
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(vtkOSPRayCompositePolyDataMapperNode.MRFullTypeName));
        }
        public static readonly String MRClassNameKey = "class vtkOSPRayCompositePolyDataMapperNode";
        /// <summary>
        /// Wraps a native pointer the caller already has, forwarding both flags to the base.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
            :
                base(rawCppThis, callDisposalMethod, strong)
        {
        }

        public static vtkOSPRayCompositePolyDataMapperNode New()
        {
            vtkOSPRayCompositePolyDataMapperNode o = null;
            // The native call overwrites all three values through ref; mteIndex starts at
            // uint.MaxValue and the others at 0.
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // When native returns zero, New returns null.
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                // The out flag newObjectReturned is not used here.
                o = (vtkOSPRayCompositePolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
            }
            return o;
        }

        /// <summary>
        /// The base is given a zero pointer and no disposal; the native object is created next and
        /// attached with SetCppThis, with no zero check.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapperNode()
            :
                base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // Passes true as the third argument only if mteStatus is not 0 and rawRefCount is 2 or
            // more: status 3 with count 5 gives true, status 3 with count 0 gives false.
            SetCppThis(rawCppThis, true, 0 != mteStatus && 2 <= rawRefCount);
        }
        /// <summary>
        /// Adds nothing beyond the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        /// <summary>
        /// The type string is marshalled as UTF-8; the native result is returned as is.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(String type)
        {
            long oldValRetVal = vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBase_01(GetCppThis(), type);
            return oldValRetVal;
        }

        /// <summary>
        /// Needs no instance: only the type name goes to native.
        /// </summary>
        public static long GetNumberOfGenerationsFromBaseType(String type)
        {
            long oldValRetVal = vtkOSPRayCompositePolyDataMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
            return oldValRetVal;
        }

        public override void Invalidate(bool prepass)
        {
            // prepass becomes byte 1 for true, 0 for false.
            vtkOSPRayCompositePolyDataMapperNode_Invalidate_03(GetCppThis(), (byte)(prepass? 1 : 0));
        }

        public override int IsA(String type)
        {
            int oldValRetVal = vtkOSPRayCompositePolyDataMapperNode_IsA_04(GetCppThis(), type);
            return oldValRetVal;
        }

        public static int IsTypeOf(String type)
        {
            int oldValRetVal = vtkOSPRayCompositePolyDataMapperNode_IsTypeOf_05(type);
            return oldValRetVal;
        }

        /// <summary>
        /// Asks native for a fresh object through this instance's pointer and returns null when
        /// native returns zero.
        /// </summary>
        public vtkOSPRayCompositePolyDataMapperNode NewInstance()
        {
            vtkOSPRayCompositePolyDataMapperNode o = null;
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapperNode_NewInstance_07(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                o = (vtkOSPRayCompositePolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
            }
            return o;
        }

        public override void Render(bool prepass)
        {
            // Converts prepass to 1 or 0 as in Invalidate.
            vtkOSPRayCompositePolyDataMapperNode_Render_08(GetCppThis(), (byte)(prepass? 1 : 0));
        }

        public static vtkOSPRayCompositePolyDataMapperNode SafeDownCast(vtkObjectBase o)
        {
            vtkOSPRayCompositePolyDataMapperNode ret = null;
            uint mteStatus = 0, mteIndex = uint.MaxValue, rawRefCount = 0;
            // Comparing through (object) avoids any overloaded == on the wrapper type; for a null
            // o, a HandleRef holding IntPtr.Zero is sent.
            IntPtr rawCppThis = vtkOSPRayCompositePolyDataMapperNode_SafeDownCast_09((object)o!=null? o.GetCppThis() : new HandleRef(null, IntPtr.Zero), ref mteStatus, ref mteIndex, ref rawRefCount);
            if (IntPtr.Zero != rawCppThis)
            {
                bool newObjectReturned;
                ret = (vtkOSPRayCompositePolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis, true, out newObjectReturned);
                // Register(null) is made only for a wrapper that CreateWrappedObject has just
                // built, not for one it already held.
                if (newObjectReturned)
                {
                    ret.Register(null);
                }
            }
            // Returns null when o is null or native gives back zero.
            return ret;
        }
    }
}
