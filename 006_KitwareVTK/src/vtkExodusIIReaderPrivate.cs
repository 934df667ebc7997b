namespace Kitware.VTK {
  using System;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Wrapper for the native vtkExodusIIReaderPrivate class.
  /// </summary>
  /// <remarks><para>
  /// Private class to maintain the Exodus meta data state, and to conduct
  /// the VTK data loading.
  /// 
  /// This class performs the actual Exodus parameter queries and Exodus data
  /// loads. These methods are only called in vtkExodusIIReader::RequestInformation
  /// and vtkExodusIIReader::RequestData after vtkExodusIIReader has determined
  /// that the traffic represents a state or data request and preprocessing has
  /// occurred. Note that during execution the cache may be selectively cleared,
  /// or the file closed and re-opened to ensure that file position is set to
  /// the appropriate data.
  /// 
  /// IO in this class is handled by the following methods called from
  /// RequestInformation: UpdateTimeInformation, and RequestDataInformation and
  /// in RequestData: RequestData.
  /// 
  /// ResetCache will only free memory in the arrays. ResetSettings will free the
  /// memory in the parameter arrays and clear the status states.
  /// 
  /// vtkExodusIIReader owns the master instance of this class. It maintains a
  /// master copy of the metadata. On each traffic pass this class generates
  /// "MetaDataInformation" and updates its metadata state. Once this state has
  /// been updated, changes (if any) are propagated to vtkExodusIIReader through
  /// it's Extract method. If the meta data and the file match, the last state
  /// present in vtkExodusIIReader survives into the IO, data generation, and
  /// propagation phases.
  /// </para>
  /// </remarks>
  public class vtkExodusIIReaderPrivate : vtkObject {
    #region ivars

    /// <summary>
    /// Must match this class's namespace and name exactly, because the static constructor resolves
    /// the runtime type from this string with Type.GetType. A mismatch yields a null type at
    /// registration.
    /// </summary>
    public const string MRFullTypeName = "Kitware.VTK.vtkExodusIIReaderPrivate"; 
    /// <summary>
    /// Filled once by the static constructor and used as the key under which this wrapper type is
    /// registered with the mummy runtime.
    /// </summary>
    public static readonly string MRClassNameKey;
    #endregion

    #region Constructor/{Dispose/Finalize}
    /// <summary>
    /// Registers the wrapper type with the runtime.
    /// </summary>
    static vtkExodusIIReaderPrivate() {
      // The key is "class " followed by the native class name. It is set before RegisterType so
      // the runtime can map native objects of this class to this wrapper.
      MRClassNameKey = "class vtkExodusIIReaderPrivate";
      // Registration runs once per AppDomain, before any instance or static member is used. It
      // lets CreateWrappedObject build a vtkExodusIIReaderPrivate, rather than a base wrapper, for
      // native pointers of this class.
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }

    /// <summary>
    /// Internal constructor, only used by mummy when it needs to construct an instance.
    /// </summary>
    /// <param name="rawCppThis">Native pointer to a VTK object.</param>
    /// <param name="callDisposalMethod"><see cref="vtkObjectBase.Dispose(bool)"/></param>
    /// <param name="strong"> if strong is set to be true, then the java object will maintain a strong back reference.  If
    /// 
    /// This needs to be set true if the VTK object will not be maintained by other strong references.
    /// otherwise, the corrisponding VTK object can be garbage collected by Java while it is not being used in VTK.  This is true for
    /// 
    /// most VTK filters and source objects, they are directly instantiated and a pointer is required to be held on the Java side.
    /// if calldelete is set to be true, then the vtk object will be deleted when the associated Java object is finalized.  If it set to false
    /// 
    /// then the Java object will delete the reference on finialization but will not delete the underalying VTK object.  If the VTK object is passed
    /// to a function that expects to manage that object, then it is appropriate to set calldelete to false.</param>
    public vtkExodusIIReaderPrivate(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
      : base(rawCppThis, callDisposalMethod, strong) {
    }

    /// <summary>
    /// Create an instance of vtkExodusIIReaderPrivate with a unique Id
    /// </summary>
    public static vtkExodusIIReaderPrivate New() {
      // Stays null when the native factory returns a null pointer, so callers must check for null.
      vtkExodusIIReaderPrivate ret = null;
      // The three values below are in/out slots that the native call fills. The index starts at
      // uint.MaxValue and the status and count at zero, so they mean "unknown" until the native
      // side writes them.
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      // The native New hands back a fresh object whose reference belongs to the wrapper.
      IntPtr voidPtr = vtkExodusIIReaderPrivate_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        // Unlike the getters in this class, this path never calls Register(null). The new native
        // reference is owned outright by the returned wrapper, so no compensating reference is
        // needed.
        ret = (vtkExodusIIReaderPrivate) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
      }
      return ret;
    }
    
    /// <summary>
    /// Default c-tor, which calls vtkExodusIIReaderPrivate::New()
    /// </summary>
    public vtkExodusIIReaderPrivate() : base( System.IntPtr.Zero, false, false) {
      // Same in/out protocol as New(): the native side overwrites these before SetCppThis reads
      // them.
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      // The base constructor ran with a zero pointer, so this object holds no native object until
      // SetCppThis attaches the one created here.
      IntPtr voidPtr = vtkExodusIIReaderPrivate_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      // The wrapper always owns the new pointer (second argument true). The third argument, a
      // strong back reference, is true only when the native side reports a nonzero status and at
      // least two references. For example, status 1 with a count of 2 gives true, and status 0 or
      // a count of 1 gives false.
      base.SetCppThis(voidPtr, true, (((mteStatus != 0) && (rawRefCount >= 2))? 1 : 0) != 0);
    }

    /// <summary>
    /// Deletes associated native object.
    /// </summary>
    /// <param name="disposing"><see cref="vtkObjectBase.Dispose(bool)"/> for more information.</param>
    protected override void
    Dispose(bool disposing)
    {
      // All native release logic lives in the base class. This override adds nothing, and calling
      // base keeps the disposal chain intact.
      base.Dispose(disposing);
    }

    #endregion



    #region Methods
    
    /// <summary>
    /// The numeric values are passed to and compared with the native side, so they must keep these
    /// exact numbers. Their declaration order here has no effect.
    /// </summary>
    public enum ArraySourceTypes
    {
      Attribute = 1,
      Generated = 3,
      Map = 2,
      Result = 0,
    }

    /// <summary>
    /// As with ArraySourceTypes, only the numeric values matter across the native boundary.
    /// Reordering the members is harmless, but renumbering them is not.
    /// </summary>
    public enum GlomTypes
    {
      IntegrationPoint = 4,
      Scalar = 0,
      SymmetricTensor = 3,
      Vector2 = 1,
      Vector3 = 2,
    }

    /// <summary>
    /// The int result comes straight from the native call and is not checked here.
    /// </summary>
    public int CloseFile() {
      int ret = vtkExodusIIReaderPrivate_CloseFile_01(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Returns null when the native side finds no array for this step. timeStep is passed unchanged
    /// as an int, with no range check in the wrapper.
    /// </summary>
    public vtkDataArray FindDisplacementVectors(int timeStep) {
      vtkDataArray ret = null;
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      // The wrapper's native pointer is passed as a HandleRef, which keeps this object alive for
      // the duration of the call.
      IntPtr voidPtr = vtkExodusIIReaderPrivate_FindDisplacementVectors_02(GetCppThis(), timeStep, ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        // The wrapper reuses an existing managed object for the pointer when the runtime already
        // has one. Otherwise it creates one, and disposalMethod reports how that wrapper will
        // later release its reference.
        ret = (vtkDataArray) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
        if (disposalMethod) {
          // This native getter does not transfer ownership. The extra Register balances the
          // unregister that the wrapper performs when it is released, so the array is not freed
          // while the reader still holds it.
          ret.Register(null); // compensate for what will be an unwanted UnRegisterReferenceWithoutDeleting call
        }
      }
      return ret;
    }

    public virtual int GetAnimateModeShapes() {
      int ret = vtkExodusIIReaderPrivate_GetAnimateModeShapes_03(GetCppThis());
      return ret;
    }

    public virtual int GetApplyDisplacements() {
      int ret = vtkExodusIIReaderPrivate_GetApplyDisplacements_04(GetCppThis());
      return ret;
    }

    public string GetAssemblyName(int idx) {
      // Marshal.PtrToStringAnsi returns null when the native side returns a null pointer, for
      // example for an index with no name. The native buffer is copied and never freed here, so it
      // stays owned by the native object.
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetAssemblyName_05(GetCppThis(), idx));
      return ret;
    }

    /// <summary>
    /// This overload looks an assembly up by index. The string overload below looks one up by name,
    /// and both go to different native entry points.
    /// </summary>
    public int GetAssemblyStatus(int idx) {
      int ret = vtkExodusIIReaderPrivate_GetAssemblyStatus_06(GetCppThis(), idx);
      return ret;
    }

    public int GetAssemblyStatus(string name) {
      // The name is marshaled as an ANSI string by the platform invoke default, so non-ANSI
      // characters may not survive the round trip.
      int ret = vtkExodusIIReaderPrivate_GetAssemblyStatus_07(GetCppThis(), name);
      return ret;
    }

    public virtual double GetCacheSize() {
      double ret = vtkExodusIIReaderPrivate_GetCacheSize_08(GetCppThis());
      return ret;
    }

    public virtual double GetDisplacementMagnitude() {
      double ret = vtkExodusIIReaderPrivate_GetDisplacementMagnitude_09(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Get the Exodus id for the opened file.
    /// </summary>
    public virtual int GetFileId() {
      int ret = vtkExodusIIReaderPrivate_GetFileId_10(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Static: the name is a class-wide constant on the native side and needs no instance.
    /// </summary>
    public static string GetFileIdArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetFileIdArrayName_11());
      return ret;
    }

    /// <summary>
    /// Get whether to generate an array with the Exodus file id
    /// </summary>
    public virtual int GetGenerateFileIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateFileIdArray_12(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Get whether to generate an array containing global element IDs
    /// </summary>
    public virtual int GetGenerateGlobalElementIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateGlobalElementIdArray_13(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Get whether to generate an array containing global node IDs
    /// </summary>
    public virtual int GetGenerateGlobalNodeIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateGlobalNodeIdArray_14(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Get whether to generate the ImplicitElementId array
    /// </summary>
    public virtual int GetGenerateImplicitElementIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateImplicitElementIdArray_15(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Get whether to generate the ImplicitNodeId array
    /// </summary>
    public virtual int GetGenerateImplicitNodeIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateImplicitNodeIdArray_16(GetCppThis());
      return ret;
    }

    public virtual int GetGenerateObjectIdArray() {
      int ret = vtkExodusIIReaderPrivate_GetGenerateObjectIdArray_17(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Return the name of the array containing the global element ID.
    /// (For files with element map arrays, this name will be included in the list
    /// returned by GetObjectArrayName(), but will not be marked as an "extra
    /// value", and it can be turned off.
    /// </summary>
    public static string GetGlobalElementIdArrayName() {
      // Static and instance-free, like the other array-name getters. A null native result becomes
      // a null string.
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetGlobalElementIdArrayName_18());
      return ret;
    }

    /// <summary>
    /// Get the (proposed) name for the global node id array
    /// </summary>
    public static string GetGlobalNodeIdArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetGlobalNodeIdArrayName_19());
      return ret;
    }

    /// <summary>
    /// Get the (proposed) names for the VariableNames array
    /// </summary>
    public static string GetGlobalVariableNamesArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetGlobalVariableNamesArrayName_20());
      return ret;
    }

    /// <summary>
    /// Get the (proposed) names for the VariableValues array
    /// </summary>
    public static string GetGlobalVariableValuesArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetGlobalVariableValuesArrayName_21());
      return ret;
    }

    public virtual int GetHasModeShapes() {
      int ret = vtkExodusIIReaderPrivate_GetHasModeShapes_22(GetCppThis());
      return ret;
    }

    public virtual bool GetIgnoreFileTime() {
      // The native side returns a byte, and any nonzero value maps to true.
      bool ret = (vtkExodusIIReaderPrivate_GetIgnoreFileTime_23(GetCppThis()) == 0 ? 0 : 1) != 0;
      return ret;
    }

    /// <summary>
    /// Get the (proposed) name for the implicit element id array
    /// </summary>
    public static string GetImplicitElementIdArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetImplicitElementIdArrayName_24());
      return ret;
    }

    /// <summary>
    /// Get the (proposed) name for the implicit node id array
    /// </summary>
    public static string GetImplicitNodeIdArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetImplicitNodeIdArrayName_25());
      return ret;
    }

    public string GetMaterialName(int idx) {
      // Same copy-and-null behavior as GetAssemblyName: the result is a managed copy, or null for
      // a null native pointer.
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetMaterialName_26(GetCppThis(), idx));
      return ret;
    }

    public int GetMaterialStatus(int idx) {
      int ret = vtkExodusIIReaderPrivate_GetMaterialStatus_27(GetCppThis(), idx);
      return ret;
    }

    public int GetMaterialStatus(string name) {
      int ret = vtkExodusIIReaderPrivate_GetMaterialStatus_28(GetCppThis(), name);
      return ret;
    }

    public virtual double GetModeShapeTime() {
      double ret = vtkExodusIIReaderPrivate_GetModeShapeTime_29(GetCppThis());
      return ret;
    }

    public int GetNumberOfAssemblies() {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfAssemblies_30(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Overrides the base class member so the generation count is computed against this class's
    /// position in the native hierarchy.
    /// </summary>
    public override long GetNumberOfGenerationsFromBase(string type) {
      long ret = vtkExodusIIReaderPrivate_GetNumberOfGenerationsFromBase_31(GetCppThis(), type);
      return ret;
    }

    /// <summary>
    /// Static counterpart of GetNumberOfGenerationsFromBase, answered from the class type without
    /// an instance.
    /// </summary>
    public static long GetNumberOfGenerationsFromBaseType(string type) {
      long ret = vtkExodusIIReaderPrivate_GetNumberOfGenerationsFromBaseType_32(type);
      return ret;
    }

    public int GetNumberOfMaterials() {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfMaterials_33(GetCppThis());
      return ret;
    }

    public int GetNumberOfNodes() {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfNodes_34(GetCppThis());
      return ret;
    }

    /// <summary>
    /// otype selects the object type by its integer code and i the array index. Neither is
    /// range-checked in the wrapper.
    /// </summary>
    public int GetNumberOfObjectArrayComponents(int otype, int i) {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfObjectArrayComponents_35(GetCppThis(), otype, i);
      return ret;
    }

    public int GetNumberOfObjectArraysOfType(int otype) {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfObjectArraysOfType_36(GetCppThis(), otype);
      return ret;
    }

    public int GetNumberOfObjectAttributes(int objectType, int objectIndex) {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfObjectAttributes_37(GetCppThis(), objectType, objectIndex);
      return ret;
    }

    public int GetNumberOfObjectsOfType(int otype) {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfObjectsOfType_38(GetCppThis(), otype);
      return ret;
    }

    public int GetNumberOfParts() {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfParts_39(GetCppThis());
      return ret;
    }

    public int GetNumberOfTimeSteps() {
      int ret = vtkExodusIIReaderPrivate_GetNumberOfTimeSteps_40(GetCppThis());
      return ret;
    }

    public string GetObjectArrayName(int otype, int i) {
      // Returns null if the native name pointer is null. The string is copied, so later native
      // changes do not affect it.
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetObjectArrayName_41(GetCppThis(), otype, i));
      return ret;
    }

    public int GetObjectArrayStatus(int otype, int i) {
      int ret = vtkExodusIIReaderPrivate_GetObjectArrayStatus_42(GetCppThis(), otype, i);
      return ret;
    }

    /// <summary>
    /// attribName is marshaled as an ANSI string. The result is whatever index the native lookup
    /// reports, and no error value is translated here.
    /// </summary>
    public int GetObjectAttributeIndex(int objectType, int objectIndex, string attribName) {
      int ret = vtkExodusIIReaderPrivate_GetObjectAttributeIndex_43(GetCppThis(), objectType, objectIndex, attribName);
      return ret;
    }

    public string GetObjectAttributeName(int objectType, int objectIndex, int attributeIndex) {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetObjectAttributeName_44(GetCppThis(), objectType, objectIndex, attributeIndex));
      return ret;
    }

    public int GetObjectAttributeStatus(int objectType, int objectIndex, int attribIndex) {
      int ret = vtkExodusIIReaderPrivate_GetObjectAttributeStatus_45(GetCppThis(), objectType, objectIndex, attribIndex);
      return ret;
    }

    /// <summary>
    /// These methods are used to get/set when one requests the state through Ids
    /// instead of indices.
    /// </summary>
    public int GetObjectId(int otype, int i) {
      // Maps a positional index i to the object's file id. The set/get status methods in this
      // class take positions, so callers holding ids need this translation first.
      int ret = vtkExodusIIReaderPrivate_GetObjectId_46(GetCppThis(), otype, i);
      return ret;
    }

    /// <summary>
    /// Get the (proposed) name for the object id array
    /// </summary>
    public static string GetObjectIdArrayName() {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetObjectIdArrayName_47());
      return ret;
    }

    public string GetObjectName(int otype, int i) {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetObjectName_48(GetCppThis(), otype, i));
      return ret;
    }

    public int GetObjectSize(int otype, int i) {
      int ret = vtkExodusIIReaderPrivate_GetObjectSize_49(GetCppThis(), otype, i);
      return ret;
    }

    public int GetObjectStatus(int otype, int i) {
      int ret = vtkExodusIIReaderPrivate_GetObjectStatus_50(GetCppThis(), otype, i);
      return ret;
    }

    /// <summary>
    /// Returns null when no parser is set. When a parser is set, the native reference is borrowed
    /// and balanced by the Register below.
    /// </summary>
    public virtual vtkExodusIIReaderParser GetParser() {
      vtkExodusIIReaderParser ret = null;
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      IntPtr voidPtr = vtkExodusIIReaderPrivate_GetParser_51(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        ret = (vtkExodusIIReaderParser) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
        if (disposalMethod) {
          // Balances the unregister at wrapper release, so the parser stays alive while the reader
          // references it.
          ret.Register(null); // compensate for what will be an unwanted UnRegisterReferenceWithoutDeleting call
        }
      }
      return ret;
    }

    public string GetPartBlockInfo(int idx) {
      // The result is a copied string, or null for a null native pointer.
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetPartBlockInfo_52(GetCppThis(), idx));
      return ret;
    }

    public string GetPartName(int idx) {
      string ret = Marshal.PtrToStringAnsi(vtkExodusIIReaderPrivate_GetPartName_53(GetCppThis(), idx));
      return ret;
    }

    public int GetPartStatus(int idx) {
      int ret = vtkExodusIIReaderPrivate_GetPartStatus_54(GetCppThis(), idx);
      return ret;
    }

    public int GetPartStatus(string name) {
      int ret = vtkExodusIIReaderPrivate_GetPartStatus_55(GetCppThis(), name);
      return ret;
    }

    /// <summary>
    /// The graph is owned by the native reader, and the returned wrapper only borrows it. It is
    /// null if none exists.
    /// </summary>
    public vtkMutableDirectedGraph GetSIL() {
      vtkMutableDirectedGraph ret = null;
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      IntPtr voidPtr = vtkExodusIIReaderPrivate_GetSIL_56(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        ret = (vtkMutableDirectedGraph) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
        if (disposalMethod) {
          // Same borrowed-reference balancing as the other getters, so releasing the wrapper
          // leaves the reader's graph intact.
          ret.Register(null); // compensate for what will be an unwanted UnRegisterReferenceWithoutDeleting call
        }
      }
      return ret;
    }

    /// <summary>
    /// Should we squeeze out unused points
    /// </summary>
    public virtual int GetSqueezePoints() {
      int ret = vtkExodusIIReaderPrivate_GetSqueezePoints_57(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Addresses objects by their unsorted position rather than the sorted position that
    /// GetObjectStatus uses. Mixing the two index spaces selects different objects.
    /// </summary>
    public int GetUnsortedObjectStatus(int otype, int i) {
      int ret = vtkExodusIIReaderPrivate_GetUnsortedObjectStatus_58(GetCppThis(), otype, i);
      return ret;
    }

    /// <summary>
    /// Answers against the native class hierarchy, returning the native int (nonzero for a match)
    /// without converting it to bool.
    /// </summary>
    public override int IsA(string type) {
      int ret = vtkExodusIIReaderPrivate_IsA_59(GetCppThis(), type);
      return ret;
    }

    public static int IsTypeOf(string type) {
      int ret = vtkExodusIIReaderPrivate_IsTypeOf_60(type);
      return ret;
    }

    /// <summary>
    /// Has the metadata changed since the last time RequestInformation was run ?
    /// </summary>
    public bool IsXMLMetadataValid() {
      // Any nonzero native byte maps to true.
      bool ret = (vtkExodusIIReaderPrivate_IsXMLMetadataValid_61(GetCppThis()) == 0 ? 0 : 1) != 0;
      return ret;
    }

    /// <summary>
    /// Creates a new native object of the same class. Like New(), it does not call Register(null),
    /// because the caller owns the fresh reference.
    /// </summary>
    public vtkExodusIIReaderPrivate NewInstance() {
      vtkExodusIIReaderPrivate ret = null;
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      IntPtr voidPtr = vtkExodusIIReaderPrivate_NewInstance_63(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        ret = (vtkExodusIIReaderPrivate) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
      }
      return ret;
    }

    /// <summary>
    /// Open an ExodusII file for processing.
    /// </summary>
    public int OpenFile(string filename) {
      // The filename is marshaled as an ANSI string. The int status is returned unchanged, with no
      // exception raised here on failure.
      int ret = vtkExodusIIReaderPrivate_OpenFile_64(GetCppThis(), filename);
      return ret;
    }

    /// <summary>
    /// This method uses the Exodus API to actually load the geometry and
    /// associated variables as determined by the metadata values.
    /// </summary>
    public int RequestData(long timeStep, vtkMultiBlockDataSet output) {
      // A null output is passed as a zero handle rather than rejected. How that case is handled is
      // left entirely to the native call.
      int ret = vtkExodusIIReaderPrivate_RequestData_65(GetCppThis(), timeStep, (output==null)? new HandleRef(null, IntPtr.Zero) : output.GetCppThis());
      return ret;
    }

    /// <summary>
    /// This call uses the Exodus API to read the choices of variables and
    /// other information from the specified file. It also updates the global
    /// simulation time information for the vtk pipeline.
    /// </summary>
    public int RequestInformation() {
      int ret = vtkExodusIIReaderPrivate_RequestInformation_66(GetCppThis());
      return ret;
    }

    /// <summary>
    /// Reset the cache as well as the metadata state maintained in this
    /// instance.
    /// </summary>
    public void Reset() {
      // Clears both the cache and the metadata. ResetCache below keeps the metadata, and
      // ResetSettings also clears the status states.
      vtkExodusIIReaderPrivate_Reset_67(GetCppThis());
    }

    /// <summary>
    /// Free memory and resources associated with the cache but do not modify
    /// the contents of the meta-data arrays.
    /// </summary>
    public void ResetCache() {
      vtkExodusIIReaderPrivate_ResetCache_68(GetCppThis());
    }

    /// <summary>
    /// Forcefully clear the metadata arrays and state. This is different from
    /// Reset because Reset is used during meta-data changes, while ResetSettings
    /// is used when the reader is reset.
    /// </summary>
    public void ResetSettings() {
      vtkExodusIIReaderPrivate_ResetSettings_69(GetCppThis());
    }

    /// <summary>
    /// A null argument becomes a zero handle. The result is null when the native cast fails, so
    /// callers must check for null.
    /// </summary>
    public static vtkExodusIIReaderPrivate SafeDownCast(vtkObjectBase o) {
      vtkExodusIIReaderPrivate ret = null;
      uint mteStatus = 0;
      uint mteIndex = uint.MaxValue;
      uint rawRefCount = 0;
      // The HandleRef keeps o reachable until the native cast returns.
      IntPtr voidPtr = vtkExodusIIReaderPrivate_SafeDownCast_70((o==null)? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (IntPtr.Zero != voidPtr) {
        bool disposalMethod;
        ret = (vtkExodusIIReaderPrivate) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, voidPtr, true, out disposalMethod);
        if (disposalMethod) {
          // The cast returns an object the caller does not own. Registering once keeps the later
          // wrapper release from dropping the existing reference.
          ret.Register(null); // compensate for what will be an unwanted UnRegisterReferenceWithoutDeleting call
        }
      }
      return ret;
    }

    public virtual void SetAnimateModeShapes(int _arg) {
      vtkExodusIIReaderPrivate_SetAnimateModeShapes_71(GetCppThis(), _arg);
    }

    public virtual void SetApplyDisplacements(int d) {
      vtkExodusIIReaderPrivate_SetApplyDisplacements_72(GetCppThis(), d);
    }

    /// <summary>
    /// Turn on/off whether to record/query/retrieve assembly attributes.
    /// </summary>
    public void SetAssemblyStatus(int idx, int on) {
      // This overload takes a position and the string overload takes a name. Both take an int flag
      // rather than a bool.
      vtkExodusIIReaderPrivate_SetAssemblyStatus_73(GetCppThis(), idx, on);
    }

    public void SetAssemblyStatus(string name, int flag) {
      vtkExodusIIReaderPrivate_SetAssemblyStatus_74(GetCppThis(), name, flag);
    }

    /// <summary>
    /// Set the size of the cache.
    /// </summary>
    public void SetCacheSize(double size) {
      // The size is passed unchanged as a double, with no range check in the wrapper.
      vtkExodusIIReaderPrivate_SetCacheSize_75(GetCppThis(), size);
    }

    /// <summary>
    /// Should displacements be applied to the mesh?
    /// </summary>
    public virtual void SetDisplacementMagnitude(double s) {
      vtkExodusIIReaderPrivate_SetDisplacementMagnitude_76(GetCppThis(), s);
    }

    /// <summary>
    /// Set the type of ID array to be used for fast-path reads and time queries.
    /// </summary>
    public virtual void SetFastPathIdType(string _arg) {
      // _arg is marshaled as an ANSI string.
      vtkExodusIIReaderPrivate_SetFastPathIdType_77(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set the object id used for fast-path access.
    /// </summary>
    public void SetFastPathObjectId(long id) {
      // The id is a 64-bit long here, although GetObjectId returns an int.
      vtkExodusIIReaderPrivate_SetFastPathObjectId_78(GetCppThis(), id);
    }

    /// <summary>
    /// Set the object type used for fast-path access. You should
    /// also set the appropriate ObjectId (see SetFastPathObjectId above).
    /// </summary>
    public void SetFastPathObjectType(vtkExodusIIReader.ObjectType type) {
      // The enum is marshaled by its underlying integer value, so the managed enum and the native
      // type must agree numerically.
      vtkExodusIIReaderPrivate_SetFastPathObjectType_79(GetCppThis(), type);
    }

    /// <summary>
    /// Set the Exodus id corresponding to a given file.
    /// </summary>
    public virtual void SetFileId(int _arg) {
      vtkExodusIIReaderPrivate_SetFileId_80(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set whether to generate an array with the Exodus file id
    /// </summary>
    public virtual void SetGenerateFileIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateFileIdArray_81(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set whether to generate an array containing global element IDs
    /// </summary>
    public virtual void SetGenerateGlobalElementIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateGlobalElementIdArray_82(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set whether to generate an array containing global node IDs
    /// </summary>
    public virtual void SetGenerateGlobalNodeIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateGlobalNodeIdArray_83(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set/Get whether to generate the array of implicit element ids
    /// </summary>
    public virtual void SetGenerateImplicitElementIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateImplicitElementIdArray_84(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set/Get whether to generate the array of implicit node ids
    /// </summary>
    public virtual void SetGenerateImplicitNodeIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateImplicitNodeIdArray_85(GetCppThis(), _arg);
    }

    /// <summary>
    /// Set whether to generate an array containing globals object IDs
    /// </summary>
    public virtual void SetGenerateObjectIdArray(int _arg) {
      vtkExodusIIReaderPrivate_SetGenerateObjectIdArray_86(GetCppThis(), _arg);
    }

    public virtual void SetHasModeShapes(int _arg) {
      vtkExodusIIReaderPrivate_SetHasModeShapes_87(GetCppThis(), _arg);
    }

    /// <summary>
    /// Ignore InitializationParameters time and date when deciding to reload the
    /// metadata or serve from cache for RequestInformation
    /// </summary>
    public virtual void SetIgnoreFileTime(bool _arg) {
      // The bool is narrowed to a single byte, 1 or 0, to match the native byte parameter.
      vtkExodusIIReaderPrivate_SetIgnoreFileTime_88(GetCppThis(), (byte)(_arg?1:0));
    }

    /// <summary>
    /// Set the initial value of the reader to allow or ignore the specified
    /// block. This method should be called before setting the filename.
    /// </summary>
    public void SetInitialObjectArrayStatus(int otype, string name, int stat) {
      // Keyed by name rather than index, so it can be applied before the file's objects are
      // enumerated.
      vtkExodusIIReaderPrivate_SetInitialObjectArrayStatus_89(GetCppThis(), otype, name, stat);
    }

    /// <summary>
    /// Like the array variant, this records a status by name ahead of metadata loading.
    /// </summary>
    public void SetInitialObjectStatus(int otype, string name, int stat) {
      vtkExodusIIReaderPrivate_SetInitialObjectStatus_90(GetCppThis(), otype, name, stat);
    }

    /// <summary>
    /// Set the status of the specified material array. This will be used by
    /// the next call to RequestInformation.
    /// </summary>
    public void SetMaterialStatus(int idx, int on) {
      vtkExodusIIReaderPrivate_SetMaterialStatus_91(GetCppThis(), idx, on);
    }

    public void SetMaterialStatus(string name, int flag) {
      vtkExodusIIReaderPrivate_SetMaterialStatus_92(GetCppThis(), name, flag);
    }

    public virtual void SetModeShapeTime(double _arg) {
      vtkExodusIIReaderPrivate_SetModeShapeTime_93(GetCppThis(), _arg);
    }

    /// <summary>
    /// Turn on/off whether to record/query/retrieve results.
    /// </summary>
    public void SetObjectArrayStatus(int otype, int i, int stat) {
      // stat is passed as an int. Any value other than those the native side expects passes
      // through the wrapper without checking.
      vtkExodusIIReaderPrivate_SetObjectArrayStatus_94(GetCppThis(), otype, i, stat);
    }

    public void SetObjectAttributeStatus(int objectType, int objectIndex, int attribIndex, int status) {
      vtkExodusIIReaderPrivate_SetObjectAttributeStatus_95(GetCppThis(), objectType, objectIndex, attribIndex, status);
    }

    public void SetObjectStatus(int otype, int i, int stat) {
      vtkExodusIIReaderPrivate_SetObjectStatus_96(GetCppThis(), otype, i, stat);
    }

    public virtual void SetParser(vtkExodusIIReaderParser arg0) {
      // Passing null sends a zero handle, which hands the native side a null parser.
      vtkExodusIIReaderPrivate_SetParser_97(GetCppThis(), (arg0==null)? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis());
    }

    /// <summary>
    /// Control whether a part is loaded. Note that the arrays "part" argument
    /// indexes 0 to NumberOfParts() -1 while the blocks are indexed 1 to
    /// NumberOfParts().
    /// </summary>
    public void SetPartStatus(int idx, int on) {
      // idx is zero-based, while block numbering starts at one. Passing a block number here
      // selects the next part. For example, block 3 is idx 2.
      vtkExodusIIReaderPrivate_SetPartStatus_98(GetCppThis(), idx, on);
    }

    public void SetPartStatus(string name, int flag) {
      vtkExodusIIReaderPrivate_SetPartStatus_99(GetCppThis(), name, flag);
    }

    /// <summary>
    /// Should we squeeze out unused points
    /// </summary>
    public void SetSqueezePoints(int sp) {
      vtkExodusIIReaderPrivate_SetSqueezePoints_100(GetCppThis(), sp);
    }

    public void SetUnsortedObjectStatus(int otype, int i, int stat) {
      vtkExodusIIReaderPrivate_SetUnsortedObjectStatus_101(GetCppThis(), otype, i, stat);
    }

    /// <summary>
    /// Create the set of empty unstructured grids corresponding to the
    /// the number of partsInFile and put them in forest.
    /// </summary>
    public int SetUpEmptyGrid(vtkMultiBlockDataSet output) {
      // A null output becomes a zero handle. The int status is returned unchanged.
      int ret = vtkExodusIIReaderPrivate_SetUpEmptyGrid_102(GetCppThis(), (output==null)? new HandleRef(null, IntPtr.Zero) : output.GetCppThis());
      return ret;
    }

    /// <summary>
    /// Should we squeeze out unused points
    /// </summary>
    public virtual void SqueezePointsOff() {
      vtkExodusIIReaderPrivate_SqueezePointsOff_103(GetCppThis());
    }

    /// <summary>
    /// Should we squeeze out unused points
    /// </summary>
    public virtual void SqueezePointsOn() {
      vtkExodusIIReaderPrivate_SqueezePointsOn_104(GetCppThis());
    }

    /// <summary>
    /// Update the time step information from the file.
    /// </summary>
    public int UpdateTimeInformation() {
      // Returns the native status without interpretation.
      int ret = vtkExodusIIReaderPrivate_UpdateTimeInformation_105(GetCppThis());
      return ret;
    }

    #endregion

    #region Static P/Invoke Declarations
    /// <summary>
    /// Every entry point uses the Cdecl convention, which must match how the unmanaged library
    /// exports these functions. A mismatch corrupts the stack on return.
    /// </summary>
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_CloseFile_01(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_FindDisplacementVectors_02(HandleRef pThis, int timeStep, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetAnimateModeShapes_03(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetApplyDisplacements_04(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetAssemblyName_05(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetAssemblyStatus_06(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetAssemblyStatus_07(HandleRef pThis, string name);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern double vtkExodusIIReaderPrivate_GetCacheSize_08(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern double vtkExodusIIReaderPrivate_GetDisplacementMagnitude_09(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetFileId_10(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetFileIdArrayName_11();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateFileIdArray_12(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateGlobalElementIdArray_13(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateGlobalNodeIdArray_14(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateImplicitElementIdArray_15(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateImplicitNodeIdArray_16(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetGenerateObjectIdArray_17(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetGlobalElementIdArrayName_18();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetGlobalNodeIdArrayName_19();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetGlobalVariableNamesArrayName_20();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetGlobalVariableValuesArrayName_21();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetHasModeShapes_22(HandleRef pThis);
    /// <summary>
    /// Declared as byte rather than bool so the one-byte native return is read exactly. The callers
    /// convert it to bool.
    /// </summary>
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern byte vtkExodusIIReaderPrivate_GetIgnoreFileTime_23(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetImplicitElementIdArrayName_24();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetImplicitNodeIdArrayName_25();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetMaterialName_26(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetMaterialStatus_27(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetMaterialStatus_28(HandleRef pThis, string name);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern double vtkExodusIIReaderPrivate_GetModeShapeTime_29(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfAssemblies_30(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern long vtkExodusIIReaderPrivate_GetNumberOfGenerationsFromBase_31(HandleRef pThis, string type);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern long vtkExodusIIReaderPrivate_GetNumberOfGenerationsFromBaseType_32(string type);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfMaterials_33(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfNodes_34(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfObjectArrayComponents_35(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfObjectArraysOfType_36(HandleRef pThis, int otype);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfObjectAttributes_37(HandleRef pThis, int objectType, int objectIndex);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfObjectsOfType_38(HandleRef pThis, int otype);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfParts_39(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetNumberOfTimeSteps_40(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetObjectArrayName_41(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectArrayStatus_42(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectAttributeIndex_43(HandleRef pThis, int objectType, int objectIndex, string attribName);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetObjectAttributeName_44(HandleRef pThis, int objectType, int objectIndex, int attributeIndex);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectAttributeStatus_45(HandleRef pThis, int objectType, int objectIndex, int attribIndex);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectId_46(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetObjectIdArrayName_47();
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetObjectName_48(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectSize_49(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetObjectStatus_50(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetParser_51(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetPartBlockInfo_52(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetPartName_53(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetPartStatus_54(HandleRef pThis, int idx);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetPartStatus_55(HandleRef pThis, string name);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_GetSIL_56(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetSqueezePoints_57(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_GetUnsortedObjectStatus_58(HandleRef pThis, int otype, int i);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_IsA_59(HandleRef pThis, string type);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_IsTypeOf_60(string type);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern byte vtkExodusIIReaderPrivate_IsXMLMetadataValid_61(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_NewInstance_63(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_OpenFile_64(HandleRef pThis, string filename);
    /// <summary>
    /// timeStep is passed as a 64-bit long.
    /// </summary>
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_RequestData_65(HandleRef pThis, long timeStep, HandleRef output);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_RequestInformation_66(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_Reset_67(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_ResetCache_68(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_ResetSettings_69(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern IntPtr vtkExodusIIReaderPrivate_SafeDownCast_70(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetAnimateModeShapes_71(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetApplyDisplacements_72(HandleRef pThis, int d);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetAssemblyStatus_73(HandleRef pThis, int idx, int on);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetAssemblyStatus_74(HandleRef pThis, string name, int flag);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetCacheSize_75(HandleRef pThis, double size);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetDisplacementMagnitude_76(HandleRef pThis, double s);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetFastPathIdType_77(HandleRef pThis, string _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetFastPathObjectId_78(HandleRef pThis, long id);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetFastPathObjectType_79(HandleRef pThis, vtkExodusIIReader.ObjectType type);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetFileId_80(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateFileIdArray_81(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateGlobalElementIdArray_82(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateGlobalNodeIdArray_83(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateImplicitElementIdArray_84(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateImplicitNodeIdArray_85(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetGenerateObjectIdArray_86(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetHasModeShapes_87(HandleRef pThis, int _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetIgnoreFileTime_88(HandleRef pThis, byte _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetInitialObjectArrayStatus_89(HandleRef pThis, int otype, string name, int stat);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetInitialObjectStatus_90(HandleRef pThis, int otype, string name, int stat);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetMaterialStatus_91(HandleRef pThis, int idx, int on);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetMaterialStatus_92(HandleRef pThis, string name, int flag);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetModeShapeTime_93(HandleRef pThis, double _arg);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetObjectArrayStatus_94(HandleRef pThis, int otype, int i, int stat);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetObjectAttributeStatus_95(HandleRef pThis, int objectType, int objectIndex, int attribIndex, int status);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetObjectStatus_96(HandleRef pThis, int otype, int i, int stat);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetParser_97(HandleRef pThis, HandleRef arg0);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetPartStatus_98(HandleRef pThis, int idx, int on);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetPartStatus_99(HandleRef pThis, string name, int flag);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetSqueezePoints_100(HandleRef pThis, int sp);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SetUnsortedObjectStatus_101(HandleRef pThis, int otype, int i, int stat);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_SetUpEmptyGrid_102(HandleRef pThis, HandleRef output);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SqueezePointsOff_103(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern void vtkExodusIIReaderPrivate_SqueezePointsOn_104(HandleRef pThis);
    [DllImport("Kitware.VTK.IOExodus.Unmanaged.dll", CallingConvention=CallingConvention.Cdecl)]
    internal static extern int vtkExodusIIReaderPrivate_UpdateTimeInformation_105(HandleRef pThis);
    #endregion
  }
}
