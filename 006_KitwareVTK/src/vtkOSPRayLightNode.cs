namespace Kitware.VTK
{
    /**
     * @class vtkOSPRayLightNode
     * @brief links vtkLights to OSPRay
    */
    public class vtkOSPRayLightNode : vtkLightNode
    {
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayLightNode";
        /// <summary>
        /// This key must match the name used by the native side, otherwise RegisterType maps the
        /// wrong class and returned pointers get a base-class wrapper.
        /// </summary>
        public static new readonly string MRClassNameKey = "class vtkOSPRayLightNode";
        /// <summary>
        /// Registers this wrapper type with the runtime.
        /// </summary>
        static vtkOSPRayLightNode() {
          // Registration maps the native class name key to this managed type so the runtime can
          // pick this wrapper class when native code returns a vtkOSPRayLightNode pointer.
          Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
        }

        /// <summary>
        /// Every entry point uses the Cdecl convention; changing it would unbalance the stack on
        /// each call into the native library.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayLightNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_GetIsAmbient_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayLightNode_GetIsAmbient_01(System.Runtime.InteropServices.HandleRef arg0);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_GetLightScale_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double vtkOSPRayLightNode_GetLightScale_02();

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_GetNumberOfGenerationsFromBase_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayLightNode_GetNumberOfGenerationsFromBase_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_GetNumberOfGenerationsFromBaseType_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayLightNode_GetNumberOfGenerationsFromBaseType_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_GetRadius_05", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern double vtkOSPRayLightNode_GetRadius_05(System.Runtime.InteropServices.HandleRef arg0);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_IS_AMBIENT_06", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayLightNode_IS_AMBIENT_06(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_IsA_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayLightNode_IsA_07(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_IsTypeOf_08", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayLightNode_IsTypeOf_08([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_NewInstance_10", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayLightNode_NewInstance_10(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_RADIUS_11", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayLightNode_RADIUS_11(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_Render_12", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayLightNode_Render_12(System.Runtime.InteropServices.HandleRef pThis, byte prepass);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_SafeDownCast_13", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayLightNode_SafeDownCast_13(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// Argument order here, value first then light handle, must stay matched to the native
        /// export.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_SetIsAmbient_14", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayLightNode_SetIsAmbient_14(int arg0, System.Runtime.InteropServices.HandleRef arg1);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_SetLightScale_15", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayLightNode_SetLightScale_15(double s);

        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayLightNode_SetRadius_16", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayLightNode_SetRadius_16(double arg0, System.Runtime.InteropServices.HandleRef arg1);

        /// <summary>
        /// Internal constructor to wrap an already existing object.
        /// </summary>
        /// <remarks>
        /// This method is used internally by the MRDN system to
        /// create a managed wrapper around an existing unmanaged object.<br />.
        /// You should not call this method directly from your code.
        /// To create a .NET wrapped object from an existing unmanaged object,
        /// use the <see cref="Kitware.VTK.vtkObject.SafeDownCast" /> method.<br />
        /// <br />
        /// Also, normal constructor behavior is to allocate an unmanaged object
        /// and bind it to the managed object.
        /// This constructor skips that behavior.
        /// </remarks>
        /// <param name="rawCppThis">a pointer to an existing allocated unmanaged C++ object that this wrapper is to point to.</param>
        /// <param name="callDisposalMethod">not used.  present for internal overloading.</param>
        /// <param name="strong">specifies whether to apply a python higher level strong reference to the object, if applicable.</param>
        public vtkOSPRayLightNode(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) {
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.New</c>.<br />
        /// <br />
        /// Create an instance of vtkOSPRayLightNode object.
        /// </summary>
        /// <remarks>
        /// Allows another .NET object to create an instance of this object.<br />
        /// You should not call the method directly from your code.<br />
        /// Use the <see cref="Kitware.VTK.vtkObject.NewInstance" /> method instead.<br />
        /// Create a new instance of vtkObject.
        /// </remarks>
        /// <returns>an instance of the object.</returns>
        public static new vtkOSPRayLightNode New() {
            vtkOSPRayLightNode ret = null;
            uint mteReturnStatus = 0;
            // The index starts at uint.MaxValue and status and count at zero so that values the
            // native call leaves unset stay distinguishable from real results.
            uint mteReturnIndex = uint.MaxValue;
            uint mteReturnCount = 0;
            System.IntPtr retVal = vtkOSPRayLightNode_New(ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
            // A zero pointer from native creation leaves ret as null, so callers must check for
            // null rather than expect an exception.
            if (System.IntPtr.Zero != retVal) {
                  bool strong;
                  // New and NewInstance skip the Register step that IS_AMBIENT, RADIUS and
                  // SafeDownCast perform, so the wrapper takes ownership of the reference the
                  // native creation already holds; adding Register here would raise the count by
                  // one extra.
                  ret = (vtkOSPRayLightNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteReturnStatus, mteReturnIndex, mteReturnCount, retVal, true, out strong);
            }
            return ret;
        }

        /// <summary>
        /// Creates a new unmanaged object and binds this wrapper to it.
        /// </summary>
        /// <remarks>
        /// This constructor is used internally by the MRDN system to
        /// create a new unmanaged C++ VTK object and a managed C# wrapper object
        /// that is bound to the unmanaged object.<br />.
        /// You should not call the constructor directly from your code.
        /// To create a .NET wrapped object, use the
        /// <see cref="Kitware.VTK.vtkOSPRayLightNode.New" /> function.<br />.
        /// You only need this constructor if you are adding new functionality to the wrapped library.
        /// </remarks>
        public vtkOSPRayLightNode() : base(System.IntPtr.Zero, false, false) {
        uint mteReturnStatus = 0;
        uint mteReturnIndex = uint.MaxValue;
        uint mteReturnCount = 0;
        System.IntPtr newObjVal = vtkOSPRayLightNode_New(ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
        // The wrapper takes a strong reference only when the native call reports a nonzero status
        // and a reference count of at least 2, meaning other native owners already hold the
        // object; a freshly created object with count 1 is held without the extra strong flag.
        SetCppThis(newObjVal, true, (mteReturnStatus != 0 && mteReturnCount >= 2) ? true : false);
        }

        /// <summary>
        /// Protected dispose method.
        /// </summary>
        /// <remarks>
        /// See the Dispose pattern for additional information.<br />
        /// Reference: https://docs.microsoft.com/en-us/dotnet/standard/garbage-collection/implementing-dispose.
        /// </remarks>
        /// <param name="disposing">Indicates the call is from within the Dispose method, finalizer, or code that detected re-entrancy.</param>
        protected override void Dispose(bool disposing) {
            // No resources of its own to release; disposal of the native object is left entirely
            // to the base class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.GetIsAmbient</c> (01).<br />
        /// <br />
        /// returns if light is 'ambient'
        /// </summary>
        /// <param name="arg0">a parameter of type <see cref="Kitware.VTK.vtkLight" />.</param>
        /// <returns>the return value of type <c>int</c>.</returns>
        public static int GetIsAmbient(Kitware.VTK.vtkLight arg0) {
            int ret;
            // A null light is sent as a zero handle, so the native getter decides the result for a
            // missing light; the managed side does not throw.
            ret = vtkOSPRayLightNode_GetIsAmbient_01(((object)arg0) == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : arg0.GetCppThis());
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.GetLightScale</c> (02).<br />
        /// <br />
        /// scaling factor for light colormap
        /// </summary>
        /// <returns>the return value of type <c>double</c>.</returns>
        public static double GetLightScale() {
            double ret;
            // Reads the single shared scale that SetLightScale writes; there is no per-node value.
            ret = vtkOSPRayLightNode_GetLightScale_02();
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.GetNumberOfGenerationsFromBase</c> (03).<br />
        /// <br />
        /// Given a the name of a base class of this class type, return the distance of inheritance between this class type and the named class (how many generations of inheritance are there between this class and the named class).  If the named class is not in this class's inheritance tree, return a negative value.  Valid values include the names of all classes in this class's inheritance tree, not just immediate superclasses.
        /// </summary>
        /// <param name="type">a parameter of type <c>char</c>.</param>
        /// <returns>the return value of type <c>long</c>.</returns>
        public override long GetNumberOfGenerationsFromBase(string type) {
            long ret;
            // A negative result means the named class is not an ancestor; zero means the name is
            // this class itself.
            ret = vtkOSPRayLightNode_GetNumberOfGenerationsFromBase_03(GetCppThis(), type);
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.GetNumberOfGenerationsFromBaseType</c> (04).<br />
        /// <br />
        /// Given a the name of a base class of this class type, return the distance of inheritance between this class type and the named class (how many generations of inheritance are there between this class and the named class).  If the named class is not in this class's inheritance tree, return a negative value.  Valid values include the names of all classes in this class's inheritance tree, not just immediate superclasses.
        /// </summary>
        /// <param name="type">a parameter of type <c>char</c>.</param>
        /// <returns>the return value of type <c>long</c>.</returns>
        public static long GetNumberOfGenerationsFromBaseType(string type) {
            long ret;
            // Static form of the generation count, answered for this class type without needing an
            // instance.
            ret = vtkOSPRayLightNode_GetNumberOfGenerationsFromBaseType_04(type);
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.GetRadius</c> (05).<br />
        /// <br />
        /// size of spherical or disk lights
        /// </summary>
        /// <param name="arg0">a parameter of type <see cref="Kitware.VTK.vtkLight" />.</param>
        /// <returns>the return value of type <c>double</c>.</returns>
        public static double GetRadius(Kitware.VTK.vtkLight arg0) {
            double ret;
            // Same null handling as GetIsAmbient: a null light becomes a zero handle passed
            // straight to the native getter.
            ret = vtkOSPRayLightNode_GetRadius_05(((object)arg0) == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : arg0.GetCppThis());
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.IS_AMBIENT</c> (06).
        /// </summary>
        /// <returns>the return value of type <see cref="Kitware.VTK.vtkInformationIntegerKey" />.</returns>
        public static Kitware.VTK.vtkInformationIntegerKey IS_AMBIENT() {
            // IS_AMBIENT returns a shared key object; a null result means the native side gave no
            // key.
            Kitware.VTK.vtkInformationIntegerKey ret = null;
            uint mteReturnStatus = 0;
            uint mteReturnIndex = uint.MaxValue;
            uint mteReturnCount = 0;
            System.IntPtr retVal = vtkOSPRayLightNode_IS_AMBIENT_06(ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
            if (System.IntPtr.Zero != retVal) {
                  bool strong;
                  ret = (Kitware.VTK.vtkInformationIntegerKey)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteReturnStatus, mteReturnIndex, mteReturnCount, retVal, true, out strong);
                  // When the runtime reports a strong wrapper, Register(null) adds a native
                  // reference so the returned key stays alive while the managed wrapper exists;
                  // removing this call lets the native side release the key under the wrapper.
                  if (strong) {
                        ret.Register(null);
                  }
            }
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.IsA</c> (07).<br />
        /// <br />
        /// Return 1 if this class type is the same type of (or a subclass of) the named class. Returns 0 otherwise. This method works in combination with vtkTypeMacro found in vtkSetGet.h.
        /// </summary>
        /// <param name="type">a parameter of type <c>char</c>.</param>
        /// <returns>the return value of type <c>int</c>.</returns>
        public override int IsA(string type) {
            int ret;
            // Returns 1 for this class or any ancestor name, 0 otherwise, so callers should
            // compare with nonzero rather than expect a bool.
            ret = vtkOSPRayLightNode_IsA_07(GetCppThis(), type);
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.IsTypeOf</c> (08).<br />
        /// <br />
        /// Return 1 if this class type is the same type of (or a subclass of) the named class. Returns 0 otherwise. This method works in combination with vtkTypeMacro found in vtkSetGet.h.
        /// </summary>
        /// <param name="type">a parameter of type <c>char</c>.</param>
        /// <returns>the return value of type <c>int</c>.</returns>
        public static int IsTypeOf(string type) {
            int ret;
            ret = vtkOSPRayLightNode_IsTypeOf_08(type);
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.NewInstance</c> (10).<br />
        /// <br />
        /// Create an instance of vtkOSPRayLightNode object.
        /// </summary>
        /// <returns>the return value of type <see cref="Kitware.VTK.vtkOSPRayLightNode" />.</returns>
        public new vtkOSPRayLightNode NewInstance() {
            vtkOSPRayLightNode ret = null;
            uint mteReturnStatus = 0;
            uint mteReturnIndex = uint.MaxValue;
            uint mteReturnCount = 0;
            // The new instance is created from this object's native type, so a subclass object
            // yields an instance of that subclass.
            System.IntPtr retVal = vtkOSPRayLightNode_NewInstance_10(GetCppThis(), ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
            if (System.IntPtr.Zero != retVal) {
                  bool strong;
                  ret = (vtkOSPRayLightNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteReturnStatus, mteReturnIndex, mteReturnCount, retVal, true, out strong);
            }
            return ret;
        }

        ///<summary>For internal use only.</summary>
        public static Kitware.VTK.vtkInformationDoubleKey RADIUS() {
            // RADIUS returns the shared key under which a light's radius is stored; null when the
            // native side gives none.
            Kitware.VTK.vtkInformationDoubleKey ret = null;
            uint mteReturnStatus = 0;
            uint mteReturnIndex = uint.MaxValue;
            uint mteReturnCount = 0;
            System.IntPtr retVal = vtkOSPRayLightNode_RADIUS_11(ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
            if (System.IntPtr.Zero != retVal) {
                  bool strong;
                  ret = (Kitware.VTK.vtkInformationDoubleKey)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteReturnStatus, mteReturnIndex, mteReturnCount, retVal, true, out strong);
                  if (strong) {
                        ret.Register(null);
                  }
            }
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.Render</c> (12).<br />
        /// <br />
        /// translate vtklight to ospray light.
        /// </summary>
        /// <param name="prepass">a parameter of type <c>bool</c>.</param>
        public override void Render(bool prepass) {
            // The bool is marshalled as a single byte, 1 for true and 0 for false, to match the
            // byte parameter declared on the native entry point.
            vtkOSPRayLightNode_Render_12(GetCppThis(), (byte)(prepass ? 1 : 0));
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.SafeDownCast</c> (13).<br />
        /// <br />
        /// Standard VTK type and error macros.
        /// </summary>
        /// <param name="o">a parameter of type <see cref="Kitware.VTK.vtkObjectBase" />.</param>
        /// <returns>the return value of type <see cref="Kitware.VTK.vtkOSPRayLightNode" />.</returns>
        public static new vtkOSPRayLightNode SafeDownCast(Kitware.VTK.vtkObjectBase o) {
            vtkOSPRayLightNode ret = null;
            uint mteReturnStatus = 0;
            uint mteReturnIndex = uint.MaxValue;
            uint mteReturnCount = 0;
            // A null argument is passed as a zero handle rather than dereferenced, so
            // SafeDownCast(null) reaches the native cast and, when that returns zero, yields null
            // instead of throwing.
            System.IntPtr retVal = vtkOSPRayLightNode_SafeDownCast_13(((object)o) == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : o.GetCppThis(), ref mteReturnStatus, ref mteReturnIndex, ref mteReturnCount);
            if (System.IntPtr.Zero != retVal) {
                  bool strong;
                  ret = (vtkOSPRayLightNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteReturnStatus, mteReturnIndex, mteReturnCount, retVal, true, out strong);
                  // SafeDownCast returns an existing object owned elsewhere, so a strong wrapper
                  // registers its own reference before being handed out.
                  if (strong) {
                        ret.Register(null);
                  }
            }
            return ret;
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.SetIsAmbient</c> (14).<br />
        /// <br />
        /// turn on or off ambient light
        /// </summary>
        /// <param name="arg0">a parameter of type <c>int</c>.</param>
        /// <param name="arg1">a parameter of type <see cref="Kitware.VTK.vtkLight" />.</param>
        public static void SetIsAmbient(int arg0, Kitware.VTK.vtkLight arg1) {
            int mteInArg0 = arg0;
            // IsAmbient is stored on the light itself rather than on this node, which is why this
            // setter is static and takes the target light as its second argument.
            vtkOSPRayLightNode_SetIsAmbient_14(mteInArg0, ((object)arg1) == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : arg1.GetCppThis());
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.SetLightScale</c> (15).<br />
        /// <br />
        /// scaling factor for light colormap
        /// </summary>
        /// <param name="s">a parameter of type <c>double</c>.</param>
        public static void SetLightScale(double s) {
            double mteInS = s;
            // The light scale is process-wide, since it takes no object handle: changing it
            // affects every light converted afterwards, not just one node.
            vtkOSPRayLightNode_SetLightScale_15(mteInS);
        }

        /// <summary>
        /// Wrapper for the unmanaged method <c>vtkOSPRayLightNode.SetRadius</c> (16).<br />
        /// <br />
        /// size of spherical or disk lights
        /// </summary>
        /// <param name="arg0">a parameter of type <c>double</c>.</param>
        /// <param name="arg1">a parameter of type <see cref="Kitware.VTK.vtkLight" />.</param>
        public static void SetRadius(double arg0, Kitware.VTK.vtkLight arg1) {
            double mteInArg0 = arg0;
            // The radius is written to the given light, not to this node; a null light is passed
            // as a zero handle.
            vtkOSPRayLightNode_SetRadius_16(mteInArg0, ((object)arg1) == null ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : arg1.GetCppThis());
        }


    }
}
