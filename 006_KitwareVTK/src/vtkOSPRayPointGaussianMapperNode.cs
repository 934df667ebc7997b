/*
 * Wraps a native mapper node from the ray-tracing module, derived from
 * vtkOSPRayPolyDataMapperNode, by forwarding each call through P/Invoke to
 * Kitware.VTK.RenderingRayTracing.Unmanaged.dll, using the handle from GetCppThis for per-instance
 * calls. Object-returning methods seed three ref counters, let the native call fill them alongside
 * a pointer, and either wrap a non-zero pointer through CreateWrappedObject or return null. The
 * static constructor registers the type with the mummy runtime under MRClassNameKey before first
 * use. Render is the only method here that sends a flag, turning prepass into a byte.
 */
namespace Kitware.VTK
{
    public class vtkOSPRayPointGaussianMapperNode : Kitware.VTK.vtkOSPRayPolyDataMapperNode
    {
        /// <summary>
        /// Compile-time managed type name; MRClassNameKey is filled by the static constructor and
        /// used as the registration key.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayPointGaussianMapperNode";
        public static readonly string MRClassNameKey;


        /// <summary>
        /// Runs once before first use of the type, registering it with the executing assembly under
        /// MRClassNameKey.
        /// </summary>
        static vtkOSPRayPointGaussianMapperNode()
        {
            MRClassNameKey = "class vtkOSPRayPointGaussianMapperNode";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, typeof(Kitware.VTK.vtkOSPRayPointGaussianMapperNode));
        }

        /// <summary>
        /// Attaches an existing native pointer; disposal and strength flags pass straight to the
        /// base class.
        /// </summary>
        public vtkOSPRayPointGaussianMapperNode(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong)
        : base(rawCppThis, callDisposalMethod, strong)
        {
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPointGaussianMapperNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// A zero pointer from the native constructor yields null; otherwise the pointer is
        /// wrapped, and found is not checked, so no Register call is made.
        /// </summary>
        public static new Kitware.VTK.vtkOSPRayPointGaussianMapperNode New()
        {
            Kitware.VTK.vtkOSPRayPointGaussianMapperNode mrvtkOSPRayPointGaussianMapperNode;
            uint mteStatus_local = 0;
            // The index is seeded with uint.MaxValue and the other two with 0; the native call may
            // overwrite any of them by ref.
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            System.IntPtr mrRetVal_local = vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_New(ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPointGaussianMapperNode = (Kitware.VTK.vtkOSPRayPointGaussianMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
            }
            else
            {
                mrvtkOSPRayPointGaussianMapperNode = null;
            }
            return mrvtkOSPRayPointGaussianMapperNode;
        }


        /// <summary>
        /// Starts the base with a zero pointer and no disposal, then attaches the freshly created
        /// native object; the result of the native call is not checked for zero.
        /// </summary>
        public vtkOSPRayPointGaussianMapperNode()
        : base(System.IntPtr.Zero, false, false)
        {
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;
            System.IntPtr mrRetVal_local = vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_New(ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            // Strong only if status is non-zero and the count is 2 or more; status 3 with count 2
            // gives true, status 3 with count 1 gives false.
            base.SetCppThis(mrRetVal_local, true, mteStatus_local != 0 && rawRefCount_local >= 2);
        }


        /// <summary>
        /// Forwards to the base disposal without extra cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayPointGaussianMapperNode_GetNumberOfGenerationsFromBase_01(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// UTF-8 marshalled type name in, native generation count out, unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
              long mrRetVal = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), (string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayPointGaussianMapperNode_GetNumberOfGenerationsFromBaseType_02([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// Static version needing no handle; new hides the base class's static of the same name.
        /// </summary>
        public static new long GetNumberOfGenerationsFromBaseType(string type)
        {
              long mrRetVal = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_GetNumberOfGenerationsFromBaseType_02((string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayPointGaussianMapperNode_IsA_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// Returns the native int directly rather than a bool.
        /// </summary>
        public override int IsA(string type)
        {
              int mrRetVal = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_IsA_03(this.GetCppThis(), (string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayPointGaussianMapperNode_IsTypeOf_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        /// <summary>
        /// Static type check by name with the same UTF-8 marshalling.
        /// </summary>
        public static new int IsTypeOf(string type)
        {
              int mrRetVal = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_IsTypeOf_04((string)type);            
            return mrRetVal;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPointGaussianMapperNode_NewInstance_06(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        /// <summary>
        /// Creates a new native instance from this object's handle and wraps it like New, with no
        /// Register call.
        /// </summary>
        public vtkOSPRayPointGaussianMapperNode NewInstance()
        {
            Kitware.VTK.vtkOSPRayPointGaussianMapperNode mrvtkOSPRayPointGaussianMapperNode;
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            System.IntPtr mrRetVal_local = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_NewInstance_06(this.GetCppThis(), ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPointGaussianMapperNode = (Kitware.VTK.vtkOSPRayPointGaussianMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
            }
            else
            {
                mrvtkOSPRayPointGaussianMapperNode = null;
            }            
            return mrvtkOSPRayPointGaussianMapperNode;
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayPointGaussianMapperNode_Render_07(System.Runtime.InteropServices.HandleRef pThis, byte prepass);
        public override void Render(bool prepass)
        {
              // prepass becomes 1 for true and 0 for false, the byte form the native export takes.
              Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_Render_07(this.GetCppThis(), (byte)(prepass ? 1 : 0));            
        }


        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayPointGaussianMapperNode_SafeDownCast_08(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        public static new Kitware.VTK.vtkOSPRayPointGaussianMapperNode SafeDownCast(Kitware.VTK.vtkObjectBase o)
        {
            Kitware.VTK.vtkOSPRayPointGaussianMapperNode mrvtkOSPRayPointGaussianMapperNode;
            uint mteStatus_local = 0;
            uint mteIndex_local = uint.MaxValue;
            uint rawRefCount_local = 0;            
            // A null o is sent as a default HandleRef, so a null input reaches the native side as
            // a zero handle, and a zero result then returns null.
            System.IntPtr mrRetVal_local = Kitware.VTK.vtkOSPRayPointGaussianMapperNode.vtkOSPRayPointGaussianMapperNode_SafeDownCast_08((o == null) ? default(System.Runtime.InteropServices.HandleRef) : o.GetCppThis(), ref mteStatus_local, ref mteIndex_local, ref rawRefCount_local);
            if (System.IntPtr.Zero != mrRetVal_local)
            {
                    bool found;
                    mrvtkOSPRayPointGaussianMapperNode = (Kitware.VTK.vtkOSPRayPointGaussianMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus_local, mteIndex_local, rawRefCount_local, mrRetVal_local, true, out found);
                // Register(null) is added only when CreateWrappedObject reports found.
                if (found)
                {
                    mrvtkOSPRayPointGaussianMapperNode.Register(null);
                }
            }
            else
            {
                mrvtkOSPRayPointGaussianMapperNode = null;
            }
            return mrvtkOSPRayPointGaussianMapperNode;
        }

    }
}
