/*
 * Wraps a native OSPRay actor node for .NET, and each member forwards to an exported function of
 * the RenderingRayTracing unmanaged library. Members that return a native object share one
 * pattern. Three ref out-values (a result flag, a type index and a reference count) come back with
 * the pointer. A zero pointer yields null; otherwise Methods.CreateWrappedObject returns the
 * managed wrapper and reports through newObj whether it made a new one. The key accessors and the
 * Get/Set pairs are static and act on the actor or property passed in, so they need no node
 * instance; the static constructor registers the class with Methods before any member is first
 * used.
 */
using System;
using System.Runtime.InteropServices;
using Kitware.mummy.Runtime;

namespace Kitware.VTK
{
    /// <summary>
    /// A wrapper gets its native pointer either from the three-argument constructor, which wraps an
    /// existing pointer, or from the parameterless constructor, which asks the native factory for a
    /// fresh object.
    /// </summary>
    public class vtkOSPRayActorNode : vtkActorNode
    {
        /// <summary>
        /// Members are not declared in numeric order and one value is negative, so convert by
        /// explicit value (for example (ScalingMode)2 is EACH_EXACT), never by position in the
        /// list.
        /// </summary>
        public enum ScalingMode
        {
            ALL_APPROXIMATE = 0,
            ALL_EXACT = -1,
            EACH_EXACT = 2,
            EACH_MAPPED = 1,
        }
        /// <summary>
        /// This is the implementation of VTK's create object factory methods. You can call them and successfully this will work.
        /// </summary>
        public static new vtkOSPRayActorNode New()
        {
            // Stays null when the native factory hands back a zero pointer, so callers must check
            // the result before use.
            vtkOSPRayActorNode ret = null;
            {
                uint MRVresult = 0;
                // The three values are passed by ref so the native call can fill them; they start
                // at zero, MaxValue and zero before the call.
                uint MRtypeIndex = uint.MaxValue;
                uint rawRefCount = 0;
                IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_New(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
                if (IntPtr.Zero != MRhardRefCppPeer)
                {
                    bool newObj;
                    // Unlike the key accessors below, no Register call follows here even when
                    // newObj is true, and newObj is otherwise ignored.
                    ret = (vtkOSPRayActorNode)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                }
            }
            return ret;
        }
        /// <param name='rawCppThis'>The raw native object pointer to be wrapped</param>
        /// <param name='callDisposalMethod'>Set to true if the user wants this .NET object to invoke
        /// object disposal when this object is finalized (weak references cease to be valid at this point</param>
        /// <param name='strong'>Set to true to enable the usage of strong references</param>
        public vtkOSPRayActorNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }
        /// <summary>
        /// Chains to the base with a zero pointer and no disposal, then attaches the real native
        /// object through SetCppThis once the factory has run.
        /// </summary>
        public vtkOSPRayActorNode() : base(IntPtr.Zero, false, false)
        {
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_New(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            // Strong referencing is chosen only when both conditions hold: MRVresult 1 with
            // rawRefCount 2 gives true, while MRVresult 1 with rawRefCount 1, or MRVresult 0 with
            // any count, gives false.
            SetCppThis(MRhardRefCppPeer, true, (MRVresult != 0 && rawRefCount >= 2) ? true : false);
        }
        /// <summary>
        /// Adds no cleanup of its own; all disposal is left to vtkActorNode.
        /// </summary>
        protected override void Dispose(bool disposing) => base.Dispose(disposing);
        /// <summary>
        /// Returns the integer key object from the native side, or null if the native getter
        /// returns a zero pointer.
        /// </summary>
        public static vtkInformationIntegerKey ENABLE_SCALING()
        {
            vtkInformationIntegerKey ret = null;
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_ENABLE_SCALING_01(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkInformationIntegerKey)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                // Register(null) runs only for a wrapper that CreateWrappedObject has just
                // created, so repeated calls that get back an existing wrapper do not add further
                // references.
                if (newObj)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
        /// <param name="arg0"> vtkActor*</param>
        public static int GetEnableScaling(vtkActor arg0)
        {
            int ret;
            // The cast to object forces a reference comparison, bypassing any == operator the
            // wrapper types may define; a null actor is sent as a HandleRef holding a zero
            // pointer.
            ret = vtkOSPRayActorNode_GetEnableScaling_02((((object)arg0) == null) ? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis());
            return ret;
        }
        /// <param name="arg0"> vtkProperty*</param>
        public static double GetLuminosity(vtkProperty arg0)
        {
            double ret;
            // Reads the value from the property passed in, not from this node; a null property is
            // sent as a zero handle.
            ret = vtkOSPRayActorNode_GetLuminosity_03((((object)arg0) == null) ? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis());
            return ret;
        }
        /// <summary>
        /// Get the modification time of this object.
        /// </summary>
        public override ulong GetMTime()
        {
            ulong ret;
            // Passing the HandleRef from GetCppThis keeps this wrapper reachable until the native
            // call returns.
            ret = vtkOSPRayActorNode_GetMTime_04((this).GetCppThis());
            return ret;
        }
        /// <summary>
        /// Compute number of generations between two types in the type hierarchy
        /// of VTK objects.
        /// </summary>
        /// <param name='type'> </param>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long ret;
            // The type name is marshalled as a UTF-8, null-terminated string (see the LPUTF8Str
            // import below).
            ret = vtkOSPRayActorNode_GetNumberOfGenerationsFromBase_05((this).GetCppThis(), type);
            return ret;
        }
        /// <summary>
        /// Static version. May be used without needing instance. Returns -1 on error.
        /// </summary>
        /// <param name='type'> </param>
        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            long ret;
            // Needs no instance: the native function is called with only the type name.
            ret = vtkOSPRayActorNode_GetNumberOfGenerationsFromBaseType_06(type);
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
            // The native result is an int, not a bool, so callers compare it against zero.
            ret = vtkOSPRayActorNode_IsA_07((this).GetCppThis(), type);
            return ret;
        }
        /// <summary>
        /// Static version. May be used without needing instance.
        /// </summary>
        /// <param name='type'> </param>
        public static int IsTypeOf(string type)
        {
            int ret;
            ret = vtkOSPRayActorNode_IsTypeOf_08(type);
            return ret;
        }
        /// <summary>
        /// Same pattern as ENABLE_SCALING, but the result is cast to vtkInformationDoubleKey.
        /// </summary>
        public static vtkInformationDoubleKey LUMINOSITY()
        {
            vtkInformationDoubleKey ret = null;
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_LUMINOSITY_09(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkInformationDoubleKey)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                if (newObj)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
        public vtkOSPRayActorNode NewInstance()
        {
            vtkOSPRayActorNode ret = null;
            {
                uint MRVresult = 0;
                uint MRtypeIndex = uint.MaxValue;
                uint rawRefCount = 0;
                // The new object comes from this node's native pointer; as in New, the result is
                // null on a zero pointer and no Register call follows.
                IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_NewInstance_11((this).GetCppThis(), ref MRVresult, ref MRtypeIndex, ref rawRefCount);
                if (IntPtr.Zero != MRhardRefCppPeer)
                {
                    bool newObj;
                    ret = (vtkOSPRayActorNode)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                }
            }
            return ret;
        }
        /// <summary>
        /// Same pattern as ENABLE_SCALING, but the result is cast to vtkInformationStringKey.
        /// </summary>
        public static vtkInformationStringKey SCALE_ARRAY_NAME()
        {
            vtkInformationStringKey ret = null;
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_SCALE_ARRAY_NAME_12(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkInformationStringKey)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                if (newObj)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
        /// <summary>
        /// Keys used to set various options on the actor's property nodes.
        /// </summary>
        public static vtkInformationObjectBaseKey SCALE_FUNCTION()
        {
            // Same pattern as ENABLE_SCALING, but the result is cast to
            // vtkInformationObjectBaseKey.
            vtkInformationObjectBaseKey ret = null;
            uint MRVresult = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_SCALE_FUNCTION_13(ref MRVresult, ref MRtypeIndex, ref rawRefCount);
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkInformationObjectBaseKey)Methods.CreateWrappedObject(MRVresult, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                if (newObj)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }
        /// <summary>
        /// Used to downcast an object to vtkOSPRayActorNode.
        /// </summary>
        /// <param name="o"> vtkObjectBase*</param>
        public static vtkOSPRayActorNode SafeDownCast(vtkObjectBase o)
        {
            uint MRErr = 0;
            uint MRtypeIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // A null argument is sent as a zero handle; the first ref value is named MRErr here
            // but fills the same slot that MRVresult fills elsewhere.
            IntPtr MRhardRefCppPeer = vtkOSPRayActorNode_SafeDownCast_14((((object)o) == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref MRErr, ref MRtypeIndex, ref rawRefCount);
            vtkOSPRayActorNode ret = null;
            // A zero pointer back from the native cast leaves the result null, so callers test for
            // null rather than catching an exception.
            if (IntPtr.Zero != MRhardRefCppPeer)
            {
                bool newObj;
                ret = (vtkOSPRayActorNode)Methods.CreateWrappedObject(MRErr, MRtypeIndex, rawRefCount, MRhardRefCppPeer, true, out newObj);
                if (newObj)
                {
                    // As with the key accessors, only a newly made wrapper registers a reference.
                    ret.Register(null);
                }
            }
            return ret;
        }
        /// <param name="value"> int </param>
        /// <param name="arg1"> vtkActor*</param>
        public static void SetEnableScaling(int value, vtkActor arg1)
        {
            // The value goes over as a plain int and is stored against the actor passed in, not
            // against any node instance.
            vtkOSPRayActorNode_SetEnableScaling_15(value, (((object)arg1) == null) ? new HandleRef(null, IntPtr.Zero) : arg1.GetCppThis());
        }
        /// <param name="value"> double </param>
        /// <param name="arg1"> vtkProperty*</param>
        public static void SetLuminosity(double value, vtkProperty arg1)
        {
            // Static like SetEnableScaling: it writes to the given property, so GetLuminosity on
            // the same property is the matching read.
            vtkOSPRayActorNode_SetLuminosity_16(value, (((object)arg1) == null) ? new HandleRef(null, IntPtr.Zero) : arg1.GetCppThis());
        }
        /// <param name="scaleArrayName"> char*</param>
        /// <param name="arg1"> vtkActor*</param>
        public static void SetScaleArrayName(string scaleArrayName, vtkActor arg1)
        {
            // The name is marshalled as UTF-8; a null string reaches the native side as a null
            // pointer.
            vtkOSPRayActorNode_SetScaleArrayName_17(scaleArrayName, (((object)arg1) == null) ? new HandleRef(null, IntPtr.Zero) : arg1.GetCppThis());
        }
        /// <param name="scaleFunction"> vtkPiecewiseFunction*</param>
        /// <param name="arg1"> vtkActor*</param>
        public static void SetScaleFunction(vtkPiecewiseFunction scaleFunction, vtkActor arg1)
        {
            // Each argument is null-checked on its own, so either may go over as a zero handle
            // independently of the other.
            vtkOSPRayActorNode_SetScaleFunction_18((((object)scaleFunction) == null) ? new HandleRef(null, IntPtr.Zero) : scaleFunction.GetCppThis(), (((object)arg1) == null) ? new HandleRef(null, IntPtr.Zero) : arg1.GetCppThis());
        }
        /// <summary>
        /// Must match this class's namespace and name exactly, since the static constructor
        /// resolves it with Type.GetType.
        /// </summary>
        public const string MRFullTypeName = ("Kitware.VTK.vtkOSPRayActorNode");
        /// <summary>
        /// Used as the key under which the static constructor registers this class with Methods.
        /// </summary>
        public static readonly string MRClassNameKey = ("class vtkOSPRayActorNode");
        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// registration is in place before any call above.
        /// </summary>
        static vtkOSPRayActorNode()
        {
            // Type.GetType with a namespace-qualified name searches the calling assembly, which is
            // where this class is declared, so it resolves; if the name did not match, null would
            // be registered.
            Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }
        /// <summary>
        /// Every import uses the Cdecl calling convention, and each EntryPoint must name the export
        /// in the unmanaged library exactly, or the first call throws EntryPointNotFoundException.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_New", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr vtkOSPRayActorNode_New(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        /// <summary>
        /// The native getter returns the key as a raw pointer, together with the same three ref
        /// values that New fills.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_ENABLE_SCALING_01", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkInformationIntegerKey* */ vtkOSPRayActorNode_ENABLE_SCALING_01(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_GetEnableScaling_02", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int /* int */ vtkOSPRayActorNode_GetEnableScaling_02(HandleRef /* vtkActor* */ arg0);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_GetLuminosity_03", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double /* double */ vtkOSPRayActorNode_GetLuminosity_03(HandleRef /* vtkProperty* */ arg0);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_GetMTime_04", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern ulong /* unsigned long */ vtkOSPRayActorNode_GetMTime_04(HandleRef /* vtkOSPRayActorNode* */ pThis);
        /// <summary>
        /// LPUTF8Str converts the managed string to a UTF-8, null-terminated buffer for the
        /// duration of the call.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_GetNumberOfGenerationsFromBase_05", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long /* vtkIdType */ vtkOSPRayActorNode_GetNumberOfGenerationsFromBase_05(HandleRef /* vtkOSPRayActorNode* */ pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_GetNumberOfGenerationsFromBaseType_06", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long /* vtkIdType */ vtkOSPRayActorNode_GetNumberOfGenerationsFromBaseType_06([MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_IsA_07", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int /* vtkTypeBool */ vtkOSPRayActorNode_IsA_07(HandleRef /* vtkOSPRayActorNode* */ pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_IsTypeOf_08", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int /* vtkTypeBool */ vtkOSPRayActorNode_IsTypeOf_08([MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ type);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_LUMINOSITY_09", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkInformationDoubleKey* */ vtkOSPRayActorNode_LUMINOSITY_09(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        /// <summary>
        /// Unlike the static factory, this import takes the current object's handle first, followed
        /// by the three ref values.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_NewInstance_11", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkOSPRayActorNode* */ vtkOSPRayActorNode_NewInstance_11(HandleRef pThis, ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SCALE_ARRAY_NAME_12", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkInformationStringKey* */ vtkOSPRayActorNode_SCALE_ARRAY_NAME_12(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SCALE_FUNCTION_13", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkInformationObjectBaseKey* */ vtkOSPRayActorNode_SCALE_FUNCTION_13(ref uint MRVresult, ref uint MRtypeIndex, ref uint rawRefCount);
        /// <summary>
        /// The pointer returned is null when the native cast does not match, which the wrapper
        /// above turns into a null result.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SafeDownCast_14", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr /* vtkOSPRayActorNode* */ vtkOSPRayActorNode_SafeDownCast_14(HandleRef /* vtkObjectBase* */ o, ref uint MRErr, ref uint MRtypeIndex, ref uint rawRefCount);
        /// <summary>
        /// Both setters return void, so there is no native status for the wrappers above to check.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SetEnableScaling_15", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayActorNode_SetEnableScaling_15(int /* int */ value, HandleRef /* vtkActor* */ arg1);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SetLuminosity_16", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayActorNode_SetLuminosity_16(double /* double */ value, HandleRef /* vtkProperty* */ arg1);
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SetScaleArrayName_17", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayActorNode_SetScaleArrayName_17([MarshalAs(UnmanagedType.LPUTF8Str)] string /* const char* */ scaleArrayName, HandleRef /* vtkActor* */ arg1);
        /// <summary>
        /// The function pointer for the scale function and the actor handle are passed in that
        /// order, matching SetScaleFunction's arguments.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint = "vtkOSPRayActorNode_SetScaleFunction_18", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayActorNode_SetScaleFunction_18(HandleRef /* vtkPiecewiseFunction* */ scaleFunction, HandleRef /* vtkActor* */ arg1);
    }
}
