/*
 * Exposes a native VTK ghost-generation filter to .NET as an abstract wrapper class whose every
 * member forwards to an exported C function in the FiltersGeometry unmanaged library. Instance
 * calls pass the handle from GetCppThis as their first argument, so the wrapper must be bound to a
 * live native object before any of them run. NewInstance and SafeDownCast receive a raw pointer
 * plus three bookkeeping values from native code and hand them to the mummy runtime to build the
 * managed wrapper. The static constructor records the native class name against the managed type
 * name before the class is first used.
 */
namespace Kitware.VTK {
  //----------------------------------------------------------------------------
  /// <summary>
  /// Fill a ghost array with non-zero integer (2 currently) on
  /// 1) any point that is not from original source but from a generated block.
  /// 2) any cell that is not real but touch real cell.
  /// This version is for vtkDataSet inputs. It is a subclass of
  /// vtkMultiBlockDataSetAlgorithm but vtkMultiBlockDataSet instances as input
  /// will produce undesired results. In this case, should use
  /// vtkDistributedDataFilter.
  ///</summary>
  public abstract class vtkDataSetGhostGenerator : vtkMultiBlockDataSetAlgorithm {
    /// <summary>
    /// Native class name used as the registration key in the static constructor, where it is paired
    /// with MRFullTypeName.
    /// </summary>
    public static readonly string MRClassNameKey = "class vtkDataSetGhostGenerator";
    ///<summary>
    /// Fill port with given information.
    ///</summary>
    public virtual int FillInputPortInformation(int port, Kitware.VTK.vtkInformation info) {
      // A null info is sent as a HandleRef over IntPtr.Zero rather than dereferenced, so native
      // code receives a null pointer; the int result comes back unchanged.
      int retVal = vtkDataSetGhostGenerator_FillInputPortInformation_01(GetCppThis(), port, (null == info) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : info.GetCppThis());
      return retVal;
    }
    
    ///<summary>
    /// Fill port with given information.
    ///</summary>
    public virtual int FillOutputPortInformation(int port, Kitware.VTK.vtkInformation info) {
      // Same null handling as the input side; port is passed through with no range check on the
      // managed side.
      int retVal = vtkDataSetGhostGenerator_FillOutputPortInformation_02(GetCppThis(), port, (null == info) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : info.GetCppThis());
      return retVal;
    }
    
    public override long GetNumberOfGenerationsFromBase(string type) {
      // The string is marshalled as an ANSI C string because of the LPStr attribute on the import,
      // and the native answer is returned as is.
      long retVal = vtkDataSetGhostGenerator_GetNumberOfGenerationsFromBase_03(GetCppThis(), type);
      return retVal;
    }
    
    /// <summary>
    /// Static, so no instance handle is sent and it can be called without any native object.
    /// </summary>
    public static long GetNumberOfGenerationsFromBaseType(string type) {
      long retVal = vtkDataSetGhostGenerator_GetNumberOfGenerationsFromBaseType_04(type);
      return retVal;
    }
    
    /// <summary>
    /// Set/Get the number of ghost layers to be fetched.
    ///</summary>
    public virtual int GetNumberOfGhostLayers() {
      // Nothing is cached in managed code, so every call crosses into native code and reflects the
      // latest SetNumberOfGhostLayers value.
      int retVal = vtkDataSetGhostGenerator_GetNumberOfGhostLayers_05(GetCppThis());
      return retVal;
    }
    
    public override int IsA(string type) {
      // Returns the native int as is rather than converting it to bool.
      int retVal = vtkDataSetGhostGenerator_IsA_06(GetCppThis(), type);
      return retVal;
    }
    
    public static int IsTypeOf(string type) {
      int retVal = vtkDataSetGhostGenerator_IsTypeOf_07(type);
      return retVal;
    }
    
    public new vtkDataSetGhostGenerator NewInstance() {
      vtkDataSetGhostGenerator retVal = null;
      // The out values start as status 0, index uint.MaxValue and ref count 0; the native call
      // overwrites them, and all three go with the pointer to CreateWrappedObject.
      uint tempMTEStatus = 0u;
      uint tempMTEIndex = uint.MaxValue;
      uint tempRawRefCount = 0u;
      System.IntPtr result = vtkDataSetGhostGenerator_NewInstance_08(GetCppThis(), ref tempMTEStatus, ref tempMTEIndex, ref tempRawRefCount);
      // A zero pointer means no object was made; retVal stays null and no wrapper is built.
      if (System.IntPtr.Zero != result) {
        bool stronglyTyped;
        // Unlike SafeDownCast, no Register call follows here even when the wrapper is strongly
        // typed.
        retVal = (Kitware.VTK.vtkDataSetGhostGenerator) Kitware.mummy.Runtime.Methods.CreateWrappedObject(tempMTEStatus, tempMTEIndex, tempRawRefCount, result, true, out stronglyTyped);
      }
      return retVal;
    }
    
    public static vtkDataSetGhostGenerator SafeDownCast(Kitware.VTK.vtkObjectBase o) {
      vtkDataSetGhostGenerator retVal = null;
      uint tempMTEStatus = 0u;
      uint tempMTEIndex = uint.MaxValue;
      uint tempRawRefCount = 0u;
      // A null o becomes a zero handle; a zero result from the native cast leaves retVal null
      // instead of throwing.
      System.IntPtr result = vtkDataSetGhostGenerator_SafeDownCast_09((null == o) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : o.GetCppThis(), ref tempMTEStatus, ref tempMTEIndex, ref tempRawRefCount);
      if (System.IntPtr.Zero != result) {
        bool stronglyTyped;
        retVal = (Kitware.VTK.vtkDataSetGhostGenerator) Kitware.mummy.Runtime.Methods.CreateWrappedObject(tempMTEStatus, tempMTEIndex, tempRawRefCount, result, true, out stronglyTyped);
        // A cast refers to an object that already exists, so when the wrapper is strongly
        // typed an extra reference is taken to keep it alive for the wrapper.
        if (stronglyTyped) {
          retVal.Register(null);
        }
      }
      return retVal;
    }
    ///<summary>
    /// Set/Get the number of ghost layers to be fetched.
    ///</summary>
    public virtual void SetNumberOfGhostLayers(int _arg) {
      // Writes straight through with no check on _arg, so a negative or zero count reaches native
      // code as given.
      vtkDataSetGhostGenerator_SetNumberOfGhostLayers_10(GetCppThis(), _arg);
    }
    
    /// <summary>
    /// Wraps an existing native pointer; the disposal and strong flags are passed unchanged to the
    /// base wrapper.
    /// </summary>
    public vtkDataSetGhostGenerator(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) {
    }
    /// <summary>
    /// Adds nothing to base disposal, so releasing the native object is left entirely to the base
    /// class.
    /// </summary>
    protected override void Dispose(bool disposing) {
      base.Dispose(disposing);
    }
    /// <summary>
    /// Resolved by Type.GetType in the static constructor; if it stops matching this class's
    /// namespace-qualified name, the lookup returns null.
    /// </summary>
    public const string MRFullTypeName = "Kitware.VTK.vtkDataSetGhostGenerator";
    /// <summary>
    /// Every import uses Cdecl and binds by exported function name; the library is loaded on the
    /// first call, so a missing DLL surfaces only then as an exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static int vtkDataSetGhostGenerator_FillInputPortInformation_01(System.Runtime.InteropServices.HandleRef pThis, int port, System.Runtime.InteropServices.HandleRef info);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static int vtkDataSetGhostGenerator_FillOutputPortInformation_02(System.Runtime.InteropServices.HandleRef pThis, int port, System.Runtime.InteropServices.HandleRef info);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static long vtkDataSetGhostGenerator_GetNumberOfGenerationsFromBase_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string type);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static long vtkDataSetGhostGenerator_GetNumberOfGenerationsFromBaseType_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string type);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static int vtkDataSetGhostGenerator_GetNumberOfGhostLayers_05(System.Runtime.InteropServices.HandleRef pThis);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static int vtkDataSetGhostGenerator_IsA_06(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string type);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static int vtkDataSetGhostGenerator_IsTypeOf_07([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string type);
    /// <summary>
    /// Along with the returned pointer, native code fills the three ref parameters that the managed
    /// caller then hands to the runtime.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static System.IntPtr vtkDataSetGhostGenerator_NewInstance_08(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static System.IntPtr vtkDataSetGhostGenerator_SafeDownCast_09(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersGeometry.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    extern internal static void vtkDataSetGhostGenerator_SetNumberOfGhostLayers_10(System.Runtime.InteropServices.HandleRef pThis, int _arg);
    static vtkDataSetGhostGenerator() {
       // Runs once before the class is first used, registering the key together with the type
       // found from the executing assembly.
       Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }
  }
}
