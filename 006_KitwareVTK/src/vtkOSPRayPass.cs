/*
 * Wraps a native ray-tracing render pass for .NET by forwarding each public method through
 * P/Invoke to an export of Kitware.VTK.RenderingRayTracing.Unmanaged.dll, passing the native
 * handle from GetCppThis where the call is per instance. Methods that hand back objects (New,
 * NewInstance, GetSceneGraph, SafeDownCast) share one pattern. Three ref counters are seeded, the
 * native call returns a pointer and fills the counters, and a non-zero pointer becomes a managed
 * wrapper through CreateWrappedObject while a zero pointer yields null. The static constructor
 * registers the class with the mummy runtime before any instance or static member is used.
 */
namespace Kitware.VTK
{
    public class vtkOSPRayPass : vtkRenderPass
    {
        /// <summary>
        /// Compile-time managed type name; MRClassNameKey below is the key string assigned in the
        /// static constructor and given to RegisterType.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayPass";
        public static readonly string MRClassNameKey;


        /// <summary>
        /// Runs once, before the first instance is built or any static member is touched, so the
        /// type is registered with the mummy runtime under MRClassNameKey, tied to the executing
        /// assembly, before any wrapper method of this class runs.
        /// </summary>
        static vtkOSPRayPass()
        {
            MRClassNameKey = "class vtkOSPRayPass";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, typeof(Kitware.VTK.vtkOSPRayPass));
        }

        /// <summary>
        /// Attaches an existing native pointer; both flags go to the base class unchanged, so
        /// ownership and strength are the caller's choice.
        /// </summary>
        public vtkOSPRayPass(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong)
        : base(rawCppThis, callDisposalMethod, strong)
        {
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPass_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Returns null instead of throwing when the native constructor gives a zero pointer; the
        /// found flag is received but not used, so no Register call follows here, unlike
        /// GetSceneGraph and SafeDownCast.
        /// </summary>
        public static new Kitware.VTK.vtkOSPRayPass New()
        {
            Kitware.VTK.vtkOSPRayPass mrvtkOSPRayPass;
            uint mteStatus_local = 0;
            // The index starts at uint.MaxValue while status and count start at 0; all three go by
            // ref, so the native function may overwrite them before they reach
            // CreateWrappedObject.
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            System.IntPtr mrRetVal_local = vtkOSPRayPass.vtkOSPRayPass_New(ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPass = (Kitware.VTK.vtkOSPRayPass)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
            }
            else
            {
                mrvtkOSPRayPass = null;
            }
            return mrvtkOSPRayPass;
        }


        /// <summary>
        /// Builds the base with a zero pointer and no disposal, then creates the native object and
        /// attaches it with SetCppThis; unlike New there is no zero-pointer check here.
        /// </summary>
        public vtkOSPRayPass()
        : base(System.IntPtr.Zero, false, false)
        {
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;
            System.IntPtr mrRetVal_local = vtkOSPRayPass.vtkOSPRayPass_New(ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            // The wrapper is strong only when status is non-zero and the count is at least 2; for
            // example status 1 with count 1 gives false, and status 0 gives false whatever the
            // count.
            base.SetCppThis(mrRetVal_local, true, mteStatus_local != 0 && rawRefCount_local >= 2);
        }


        /// <summary>
        /// Adds nothing beyond the base disposal; kept as an override point.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayPass_GetNumberOfGenerationsFromBase_01(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// The type name is marshalled as a UTF-8 string and the native count comes back unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
              long mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), (string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayPass_GetNumberOfGenerationsFromBaseType_02([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// Static and hides the base version with new, so it asks about this class without needing
        /// an instance handle.
        /// </summary>
        public static new long GetNumberOfGenerationsFromBaseType(string type)
        {
              long mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_GetNumberOfGenerationsFromBaseType_02((string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPass_GetSceneGraph_03(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Same wrapping pattern as New, applied to the node held by this pass; a zero native
        /// pointer yields null.
        /// </summary>
        public virtual Kitware.VTK.vtkOSPRayRendererNode GetSceneGraph()
        {
            Kitware.VTK.vtkOSPRayRendererNode mrvtkOSPRayRendererNode;
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            System.IntPtr mrRetVal_local = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_GetSceneGraph_03(this.GetCppThis(), ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayRendererNode = (Kitware.VTK.vtkOSPRayRendererNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
                // Only when CreateWrappedObject reports found does the node get Register(null)
                // before it is returned.
                if (found)
                {
                    mrvtkOSPRayRendererNode.Register(null);
                }
            }
            else
            {
                mrvtkOSPRayRendererNode = null;
            }            
            return mrvtkOSPRayRendererNode;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayPass_IsA_04(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// The native int result is returned as is, with no conversion to bool.
        /// </summary>
        public override int IsA(string type)
        {
              int mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_IsA_04(this.GetCppThis(), (string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkOSPRayPass_IsBackendAvailable_05([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string name);
        /// <summary>
        /// The native byte result becomes a bool by comparing with zero: 0 gives false, and any
        /// other value such as 1 or 2 gives true.
        /// </summary>
        public static bool IsBackendAvailable(string name)
        {
              bool mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_IsBackendAvailable_05((string)name) != 0;            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkOSPRayPass_IsSupported_06();
        /// <summary>
        /// Same byte-to-bool conversion as IsBackendAvailable, with no argument and no instance
        /// handle.
        /// </summary>
        public static bool IsSupported()
        {
              bool mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_IsSupported_06() != 0;            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayPass_IsTypeOf_07([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        public static new int IsTypeOf(string type)
        {
              int mrRetVal = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_IsTypeOf_07((string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPass_NewInstance_09(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Asks the native object behind this wrapper for a new instance, then wraps it exactly as
        /// New does, without a Register call.
        /// </summary>
        public vtkOSPRayPass NewInstance()
        {
            Kitware.VTK.vtkOSPRayPass mrvtkOSPRayPass;
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            System.IntPtr mrRetVal_local = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_NewInstance_09(this.GetCppThis(), ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPass = (Kitware.VTK.vtkOSPRayPass)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
            }
            else
            {
                mrvtkOSPRayPass = null;
            }            
            return mrvtkOSPRayPass;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayPass_RTInit_10();
        /// <summary>
        /// Static pass-through with no arguments and no result; nothing on the managed side tracks
        /// whether it has run.
        /// </summary>
        public static void RTInit()
        {
            Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_RTInit_10();
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayPass_RTShutdown_11();
        /// <summary>
        /// Static pass-through with no arguments and no result, like RTInit.
        /// </summary>
        public static void RTShutdown()
        {
            Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_RTShutdown_11();
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPass_SafeDownCast_12(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        public static new Kitware.VTK.vtkOSPRayPass SafeDownCast(Kitware.VTK.vtkObjectBase o)
        {
            Kitware.VTK.vtkOSPRayPass mrvtkOSPRayPass;
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            // A null argument is sent as a default HandleRef, a zero handle, so a null input does
            // not throw here; a zero native result then gives null.
            System.IntPtr mrRetVal_local = Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_SafeDownCast_12((o == null) ? default(System.Runtime.InteropServices.HandleRef) : o.GetCppThis(), ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPass = (Kitware.VTK.vtkOSPRayPass)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
                // As in GetSceneGraph, Register(null) runs only when CreateWrappedObject reports
                // found.
                if (found)
                {
                    mrvtkOSPRayPass.Register(null);
                }
            }
            else
            {
                mrvtkOSPRayPass = null;
            }
            return mrvtkOSPRayPass;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayPass_SetSceneGraph_13(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
        public void SetSceneGraph(Kitware.VTK.vtkOSPRayRendererNode arg0)
        {
              // A null node is passed as a default HandleRef, so the native side receives a zero
              // handle rather than the call throwing.
              Kitware.VTK.vtkOSPRayPass.vtkOSPRayPass_SetSceneGraph_13(this.GetCppThis(), (arg0 == null) ? default(System.Runtime.InteropServices.HandleRef) : arg0.GetCppThis());            
        }

    }
}
