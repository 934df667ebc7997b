/*
 * Exposes a native OpenGL cell-grid renderer to .NET by binding each public member to a Cdecl
 * export of the unmanaged RenderingCellGrid library. New, the parameterless constructor and
 * NewInstance all receive status, index and reference-count values from the native call. New and
 * NewInstance hand those values to the mummy runtime to obtain a managed wrapper, while the
 * constructor attaches the pointer to itself. Type queries and Query pass the native pointer
 * through GetCppThis and substitute a zero handle for any null argument. The static constructor
 * registers the class-name key with the managed type in the runtime.
 */
namespace Kitware.VTK
{
/// <summary>
/// OpenGL concrete renderer for cell-grids.
/// </summary>
public class vtkDGOpenGLRenderer : vtkCellGridResponderBase
{
  /// <summary>
  /// Resolved by System.Type.GetType in the static constructor, so it must match this class's
  /// namespace-qualified name exactly.
  /// </summary>
  public new const string MRFullTypeName = "Kitware.VTK.vtkDGOpenGLRenderer";
  public new static readonly string MRClassNameKey = "class vtkDGOpenGLRenderer";
  #region Define vtkObjectBase wrapped abstract methods
  #endregion
  #region Define Object/Value constructors
  /// <summary>
  /// Wraps an existing native pointer without creating one; the two flags are forwarded unchanged
  /// to the base wrapper.
  /// </summary>
  public vtkDGOpenGLRenderer(global::System.IntPtr cppThis, bool callDisposalMethod, bool strong) : base(cppThis, callDisposalMethod, strong)
  {
  }
  #endregion
  #region Define Object "New" methods
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern global::System.IntPtr vtkDGOpenGLRenderer_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  /// <summary>
  /// A zero pointer from the native factory makes this return null rather than throw, so callers
  /// must check the result.
  /// </summary>
  public static new vtkDGOpenGLRenderer New()
  {
    vtkDGOpenGLRenderer ret = null;
    uint mteStatus = 0;
    uint mteIndex = 0xFFFFFFFF;
    uint cxxRefCount = 0;
    global::System.IntPtr mteManagedResult = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_New(ref mteStatus, ref mteIndex, ref cxxRefCount);
    if (global::System.IntPtr.Zero != mteManagedResult)
    {
      {
        bool isHashTableInserted;
        // The trailing true argument and the out flag are passed through to the runtime; unlike
        // SafeDownCast, this path never calls Register, whatever the flag reports.
        ret = (vtkDGOpenGLRenderer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, cxxRefCount, mteManagedResult, true, out isHashTableInserted));
      }
    }
    return ret;
  }
  /// <summary>
  /// Starts the base with a zero pointer and no disposal, then attaches the freshly made native
  /// object through SetCppThis.
  /// </summary>
  public vtkDGOpenGLRenderer() : base(global::System.IntPtr.Zero, false, false)
  {
    uint mteStatus = 0;
    uint mteIndex = 0xFFFFFFFF;
    uint cxxRefCount = 0;
    global::System.IntPtr mteManagedConstructor = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_New(ref mteStatus, ref mteIndex, ref cxxRefCount);
    // The strong flag is true only when status is nonzero and the native count exceeds one. For
    // example, status 1 with count 2 gives true, while status 1 with count 1, or status 0 with any
    // count, gives false.
    SetCppThis(mteManagedConstructor, true, 0 != mteStatus && cxxRefCount > 1);
  }
  #endregion
  #region Define Object destructor
  /// <summary>
  /// Adds nothing of its own; all release work is left to the base class.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    base.Dispose(disposing);
  }
  #endregion
  #region Define overload base type method caller
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern long vtkDGOpenGLRenderer_GetNumberOfGenerationsFromBase_01(global::System.Runtime.InteropServices.HandleRef pThis, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
  /// <summary>
  /// Asks the native object, rather than this managed type, so the answer follows the instance's
  /// actual native class.
  /// </summary>
  public override long GetNumberOfGenerationsFromBase(string type)
  {
    long ret = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_GetNumberOfGenerationsFromBase_01(GetCppThis(), type);
    return ret;
  }
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern long vtkDGOpenGLRenderer_GetNumberOfGenerationsFromBaseType_02([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
  /// <summary>
  /// Static form of the same query, answered for this class without needing an instance.
  /// </summary>
  public static new long GetNumberOfGenerationsFromBaseType(string type)
  {
    long ret = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_GetNumberOfGenerationsFromBaseType_02(type);
    return ret;
  }
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkDGOpenGLRenderer_IsA_03(global::System.Runtime.InteropServices.HandleRef pThis, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
  /// <summary>
  /// The native int result is returned as is rather than converted to bool.
  /// </summary>
  public override int IsA(string type)
  {
    int ret = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_IsA_03(GetCppThis(), type);
    return ret;
  }
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkDGOpenGLRenderer_IsTypeOf_04([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
  public static new int IsTypeOf(string type)
  {
    int ret = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_IsTypeOf_04(type);
    return ret;
  }
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern global::System.IntPtr vtkDGOpenGLRenderer_NewInstance_06(global::System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  /// <summary>
  /// Creates a new native object of the same native class as this instance. A zero pointer yields
  /// null, as in New.
  /// </summary>
  public vtkDGOpenGLRenderer NewInstance()
  {
    vtkDGOpenGLRenderer ret = null;
    uint mteStatus = 0;
    uint mteIndex = 0xFFFFFFFF;
    uint cxxRefCount = 0;
    global::System.IntPtr mteManagedResult = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_NewInstance_06(GetCppThis(), ref mteStatus, ref mteIndex, ref cxxRefCount);
    if (global::System.IntPtr.Zero != mteManagedResult)
    {
      {
        bool isHashTableInserted;
        ret = (vtkDGOpenGLRenderer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, cxxRefCount, mteManagedResult, true, out isHashTableInserted));
      }
    }
    return ret;
  }
  #endregion
  #region Define method calling static methods
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern byte vtkDGOpenGLRenderer_Query_07(global::System.Runtime.InteropServices.HandleRef pThis, global::System.Runtime.InteropServices.HandleRef request, global::System.Runtime.InteropServices.HandleRef metadata, global::System.Runtime.InteropServices.HandleRef caches);
  /// <summary>Service requests to queue and execute.</summary>
  public virtual bool Query(vtkOpenGLCellGridRenderRequest request, vtkCellMetadata metadata, vtkCellGridResponders caches)
  {
    // The native byte maps to true for any nonzero value, so 1 and 255 both give true and only 0
    // gives false.
    bool ret = (vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_Query_07(GetCppThis(), (request != null) ? request.GetCppThis() : new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero), (metadata != null) ? metadata.GetCppThis() : new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero), (caches != null) ? caches.GetCppThis() : new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero)) != 0 ? true : false);
    return ret;
  }
  [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingCellGrid.Unmanaged.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern global::System.IntPtr vtkDGOpenGLRenderer_SafeDownCast_08(global::System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  /// <summary>
  /// Passing null sends a zero handle, and a zero result comes back as null rather than an
  /// exception, so this serves as a type test as well as a cast.
  /// </summary>
  public new static vtkDGOpenGLRenderer SafeDownCast(Kitware.VTK.vtkObjectBase o)
  {
    vtkDGOpenGLRenderer ret = null;
    uint mteStatus = 0;
    uint mteIndex = 0xFFFFFFFF;
    uint cxxRefCount = 0;
    global::System.IntPtr mteManagedResult = vtkDGOpenGLRenderer.vtkDGOpenGLRenderer_SafeDownCast_08((o != null) ? o.GetCppThis() : new global::System.Runtime.InteropServices.HandleRef(null, global::System.IntPtr.Zero), ref mteStatus, ref mteIndex, ref cxxRefCount);
    if (global::System.IntPtr.Zero != mteManagedResult)
    {
      {
        bool isHashTableInserted;
        ret = (vtkDGOpenGLRenderer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, cxxRefCount, mteManagedResult, true, out isHashTableInserted));
        // Register(null) is called only when the runtime reports an insertion through the out
        // flag. An existing wrapper that was found again is returned without this extra Register
        // call.
        if (isHashTableInserted)
        {
          ret.Register(null);
        }
      }
    }
    return ret;
  }
  #endregion
  #region Define vtkObjectBase wrapped static methods
  #endregion
  #region Register the class string name and type
  /// <summary>
  /// Runs once, before the type is first used. Wrapper creation therefore happens only after the
  /// key-to-type mapping has been handed to the runtime.
  /// </summary>
  static vtkDGOpenGLRenderer()
  {
    // If MRFullTypeName did not resolve in this assembly, Type.GetType would return null and that
    // null would be what gets registered.
    Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
  }
  #endregion
}
}
