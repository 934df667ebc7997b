using Kitware.VTK;
using Runtime = Kitware.mummy.Runtime;
using System;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Kitware.VTK {
  /**
   * @class vtkStaticCellLinks
   *
   *
   * A memory compact data structure for representing links from points to
   * cells. It is often the case when constructing unstructured grids or
   * polydata that when creating the cells (e.g., triangles, quadrilaterals,
   * etc.) it is straightforward to insert them into a mesh rapidly. What is
   * difficult is building the inverse links from points back to cells. This
   * class utilizes a two-pass method that allocates no extra memory, and can
   * very rapidly build traversal links from points to cells. (The name
   * “static” refers to the fact that once constructed, the structure is not
   * designed for insertion or deletion of points or cells.)
   * @sa
   * vtkLinkEdgel vtkPointLocator vtkCellLocator vtkAbstractPointLocator
  */

public class vtkStaticCellLinks : vtkAbstractCellLinks {

  /// <summary>
  /// Must equal this class's full name. Type.GetType resolves it in the static constructor, and
  /// after a rename a stale string makes that return null.
  /// </summary>
  public const string MRFullTypeName = "Kitware.VTK.vtkStaticCellLinks";
  public static readonly string MRClassNameKey = "class vtkStaticCellLinks";

  /// <summary>
  /// Maps the class-name key to this managed type, so CreateWrappedObject can return a
  /// vtkStaticCellLinks for native objects of this class.
  /// </summary>
  static vtkStaticCellLinks() {
    Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
  }

  /**
   * Construct object with raw C++ this pointer.
   * System.Object construction lines
   * should not be called here.
   */
  public vtkStaticCellLinks(IntPtr rawCppThis, bool callDisposalMethod, bool strongReference)
  : base(rawCppThis, callDisposalMethod, strongReference)
  {
  }

  
// Create an instance of the wrapped C++ object.
// System.Object construction lines are moved out of this constructor.
// This allows sub-classes to call the C++ constructor with the appropriate flags.
public static vtkStaticCellLinks New() {
  vtkStaticCellLinks retobj = null;
  uint rawStatus = 0U;
  uint rawTypeIndex = 0xFFFFFFFFU;
  uint rawRefCount = 0U;
  IntPtr retval = vtkStaticCellLinks_New(ref rawStatus, ref rawTypeIndex, ref rawRefCount);
  // A zero pointer means no native object was made, and the caller gets null.
  if (IntPtr.Zero == retval) return retobj;
  // There is no Register call because the new native object's reference goes to this wrapper.
  retobj = (vtkStaticCellLinks) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
  return retobj;
}


public vtkStaticCellLinks() : base(IntPtr.Zero, false, false)
 {
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    IntPtr pointer = vtkStaticCellLinks_New(ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    // The wrapper always disposes the native object. It keeps a strong reference only when
    // rawStatus is nonzero and rawRefCount is 2 or more, so a count of 1 gives a weak one.
    this.SetCppThis(pointer, true, (((0U != rawStatus) && (2U <= rawRefCount)) ? true : false));
 }

protected override void Dispose(bool disposing) {
    base.Dispose(disposing);
  }

  /**
   * Build the links data structure using the datasets polygons or cells (if polygons
   * are not defined). (The input may be a vtkPolyData or vtkUnstructuredGrid.)
   */
  public override void BuildLinks(vtkDataSet ds) {
    // A null dataset is sent as a zero handle. The links are static, so after points or cells of
    // ds change, build them again rather than editing them.
    vtkStaticCellLinks_BuildLinks_01(GetCppThis(), ds == null ? new HandleRef(null, IntPtr.Zero) : ds.GetCppThis());
  }

  /**
   * Deep copy of cell links.
   */
  public override void DeepCopy(vtkAbstractCellLinks src) {
    // A null source is sent as a zero handle.
    vtkStaticCellLinks_DeepCopy_02(GetCppThis(), src == null ? new HandleRef(null, IntPtr.Zero) : src.GetCppThis());
  }

  /**
   * Return the memory in kibibytes (1024 bytes) consumed by this cell links array.
   * Used to support streaming and reading/writing data. The value
   * returned is guaranteed to be greater than or equal to the memory
   * required to actually represent the data represented by this object.
   * The information returned is valid only after the links have
   * been built.
   */
  public override uint GetActualMemorySize() {
    // The size is rounded in kibibytes and never undercounts. For example, 2500 bytes of links
    // report at least 3, since 2 KiB would be only 2048 bytes.
    uint retval = vtkStaticCellLinks_GetActualMemorySize_03(GetCppThis());
    return retval;
  }

  /**
   * Return a pointer to a list of cells using a particular point. The
   * list is of cells is of size GetNcells(ptId). It's order corresponds
   * to query order.
   * @warning Care must be taken when using this method.
   */
  public IntPtr GetCells(long ptId) {
    // The result is a raw address in native memory, not a managed array, and nothing is copied or
    // pinned here. Read at most GetNcells(ptId) entries from it, and only after BuildLinks.
    IntPtr retval = vtkStaticCellLinks_GetCells_04(GetCppThis(), ptId);
    return retval;
  }

  /**
   * Return the number of cells using the point specified by ptId.
   * This function conflicts with the virtual function of the
   * same name defined in the parent class that takes an integer parameter.
   */
  public long GetNcells(long ptId) {
    // ptId reaches native code with no range check on this side. Keep it within the points of the
    // dataset the links were built from.
    long retval = vtkStaticCellLinks_GetNcells_05(GetCppThis(), ptId);
    return retval;
  }

  /**
   * Return the number of cells using the point specified by ptId.
   * This function conflicts with the virtual function of the
   * same name defined in the parent class that takes an integer parameter.
   */
  public long GetNumberOfCells(long ptId) {
    // This gives the same count as GetNcells through its own native export, and it has the same
    // ptId precondition.
    long retval = vtkStaticCellLinks_GetNumberOfCells_06(GetCppThis(), ptId);
    return retval;
  }

  /**
   * Return the number of generations of this class.
   */
  public override long GetNumberOfGenerationsFromBase(string type) {
    long retval = vtkStaticCellLinks_GetNumberOfGenerationsFromBase_07(GetCppThis(), type);
    return retval;
  }

  /**
   * Return the number of generations from base type.
   */
  public new static long GetNumberOfGenerationsFromBaseType(string type) {
    long retval = vtkStaticCellLinks_GetNumberOfGenerationsFromBaseType_08(type);
    return retval;
  }

  /**
   * Recover extra memory from un-needed storage.
   */
  public override void Initialize() {
    vtkStaticCellLinks_Initialize_09(GetCppThis());
  }

  /**
   * Standard type and print methods.
   */
  public override int IsA(string type) {
    int retval = vtkStaticCellLinks_IsA_10(GetCppThis(), type);
    return retval;
  }

  /**
   * Standard type and print methods.
   */
  public new static int IsTypeOf(string type) {
    int retval = vtkStaticCellLinks_IsTypeOf_11(type);
    return retval;
  }

  /**
   * Create an empty copy of this object.
   * Overridden to prevent automatic decoration.
   */
  public new vtkStaticCellLinks NewInstance() {
    vtkStaticCellLinks retobj = null;
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    IntPtr retval = vtkStaticCellLinks_NewInstance_13(GetCppThis(), ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    if (IntPtr.Zero == retval) return retobj;
    // The empty copy is new and unshared, so the wrapper takes its reference without Register.
    retobj = (vtkStaticCellLinks) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
    return retobj;
  }

  /**
   * Initialize links to point to nullptr.
   */
  public override void Reset() {
    vtkStaticCellLinks_Reset_14(GetCppThis());
  }

  /**
   * Safely down-cast an object to this type; returns null if it is not one.
   */
  public  new static vtkStaticCellLinks SafeDownCast(vtkObjectBase o) {
    vtkStaticCellLinks retobj = null;
    uint rawStatus = 0U;
    uint rawTypeIndex = 0xFFFFFFFFU;
    uint rawRefCount = 0U;
    // A null argument is sent as a zero handle, and null comes back.
    IntPtr retval = vtkStaticCellLinks_SafeDownCast_15(o == null ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref rawStatus, ref rawTypeIndex, ref rawRefCount);
    if (IntPtr.Zero == retval) return retobj;
    retobj = (vtkStaticCellLinks) Runtime.Methods.CreateWrappedObject(rawStatus, rawTypeIndex, rawRefCount, retval, true, out bool isNewObject);
    // A new wrapper came back, so Register adds a native reference for the handle returned
    // here.
    if(isNewObject) {
      retobj.Register(null);
    }
    return retobj;
  }

  /**
   * Release extra memory held in internal arrays. Can eliminate memory fragmentation in
   * certain cases.
   */
  public override void Squeeze() {
    vtkStaticCellLinks_Squeeze_16(GetCppThis());
  }


  /// <summary>
  /// These entry points come from the CommonDataModel native module and must stay cdecl to match
  /// its exports. Type-name strings are marshaled as ANSI.
  /// </summary>
  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkStaticCellLinks_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkStaticCellLinks_BuildLinks_01(HandleRef pThis, HandleRef ds);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkStaticCellLinks_DeepCopy_02(HandleRef pThis, HandleRef src);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern uint vtkStaticCellLinks_GetActualMemorySize_03(HandleRef pThis);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkStaticCellLinks_GetCells_04(HandleRef pThis, long ptId);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkStaticCellLinks_GetNcells_05(HandleRef pThis, long ptId);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkStaticCellLinks_GetNumberOfCells_06(HandleRef pThis, long ptId);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkStaticCellLinks_GetNumberOfGenerationsFromBase_07(HandleRef pThis, [InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkStaticCellLinks_GetNumberOfGenerationsFromBaseType_08([InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkStaticCellLinks_Initialize_09(HandleRef pThis);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkStaticCellLinks_IsA_10(HandleRef pThis, [InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkStaticCellLinks_IsTypeOf_11([InAttribute()][MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkStaticCellLinks_NewInstance_13(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkStaticCellLinks_Reset_14(HandleRef pThis);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkStaticCellLinks_SafeDownCast_15(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.CommonDataModel.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkStaticCellLinks_Squeeze_16(HandleRef pThis);
}
}
