/*
 * Wraps a native molecule mapper node of the OSPRay scene graph for .NET, holding no state of its
 * own. Every call takes the handle from GetCppThis and is forwarded to
 * Kitware.VTK.RenderingRayTracing.Unmanaged.dll. The static constructor first registers the type
 * with the mummy runtime. After that, New, NewInstance and SafeDownCast turn returned native
 * pointers into managed wrappers through CreateWrappedObject. Apart from the type queries and
 * factories, Render is the one operation; it passes its prepass flag to the native node as a byte.
 */
namespace Kitware.VTK
{
  using System;
  using System.Reflection;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// Derives from vtkPolyDataMapperNode, so it can be used wherever that node type is expected; it
  /// overrides only the type queries and Render.
  /// </summary>
  public class vtkOSPRayMoleculeMapperNode : vtkPolyDataMapperNode
  {
    #region Customizations

    #endregion

    #region Static custom members

    /// <summary>
    /// Fully qualified managed name that the static constructor resolves with Type.GetType; it must
    /// match this class exactly, or the lookup yields null.
    /// </summary>
    public const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayMoleculeMapperNode";
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_New", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMoleculeMapperNode_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /// <summary>
    /// Key string under which this managed type is registered with the mummy runtime.
    /// </summary>
    public static readonly string MRClassNameKey = "class vtkOSPRayMoleculeMapperNode";

    /// <summary>
    /// Runs once, before any instance is made or any static member is used, so the type is
    /// registered before any wrapper of it exists.
    /// </summary>
    static vtkOSPRayMoleculeMapperNode()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
    }

    #endregion

    #region Constructors, Destructors, and Instance State Queries/Changes

    #region Constructors, Destructors, and Instance State Queries/Changes

      /// <summary>
      /// Wraps an existing native pointer; no native object is created here, and both flags go
      /// unchanged to the base constructor.
      /// </summary>
      public vtkOSPRayMoleculeMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong):
        base(rawCppThis, callDisposalMethod, strong)
      {
      }

    #endregion

    #region Factory Method

    /** <summary>
     * Undocumented method */
    public static vtkOSPRayMoleculeMapperNode New()
    {
      vtkOSPRayMoleculeMapperNode result = null;
      // The native factory overwrites these three through its ref parameters; their starting
      // values hold only until it returns.
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      IntPtr tempResult = vtkOSPRayMoleculeMapperNode_New(ref mteStatus, ref mteIndex, ref initialRefCount);
      // A zero pointer makes New return null rather than throw.
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        // No Register(null) follows here, unlike in SafeDownCast, even when isTrackedObject comes
        // back true.
        result = (vtkOSPRayMoleculeMapperNode) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
      }
      return result;
    }
    #endregion

    /** <summary>
     * Class constructor. Heed the inherited warnings.</para> */
    public vtkOSPRayMoleculeMapperNode(): base(IntPtr.Zero, false, false)
    {
      // The base was built with a zero pointer and disposal off; the native node is created only
      // now.
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      IntPtr tempResult  = vtkOSPRayMoleculeMapperNode_New(ref mteStatus, ref mteIndex, ref initialRefCount);
      // Disposal is enabled, and the third flag is true only for a nonzero status together with a
      // reference count of at least 2; for example, status 1 and count 2 gives true.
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
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBase_01", CallingConvention = CallingConvention.Cdecl) ] internal static extern long vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Return the number of generations from base type</para> */
    public override long GetNumberOfGenerationsFromBase(string type)
    {
      // Asks the live native instance; the static GetNumberOfGenerationsFromBaseType answers
      // without one.
      long ret = vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBase_01(GetCppThis(), type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBaseType_02", CallingConvention = CallingConvention.Cdecl) ] internal static extern long vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Return the number of generations from base type</para> */
    public static long GetNumberOfGenerationsFromBaseType(string type)
    {
      // Static: no handle is passed, so the answer depends only on the class and the type name.
      long ret = vtkOSPRayMoleculeMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_IsA_03", CallingConvention = CallingConvention.Cdecl) ] internal static extern int vtkOSPRayMoleculeMapperNode_IsA_03(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Returns if this node is of the given type</para> */
    public override int IsA(string type)
    {
      // The native int is returned as it is, not turned into a bool.
      int ret = vtkOSPRayMoleculeMapperNode_IsA_03(GetCppThis(), type);
      return ret;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_IsTypeOf_04", CallingConvention = CallingConvention.Cdecl) ] internal static extern int vtkOSPRayMoleculeMapperNode_IsTypeOf_04([MarshalAs(UnmanagedType.LPUTF8Str)] string type);

    /** <summary>
     * Returns if the given type is inherited by this node&apos;s type</para> */
    public static int IsTypeOf(string type)
    {
      // Static counterpart of IsA that needs no instance.
      int ret = vtkOSPRayMoleculeMapperNode_IsTypeOf_04(type);
      return ret;
    }

    /** <summary>
     * Create a new instance of the object. This method just
     * calls New() and should be replaced by "safe New methods"
     * by all object factories.</para> */
    public vtkOSPRayMoleculeMapperNode NewInstance()
    {
      vtkOSPRayMoleculeMapperNode result = null;
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      // This handle is passed so that the native side makes the new node; a zero pointer gives
      // null below.
      IntPtr tempResult  = vtkOSPRayMoleculeMapperNode_NewInstance_06(GetCppThis(), ref mteStatus, ref mteIndex, ref initialRefCount);
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        result = (vtkOSPRayMoleculeMapperNode) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
      }
      return result;
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_NewInstance_06", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMoleculeMapperNode_NewInstance_06(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_Render_07", CallingConvention = CallingConvention.Cdecl) ] internal static extern void vtkOSPRayMoleculeMapperNode_Render_07(HandleRef pThis, byte prepass);
    /** <summary>
     * Traverse graph to update sceneGraph.</para> */
    public override void Render(bool prepass)
    {
      // A prepass of true is sent as 1 and false as 0, and the native node does the traversal
      // itself.
      vtkOSPRayMoleculeMapperNode_Render_07(GetCppThis(), (byte) ( prepass ? 1 : 0));
    }
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayMoleculeMapperNode_SafeDownCast_08", CallingConvention = CallingConvention.Cdecl) ] internal static extern System.IntPtr vtkOSPRayMoleculeMapperNode_SafeDownCast_08(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

    /** <summary>
     * Safely down cast an object of this type from another one, or NULL if object type mismatch</para> */
    public static vtkOSPRayMoleculeMapperNode SafeDownCast(vtkObjectBase o)
    {
      vtkOSPRayMoleculeMapperNode result = null;
      uint mteStatus = 0;
      uint mteIndex = UInt32.MaxValue;
      uint initialRefCount = 0;
      // A null argument is sent as a zero handle instead of throwing here.
      IntPtr tempResult  = vtkOSPRayMoleculeMapperNode_SafeDownCast_08((o == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref mteStatus, ref mteIndex, ref initialRefCount);
      // A zero result, whether from a type mismatch or a null input, makes this return null.
      if (IntPtr.Zero != tempResult)
      {
        bool isTrackedObject;
        result = (vtkOSPRayMoleculeMapperNode) Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, initialRefCount, tempResult, true, out isTrackedObject);
        if(isTrackedObject)
        {
            // A tracked wrapper takes one extra native reference, because the cast object is not
            // newly made.
            result.Register(null);
        }
      }
      return result;
    }

    #endregion
  }
}
