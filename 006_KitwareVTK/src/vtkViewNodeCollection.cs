namespace Kitware.VTK {
using System;
using System.Runtime.InteropServices;


/// <summary>
/// <para>Represent and manipulate a list of pointers to objects. The</para>
/// <para>list is unsorted and allows duplicate entries (i.e., the same</para>
/// <para>pointer can be in the list multiple times).</para>
/// <para> Warning</para>
/// <para> Because this class keeps references rather than full fledged</para>
/// <para>objects, it is not possible to directly manage the memory attached</para>
/// <para>to the objects in the list. Use the alternative form of</para>
/// <para>@ReplaceItem() if you need to replace old items in the list.</para>
/// </summary>
/// <remarks>
/// <para>Represent and manipulate a list of pointers to objects. The</para>
/// <para>list is unsorted and allows duplicate entries (i.e., the same</para>
/// <para>pointer can be in the list multiple times).</para>
/// <para> Warning</para>
/// <para> Because this class keeps references rather than full fledged</para>
/// <para>objects, it is not possible to directly manage the memory attached</para>
/// <para>to the objects in the list. Use the alternative form of</para>
/// <para>@ReplaceItem() if you need to replace old items in the list.</para>
/// </remarks>
/// <seealso>
/// <para>vtkCollection vtkDataSetCollection vtkPolyDataCollection</para>
/// <para>vtkUnstructuredGridCollection</para>
/// </seealso>
public class vtkViewNodeCollection : vtkCollection {
  /// <summary>
  /// This must equal the namespace plus class name, or Type.GetType in the static constructor
  /// returns null.
  /// </summary>
  public new const string MRFullTypeName = "Kitware.VTK.vtkViewNodeCollection";
  public static readonly string MRClassNameKey = "class vtkViewNodeCollection";
  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkViewNodeCollection_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void vtkViewNodeCollection_AddItem_01(HandleRef pThis, HandleRef a);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkViewNodeCollection_GetNextItem_02(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkViewNodeCollection_GetNumberOfGenerationsFromBase_03(HandleRef pThis,[MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern long vtkViewNodeCollection_GetNumberOfGenerationsFromBaseType_04([MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkViewNodeCollection_IsA_05(HandleRef pThis,[MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool vtkViewNodeCollection_IsRenderablePresent_06(HandleRef pThis, HandleRef obj);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int vtkViewNodeCollection_IsTypeOf_07([MarshalAs(UnmanagedType.LPStr)] string type);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkViewNodeCollection_NewInstance_09(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  [DllImport("Kitware.VTK.RenderingSceneGraph.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern IntPtr vtkViewNodeCollection_SafeDownCast_10(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

  static vtkViewNodeCollection() {
    // Registration maps MRClassNameKey to this managed type so that CreateWrappedObject can build
    // the right wrapper for a native pointer.
    Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
  }

  public vtkViewNodeCollection(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) {}

  /// <summary>
  /// <para>Construct an empty list.</para>
  /// </summary>
  public new static vtkViewNodeCollection New() {
    vtkViewNodeCollection ret = null;
    uint mteStatus = 0U;
    // The three values are filled in by the native call. The defaults of status 0, index
    // UInt32.MaxValue and count 0 stay in place if it leaves them untouched.
    uint mteIndex = UInt32.MaxValue;
    uint rawRefCount = 0U;
    IntPtr retVal = vtkViewNodeCollection_New(ref mteStatus, ref mteIndex, ref rawRefCount);
    // A null native pointer yields null, and no wrapper is created.
    if (IntPtr.Zero != retVal) {
      { bool ret__; ret = (vtkViewNodeCollection) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, retVal, true, out ret__); }
    }
    return ret;
  }

  /// <summary>
  /// <para>Construct an empty list.</para>
  /// </summary>
  public vtkViewNodeCollection() : base((IntPtr)0, false, false) {
    // The base is first built around a null pointer; the real native object is attached by
    // SetCppThis once creation has returned.
    uint mteStatus = 0U;
    uint mteIndex = UInt32.MaxValue;
    uint rawRefCount = 0U;
    IntPtr ret = vtkViewNodeCollection_New(ref mteStatus, ref mteIndex, ref rawRefCount);
    // The wrapper is held strongly only when the native call reports a nonzero status and a
    // reference count of at least 2; otherwise it is held weakly. Disposal is always requested.
    this.SetCppThis(ret, true, mteStatus != 0 && rawRefCount >= 2 ? true : false);
  }

  protected override void Dispose(bool disposing) {
    base.Dispose(disposing);
  }


  public new void AddItem(vtkViewNode a) {
    // A null node is passed as an empty HandleRef, which is a null native pointer.
    vtkViewNodeCollection_AddItem_01(((vtkCollection)this).GetCppThis(), a==null ? default(HandleRef) : a.GetCppThis());
  }

  ///Define the methods for sequential access. You do not have to call
  ///<code>InitTraversal()</code>to use those methods.<p>
  public new vtkViewNode GetNextItem() {
    uint mteStatus = 0U;
    uint mteIndex = UInt32.MaxValue;
    uint rawRefCount = 0U;
    vtkViewNode ret = null;
    // A null return marks the end of the traversal. The traversal position is kept in the native
    // collection, not in this wrapper.
    IntPtr retVal = vtkViewNodeCollection_GetNextItem_02(((vtkCollection)this).GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
    if (IntPtr.Zero != retVal) {
      bool ret__;
      ret = (vtkViewNode) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, retVal, true, out ret__);
      // GetNextItem hands back a pointer the list still owns, so when ret__ is set Register(null)
      // adds a reference for the wrapper. New and NewInstance skip this because they return
      // objects the caller already owns.
      if (ret__) { ret.Register(null); }
    }
    return ret;
  }

  public override long GetNumberOfGenerationsFromBase(string type) {
    long ret = vtkViewNodeCollection_GetNumberOfGenerationsFromBase_03(((vtkCollection)this).GetCppThis(), type);
    return ret;
  }

  public new static long GetNumberOfGenerationsFromBaseType(string type) {
    long ret = vtkViewNodeCollection_GetNumberOfGenerationsFromBaseType_04(type);
    return ret;
  }

  public override int IsA(string type) {
    int ret = vtkViewNodeCollection_IsA_05(((vtkCollection)this).GetCppThis(), type);
    return ret;
  }

  public bool IsRenderablePresent(vtkObject obj) {
    // A null obj reaches native code as a null pointer.
    bool ret = vtkViewNodeCollection_IsRenderablePresent_06(((vtkCollection)this).GetCppThis(), obj==null ? default(HandleRef) : obj.GetCppThis());
    return ret;
  }

  public new static int IsTypeOf(string type) {
    int ret = vtkViewNodeCollection_IsTypeOf_07((string)type);
    return ret;
   }

  public new vtkViewNodeCollection NewInstance() {
    vtkViewNodeCollection ret = null;
    uint mteStatus = 0U;
    uint mteIndex = UInt32.MaxValue;
    uint rawRefCount = 0U;
    IntPtr retVal = vtkViewNodeCollection_NewInstance_09(((vtkCollection)this).GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
    if (IntPtr.Zero != retVal) {
      { bool ret__; ret = (vtkViewNodeCollection) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, retVal, true, out ret__); }
    }
    return ret;
  }

  public new static vtkViewNodeCollection SafeDownCast(vtkObjectBase o) {
    vtkViewNodeCollection ret = null;
    uint mteStatus = 0U;
    uint mteIndex = UInt32.MaxValue;
    uint rawRefCount = 0U;
    IntPtr retVal;
    // A null o, or one that is not of this type, gives a null native result and therefore a null
    // return.
    retVal = vtkViewNodeCollection_SafeDownCast_10(o==null ? default(HandleRef) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
    if (IntPtr.Zero != retVal) {
      bool ret__;
      ret = (vtkViewNodeCollection) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, retVal, true, out ret__);
      // As in GetNextItem, the cast result is borrowed from o, so an extra reference is taken when
      // ret__ is set.
      if (ret__) { ret.Register(null); }
    }
    return ret;
  }
}
}
