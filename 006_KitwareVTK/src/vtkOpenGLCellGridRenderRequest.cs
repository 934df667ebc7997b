/*
 * Wraps a native render-request object so managed code can drive it through platform invoke into
 * the unmanaged RenderingCellGrid library. A static constructor registers the managed type with
 * the mummy runtime, and instances then come from New, NewInstance, SafeDownCast or the public
 * constructor. Each of these passes a native pointer to the wrapper machinery. Each property
 * getter and setter forwards to one exported native function through the handle from GetCppThis,
 * so all state lives on the native side rather than in managed fields. Object-valued getters
 * rebuild a managed wrapper for the returned pointer and return null when the native side returns
 * a zero pointer.
 */
namespace Kitware.VTK {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Managed proxy for one native object. It holds no managed fields beyond what the base class
    /// keeps, so every read and write crosses into native code.
    /// </summary>
    public class vtkOpenGLCellGridRenderRequest : vtkCellGridQuery {
        
        /// <summary>
        /// Assembly-qualified-free type name that the static constructor resolves with Type.GetType
        /// to register this class. It must match the namespace and class name exactly, or
        /// registration receives a null Type.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOpenGLCellGridRenderRequest";
        /// <summary>
        /// Key under which the static constructor registers this type with the mummy runtime. The
        /// new modifier hides the base class field of the same name, so each wrapper class keeps
        /// its own key.
        /// </summary>
        new public static readonly string MRClassNameKey;
        
        /// <summary>
        /// Creates a native instance. The three ref values are filled in by the native side and
        /// later handed unchanged to CreateWrappedObject or SetCppThis.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_New", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Native teardown entry used by FinalizeWrapper. It receives only the instance handle.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_Finalize_01", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_Finalize_01(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Object-returning natives like this one report the same three ref values as the
        /// constructor entry, so the caller can wrap the returned pointer correctly.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetActor_02", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_GetActor_02(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// The native flag travels as a byte. The managed wrapper maps it to and from bool, reading
        /// any nonzero value as true.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetIsReleasingResources_03", CallingConvention=CallingConvention.Cdecl)]
        internal static extern byte vtkOpenGLCellGridRenderRequest_GetIsReleasingResources_03(System.Runtime.InteropServices.HandleRef pThis);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetMapper_04", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_GetMapper_04(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// The type name is marshalled as a UTF-8 C string because of the LPUTF8Str attribute. The
        /// count itself is computed entirely on the native side.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBase_05", CallingConvention=CallingConvention.Cdecl)]
        internal static extern long vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBase_05(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static form of the generations query. It takes no instance handle, so it can be called
        /// without an object.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBaseType_06", CallingConvention=CallingConvention.Cdecl)]
        internal static extern long vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBaseType_06([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetRenderer_07", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_GetRenderer_07(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Reads the shape selection as a signed byte. The managed wrapper returns it unchanged.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetShapesToDraw_08", CallingConvention=CallingConvention.Cdecl)]
        internal static extern sbyte vtkOpenGLCellGridRenderRequest_GetShapesToDraw_08(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Upper bound reported by the native side for the shape selection. It is read per instance
        /// rather than being a managed constant.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetShapesToDrawMaxValue_09", CallingConvention=CallingConvention.Cdecl)]
        internal static extern sbyte vtkOpenGLCellGridRenderRequest_GetShapesToDrawMaxValue_09(System.Runtime.InteropServices.HandleRef pThis);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetShapesToDrawMinValue_10", CallingConvention=CallingConvention.Cdecl)]
        internal static extern sbyte vtkOpenGLCellGridRenderRequest_GetShapesToDrawMinValue_10(System.Runtime.InteropServices.HandleRef pThis);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_GetWindow_11", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_GetWindow_11(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Resets the native request. What is reset is decided natively.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_Initialize_12", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_Initialize_12(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Returns an int rather than a bool, and the managed IsA passes that int straight through.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_IsA_13", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkOpenGLCellGridRenderRequest_IsA_13(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_IsTypeOf_14", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkOpenGLCellGridRenderRequest_IsTypeOf_14([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_NewInstance_16", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_NewInstance_16(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Takes a plain HandleRef rather than pThis because the object being cast may be null. In
        /// that case the caller passes a default HandleRef.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SafeDownCast_17", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOpenGLCellGridRenderRequest_SafeDownCast_17(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Setters that take objects receive the argument's native handle. A default HandleRef
        /// stands in when the managed argument is null.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetActor_18", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetActor_18(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef actor);
        
        /// <summary>
        /// Receives the flag as a byte that SetIsReleasingResources restricts to 0 or 1.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetIsReleasingResources_19", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetIsReleasingResources_19(System.Runtime.InteropServices.HandleRef pThis, byte _arg);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetMapper_20", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetMapper_20(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef mapper);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetRenderer_21", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetRenderer_21(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef renderer);
        
        /// <summary>
        /// Stores the shape selection unchanged. Any range check against the min and max values
        /// happens, if at all, on the native side.
        /// </summary>
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetShapesToDraw_22", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetShapesToDraw_22(System.Runtime.InteropServices.HandleRef pThis, sbyte _arg);
        
        [DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", EntryPoint="vtkOpenGLCellGridRenderRequest_SetWindow_23", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkOpenGLCellGridRenderRequest_SetWindow_23(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef window);
        
        /// <summary>
        /// Runs once before the type is first used. It registers the class so the mummy runtime can
        /// map a native class name to this managed type when wrapping pointers.
        /// </summary>
        static vtkOpenGLCellGridRenderRequest() {
            MRClassNameKey = "class vtkOpenGLCellGridRenderRequest";
            // Registration ties the executing assembly, the class-name key and the resolved Type
            // together. Getters elsewhere rely on this mapping when CreateWrappedObject builds
            // wrappers of the right managed class.
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
        }
        
        /// <summary>
        /// Adopts an existing native pointer. The ownership flags are passed to the base class
        /// unchanged, which is how CreateWrappedObject can build wrappers around pointers it
        /// already holds.
        /// </summary>
        public vtkOpenGLCellGridRenderRequest(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong) {
        }
        
        /// <summary>
        /// Factory path for new instances. It returns null when the native constructor yields a
        /// zero pointer, and it hides the base class New so the result is typed as this class.
        /// </summary>
        new public static vtkOpenGLCellGridRenderRequest New() {
            vtkOpenGLCellGridRenderRequest ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            // The status, index and reference-count values written here describe the new native
            // object to the wrapper runtime.
            System.IntPtr newCppInst = vtkOpenGLCellGridRenderRequest_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newCppInst)) {
                bool callDispose;
                // The out flag from CreateWrappedObject is received but not acted on here, unlike
                // the object getters, which call Register when it is set.
                ret = ((vtkOpenGLCellGridRenderRequest)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newCppInst, true, out callDispose)));
            }
            return ret;
        }
        
        /// <summary>
        /// Base is first given a zero pointer with no ownership, and the real native object is
        /// attached afterwards with SetCppThis. This lets the constructor run the native call
        /// before the base class holds a pointer.
        /// </summary>
        public vtkOpenGLCellGridRenderRequest() : 
                base(System.IntPtr.Zero, false, false) {
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr newCppInst = vtkOpenGLCellGridRenderRequest_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // Ownership is handed to the wrapper with true. The third argument is true only when
            // the native call reported a nonzero status and a reference count of at least 2. For
            // example, status 1 with count 2 gives true, while status 0 or count 1 gives false.
            base.SetCppThis(newCppInst, true, ((mteStatus != 0) 
                            && (rawRefCount >= 2)));
        }
        
        /// <summary>
        /// Adds nothing beyond the base disposal. Releasing the native side goes through the base
        /// class and FinalizeWrapper.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Sends the current native handle to the native teardown entry. Calling it after the
        /// pointer has been cleared passes whatever handle GetCppThis then returns.
        /// </summary>
        public override void FinalizeWrapper() {
            vtkOpenGLCellGridRenderRequest_Finalize_01(this.GetCppThis());
        }
        
        /// <summary>
        /// Returns the actor set on the native request, or null when none is set.
        /// </summary>
        public virtual vtkActor GetActor() {
            vtkActor ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            // The native call reports whether the pointer already has a managed wrapper and its
            // reference count, so CreateWrappedObject can reuse or create one.
            System.IntPtr tmpValue = vtkOpenGLCellGridRenderRequest_GetActor_02(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != tmpValue)) {
                bool callDisposeAfter;
                // The true argument asks the runtime to take ownership of the wrapper it returns.
                ret = ((vtkActor)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpValue, true, out callDisposeAfter)));
                // When the runtime reports that a dispose will follow, Register(null) adds a
                // native reference first, so the returned wrapper keeps the object alive.
                if (callDisposeAfter) {
                    ret.Register(null);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Bool view of the native byte flag.
        /// </summary>
        public virtual bool GetIsReleasingResources() {
            // Compares against 0 instead of casting, so any nonzero byte from native code reads as
            // true.
            bool ret = (0 != vtkOpenGLCellGridRenderRequest_GetIsReleasingResources_03(this.GetCppThis()));
            return ret;
        }
        
        /// <summary>
        /// Same wrapping pattern as GetActor, but the result is cast to the OpenGL cell-grid mapper
        /// wrapper type. The cast throws if the runtime builds a wrapper of an unrelated class.
        /// </summary>
        public virtual vtkOpenGLCellGridMapper GetMapper() {
            vtkOpenGLCellGridMapper ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpValue = vtkOpenGLCellGridRenderRequest_GetMapper_04(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != tmpValue)) {
                bool callDisposeAfter;
                ret = ((vtkOpenGLCellGridMapper)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpValue, true, out callDisposeAfter)));
                if (callDisposeAfter) {
                    ret.Register(null);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Overrides the base query so the count is measured from this class's native type.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type) {
            long ret = vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBase_05(this.GetCppThis(), type);
            return ret;
        }
        
        /// <summary>
        /// Static variant that needs no instance. The new modifier hides the base static of the
        /// same signature.
        /// </summary>
        new public static long GetNumberOfGenerationsFromBaseType(string type) {
            long ret = vtkOpenGLCellGridRenderRequest_GetNumberOfGenerationsFromBaseType_06(type);
            return ret;
        }
        
        /// <summary>
        /// Returns the renderer held by the native request, or null. It uses the same
        /// Register-on-dispose rule as the other object getters.
        /// </summary>
        public virtual vtkRenderer GetRenderer() {
            vtkRenderer ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpValue = vtkOpenGLCellGridRenderRequest_GetRenderer_07(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != tmpValue)) {
                bool callDisposeAfter;
                ret = ((vtkRenderer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpValue, true, out callDisposeAfter)));
                if (callDisposeAfter) {
                    ret.Register(null);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Raw signed-byte shape selection. It is not converted to RenderableGeometry here.
        /// </summary>
        public virtual sbyte GetShapesToDraw() {
            sbyte ret = vtkOpenGLCellGridRenderRequest_GetShapesToDraw_08(this.GetCppThis());
            return ret;
        }
        
        /// <summary>
        /// Pairs with GetShapesToDrawMinValue to give the range reported natively for
        /// SetShapesToDraw.
        /// </summary>
        public virtual sbyte GetShapesToDrawMaxValue() {
            sbyte ret = vtkOpenGLCellGridRenderRequest_GetShapesToDrawMaxValue_09(this.GetCppThis());
            return ret;
        }
        
        public virtual sbyte GetShapesToDrawMinValue() {
            sbyte ret = vtkOpenGLCellGridRenderRequest_GetShapesToDrawMinValue_10(this.GetCppThis());
            return ret;
        }
        
        /// <summary>
        /// Returns the window held by the native request wrapped as the general vtkWindow type, or
        /// null.
        /// </summary>
        public virtual vtkWindow GetWindow() {
            vtkWindow ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr tmpValue = vtkOpenGLCellGridRenderRequest_GetWindow_11(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != tmpValue)) {
                bool callDisposeAfter;
                ret = ((vtkWindow)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, tmpValue, true, out callDisposeAfter)));
                if (callDisposeAfter) {
                    ret.Register(null);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Forwards to the native reset. The override replaces the base call rather than chaining
        /// to it.
        /// </summary>
        public override void Initialize() {
            vtkOpenGLCellGridRenderRequest_Initialize_12(this.GetCppThis());
        }
        
        /// <summary>
        /// Nonzero means the native object is, or derives from, the named class. The name is
        /// marshalled as UTF-8.
        /// </summary>
        public override int IsA(string type) {
            int ret = vtkOpenGLCellGridRenderRequest_IsA_13(this.GetCppThis(), type);
            return ret;
        }
        
        /// <summary>
        /// Class-level check that needs no instance. It hides the base static of the same name.
        /// </summary>
        new public static int IsTypeOf(string type) {
            int ret = vtkOpenGLCellGridRenderRequest_IsTypeOf_14(type);
            return ret;
        }
        
        /// <summary>
        /// Asks the native object to create another object of its own type, then wraps the result.
        /// It returns null when the native side returns a zero pointer.
        /// </summary>
        new public vtkOpenGLCellGridRenderRequest NewInstance() {
            vtkOpenGLCellGridRenderRequest ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            System.IntPtr newCppInst = vtkOpenGLCellGridRenderRequest_NewInstance_16(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newCppInst)) {
                bool callDispose;
                ret = ((vtkOpenGLCellGridRenderRequest)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newCppInst, true, out callDispose)));
            }
            return ret;
        }
        
        /// <summary>
        /// Casts any wrapped object to this type natively. The result is null when o is null or the
        /// native object is of another class.
        /// </summary>
        new public static vtkOpenGLCellGridRenderRequest SafeDownCast(vtkObjectBase o) {
            vtkOpenGLCellGridRenderRequest ret = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = ((uint)(4294967295));
            uint rawRefCount = ((uint)(0));
            // A null argument becomes a default HandleRef, so the native cast receives a null
            // handle instead of the managed code throwing.
            System.IntPtr newCppInst = vtkOpenGLCellGridRenderRequest_SafeDownCast_17(((o == null) 
                            ? default(System.Runtime.InteropServices.HandleRef) : o.GetCppThis()), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newCppInst)) {
                bool callDispose;
                ret = ((vtkOpenGLCellGridRenderRequest)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newCppInst, true, out callDispose)));
                // As in the getters, an extra native reference is taken when the runtime signals a
                // pending dispose, so the returned wrapper keeps the object alive.
                if (callDispose) {
                    ret.Register(null);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Passing null clears the actor on the native side by sending a default handle.
        /// </summary>
        public virtual void SetActor(vtkActor actor) {
            vtkOpenGLCellGridRenderRequest_SetActor_18(this.GetCppThis(), ((actor == null) 
                            ? default(System.Runtime.InteropServices.HandleRef) : actor.GetCppThis()));
        }
        
        /// <summary>
        /// Stores the flag natively. Reading it back goes through GetIsReleasingResources.
        /// </summary>
        public virtual void SetIsReleasingResources(bool _arg) {
            // Maps false to 0 and true to 1, so only these two byte values ever reach native code
            // from this method.
            vtkOpenGLCellGridRenderRequest_SetIsReleasingResources_19(this.GetCppThis(), ((byte)(((_arg == false) 
                            ? 0 : 1))));
        }
        
        /// <summary>
        /// Passing null sends a default handle in place of a mapper.
        /// </summary>
        public virtual void SetMapper(vtkOpenGLCellGridMapper mapper) {
            vtkOpenGLCellGridRenderRequest_SetMapper_20(this.GetCppThis(), ((mapper == null) 
                            ? default(System.Runtime.InteropServices.HandleRef) : mapper.GetCppThis()));
        }
        
        /// <summary>
        /// Passing null sends a default handle in place of a renderer.
        /// </summary>
        public virtual void SetRenderer(vtkRenderer renderer) {
            vtkOpenGLCellGridRenderRequest_SetRenderer_21(this.GetCppThis(), ((renderer == null) 
                            ? default(System.Runtime.InteropServices.HandleRef) : renderer.GetCppThis()));
        }
        
        /// <summary>
        /// The value is sent as given. The managed side does not clamp it to the reported min and
        /// max values.
        /// </summary>
        public virtual void SetShapesToDraw(sbyte _arg) {
            vtkOpenGLCellGridRenderRequest_SetShapesToDraw_22(this.GetCppThis(), _arg);
        }
        
        /// <summary>
        /// Accepts any vtkWindow wrapper. A null window is sent as a default handle.
        /// </summary>
        public virtual void SetWindow(vtkWindow window) {
            vtkOpenGLCellGridRenderRequest_SetWindow_23(this.GetCppThis(), ((window == null) 
                            ? default(System.Runtime.InteropServices.HandleRef) : window.GetCppThis()));
        }
        
        /// <summary>
        /// Bit flags with one bit for each basic geometry kind. The combined members are bitwise
        /// ORs of those bits.
        /// </summary>
        public enum RenderableGeometry {
            
            VERTICES = 1,
            
            EDGES = 2,
            
            FACES = 4,
            
            /// <summary>
            /// Combines EDGES and FACES: 2 | 4 = 6.
            /// </summary>
            SURFACE_WITH_EDGES = 6,
            
            VOLUMES = 8,
            
            /// <summary>
            /// Sets all four basic bits: 1 | 2 | 4 | 8 = 15.
            /// </summary>
            ALL = 15,
        }
    }
}
