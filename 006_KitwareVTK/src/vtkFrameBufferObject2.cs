/*
 * Wraps a native OpenGL2 framebuffer object in a managed class: every instance method takes the
 * native pointer from GetCppThis and hands it, with its arguments unchanged, to a matching Cdecl
 * entry point in the unmanaged rendering library. Methods that return VTK objects share one
 * pattern: status, index and reference-count out-parameters are filled by the native call, and a
 * non-null pointer is turned into a managed wrapper through the mummy runtime. The static
 * constructor registers this type with that runtime before any instance exists. Static members
 * such as Blit and InitializeViewport have no native instance and pass only their arguments.
 */
namespace Kitware.VTK
{
  using System;
  using System.Runtime.InteropServices;

  public class vtkFrameBufferObject2 : vtkFrameBufferObjectBase {

    /// <summary>
    /// Must match this class's namespace-qualified name exactly, because the static constructor
    /// resolves it with Type.GetType, which returns null rather than throwing when the name does
    /// not match.
    /// </summary>
    public new const string MRFullTypeName = "Kitware.VTK.vtkFrameBufferObject2";
    /// <summary>
    /// Assigned once in the static constructor; the key and the resolved managed Type are
    /// registered together, so changing one without the other breaks that pairing.
    /// </summary>
    public new static readonly string MRClassNameKey;

    static vtkFrameBufferObject2()
    {
      MRClassNameKey = "class vtkFrameBufferObject2";
      // Runs once before the first use of the type and passes the executing assembly, the class
      // key and the managed Type to the runtime registry.
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }

    /// <summary>
    /// Wraps an existing native pointer; the two flags go straight to the base class and decide
    /// whether disposal calls back into native code and whether the wrapper holds a strong
    /// reference.
    /// </summary>
    public vtkFrameBufferObject2(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base (rawCppThis, callDisposalMethod, strong) { ; }
    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    /// <summary>
    /// Returns null when the native factory returns a zero pointer; otherwise the runtime builds or
    /// looks up the wrapper from the status, index and reference count the native call reported.
    /// </summary>
    public static new vtkFrameBufferObject2 New()
    {
      vtkFrameBufferObject2 mkrtmp_returnObject = null;
      uint mkrtmp_wrappedStatus = 0;
      // Status 0, index uint.MaxValue and count 0 are only starting values; the native call
      // overwrites them through the ref parameters before they are read.
      uint mkrtmp_wrappedIndex = uint.MaxValue;
      uint mkrtmp_rawRefCount = 0;
      IntPtr mkrtmp_returnCppPtr = vtkFrameBufferObject2_New(ref mkrtmp_wrappedStatus, ref mkrtmp_wrappedIndex, ref mkrtmp_rawRefCount);
      if (IntPtr.Zero != mkrtmp_returnCppPtr)
      {
        bool mkrtmp_couldCast;
        // Unlike GetContext and SafeDownCast, no Register call follows here, so the wrapper keeps
        // only the reference the factory produced.
        mkrtmp_returnObject = (vtkFrameBufferObject2)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mkrtmp_wrappedStatus, mkrtmp_wrappedIndex, mkrtmp_rawRefCount, mkrtmp_returnCppPtr, true, out mkrtmp_couldCast);
      }
      return mkrtmp_returnObject;
    }

    /// <summary>
    /// Starts the base with a zero pointer and no disposal, then attaches the freshly created
    /// native object below, so the base never sees a half-built handle.
    /// </summary>
    public vtkFrameBufferObject2() : base (IntPtr.Zero, false, false)
    {
      uint mkrtmp_wrappingStatus = 0;
      uint mkrtmp_wrappingIndex = uint.MaxValue;
      uint mkrtmp_rawRefCount = 0;
      IntPtr returnCppThis = vtkFrameBufferObject2_New(ref mkrtmp_wrappingStatus, ref mkrtmp_wrappingIndex, ref mkrtmp_rawRefCount);
      // The third argument is true only when the status is non-zero and the reported count is at
      // least 2; for example status 1 with count 2 gives true, while status 0 or count 1 gives
      // false. The ternary-then-compare form reduces to that same condition.
      base.SetCppThis(returnCppThis, true, (((0 != mkrtmp_wrappingStatus) && (2 <= mkrtmp_rawRefCount)) ? (1) : (0)) != 0);
    }

    /// <summary>
    /// Adds nothing to the base cleanup; release of the native object is left entirely to the base
    /// class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_ActivateDrawBuffer_01(HandleRef pThis, uint id);
    /// <summary>
    /// Marked new, so a call made through a vtkFrameBufferObjectBase reference reaches the base
    /// member rather than this wrapper; the same holds for every new member below.
    /// </summary>
    public new void ActivateDrawBuffer(uint id)
    {
      vtkFrameBufferObject2_ActivateDrawBuffer_01(((HandleRef)(this.GetCppThis())), id);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_ActivateDrawBuffers_02(HandleRef pThis, uint n);
    public new void ActivateDrawBuffers(uint n)
    {
      vtkFrameBufferObject2_ActivateDrawBuffers_02(((HandleRef)(this.GetCppThis())), n);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_ActivateDrawBuffers_03(HandleRef pThis, IntPtr ids, int n);
    /// <summary>
    /// The pointer is passed through untouched, so the caller owns the unmanaged array of ids and
    /// must keep at least n entries valid for the duration of the call.
    /// </summary>
    public new void ActivateDrawBuffers(IntPtr ids, int n)
    {
      vtkFrameBufferObject2_ActivateDrawBuffers_03(((HandleRef)(this.GetCppThis())), ids, n);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_ActivateReadBuffer_04(HandleRef pThis, uint id);
    public new void ActivateReadBuffer(uint id)
    {
      vtkFrameBufferObject2_ActivateReadBuffer_04(((HandleRef)(this.GetCppThis())), id);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_AddRenColorAttachment_05(HandleRef pThis, uint mode, uint attId, uint handle);
    /// <summary>
    /// Mode, attachment id and handle are plain unsigned values handed to native code with no range
    /// check on the managed side.
    /// </summary>
    public new void AddRenColorAttachment(uint mode, uint attId, uint handle)
    {
      vtkFrameBufferObject2_AddRenColorAttachment_05(((HandleRef)(this.GetCppThis())), mode, attId, handle);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_AddRenDepthAttachment_06(HandleRef pThis, uint mode, uint handle);
    public new void AddRenDepthAttachment(uint mode, uint handle)
    {
      vtkFrameBufferObject2_AddRenDepthAttachment_06(((HandleRef)(this.GetCppThis())), mode, handle);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_AddTexColorAttachment_07(HandleRef pThis, uint mode, uint attId, uint handle);
    public new void AddTexColorAttachment(uint mode, uint attId, uint handle)
    {
      vtkFrameBufferObject2_AddTexColorAttachment_07(((HandleRef)(this.GetCppThis())), mode, attId, handle);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_AddTexDepthAttachment_08(HandleRef pThis, uint mode, uint handle);
    public new void AddTexDepthAttachment(uint mode, uint handle)
    {
      vtkFrameBufferObject2_AddTexDepthAttachment_08(((HandleRef)(this.GetCppThis())), mode, handle);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_Bind_09(HandleRef pThis, uint mode);
    /// <summary>
    /// The mode value selects the binding on the native side; the matching UnBind takes the same
    /// kind of mode value.
    /// </summary>
    public new void Bind(uint mode)
    {
      vtkFrameBufferObject2_Bind_09(((HandleRef)(this.GetCppThis())), mode);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vtkFrameBufferObject2_Blit_10(IntPtr srcExt, IntPtr destExt, uint bits, uint mapping);
    /// <summary>
    /// Static and instance-free: both extents are raw unmanaged pointers the caller must allocate
    /// and keep alive, and the native integer result is returned unchanged.
    /// </summary>
    public static int Blit(IntPtr srcExt, IntPtr destExt, uint bits, uint mapping)
    {
      int mkrtmp_returnValue = vtkFrameBufferObject2_Blit_10(srcExt, destExt, bits, mapping);
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vtkFrameBufferObject2_CheckFrameBufferStatus_11(HandleRef pThis, uint mode);
    /// <summary>
    /// Returns the native status integer as is; no translation to a managed enum or exception
    /// happens here.
    /// </summary>
    public new int CheckFrameBufferStatus(uint mode)
    {
      int mkrtmp_returnValue = vtkFrameBufferObject2_CheckFrameBufferStatus_11(((HandleRef)(this.GetCppThis())), mode);
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_DeactivateDrawBuffers_12(HandleRef pThis);
    public new void DeactivateDrawBuffers()
    {
      vtkFrameBufferObject2_DeactivateDrawBuffers_12(((HandleRef)(this.GetCppThis())));
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_DeactivateReadBuffer_13(HandleRef pThis);
    public new void DeactivateReadBuffer()
    {
      vtkFrameBufferObject2_DeactivateReadBuffer_13(((HandleRef)(this.GetCppThis())));
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_GetContext_14(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    /// <summary>
    /// A zero native pointer yields null; when the runtime reports that the cast succeeded,
    /// Register(null) takes an extra reference on the returned window, a step New and NewInstance
    /// do not take.
    /// </summary>
    public new vtkRenderWindow GetContext()
    {
      vtkRenderWindow mkrtmp_returnObject = null;
      uint mkrtmp_wrappedStatus = 0;
      uint mkrtmp_wrappedIndex = uint.MaxValue;
      uint mkrtmp_rawRefCount = 0;
      IntPtr mkrtmp_returnCppPtr = vtkFrameBufferObject2_GetContext_14(((HandleRef)(this.GetCppThis())), ref mkrtmp_wrappedStatus, ref mkrtmp_wrappedIndex, ref mkrtmp_rawRefCount);
      if (IntPtr.Zero != mkrtmp_returnCppPtr)
      {
        bool mkrtmp_couldCast;
        mkrtmp_returnObject = (vtkRenderWindow)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mkrtmp_wrappedStatus, mkrtmp_wrappedIndex, mkrtmp_rawRefCount, mkrtmp_returnCppPtr, true, out mkrtmp_couldCast);
        if (mkrtmp_couldCast)
        {
          mkrtmp_returnObject.Register(null);
        }
      }
      return mkrtmp_returnObject;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_GetLastSize_15(HandleRef pThis);
    /// <summary>
    /// Override, so calls through a base reference also reach this native entry point; the returned
    /// pointer refers to native memory the caller does not own.
    /// </summary>
    public override IntPtr GetLastSize()
    {
      IntPtr mkrtmp_returnValue = vtkFrameBufferObject2_GetLastSize_15(((HandleRef)(this.GetCppThis())));
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_GetLastSize_16(HandleRef pThis, ref int width, ref int height);
    /// <summary>
    /// Width and height are written by native code through the ref parameters; their values on
    /// entry are passed in but the method returns nothing else.
    /// </summary>
    public override void GetLastSize(ref int width, ref int height)
    {
      vtkFrameBufferObject2_GetLastSize_16(((HandleRef)(this.GetCppThis())), ref width, ref height);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_GetLastSize_17(HandleRef pThis, IntPtr size);
    /// <summary>
    /// The caller supplies the destination buffer as a raw pointer, which must have room for what
    /// the native side writes.
    /// </summary>
    public override void GetLastSize(IntPtr size)
    {
      vtkFrameBufferObject2_GetLastSize_17(((HandleRef)(this.GetCppThis())), size);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_GetLastSize_18(HandleRef pThis, byte forceUpdate);
    /// <summary>
    /// The bool is converted to a byte, 1 for true and 0 for false, before crossing to native code,
    /// since the import takes a byte.
    /// </summary>
    public IntPtr GetLastSize(bool forceUpdate)
    {
      IntPtr mkrtmp_returnValue = vtkFrameBufferObject2_GetLastSize_18(((HandleRef)(this.GetCppThis())), ((byte)((forceUpdate) ? 1 : 0)));
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_InitializeViewport_19(int width, int height);
    /// <summary>
    /// Static, so it acts without any framebuffer instance and forwards both dimensions directly.
    /// </summary>
    public static void InitializeViewport(int width, int height)
    {
      vtkFrameBufferObject2_InitializeViewport_19(width, height);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vtkFrameBufferObject2_IsA_20(HandleRef pThis, [MarshalAs(UnmanagedType.LPStr)] string type);
    /// <summary>
    /// The string is marshalled as a null-terminated ANSI string; a null string arrives on the
    /// native side as a null pointer.
    /// </summary>
    public override int IsA([MarshalAs(UnmanagedType.LPStr)] string type)
    {
      int mkrtmp_returnValue = vtkFrameBufferObject2_IsA_20(((HandleRef)(this.GetCppThis())), type);
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern byte vtkFrameBufferObject2_IsSupported_21(HandleRef renWin);
    /// <summary>
    /// A null window is sent as a zero HandleRef instead of throwing; a native byte of 0 maps to
    /// false and any other value, such as 1 or 255, maps to true.
    /// </summary>
    public static bool IsSupported(vtkRenderWindow renWin)
    {
      bool mkrtmp_returnValue = (0 == vtkFrameBufferObject2_IsSupported_21(((HandleRef)((((renWin) is null)) ? (new HandleRef(null, IntPtr.Zero)) : (renWin.GetCppThis()))))) ? (false) : (true);
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int vtkFrameBufferObject2_IsTypeOf_22([MarshalAs(UnmanagedType.LPStr)] string type);
    /// <summary>
    /// Static counterpart of IsA that checks the type name without needing an instance.
    /// </summary>
    public new static int IsTypeOf([MarshalAs(UnmanagedType.LPStr)] string type)
    {
      int mkrtmp_returnValue = vtkFrameBufferObject2_IsTypeOf_22(type);
      return mkrtmp_returnValue;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_NewInstance_24(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    /// <summary>
    /// Creates a new native object of the same class as this one; as with New, a zero pointer gives
    /// null and no extra Register call is made.
    /// </summary>
    public new vtkFrameBufferObject2 NewInstance()
    {
      vtkFrameBufferObject2 mkrtmp_returnObject = null;
      uint mkrtmp_wrappedStatus = 0;
      uint mkrtmp_wrappedIndex = uint.MaxValue;
      uint mkrtmp_rawRefCount = 0;
      IntPtr mkrtmp_returnCppPtr = vtkFrameBufferObject2_NewInstance_24(((HandleRef)(this.GetCppThis())), ref mkrtmp_wrappedStatus, ref mkrtmp_wrappedIndex, ref mkrtmp_rawRefCount);
      if (IntPtr.Zero != mkrtmp_returnCppPtr)
      {
        bool mkrtmp_couldCast;
        // The cast to vtkFrameBufferObject2 is unchecked here, so it throws if the runtime hands
        // back a wrapper of another managed type.
        mkrtmp_returnObject = (vtkFrameBufferObject2)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mkrtmp_wrappedStatus, mkrtmp_wrappedIndex, mkrtmp_rawRefCount, mkrtmp_returnCppPtr, true, out mkrtmp_couldCast);
      }
      return mkrtmp_returnObject;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveRenColorAttachment_25(HandleRef pThis, uint mode, uint attId);
    public new void RemoveRenColorAttachment(uint mode, uint attId)
    {
      vtkFrameBufferObject2_RemoveRenColorAttachment_25(((HandleRef)(this.GetCppThis())), mode, attId);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveRenColorAttachments_26(HandleRef pThis, uint mode, uint num);
    /// <summary>
    /// The num parameter is forwarded as is, so how many attachments are removed is decided on the
    /// native side.
    /// </summary>
    public new void RemoveRenColorAttachments(uint mode, uint num)
    {
      vtkFrameBufferObject2_RemoveRenColorAttachments_26(((HandleRef)(this.GetCppThis())), mode, num);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveRenDepthAttachment_27(HandleRef pThis, uint mode);
    public new void RemoveRenDepthAttachment(uint mode)
    {
      vtkFrameBufferObject2_RemoveRenDepthAttachment_27(((HandleRef)(this.GetCppThis())), mode);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveTexColorAttachment_28(HandleRef pThis, uint mode, uint attId);
    public new void RemoveTexColorAttachment(uint mode, uint attId)
    {
      vtkFrameBufferObject2_RemoveTexColorAttachment_28(((HandleRef)(this.GetCppThis())), mode, attId);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveTexColorAttachments_29(HandleRef pThis, uint mode, uint num);
    public new void RemoveTexColorAttachments(uint mode, uint num)
    {
      vtkFrameBufferObject2_RemoveTexColorAttachments_29(((HandleRef)(this.GetCppThis())), mode, num);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RemoveTexDepthAttachment_30(HandleRef pThis, uint mode);
    public new void RemoveTexDepthAttachment(uint mode)
    {
      vtkFrameBufferObject2_RemoveTexDepthAttachment_30(((HandleRef)(this.GetCppThis())), mode);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_RestorePreviousBuffers_31(HandleRef pThis, uint mode);
    /// <summary>
    /// Pairs with SaveCurrentBuffers; the mode is forwarded so the native side can choose which
    /// saved buffers to restore.
    /// </summary>
    public new void RestorePreviousBuffers(uint mode)
    {
      vtkFrameBufferObject2_RestorePreviousBuffers_31(((HandleRef)(this.GetCppThis())), mode);
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr vtkFrameBufferObject2_SafeDownCast_32(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    /// <summary>
    /// A null input is sent as a zero HandleRef, and a zero native result gives null instead of an
    /// exception, so callers must check for null before use.
    /// </summary>
    public new static vtkFrameBufferObject2 SafeDownCast(vtkObjectBase o)
    {
      vtkFrameBufferObject2 mkrtmp_returnObject = null;
      uint mkrtmp_wrappedStatus = 0;
      uint mkrtmp_wrappedIndex = uint.MaxValue;
      uint mkrtmp_rawRefCount = 0;
      // Using the argument's own native pointer means the cast is decided on the native object,
      // not on the managed wrapper's type.
      IntPtr mkrtmp_returnCppPtr = vtkFrameBufferObject2_SafeDownCast_32(((HandleRef)((((o) is null)) ? (new HandleRef(null, IntPtr.Zero)) : (o.GetCppThis()))), ref mkrtmp_wrappedStatus, ref mkrtmp_wrappedIndex, ref mkrtmp_rawRefCount);
      if (IntPtr.Zero != mkrtmp_returnCppPtr)
      {
        bool mkrtmp_couldCast;
        mkrtmp_returnObject = (vtkFrameBufferObject2)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mkrtmp_wrappedStatus, mkrtmp_wrappedIndex, mkrtmp_rawRefCount, mkrtmp_returnCppPtr, true, out mkrtmp_couldCast);
        if (mkrtmp_couldCast)
        {
          // Only when the runtime reports a successful cast is an extra reference taken on the
          // result, matching the handling in GetContext.
          mkrtmp_returnObject.Register(null);
        }
      }
      return mkrtmp_returnObject;
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_SaveCurrentBindings_33(HandleRef pThis);
    public new void SaveCurrentBindings()
    {
      // Stores the current bindings on the native object so they can be put back later through the
      // restore calls.
      vtkFrameBufferObject2_SaveCurrentBindings_33(((HandleRef)(this.GetCppThis())));
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_SaveCurrentBuffers_34(HandleRef pThis);
    public new void SaveCurrentBuffers()
    {
      vtkFrameBufferObject2_SaveCurrentBuffers_34(((HandleRef)(this.GetCppThis())));
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_SetContext_35(HandleRef pThis, HandleRef context);
    public new void SetContext(vtkRenderWindow context)
    {
      // A null window is passed as a zero HandleRef, so clearing the context is done by passing
      // null rather than by a separate method.
      vtkFrameBufferObject2_SetContext_35(((HandleRef)(this.GetCppThis())), ((HandleRef)((((context) is null)) ? (new HandleRef(null, IntPtr.Zero)) : (context.GetCppThis()))));
    }

    [DllImport("Kitware.VTK.vtkRenderingOpenGL2.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void vtkFrameBufferObject2_UnBind_36(HandleRef pThis, uint mode);
    /// <summary>
    /// Takes the same mode value as Bind; passing a different mode than the one used to bind is not
    /// checked here.
    /// </summary>
    public new void UnBind(uint mode)
    {
      vtkFrameBufferObject2_UnBind_36(((HandleRef)(this.GetCppThis())), mode);
    }
  }
}
