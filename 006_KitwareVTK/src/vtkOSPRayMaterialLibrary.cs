/*
 * Wraps a native OSPRay material library for .NET, holding no state of its own. Each public method
 * takes the native handle from GetCppThis and forwards its arguments to an entry point in
 * Kitware.VTK.RenderingRayTracing.Unmanaged.dll. Materials, their shader variables and their
 * textures therefore all live on the native side, keyed by material nickname. Strings cross the
 * boundary as UTF-8, and bool arguments cross as a byte of 1 or 0. Native object pointers that
 * come back are made into managed wrappers by the mummy runtime's CreateWrappedObject, which
 * relies on the type registration done in the static constructor.
 */
namespace Kitware.VTK
{
  using System;
  using System.Reflection;
  using System.Runtime.InteropServices;
  using System.Text;
  
  /** <summary>
   * <para>
   *  Library of OSPRay material definitions: materials, their
   *  shader variables and textures, which can be read from and
   *  written to a JSON format.</para>
   * </summary>
  */
  public class vtkOSPRayMaterialLibrary : vtkObject
  {
    /// <summary>
    /// Kinds of material parameter. With no explicit values, C# numbers them in declaration order,
    /// so FLOAT is 0, COLOR_RGB is 4, TEXTURE is 6 and VEC4 is 8.
    /// </summary>
    public enum ParameterType
    {
      FLOAT,
      NORMALIZED_FLOAT,
      FLOAT_DATA,
      VEC3,
      COLOR_RGB,
      BOOLEAN,
      TEXTURE,
      VEC2,
      VEC4
    }

    #region Customizations

    #endregion

    #region Static custom members

    /// <summary>
    /// Fully qualified managed name that the static constructor resolves with Type.GetType; it must
    /// match this class's namespace and name, or the lookup yields null.
    /// </summary>
    public const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayMaterialLibrary";
    /// <summary>
    /// Native factory: it returns the new object's pointer and writes a status, an index and a
    /// reference count through the three refs, which New and the default constructor then pass on.
    /// </summary>
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_New", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMaterialLibrary_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /// <summary>
    /// Key string under which the static constructor registers this managed type with the mummy
    /// runtime.
    /// </summary>
    public static readonly string MRClassNameKey = "class vtkOSPRayMaterialLibrary";

    /// <summary>
    /// Runs once, before the first instance is made or any static member is used, so the
    /// registration exists before any wrapper of this class is created.
    /// </summary>
    static vtkOSPRayMaterialLibrary()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
    }

    #endregion

    #region Constructors, Destructors, and Instance State Queries/Changes

    #region Constructors, Destructors, and Instance State Queries/Changes

      /// <summary>
      /// Wraps an already existing native pointer; no native object is created here, and
      /// callDisposalMethod and strong go unchanged to the base constructor.
      /// </summary>
      public vtkOSPRayMaterialLibrary(IntPtr rawCppThis, bool callDisposalMethod, bool strong):
        base(rawCppThis, callDisposalMethod, strong)
      {
      }

    #endregion

    #region Factory Method

    /** <summary>
     * Undocumented method */
    public static vtkOSPRayMaterialLibrary New()
    {
      vtkOSPRayMaterialLibrary result = null;
      // The native call overwrites these three through its ref parameters; 0, UInt32.MaxValue and
      // 0 are only their values until it returns.
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      IntPtr tempResult = vtkOSPRayMaterialLibrary_New(ref mteStatus, ref mteIndex, ref initialRefCount);
      // A zero pointer means no native object was made, and New then returns null instead of
      // throwing.
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        // The wrapper is built from the pointer and the three values the factory wrote. Unlike
        // GetTexture and SafeDownCast, no Register(null) follows here, even when isTrackedObject
        // comes back true.
        result = (vtkOSPRayMaterialLibrary) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
      }
      return result;
    }
    #endregion

    /** <summary>
     * Class constructor. Heed the inherited warnings.</para> */
    public vtkOSPRayMaterialLibrary(): base(IntPtr.Zero, false, false)
    {
      // The base was built with a zero pointer and disposal off; the native object is created only
      // now and attached below.
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      IntPtr tempResult  = vtkOSPRayMaterialLibrary_New(ref mteStatus, ref mteIndex, ref initialRefCount);
      // Attaches the pointer with disposal enabled. The third flag is true only when the status is
      // nonzero and the reported count is at least 2: status 1 with count 2 gives true, status 1
      // with count 1 gives false, and status 0 gives false whatever the count.
      SetCppThis(tempResult, true, mteStatus != 0 && initialRefCount >= 2);
    }

    /// <summary>
    /// Adds no cleanup of its own; disposal is left wholly to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    #endregion

    #region Methods
    /// <summary>
    /// These entry points take the native handle first, and each string parameter is marshaled as a
    /// null-terminated UTF-8 string.
    /// </summary>
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_AddMaterial_01", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_AddMaterial_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string implname);

    /** <summary>
     * Add a material with the given nickname and implementation name.</para> */
    public void AddMaterial(string nickname, string implname)
    {
      // Stores the implementation name under the nickname; LookupImplName with the same nickname
      // reads it back.
      vtkOSPRayMaterialLibrary_AddMaterial_01(GetCppThis(), nickname, implname);
    }

    /** <summary>
     * Add a shader variable with numVars values read from x
     * to the material with the given nickname.</para> */
    public void AddShaderVariable(string nickname, string variablename, int numVars, System.IntPtr x)
    {
      // x goes over as a raw address, so the caller must supply memory holding at least numVars
      // values that stays valid for the whole call; nothing here checks numVars against that
      // memory.
      vtkOSPRayMaterialLibrary_AddShaderVariable_02(GetCppThis(), nickname, variablename, numVars, x);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_AddShaderVariable_02", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_AddShaderVariable_02(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string variablename, int numVars, System.IntPtr x);

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_AddTexture_03", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_AddTexture_03(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string varname, HandleRef tex, [MarshalAs(UnmanagedType.LPUTF8Str)] string texturename, [MarshalAs(UnmanagedType.LPUTF8Str)] string filename);

    /** <summary>
     * Add a texture to a nickname and variable.</para> */
    public void AddTexture(string nickname, string varname, vtkTexture tex, string texturename, string filename)
    {
      // A null texture is sent as a zero handle rather than throwing, so the native side receives
      // a null pointer for tex.
      vtkOSPRayMaterialLibrary_AddTexture_03(GetCppThis(), nickname, varname, (tex == null) ? new HandleRef(null, IntPtr.Zero) : tex.GetCppThis(), texturename, filename);
    }

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_Fire_04", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_Fire_04(HandleRef pThis);
    public void Fire()
    {
      // Takes no input and returns nothing; its whole effect is in the native object.
      vtkOSPRayMaterialLibrary_Fire_04(GetCppThis());
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBase_05", CallingConvention = CallingConvention.Cdecl) ] internal static extern long vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBase_05(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Return the number of generations from base type</para> */
    public override long GetNumberOfGenerationsFromBase(string type)
    {
      // Asks the live native instance, whereas GetNumberOfGenerationsFromBaseType needs no
      // instance at all.
      long ret = vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBase_05(GetCppThis(), type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBaseType_06", CallingConvention = CallingConvention.Cdecl) ] internal static extern long vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBaseType_06([MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Return the number of generations from base type</para> */
    public static long GetNumberOfGenerationsFromBaseType(string type)
    {
      // Static: no handle is passed, so the answer depends only on the class and the type name.
      long ret = vtkOSPRayMaterialLibrary_GetNumberOfGenerationsFromBaseType_06(type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_GetTexture_07", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMaterialLibrary_GetTexture_07(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string varname, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /** <summary>
     * Return the texture for a nickname&apos;s variable</para> */
    public vtkTexture GetTexture(string nickname, string varname)
    {
      vtkTexture result = null;
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      // The lookup is keyed by both nickname and variable name, the same pair used by AddTexture
      // and RemoveTexture.
      IntPtr tempResult  = vtkOSPRayMaterialLibrary_GetTexture_07(GetCppThis(), nickname, varname, ref mteStatus, ref mteIndex, ref initialRefCount);
      // A zero pointer makes this return null.
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        result = (vtkTexture) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
        if(isTrackedObject)
        {
            // For a tracked wrapper, one extra native reference is taken with Register(null). New
            // and NewInstance, which return newly made objects, skip this step.
            result.Register(null);
        }
      }
      return result;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_GetTextureFilename_08", CallingConvention = CallingConvention.Cdecl) ] [return: MarshalAs(UnmanagedType.LPUTF8Str)] internal static extern string vtkOSPRayMaterialLibrary_GetTextureFilename_08(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string varname);

    /** <summary>
     * Get the texture filename for a nickname's variable*/
    public string GetTextureFilename(string nickname, string varname)
    {
      // The returned native string is copied into a managed string by the UTF-8 marshaler.
      string ret = vtkOSPRayMaterialLibrary_GetTextureFilename_08(GetCppThis(), nickname, varname);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_GetTextureName_09", CallingConvention = CallingConvention.Cdecl) ] [return: MarshalAs(UnmanagedType.LPUTF8Str)] internal static extern string vtkOSPRayMaterialLibrary_GetTextureName_09(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string varname);

    /** <summary>
     * Get the texturename for a nickname&apos;s variable</para> */
    public string GetTextureName(string nickname, string varname)
    {
      // Same pair of keys as GetTextureFilename, but this reads the texture name that AddTexture
      // stores separately from the file name.
      string ret = vtkOSPRayMaterialLibrary_GetTextureName_09(GetCppThis(), nickname, varname);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_IsA_10", CallingConvention = CallingConvention.Cdecl) ] internal static extern int vtkOSPRayMaterialLibrary_IsA_10(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Returns 1 if this object is of the specified type (or of a
     * subclass of the specified type). Used for up-casting.</para> */
    public override int IsA(string type)
    {
      // The native int is returned as it is, not turned into a bool: 1 for a match, 0 otherwise.
      int ret = vtkOSPRayMaterialLibrary_IsA_10(GetCppThis(), type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_IsTypeOf_11", CallingConvention = CallingConvention.Cdecl) ] internal static extern int vtkOSPRayMaterialLibrary_IsTypeOf_11([MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Return 1 if this class is the same type of (or a subclass of) the
     * named class. Returns 0 otherwise.</para> */
    public static int IsTypeOf(string type)
    {
      // Static counterpart of IsA: it needs no instance, only the type name.
      int ret = vtkOSPRayMaterialLibrary_IsTypeOf_11(type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_LookupImplName_12", CallingConvention = CallingConvention.Cdecl) ] [return: MarshalAs(UnmanagedType.LPUTF8Str)] internal static extern string vtkOSPRayMaterialLibrary_LookupImplName_12(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname);

    /** <summary>
     * Return the implementation name of the material with the given nickname.</para> */
    public string LookupImplName(string nickname)
    {
      // Reads back the implementation name that AddMaterial stored for this nickname.
      string ret = vtkOSPRayMaterialLibrary_LookupImplName_12(GetCppThis(), nickname);
      return ret;
    }

    /** <summary>
     * Create a new instance of the object. This method just
     * calls New() and should be replaced by "safe New methods"
     * by all object factories.</para> */
    public vtkOSPRayMaterialLibrary NewInstance()
    {
      vtkOSPRayMaterialLibrary result = null;
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      // This handle is passed so that the native side makes the new object; the result is then
      // wrapped the same way New wraps its result, with null for a zero pointer.
      IntPtr tempResult  = vtkOSPRayMaterialLibrary_NewInstance_14(GetCppThis(), ref mteStatus, ref mteIndex, ref initialRefCount);
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        result = (vtkOSPRayMaterialLibrary) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
      }
      return result;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_NewInstance_14", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMaterialLibrary_NewInstance_14(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_ReadBuffer_15", CallingConvention = CallingConvention.Cdecl) ] internal static extern byte vtkOSPRayMaterialLibrary_ReadBuffer_15(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string Buffer);

    /** <summary>
     * Read material definitions from a JSON buffer.
     * Returns true for success.</para> */
    public bool ReadBuffer(string Buffer)
    {
      // The native byte maps to true for any nonzero value and to false for 0.
      bool ret = vtkOSPRayMaterialLibrary_ReadBuffer_15(GetCppThis(), Buffer) != 0;
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_ReadFile_16", CallingConvention = CallingConvention.Cdecl) ] internal static extern byte vtkOSPRayMaterialLibrary_ReadFile_16(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string FileName);

    public bool ReadFile(string FileName)
    {
      // Follows the same byte-to-bool rule as ReadBuffer; FileName goes over as UTF-8.
      bool ret = vtkOSPRayMaterialLibrary_ReadFile_16(GetCppThis(), FileName) != 0;
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_RemoveAllShaderVariables_17", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_RemoveAllShaderVariables_17(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname);
    public void RemoveAllShaderVariables(string nickname)
    {
      // Clears the shader variables of one material only, keyed by nickname.
      vtkOSPRayMaterialLibrary_RemoveAllShaderVariables_17(GetCppThis(), nickname);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_RemoveAllTextures_18", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_RemoveAllTextures_18(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname);

    /** <summary>
     * Remove all textures of a nickname</para> */
    public void RemoveAllTextures(string nickname)
    {
      // Clears the textures of one material only; its shader variables are handled separately by
      // RemoveAllShaderVariables.
      vtkOSPRayMaterialLibrary_RemoveAllTextures_18(GetCppThis(), nickname);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_RemoveMaterial_19", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_RemoveMaterial_19(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname);

    /** <summary>
     * Remove a material by nickname.</para> */
    public void RemoveMaterial(string nickname)
    {
      // Removes the material stored under this nickname.
      vtkOSPRayMaterialLibrary_RemoveMaterial_19(GetCppThis(), nickname);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_RemoveShaderVariable_20", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_RemoveShaderVariable_20(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string variablename);

    /** <summary>
     * Remove a shader variable from a nickname.</para> */
    public void RemoveShaderVariable(string nickname, string variablename)
    {
      // Removes a single variable, named by the same nickname and variable pair that
      // AddShaderVariable takes.
      vtkOSPRayMaterialLibrary_RemoveShaderVariable_20(GetCppThis(), nickname, variablename);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_RemoveTexture_21", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_RemoveTexture_21(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string nickname, [MarshalAs(UnmanagedType.LPUTF8Str)] string varname);

    /** <summary>
     * Remove the texture of a nickname&apos;s variable</para> */
    public void RemoveTexture(string nickname, string varname)
    {
      // Removes only the texture stored under this nickname and variable pair.
      vtkOSPRayMaterialLibrary_RemoveTexture_21(GetCppThis(), nickname, varname);
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_SafeDownCast_22", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMaterialLibrary_SafeDownCast_22(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /** <summary>
     * Safely down cast an object of this type from another one, or NULL if object type mismatch</para> */
    public static vtkOSPRayMaterialLibrary SafeDownCast(vtkObjectBase o)
    {
      vtkOSPRayMaterialLibrary result = null;
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      // A null argument is sent as a zero handle, so the native cast gets a null pointer instead
      // of throwing here.
      IntPtr tempResult  = vtkOSPRayMaterialLibrary_SafeDownCast_22((o == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref initialRefCount);
      // A zero result, whether from a type mismatch or a null input, makes this return null.
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        result = (vtkOSPRayMaterialLibrary) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
        if(isTrackedObject)
        {
            // As in GetTexture, a tracked wrapper takes one extra native reference, because the
            // object is not newly made.
            result.Register(null);
        }
      }
      return result;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_WriteBuffer_23", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMaterialLibrary_WriteBuffer_23(HandleRef pThis, byte writeImageInline);

    /** <summary>
     * Write the material definitions to a string.</para> */
    public string WriteBuffer(bool writeImageInline)
    {
      // The flag goes over as 1 or 0, and the returned pointer is read as ANSI text up to its
      // terminating zero.
      string resultAsString = Marshal.PtrToStringAnsi(vtkOSPRayMaterialLibrary_WriteBuffer_23(GetCppThis(), (byte) ( writeImageInline ? 1 : 0)));
      // The characters are turned back into bytes with the default encoding, and those bytes are
      // decoded as UTF-8. Native text holding UTF-8 bytes is thus rebuilt as the intended
      // characters, provided the default encoding maps those bytes back one-for-one.
      resultAsString = Encoding.UTF8.GetString(Encoding.Default.GetBytes(resultAsString));
      return resultAsString;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMaterialLibrary_WriteFile_24", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMaterialLibrary_WriteFile_24(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string filename, byte writeImageInline);

    public void WriteFile(string filename, bool writeImageInline)
    {
      // Same flag encoding as WriteBuffer, but the output goes to the named file and nothing is
      // returned.
      vtkOSPRayMaterialLibrary_WriteFile_24(GetCppThis(), filename, (byte) ( writeImageInline ? 1 : 0));
    }

    #endregion
  }
}
