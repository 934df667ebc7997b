/*
 * Wraps a native variable-check object for managed callers: each public method passes this
 * wrapper's native handle and its arguments to one cdecl entry point in the IOExodus unmanaged
 * library and returns the result, turning byte replies into bool. A static constructor registers
 * the type with the mummy runtime before first use. The class is abstract and offers only the
 * constructor that adopts an existing native pointer, so instances come from code that already
 * holds one.
 */
namespace Kitware.VTK
{
  using System;
  using System.Runtime.InteropServices;

  public abstract class vtkExodusIIReaderVariableCheck : 
    WrappedObject
  {
    public const string MRFullTypeName = "Kitware.VTK.vtkExodusIIReaderVariableCheck";
    public vtkExodusIIReaderVariableCheck(IntPtr rawCppThis, bool callDisposalMethod, bool strong) :
      base(rawCppThis, callDisposalMethod, strong)
    {
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    public static readonly string MRClassNameKey = "class vtkExodusIIReaderVariableCheck";
    static vtkExodusIIReaderVariableCheck()
    {
      // Type.GetType resolves MRFullTypeName by its namespace-qualified name; if the constant
      // stopped matching this class, a null Type would be passed to RegisterType.
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(),
                                                 MRClassNameKey,
                                                 Type.GetType(MRFullTypeName));
    }

    //----------------------------------------------------------------------------
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll",
      EntryPoint = "vtkExodusIIReaderVariableCheck_Add_01", CallingConvention = CallingConvention.Cdecl)]
    internal extern static byte
      vtkExodusIIReaderVariableCheck_Add_01(HandleRef pThis, string name, IntPtr truth);
    public virtual bool Add(string name, IntPtr truth)
    {
      // The native byte is read as a C-style flag: 0 gives false and any other value, such as 1 or
      // 255, gives true. truth is passed as a raw pointer with no marshalling, so the memory it
      // points to must stay valid for the whole call.
      bool b = (Kitware.VTK.vtkExodusIIReaderVariableCheck.vtkExodusIIReaderVariableCheck_Add_01(GetCppThis(), name, truth) == 0) ? (false) : (true);
      return b;
    }

    //----------------------------------------------------------------------------
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll",
      EntryPoint = "vtkExodusIIReaderVariableCheck_Length_02", CallingConvention = CallingConvention.Cdecl)]
    internal extern static System.UInt64
      vtkExodusIIReaderVariableCheck_Length_02(HandleRef pThis);
    public virtual ulong Length()
    {
      // The unsigned 64-bit native count is returned as is, with no conversion or range check.
      ulong u = Kitware.VTK.vtkExodusIIReaderVariableCheck.vtkExodusIIReaderVariableCheck_Length_02(GetCppThis());
      return u;
    }

    //----------------------------------------------------------------------------
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll",
      EntryPoint = "vtkExodusIIReaderVariableCheck_Start_03", CallingConvention = CallingConvention.Cdecl)]
    internal extern static byte
      vtkExodusIIReaderVariableCheck_Start_03(HandleRef pThis, string name, IntPtr truth, int numTruth);
    public virtual bool Start(string name, IntPtr truth, int numTruth)
    {
      // name, truth and numTruth reach the native side unchanged, and numTruth is not compared
      // here with the memory behind truth.
      bool b = (Kitware.VTK.vtkExodusIIReaderVariableCheck.vtkExodusIIReaderVariableCheck_Start_03(GetCppThis(), name, truth, numTruth) == 0) ? (false) : (true);
      return b;
    }

    //----------------------------------------------------------------------------
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll",
      EntryPoint = "vtkExodusIIReaderVariableCheck_StartInternal_04", CallingConvention = CallingConvention.Cdecl)]
    internal extern static byte
      vtkExodusIIReaderVariableCheck_StartInternal_04(HandleRef pThis, string name, IntPtr truth, int numTruth);
    public virtual bool StartInternal(string name, IntPtr truth, int numTruth)
    {
      bool b = (Kitware.VTK.vtkExodusIIReaderVariableCheck.vtkExodusIIReaderVariableCheck_StartInternal_04(GetCppThis(), name, truth, numTruth) == 0) ? (false) : (true);
      return b;
    }
  }
}
