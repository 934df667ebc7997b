/*
 * Exposes a native ghost-cell generator for unstructured grids to .NET, forwarding every property
 * read and write through P/Invoke to exported functions in one unmanaged library. Each instance
 * method passes the handle from GetCppThis, so the native object must exist before any call.
 * Instances come from the parameterless constructor, New, NewInstance or SafeDownCast. The factory
 * methods turn the returned pointer and three out values into a wrapper through
 * Kitware.mummy.Runtime.Methods.CreateWrappedObject, while the constructor attaches the pointer to
 * itself. Booleans cross the boundary as bytes and strings as ANSI char pointers.
 */
namespace Kitware.VTK
{
  using System;
  using System.Reflection;
  using System.Runtime.InteropServices;

  using Kitware.mummy.Runtime;
  /// <summary>
  /// Managed wrapper whose state lives entirely in the native object; the class keeps no managed
  /// fields of its own beyond the two name constants used for type registration.
  /// </summary>
  public class vtkUnstructuredGridGhostCellsGenerator : Kitware.VTK.vtkUnstructuredGridAlgorithm
  {
    /// <summary>
    /// Must equal the namespace-qualified name of this class, because the static constructor
    /// resolves the managed type from this string with Type.GetType.
    /// </summary>
    public const string MRFullTypeName = "Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator";
    /// <summary>
    /// Every import here uses Cdecl and names its export explicitly, so the EntryPoint string,
    /// including its numeric suffix, must match the unmanaged export exactly or the first call
    /// throws EntryPointNotFoundException. The three ref parameters are filled by the native side
    /// and later handed to the wrapper runtime.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_New", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern System.IntPtr vtkUnstructuredGridGhostCellsGenerator_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOff_01", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOff_01(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOn_02", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOn_02(   
      System.Runtime.InteropServices.HandleRef pThis);

    /// <summary>
    /// The flag comes back as a byte rather than a marshalled bool, and the managed getter converts
    /// it with a nonzero test.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetBuildIfRequired_03", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern byte vtkUnstructuredGridGhostCellsGenerator_GetBuildIfRequired_03(   
      System.Runtime.InteropServices.HandleRef pThis);

    /// <summary>
    /// Returns a raw pointer instead of a string so the marshaller does not try to free native
    /// memory; the managed side copies it with PtrToStringAnsi.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetGlobalCellIdsArrayName_04", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern System.IntPtr vtkUnstructuredGridGhostCellsGenerator_GetGlobalCellIdsArrayName_04(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetGlobalPointIdsArrayName_05", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern System.IntPtr vtkUnstructuredGridGhostCellsGenerator_GetGlobalPointIdsArrayName_05(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetHasGlobalCellIds_06", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern byte vtkUnstructuredGridGhostCellsGenerator_GetHasGlobalCellIds_06(   
      System.Runtime.InteropServices.HandleRef pThis);

    /// <summary>
    /// The Min and Max value exports below report the bounds the native side advertises for this
    /// setting.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevels_07", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevels_07(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMaxValue_08", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMaxValue_08(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMinValue_09", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMinValue_09(   
      System.Runtime.InteropServices.HandleRef pThis);

    /// <summary>
    /// The type name is marshalled as an ANSI, null-terminated string through LPStr.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBase_10", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern long vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBase_10(   
      System.Runtime.InteropServices.HandleRef pThis, 
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string type);

    /// <summary>
    /// Static counterpart of the previous import: it takes no object handle and queries the class
    /// itself.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBaseType_11", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern long vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBaseType_11(   
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string type);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_GetUseGlobalPointIds_12", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern byte vtkUnstructuredGridGhostCellsGenerator_GetUseGlobalPointIds_12(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOff_13", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOff_13(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOn_14", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOn_14(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_IsA_15", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int vtkUnstructuredGridGhostCellsGenerator_IsA_15(   
      System.Runtime.InteropServices.HandleRef pThis, 
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string type);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_IsTypeOf_16", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int vtkUnstructuredGridGhostCellsGenerator_IsTypeOf_16(   
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string type);

    /// <summary>
    /// Same ref out values as the New import, but called on an existing object's handle.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_NewInstance_18", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern System.IntPtr vtkUnstructuredGridGhostCellsGenerator_NewInstance_18(   
      System.Runtime.InteropServices.HandleRef pThis, 
      ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /// <summary>
    /// Takes the handle of an arbitrary object; a null managed object is sent as a zero handle.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SafeDownCast_19", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern System.IntPtr vtkUnstructuredGridGhostCellsGenerator_SafeDownCast_19(   
      System.Runtime.InteropServices.HandleRef o, 
      ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /// <summary>
    /// The byte argument is produced by the managed setter as exactly 1 or 0.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetBuildIfRequired_20", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetBuildIfRequired_20(   
      System.Runtime.InteropServices.HandleRef pThis, byte _arg);

    /// <summary>
    /// The name is copied into a temporary ANSI buffer for the duration of the call; a null string
    /// is passed as a null pointer.
    /// </summary>
    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetGlobalCellIdsArrayName_21", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetGlobalCellIdsArrayName_21(   
      System.Runtime.InteropServices.HandleRef pThis, 
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string _arg);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetGlobalPointIdsArrayName_22", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetGlobalPointIdsArrayName_22(   
      System.Runtime.InteropServices.HandleRef pThis, 
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.LPStr)] 
      string _arg);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetHasGlobalCellIds_23", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetHasGlobalCellIds_23(   
      System.Runtime.InteropServices.HandleRef pThis, byte _arg);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetMinimumNumberOfGhostLevels_24", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetMinimumNumberOfGhostLevels_24(   
      System.Runtime.InteropServices.HandleRef pThis, int _arg);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_SetUseGlobalPointIds_25", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_SetUseGlobalPointIds_25(   
      System.Runtime.InteropServices.HandleRef pThis, byte _arg);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOff_26", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOff_26(   
      System.Runtime.InteropServices.HandleRef pThis);

    [global::System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersParallel.Unmanaged.dll", EntryPoint="vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOn_27", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern void vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOn_27(   
      System.Runtime.InteropServices.HandleRef pThis);

    /// <summary>
    /// Hides the base class key with this class's own native class-name string, which is the key
    /// the static constructor registers.
    /// </summary>
    public new static readonly string MRClassNameKey = "class vtkUnstructuredGridGhostCellsGenerator";
    /// <summary>
    /// Runs once before the first use of the type and pairs MRClassNameKey with the managed Type.
    /// If MRFullTypeName stops matching this class, Type.GetType returns null and a null type gets
    /// registered.
    /// </summary>
    static vtkUnstructuredGridGhostCellsGenerator()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));    }
    /// <summary>
    /// Wraps an existing native pointer; the three flags are handed unchanged to the base wrapper,
    /// which owns the handle from then on.
    /// </summary>
    public vtkUnstructuredGridGhostCellsGenerator(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
    {
    }
    /// <summary>
    /// Creates a fresh native object and wraps it. The out values start at 0, uint.MaxValue and 0
    /// before the native call overwrites them. If the native side returns a zero pointer, the
    /// method returns null instead of throwing, so callers must check the result.
    /// </summary>
    public new static Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator New()
    {
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint mteRefCount = 0;
      // The wrapper is built only for a nonzero pointer; otherwise tmp stays null.
      IntPtr voidPtr = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_New(ref mteStatus, ref mteIndex, ref mteRefCount);      Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator tmp_vtkUnstructuredGridGhostCellsGenerator = null;
      if(IntPtr.Zero != voidPtr) {
      bool newObject;
      // The true argument matches callDisposalMethod in the pointer constructor. The newObject
      // flag is ignored here, unlike in SafeDownCast, because New returns a reference the caller
      // owns.
      tmp_vtkUnstructuredGridGhostCellsGenerator = (Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, mteRefCount, voidPtr, true, out newObject));
      }
      return tmp_vtkUnstructuredGridGhostCellsGenerator;
    }
    /// <summary>
    /// Calls base with a zero pointer first, since the native object is created only in the body
    /// and a constructor initializer cannot hold the ref locals.
    /// </summary>
    public vtkUnstructuredGridGhostCellsGenerator() : base (IntPtr.Zero, false, false)
    {
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint mteRefCount = 0;
      var newCppInst = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_New(ref mteStatus, ref mteIndex, ref mteRefCount);
      // The third argument is the strong flag: it is true only when the native call reported a
      // nonzero status and a reference count of at least 2. For example, status 1 with count 2
      // gives strong, while status 1 with count 1 or status 0 with any count gives weak.
      this.SetCppThis(newCppInst, true, mteStatus != 0 && mteRefCount >= 2);
    }
    /// <summary>
    /// Adds no cleanup of its own; all release logic for the native handle is in the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Same effect as SetBuildIfRequired(false), done through a dedicated native export.
    /// </summary>
    public virtual void BuildIfRequiredOff()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOff_01(this.GetCppThis());
    }

    public virtual void BuildIfRequiredOn()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_BuildIfRequiredOn_02(this.GetCppThis());
    }

    /// <summary>
    /// Any nonzero byte from the native getter counts as true.
    /// </summary>
    public virtual bool GetBuildIfRequired()
    {
      bool mtecs_rval_ = (vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetBuildIfRequired_03(this.GetCppThis()) != 0);
      return mtecs_rval_;
    }

    /// <summary>
    /// PtrToStringAnsi returns null when the native getter hands back a zero pointer, so a name
    /// that was never set reaches the caller as null, not as an exception.
    /// </summary>
    public virtual string GetGlobalCellIdsArrayName()
    {
      string mtecs_rval_ = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetGlobalCellIdsArrayName_04(this.GetCppThis()));
      return mtecs_rval_;
    }

    public virtual string GetGlobalPointIdsArrayName()
    {
      string mtecs_rval_ = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetGlobalPointIdsArrayName_05(this.GetCppThis()));
      return mtecs_rval_;
    }

    public virtual bool GetHasGlobalCellIds()
    {
      bool mtecs_rval_ = (vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetHasGlobalCellIds_06(this.GetCppThis()) != 0);
      return mtecs_rval_;
    }

    /// <summary>
    /// Returns the stored setting as is; the managed side does no clamping.
    /// </summary>
    public virtual int GetMinimumNumberOfGhostLevels()
    {
      int mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevels_07(this.GetCppThis());
      return mtecs_rval_;
    }

    /// <summary>
    /// Together with the MinValue getter, this gives the range the native side declares for
    /// MinimumNumberOfGhostLevels; SetMinimumNumberOfGhostLevels does not check against it on the
    /// managed side.
    /// </summary>
    public virtual int GetMinimumNumberOfGhostLevelsMaxValue()
    {
      int mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMaxValue_08(this.GetCppThis());
      return mtecs_rval_;
    }

    public virtual int GetMinimumNumberOfGhostLevelsMinValue()
    {
      int mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetMinimumNumberOfGhostLevelsMinValue_09(this.GetCppThis());
      return mtecs_rval_;
    }

    /// <summary>
    /// Overrides the base query so it runs against this object's actual native class through its
    /// handle.
    /// </summary>
    public override long GetNumberOfGenerationsFromBase(string type)
    {
      long mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBase_10(this.GetCppThis(), type);
      return mtecs_rval_;
    }

    /// <summary>
    /// Hides the base static version, so which class is asked depends on the type name used at the
    /// call site.
    /// </summary>
    public static new long GetNumberOfGenerationsFromBaseType(string type)
    {
      long mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetNumberOfGenerationsFromBaseType_11(type);
      return mtecs_rval_;
    }

    public virtual bool GetUseGlobalPointIds()
    {
      bool mtecs_rval_ = (vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_GetUseGlobalPointIds_12(this.GetCppThis()) != 0);
      return mtecs_rval_;
    }

    public virtual void HasGlobalCellIdsOff()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOff_13(this.GetCppThis());
    }

    public virtual void HasGlobalCellIdsOn()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_HasGlobalCellIdsOn_14(this.GetCppThis());
    }

    /// <summary>
    /// Returns the native int result unchanged; callers compare it with zero rather than receiving
    /// a bool.
    /// </summary>
    public override int IsA(string type)
    {
      int mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_IsA_15(this.GetCppThis(), type);
      return mtecs_rval_;
    }

    public static new int IsTypeOf(string type)
    {
      int mtecs_rval_ = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_IsTypeOf_16(type);
      return mtecs_rval_;
    }

    /// <summary>
    /// Asks the existing native object for another instance of its own class. As in New, a zero
    /// pointer yields null, and the returned reference is treated as owned.
    /// </summary>
    public new Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator NewInstance()
    {
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint mteRefCount = 0;
      IntPtr voidPtr = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_NewInstance_18(this.GetCppThis(), ref mteStatus, ref mteIndex, ref mteRefCount);      Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator tmp_vtkUnstructuredGridGhostCellsGenerator = null;
      if(IntPtr.Zero != voidPtr) {
      bool newObject;
      tmp_vtkUnstructuredGridGhostCellsGenerator = (Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, mteRefCount, voidPtr, true, out newObject));

      }
      return tmp_vtkUnstructuredGridGhostCellsGenerator;
    }

    /// <summary>
    /// Checks on the native side whether o's object is of this class and wraps it under this type
    /// if so. When o is null, a zero handle is sent. When the cast fails, the native side returns
    /// zero and the method returns null.
    /// </summary>
    public new static Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator SafeDownCast(Kitware.VTK.vtkObjectBase o)
    {
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint mteRefCount = 0;
      IntPtr voidPtr = vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SafeDownCast_19(o == null ? (new System.Runtime.InteropServices.HandleRef(null, IntPtr.Zero)) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref mteRefCount);      Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator tmp_vtkUnstructuredGridGhostCellsGenerator = null;
      if(IntPtr.Zero != voidPtr) {
      bool newObject;
      tmp_vtkUnstructuredGridGhostCellsGenerator = (Kitware.VTK.vtkUnstructuredGridGhostCellsGenerator)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, mteRefCount, voidPtr, true, out newObject));
      // When the runtime had to create a fresh wrapper, it takes an extra native reference with
      // Register(null). A cast hands out no new reference of its own, so without this the
      // wrapper's eventual release would consume a reference still held by the owner of o. An
      // existing wrapper already holds its reference and gets no second one.
      if (newObject)
      {
        tmp_vtkUnstructuredGridGhostCellsGenerator.Register(null);
      }

      }
      return tmp_vtkUnstructuredGridGhostCellsGenerator;
    }

    /// <summary>
    /// The bool is sent as 1 for true and 0 for false, matching the nonzero test in the getter.
    /// </summary>
    public virtual void SetBuildIfRequired(bool _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetBuildIfRequired_20(this.GetCppThis(), (byte)(_arg ? 1 : 0));
    }

    /// <summary>
    /// The string is passed straight through; any copying or validation of the name happens on the
    /// native side.
    /// </summary>
    public virtual void SetGlobalCellIdsArrayName(string _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetGlobalCellIdsArrayName_21(this.GetCppThis(), _arg);
    }

    public virtual void SetGlobalPointIdsArrayName(string _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetGlobalPointIdsArrayName_22(this.GetCppThis(), _arg);
    }

    public virtual void SetHasGlobalCellIds(bool _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetHasGlobalCellIds_23(this.GetCppThis(), (byte)(_arg ? 1 : 0));
    }

    /// <summary>
    /// The value reaches the native setter unchecked, so range handling relies entirely on the
    /// native implementation.
    /// </summary>
    public virtual void SetMinimumNumberOfGhostLevels(int _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetMinimumNumberOfGhostLevels_24(this.GetCppThis(), _arg);
    }

    public virtual void SetUseGlobalPointIds(bool _arg)
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_SetUseGlobalPointIds_25(this.GetCppThis(), (byte)(_arg ? 1 : 0));
    }

    /// <summary>
    /// Dedicated export with the same effect as SetUseGlobalPointIds(false); the On variant below
    /// corresponds to true.
    /// </summary>
    public virtual void UseGlobalPointIdsOff()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOff_26(this.GetCppThis());
    }

    public virtual void UseGlobalPointIdsOn()
    {
      vtkUnstructuredGridGhostCellsGenerator.vtkUnstructuredGridGhostCellsGenerator_UseGlobalPointIdsOn_27(this.GetCppThis());
    }
  }
}
