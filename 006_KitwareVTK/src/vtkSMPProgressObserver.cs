using Kitware.VTK;
using Runtime = Kitware.mummy.Runtime;
using System;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Kitware.VTK {
  /**
   * @class vtkSMPProgressObserver
   *
   *
   *  vtkProgressObserver proxy
  */

public class vtkSMPProgressObserver : vtkProgressObserver {

  /// <summary>
  /// Must equal this class's full name. The static constructor resolves it with Type.GetType, and
  /// after a rename a stale string makes that return null.
  /// </summary>
  public const string MRFullTypeName = "Kitware.VTK.vtkSMPProgressObserver";
  public static readonly string MRClassNameKey = "class vtkSMPProgressObserver";

  /// <summary>
  /// Maps the class-name key to this managed type, so CreateWrappedObject can build a
  /// vtkSMPProgressObserver for a native pointer of this class.
  /// </summary>
  static vtkSMPProgressObserver() {
    Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
  }

  /**
   * Construct object with raw C++ this pointer.
   * System.Object construction lines
   * should not be called here.
   */
  public vtkSMPProgressObserver(IntPtr rawCppThis, bool callDisposalMethod, bool strongReference)
  : base(rawCppThis, callDisposalMethod, strongReference)
  {
  }

  
// Create an instance of the wrapped C++ object.
// System.Object construction lines are moved out of this constructor.
// This allows sub-classes to call the C++ constructor with the appropriate flags.
public static vtkSMPProgressObserver New() {
  vtkSMPProgressObserver retobj = null;
  uint rawStatus = 0U;
  uint rawTypeIndex = 0xFFFFFFFFU;
  uint rawRefCount = 0U;
  IntPtr retval = vtkSMPProgressObserver_New(ref rawStatus, ref rawTypeIndex, ref rawRefCount);
  // A zero pointer means no native object was made, so the caller gets null rather than an
  // exception.
  if (IntPtr.Zero == retval) return retobj;
  // There is no Register call because the native object is fresh and its reference passes to the
  // wrapper.
  retobj = (vtkSMPProgressObserver) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
  return retobj;
}


public vtkSMPProgressObserver() : base(IntPtr.Zero, false, false)
 {
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    IntPtr pointer = vtkSMPProgressObserver_New(ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    // The wrapper always disposes the native object. It holds it strongly only when rawStatus is
    // nonzero and rawRefCount is at least 2, so a count of 1 leaves a weak reference.
    this.SetCppThis(pointer, true, (((0U != rawStatus) && (2U <= rawRefCount)) ? true : false));
 }

protected override void Dispose(bool disposing) {
    base.Dispose(disposing);
  }

  /**
   * Get the thread local (on the current thread) @ref vtkProgressObserver "observer".
   * @note on STDThread Backend, this initializes the main observer
   * @sa vtkProgressObserver::CreateDefaultObserver()
   */
  public vtkProgressObserver GetLocalObserver() {
    vtkProgressObserver retobj = null;
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    // The result depends on the calling thread, so each worker thread sees its own observer. A
    // zero pointer yields null.
    IntPtr retval = vtkSMPProgressObserver_GetLocalObserver_01(GetCppThis(), ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    if (IntPtr.Zero == retval) return retobj;
    retobj = (vtkProgressObserver) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
    // A new wrapper came back, so Register adds a native reference for this returned handle.
    if(isNewObject) {
      retobj.Register(null);
    }
    return retobj;
  }

  /**
   * Return the number of generations of this class.
   */
  public override long GetNumberOfGenerationsFromBase(string type) {
    long retval = vtkSMPProgressObserver_GetNumberOfGenerationsFromBase_02(GetCppThis(), type);
    return retval;
  }

  /**
   * Return the number of generations from base type.
   */
  public new static long GetNumberOfGenerationsFromBaseType(string type) {
    long retval = vtkSMPProgressObserver_GetNumberOfGenerationsFromBaseType_03(type);
    return retval;
  }

  /**
   * Standard type and print methods.
   */
  public override int IsA(string type) {
    int retval = vtkSMPProgressObserver_IsA_04(GetCppThis(), type);
    return retval;
  }

  /**
   * Standard type and print methods.
   */
  public new static int IsTypeOf(string type) {
    int retval = vtkSMPProgressObserver_IsTypeOf_05(type);
    return retval;
  }

  /**
   * Create an empty copy of this object.
   * Overridden to prevent automatic decoration.
   */
  public new vtkSMPProgressObserver NewInstance() {
    vtkSMPProgressObserver retobj = null;
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    IntPtr retval = vtkSMPProgressObserver_NewInstance_07(GetCppThis(), ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    if (IntPtr.Zero == retval) return retobj;
    // The empty copy is created here and not shared, so its reference goes to the wrapper with no
    // Register.
    retobj = (vtkSMPProgressObserver) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
    return retobj;
  }

  /**
   * Safely down-cast an object to this type; returns null if it is not one.
   */
  public  new static vtkSMPProgressObserver SafeDownCast(vtkObjectBase o) {
    vtkSMPProgressObserver retobj = null;
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    // A null argument goes as a zero handle, so the result is null rather than a
    // NullReferenceException.
    IntPtr retval = vtkSMPProgressObserver_SafeDownCast_08(o == null ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    if (IntPtr.Zero == retval) return retobj;
    retobj = (vtkSMPProgressObserver) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
    if(isNewObject) {
      retobj.Register(null);
    }
    return retobj;
  }

  /**
   * Forwards on the progress to the main observer.
   * @note This doesn't create any observer and if there is no observer, this will do nothing.
   */
  public override void UpdateProgress(double amount) {
    // The amount is passed on as given, with no range check or scaling on this side.
    vtkSMPProgressObserver_UpdateProgress_09(GetCppThis(), amount);
  }


  /// <summary>
  /// These entry points come from the CommonExecutionModel native module and must stay cdecl.
  /// String arguments are marshaled as ANSI, so type names outside the ANSI code page do not arrive
  /// intact.
  /// </summary>
  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkSMPProgressObserver_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkSMPProgressObserver_GetLocalObserver_01(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkSMPProgressObserver_GetNumberOfGenerationsFromBase_02(HandleRef pThis, [InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkSMPProgressObserver_GetNumberOfGenerationsFromBaseType_03([InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkSMPProgressObserver_IsA_04(HandleRef pThis, [InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkSMPProgressObserver_IsTypeOf_05([InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkSMPProgressObserver_NewInstance_07(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkSMPProgressObserver_SafeDownCast_08(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonExecutionModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkSMPProgressObserver_UpdateProgress_09(HandleRef pThis, double amount);
}
}
