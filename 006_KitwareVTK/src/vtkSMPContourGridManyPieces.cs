/*
 * Wraps a native object in the vtkContourGrid hierarchy through P/Invoke calls into the FiltersSMP
 * unmanaged library. New, the parameterless constructor, NewInstance and SafeDownCast each get a
 * native pointer plus three values filled by native code (status, index, raw reference count).
 * They hand these to the mummy runtime or to SetCppThis to obtain the managed wrapper. The
 * type-query methods forward a type name and return the native answer; the instance forms also
 * pass this wrapper's handle, while the static forms pass none. The static constructor registers
 * the class under MRClassNameKey before any of these run.
 */
namespace Kitware.VTK
{
  using System;
  using System.Runtime.InteropServices;

  public class vtkSMPContourGridManyPieces : 
    vtkContourGrid
  {
    public const string MRFullTypeName = "Kitware.VTK.vtkSMPContourGridManyPieces";
    public vtkSMPContourGridManyPieces(IntPtr rawCppThis, bool callDisposalMethod, bool strong) :
      base(rawCppThis, callDisposalMethod, strong)
    {
    }

    public static vtkSMPContourGridManyPieces New()
    {
      vtkSMPContourGridManyPieces  obj = null;
      // mteStatus starts at 0 and mteIndex at UInt32.MaxValue before the native call fills them;
      // every factory path in this class uses the same starting values.
      uint mteStatus = 0;
      uint mteIndex = System.UInt32.MaxValue;
      uint rawRefCount = 0;
      IntPtr newObject = vtkSMPContourGridManyPieces_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      // A zero pointer from the native factory leaves obj null, so New returns null instead of
      // throwing.
      if (IntPtr.Zero != newObject)
      {
        bool isDuplicate;
        // isDuplicate is read by SafeDownCast but ignored here.
        obj = (vtkSMPContourGridManyPieces ) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out isDuplicate);
      }
      return obj;
    }

    /// <summary>
    /// The base is first given a zero pointer with no disposal and a weak hold; the real native
    /// pointer is attached afterwards through SetCppThis.
    /// </summary>
    public vtkSMPContourGridManyPieces() : base(IntPtr.Zero, false, false) 
    {
      uint mteStatus = 0;
      uint mteIndex = System.UInt32.MaxValue;
      uint rawRefCount = 0;
      IntPtr pNewCppThis = vtkSMPContourGridManyPieces_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      {
        // The hold is strong only when the native side reports a nonzero status and at least two
        // references: status 1 with rawRefCount 2 gives strong, while status 1 with rawRefCount 1,
        // or status 0 with any count, gives weak.
        bool strong = 0 != mteStatus && rawRefCount >= 2;
        SetCppThis(pNewCppThis, true, strong);
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    public static readonly string MRClassNameKey = "class vtkSMPContourGridManyPieces";
    static vtkSMPContourGridManyPieces()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(),
                                                 MRClassNameKey,
                                                 Type.GetType(MRFullTypeName));
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_New", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr
      vtkSMPContourGridManyPieces_New(ref uint  mteStatus, ref uint mteIndex, ref uint rawRefCount);

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBase_01", CallingConvention = CallingConvention.Cdecl)]
    internal extern static System.Int64
      vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBase_01(HandleRef pThis, string type);
    /// <summary>
    /// The override routes the query through this class's own entry point with this wrapper's
    /// handle and returns the native result unchanged.
    /// </summary>
    public override long GetNumberOfGenerationsFromBase(string type)
    {
      long retVal = Kitware.VTK.vtkSMPContourGridManyPieces.vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBase_01(GetCppThis(), type);
      return retVal;
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBaseType_02", CallingConvention = CallingConvention.Cdecl)]
    internal extern static System.Int64
      vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBaseType_02(string type);
    /// <summary>
    /// This is the static form of the query above: only the type name goes to native code, so no
    /// instance is needed.
    /// </summary>
    public static long GetNumberOfGenerationsFromBaseType(string type)
    {
      long retVal = Kitware.VTK.vtkSMPContourGridManyPieces.vtkSMPContourGridManyPieces_GetNumberOfGenerationsFromBaseType_02(type);
      return retVal;
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_IsA_03", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int
      vtkSMPContourGridManyPieces_IsA_03(HandleRef pThis, string type);
    /// <summary>
    /// The int result is passed through exactly as the native side returns it, not turned into
    /// bool.
    /// </summary>
    public override int IsA(string type)
    {
      int retVal = Kitware.VTK.vtkSMPContourGridManyPieces.vtkSMPContourGridManyPieces_IsA_03(GetCppThis(), type);
      return retVal;
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_IsTypeOf_04", CallingConvention = CallingConvention.Cdecl)]
    internal extern static int
      vtkSMPContourGridManyPieces_IsTypeOf_04(string type);
    public static int IsTypeOf(string type)
    {
      int retVal = Kitware.VTK.vtkSMPContourGridManyPieces.vtkSMPContourGridManyPieces_IsTypeOf_04(type);
      return retVal;
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_NewInstance_06", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr
      vtkSMPContourGridManyPieces_NewInstance_06(HandleRef pThis, ref uint  mteStatus, ref uint mteIndex, ref uint rawRefCount);
    public vtkSMPContourGridManyPieces NewInstance()
    {
      vtkSMPContourGridManyPieces  retVal = null;
      uint mteStatus = 0;
      uint mteIndex = System.UInt32.MaxValue;
      uint rawRefCount = 0;
      // This follows the same flow as New, but the native call is made on this wrapper's handle,
      // so the new object comes from the existing one.
      IntPtr newObject = vtkSMPContourGridManyPieces_NewInstance_06(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != newObject)
      {
        bool isDuplicate; retVal = (vtkSMPContourGridManyPieces ) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out isDuplicate);
      }
      return retVal;
    }

    //--------------------------------------------------------------------------
    [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll",
      EntryPoint = "vtkSMPContourGridManyPieces_SafeDownCast_07", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IntPtr
      vtkSMPContourGridManyPieces_SafeDownCast_07(HandleRef o, ref uint  mteStatus, ref uint mteIndex, ref uint rawRefCount);
    public static vtkSMPContourGridManyPieces SafeDownCast(vtkObjectBase o)
    {
      vtkSMPContourGridManyPieces  retVal = null;
      uint mteStatus = 0;
      uint mteIndex = System.UInt32.MaxValue;
      uint rawRefCount = 0;
      // A null argument becomes a HandleRef around IntPtr.Zero so the native call still runs; a
      // zero pointer coming back leaves the result null.
      IntPtr newObject = vtkSMPContourGridManyPieces_SafeDownCast_07((null == o) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != newObject)
      {
        bool isDuplicate;
        retVal = (vtkSMPContourGridManyPieces ) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out isDuplicate);
        // Only this path checks isDuplicate: when the runtime hands back a wrapper that already
        // existed for the pointer, Register(null) is called on it before it is returned.
        if (isDuplicate)
        {
          retVal.Register(null);
        }
      }
      return retVal;
    }
  }
}
