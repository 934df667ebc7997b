/*
 * Wraps a native VTK volume mapper node from the ray tracing library so .NET code can create it,
 * check its type and make it render. Each managed call goes through a Cdecl P/Invoke entry point
 * in the unmanaged library, passing the native pointer that GetCppThis supplies. The creation
 * paths (New, NewInstance, SafeDownCast) get back a native pointer and three status values through
 * ref parameters, then pass them to the mummy runtime, which returns the managed wrapper. The
 * static constructor registers this type with that runtime under its class-name key.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using Kitware.VTK;
    public class vtkOSPRayUnstructuredVolumeMapperNode : vtkVolumeMapperNode
    {
        /// <summary>
        /// Adopts a native object that already exists: the pointer and both flags go unchanged to
        /// the base wrapper, so no native object is created here.
        /// </summary>
        public vtkOSPRayUnstructuredVolumeMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong)
        {
        }
        
        /// <summary>
        /// The three ref values go in with the caller's starting values and come back filled in by
        /// the native side, along with the new object's pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayUnstructuredVolumeMapperNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Returns null when the native factory returns a zero pointer, so callers must check the
        /// result before use. Otherwise the pointer and the three returned values become a wrapper
        /// through CreateWrappedObject, with true passed for its flag.
        /// </summary>
        public static vtkOSPRayUnstructuredVolumeMapperNode New()
        {
            uint mteStatus = 0;
            // Starts at uint.MaxValue rather than zero, and the native call may overwrite it
            // through the ref parameter.
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayUnstructuredVolumeMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayUnstructuredVolumeMapperNode returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayUnstructuredVolumeMapperNode)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        /// <summary>
        /// Unlike New, this builds the wrapper in place. The base is first given a zero pointer
        /// with both flags false, then SetCppThis attaches the newly created native object. A zero
        /// pointer from the native call is not checked here.
        /// </summary>
        public vtkOSPRayUnstructuredVolumeMapperNode() : 
                base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayUnstructuredVolumeMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // The third argument is true only when mteStatus is nonzero and the native count is at
            // least two. For example, status 1 with count 2 gives true, while status 1 with count
            // 1, or status 0 with any count, gives false.
            base.SetCppThis(rawCppThisAsIntPtr, true, ((0 != mteStatus) 
                            && (rawRefCount >= 2)));
        }
        
        /// <summary>
        /// Adds nothing of its own; all release work happens in the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBase_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBase_01(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Sends the type name to the native object and returns its answer unchanged as a long.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long returnCPPValue = vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static form that needs no instance, so only the type name is passed to native code.
        /// </summary>
        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            long returnCPPValue = vtkOSPRayUnstructuredVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_IsA_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayUnstructuredVolumeMapperNode_IsA_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Returns the native int as it is, with no conversion to bool.
        /// </summary>
        public override int IsA(string type)
        {
            int returnCPPValue = vtkOSPRayUnstructuredVolumeMapperNode_IsA_03(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_IsTypeOf_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayUnstructuredVolumeMapperNode_IsTypeOf_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        public static int IsTypeOf(string type)
        {
            int returnCPPValue = vtkOSPRayUnstructuredVolumeMapperNode_IsTypeOf_04(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_NewInstance_06", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayUnstructuredVolumeMapperNode_NewInstance_06(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Asks the native object for a new instance of its own class and wraps it the same way New
        /// does. A zero pointer gives null.
        /// </summary>
        public vtkOSPRayUnstructuredVolumeMapperNode NewInstance()
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayUnstructuredVolumeMapperNode_NewInstance_06(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayUnstructuredVolumeMapperNode returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayUnstructuredVolumeMapperNode)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_Render_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayUnstructuredVolumeMapperNode_Render_07(System.Runtime.InteropServices.HandleRef pThis, byte prepass);
        
        /// <summary>
        /// The bool is passed as a byte, 1 for true and 0 for false, because the entry point takes
        /// a byte rather than a marshaled bool.
        /// </summary>
        public override void Render(bool prepass)
        {
            vtkOSPRayUnstructuredVolumeMapperNode_Render_07(this.GetCppThis(), ((byte)(prepass ? 1 : 0)));
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayUnstructuredVolumeMapperNode_SafeDownCast_08", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayUnstructuredVolumeMapperNode_SafeDownCast_08(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// A null argument is sent as a zero HandleRef, so the native cast gets a null pointer
        /// instead of the code dereferencing o. A zero result, from a null input or a cast that
        /// does not apply, returns null.
        /// </summary>
        public static new vtkOSPRayUnstructuredVolumeMapperNode SafeDownCast(vtkObjectBase o)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayUnstructuredVolumeMapperNode_SafeDownCast_08(((o != null) ? o.GetCppThis() : new HandleRef(null, IntPtr.Zero)), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayUnstructuredVolumeMapperNode returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayUnstructuredVolumeMapperNode)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
                // A wrapper that already existed takes one more reference, so disposing it here
                // cannot free an object that others still hold; a newly created wrapper already
                // holds the reference made when it was wrapped.
                if (existing)
                {
                    returnValue.Register(null);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Must match this class's namespace-qualified name, because the static constructor gets
        /// the Type from it with Type.GetType.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayUnstructuredVolumeMapperNode";

        public static readonly string MRClassNameKey;
        /// <summary>
        /// Runs once before the type is first used. It sets the class-name key, then registers that
        /// key and the managed Type from the executing assembly with the mummy runtime.
        /// </summary>
        static vtkOSPRayUnstructuredVolumeMapperNode()
        {
            MRClassNameKey = "class vtkOSPRayUnstructuredVolumeMapperNode";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayUnstructuredVolumeMapperNode.MRClassNameKey, System.Type.GetType(vtkOSPRayUnstructuredVolumeMapperNode.MRFullTypeName));
        }

      }
}
