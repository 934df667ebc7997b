using System;
using System.Runtime.InteropServices;
using Kitware.mummy.Runtime;

namespace Kitware.VTK
{
    /// <summary>
    /// Managed wrapper over the native volume mapper node. It exposes the sampling rate and the
    /// render pass.
    /// </summary>
    public class vtkOSPRayVolumeMapperNode : vtkVolumeMapperNode
    {
        /// <summary>
        /// This is the implementation of VTK's create object factory methods. You can call them and successfully this will work.
        /// </summary>
        public static new vtkOSPRayVolumeMapperNode New()
        {
            // Null when the native factory returns no object. The wrapper is not registered again
            // here.
            vtkOSPRayVolumeMapperNode ret = null;
            {
                uint MRVresult = 0;
                uint MRtypeIndex = uint.MaxValue;
                uint rawRefCount = 0;
                IntPtr MRhardRefCppPeer = vtkOSPRayVolumeMapperNode_New(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
                if (IntPtr.Zero != MRhardRefCppPeer)
                {
                    bool newObj;
                    ret = (vtkOSPRayVolumeMapperNode)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                }
            }
            return ret;
        }
        /// <param name='rawCppThis'>The raw native object pointer to be wrapped</param>
        /// <param name='callDisposalMethod'>Set to true if the user wants this .NET object to invoke
        /// object disposal when this object is finalized (weak references cease to be valid at this point</param>
        /// <param name='strong'>Set to true to enable the usage of strong references</param>
        public vtkOSPRayVolumeMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }
        /// <summary>
        /// Starts with a null peer and then attaches a newly created native object through
        /// SetCppThis.
        /// </summary>
        public vtkOSPRayVolumeMapperNode() : base(IntPtr.Zero, false, false)
        {
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayVolumeMapperNode_New(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            // The reference is strong only when the result flag is nonzero and the raw count is 2
            // or more. Otherwise it is weak.
            SetCppThis(MRhardRefCppPeer, true, (MRVresult != 0 && rawRefCount >= 2) ? true : false);
        }
        protected override void Dispose(bool disposing) => base.Dispose(disposing);
        /// <summary>
        /// Compute number of generations between two types in the type hierarchy
        /// of VTK objects.
        /// </summary>
        /// <param name='type'> </param>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long ret;
            // The type name is marshalled as UTF-8 and compared on the native side.
            ret = vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBase_01((this).GetCppThis(), type);
            return ret;
        }
        /// <summary>
        /// Static version. May be used without needing instance. Returns -1 on error.
        /// </summary>
        /// <param name='type'> </param>
        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            long ret;
            // Static and needs no instance. It returns -1 on error, so check for a negative
            // result.
            ret = vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
            return ret;
        }
        public double GetSamplingRate()
        {
            double ret;
            // Reads the rate from the native node. No managed range is applied.
            ret = vtkOSPRayVolumeMapperNode_GetSamplingRate_03((this).GetCppThis());
            return ret;
        }
        /// <summary>
        /// Returns 1 if this object is of the type specified by type or false if not. It works by
        /// comparing the result of GetClassName to type. If they are the same, return is true. However
        /// if they are different, IsA is called recursively on the superclass of this object.
        /// </summary>
        /// <param name='type'> </param>
        public override int IsA(string type)
        {
            int ret;
            ret = vtkOSPRayVolumeMapperNode_IsA_04((this).GetCppThis(), type);
            return ret;
        }
        /// <summary>
        /// Static version. May be used without needing instance.
        /// </summary>
        /// <param name='type'> </param>
        public static int IsTypeOf(string type)
        {
            int ret;
            ret = vtkOSPRayVolumeMapperNode_IsTypeOf_05(type);
            return ret;
        }
        /// <summary>
        /// Returns a new native object of the same dynamic type, or null if creation gives no
        /// pointer.
        /// </summary>
        public vtkOSPRayVolumeMapperNode NewInstance()
        {
            vtkOSPRayVolumeMapperNode ret = null;
            {
                uint MRVresult = 0;
                uint MRtypeIndex = uint.MaxValue;
                uint rawRefCount = 0;
                IntPtr MRhardRefCppPeer = vtkOSPRayVolumeMapperNode_NewInstance_07((this).GetCppThis(), ref MRVresult, ref MRtypeIndex, ref rawRefCount);
                if (IntPtr.Zero != MRhardRefCppPeer)
                {
                    bool newObj;
                    ret = (vtkOSPRayVolumeMapperNode)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                }
            }
            return ret;
        }
        /// <summary>
        /// The bool is sent as a byte, 1 for prepass and 0 for postpass, because the native entry
        /// point takes a byte, not a marshalled bool.
        /// </summary>
        public override void Render(bool prepass)
        {
            // Called once with true and once with false, one call per pass. Each call forwards
            // only its own flag.
            vtkOSPRayVolumeMapperNode_Render_08((this).GetCppThis(), (byte)(prepass ? 1 : 0));
        }
        /// <summary>
        /// Used to downcast an object to vtkOSPRayVolumeMapperNode.
        /// </summary>
        /// <param name="o"> vtkObjectBase*</param>
        public static vtkOSPRayVolumeMapperNode SafeDownCast(vtkObjectBase o)
        {
            uint MRErr = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // A null object becomes a zero handle, and the native cast then yields a zero pointer,
            // so the method returns null.
            IntPtr MRhardRefCppPeer = vtkOSPRayVolumeMapperNode_SafeDownCast_09((((object)o) == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref MRErr, ref MRtypeIndex, ref rawRefCount);
            vtkOSPRayVolumeMapperNode ret = null;
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkOSPRayVolumeMapperNode)Methods.CreateWrappedObject(MRErr, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                // Only a newly created wrapper is registered, which keeps reference counts
                // balanced across repeated downcasts of the same object.
                if (newObj)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
        /// <summary>
        /// The rate is passed to native code unchecked. Zero or negative values are not rejected
        /// here.
        /// </summary>
        public void SetSamplingRate(double rate)
        {
            vtkOSPRayVolumeMapperNode_SetSamplingRate_10((this).GetCppThis(), rate);
        }
        /// <summary>
        /// Has to equal the managed full name of this class for the registration in the static
        /// constructor to find the type.
        /// </summary>
        public const string MRFullTypeName = ("Kitware.VTK.vtkOSPRayVolumeMapperNode");
        public static readonly string MRClassNameKey = ("class vtkOSPRayVolumeMapperNode");
        /// <summary>
        /// Registers the mapping from native class name to managed type before any instance or
        /// static member is used.
        /// </summary>
        static vtkOSPRayVolumeMapperNode()
        {
            Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_New", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr vtkOSPRayVolumeMapperNode_New(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBase_01", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long /* vtkIdType */ vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBase_01(HandleRef /* vtkOSPRayVolumeMapperNode* */ pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long /* vtkIdType */ vtkOSPRayVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_GetSamplingRate_03", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double /* double */ vtkOSPRayVolumeMapperNode_GetSamplingRate_03(HandleRef /* vtkOSPRayVolumeMapperNode* */ pThis);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_IsA_04", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int /* vtkTypeBool */ vtkOSPRayVolumeMapperNode_IsA_04(HandleRef /* vtkOSPRayVolumeMapperNode* */ pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_IsTypeOf_05", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int /* vtkTypeBool */ vtkOSPRayVolumeMapperNode_IsTypeOf_05([MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_NewInstance_07", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkOSPRayVolumeMapperNode* */ vtkOSPRayVolumeMapperNode_NewInstance_07(HandleRef pThis, ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        /// <summary>
        /// Its prepass parameter is declared as a byte so that it matches the native signature's
        /// width.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_Render_08", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void /* void */ vtkOSPRayVolumeMapperNode_Render_08(HandleRef /* vtkOSPRayVolumeMapperNode* */ pThis, byte prepass);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_SafeDownCast_09", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkOSPRayVolumeMapperNode* */ vtkOSPRayVolumeMapperNode_SafeDownCast_09(HandleRef /* vtkObjectBase* */ o, ref uint MRErr, ref uint MRtypeIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayVolumeMapperNode_SetSamplingRate_10", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void /* void */ vtkOSPRayVolumeMapperNode_SetSamplingRate_10(HandleRef /* vtkOSPRayVolumeMapperNode* */ pThis, double rate);
    }
}
