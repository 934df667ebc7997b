/*
 * Exposes a native adaptive-mesh-refinement volume mapper to managed code through P/Invoke calls
 * into Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll. Every instance method follows the same path.
 * It takes the native pointer from GetCppThis and converts the managed arguments: null objects
 * become zero handles, bools become the bytes 1 or 0, and strings are marshalled as UTF-8. It then
 * calls the matching extern entry point and converts the result back: a nonzero byte becomes true,
 * returned array pointers are copied into fresh managed arrays, and returned object pointers are
 * wrapped through the runtime's CreateWrappedObject. All mapper settings live in the native
 * object, so the managed instance carries only that pointer and reads every value back from native
 * code on each call.
 */
namespace Kitware.VTK
{

/**
 * @class vtkAMRVolumeMapper
 * 
 * 
 * This class uses a ray-casting algorithm to direct the rendering
 * of an AMR (adaptive mesh refinement) grid in VTK. AMR devotes
 * sub-grids for areas in a domain that require better resolution.
 * In this scheme, the domain becomes a set of ever-finer embedded 
 * grids organized by level.
 */
public class vtkAMRVolumeMapper : vtkVolumeMapper
{
  /// <summary>
  /// Resolved by System.Type.GetType in the static constructor, so it must spell the namespace and
  /// class exactly. If it does not match, GetType returns null and that null is what gets
  /// registered for the class key.
  /// </summary>
  public const string MRFullTypeName = "Kitware.VTK.vtkAMRVolumeMapper";
  /// <summary>
  /// Gives names to the integer render modes taken by SetRequestedRenderMode and returned by
  /// GetRequestedRenderMode. The values run 0 to 6 in declaration order, so casting 4 to this enum
  /// yields GPURenderMode and casting TextureRenderMode to int yields 3.
  /// </summary>
  public enum DefaultRenderMode_WrapperEnum {DefaultRenderMode = 0, RayCastAndTextureRenderMode = 1, RayCastRenderMode = 2, TextureRenderMode = 3, GPURenderMode = 4, UndefinedRenderMode = 5, InvalidRenderMode = 6};
  #region Explicit interface methods
  /// <summary>
  /// Paired with the managed type in the static constructor's RegisterType call, which ties this
  /// class-name string to vtkAMRVolumeMapper in the wrapping runtime.
  /// </summary>
  public static readonly string MRClassNameKey = "class vtkAMRVolumeMapper";
  /// <summary>
  /// Native factory entry point. The three ref counters come back filled by native code, and New
  /// and the default constructor read them to decide how the returned pointer is wrapped.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  /// <summary>
  /// Static entry point with no mapper pointer. The two bounds arguments are raw addresses to
  /// caller-owned memory, and the result is a byte where zero means false.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_ComputeResamplerBoundsFrustumMethod_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern byte vtkAMRVolumeMapper_ComputeResamplerBoundsFrustumMethod_01(System.Runtime.InteropServices.HandleRef camera, System.Runtime.InteropServices.HandleRef renderer, System.IntPtr data_bounds, System.IntPtr out_bounds);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetArrayAccessMode_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetArrayAccessMode_02(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetArrayId_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetArrayId_03(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetArrayName_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_GetArrayName_04(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetBlendMode_05", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetBlendMode_05(System.Runtime.InteropServices.HandleRef pThis);
  /// <summary>
  /// Returns a pointer to the bounds held in native memory. The managed GetBounds() copies six
  /// doubles from it before returning.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetBounds_06", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_GetBounds_06(System.Runtime.InteropServices.HandleRef pThis);
  /// <summary>
  /// Fills a caller-supplied buffer instead of returning a pointer, so the managed side allocates
  /// nothing.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetBounds_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_GetBounds_07(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr bounds);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetCropping_08", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetCropping_08(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetCroppingRegionFlags_09", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetCroppingRegionFlags_09(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetCroppingRegionPlanes_10", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_GetCroppingRegionPlanes_10(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr planes);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetCroppingRegionPlanes_11", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_GetCroppingRegionPlanes_11(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetFreezeFocalPoint_12", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern byte vtkAMRVolumeMapper_GetFreezeFocalPoint_12(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetInterpolationMode_13", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetInterpolationMode_13(System.Runtime.InteropServices.HandleRef pThis);
  /// <summary>
  /// The type name is marshalled as a null-terminated UTF-8 string, the same convention used by
  /// every other string parameter in this class.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetNumberOfGenerationsFromBase_14", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern long vtkAMRVolumeMapper_GetNumberOfGenerationsFromBase_14(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]string type);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetNumberOfGenerationsFromBaseType_15", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern long vtkAMRVolumeMapper_GetNumberOfGenerationsFromBaseType_15([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]string type);
  /// <summary>
  /// The three GetNumberOfSamples entry points differ only in how the three integers travel: as a
  /// returned pointer, through three ref slots, or into a caller buffer.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetNumberOfSamples_16", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_GetNumberOfSamples_16(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetNumberOfSamples_17", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_GetNumberOfSamples_17(System.Runtime.InteropServices.HandleRef pThis, ref int _arg1, ref int _arg2, ref int _arg3);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetNumberOfSamples_18", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_GetNumberOfSamples_18(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetRequestedRenderMode_19", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetRequestedRenderMode_19(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetRequestedResamplingMode_20", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_GetRequestedResamplingMode_20(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetResamplerUpdateTolerance_21", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern double vtkAMRVolumeMapper_GetResamplerUpdateTolerance_21(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetScalarModeAsString_22", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_GetScalarModeAsString_22(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_GetUseDefaultThreading_23", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern byte vtkAMRVolumeMapper_GetUseDefaultThreading_23(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_IsA_24", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_IsA_24(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]string type);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_IsTypeOf_25", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern int vtkAMRVolumeMapper_IsTypeOf_25([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]string type);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_NewInstance_27", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_NewInstance_27(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_ReleaseGraphicsResources_28", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_ReleaseGraphicsResources_28(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_Render_29", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_Render_29(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef ren, System.Runtime.InteropServices.HandleRef vol);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SafeDownCast_30", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern System.IntPtr vtkAMRVolumeMapper_SafeDownCast_30(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SelectScalarArray_31", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SelectScalarArray_31(System.Runtime.InteropServices.HandleRef pThis, int arrayNum);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SelectScalarArray_32", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SelectScalarArray_32(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]string arrayName);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetBlendMode_33", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetBlendMode_33(System.Runtime.InteropServices.HandleRef pThis, int mode);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetCropping_34", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetCropping_34(System.Runtime.InteropServices.HandleRef pThis, int arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetCroppingRegionFlags_35", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetCroppingRegionFlags_35(System.Runtime.InteropServices.HandleRef pThis, int mode);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetCroppingRegionPlanes_36", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetCroppingRegionPlanes_36(System.Runtime.InteropServices.HandleRef pThis, double arg1, double arg2, double arg3, double arg4, double arg5, double arg6);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetCroppingRegionPlanes_37", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetCroppingRegionPlanes_37(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr planes);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetFreezeFocalPoint_38", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetFreezeFocalPoint_38(System.Runtime.InteropServices.HandleRef pThis, byte _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputConnection_39", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputConnection_39(System.Runtime.InteropServices.HandleRef pThis, int port, System.Runtime.InteropServices.HandleRef input);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputConnection_40", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputConnection_40(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef input);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputData_41", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputData_41(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputData_42", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputData_42(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputData_43", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputData_43(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInputData_44", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInputData_44(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInterpolationMode_45", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInterpolationMode_45(System.Runtime.InteropServices.HandleRef pThis, int mode);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInterpolationModeToCubic_46", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInterpolationModeToCubic_46(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInterpolationModeToLinear_47", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInterpolationModeToLinear_47(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetInterpolationModeToNearestNeighbor_48", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetInterpolationModeToNearestNeighbor_48(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetNumberOfSamples_49", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetNumberOfSamples_49(System.Runtime.InteropServices.HandleRef pThis, int _arg1, int _arg2, int _arg3);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetNumberOfSamples_50", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetNumberOfSamples_50(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderMode_51", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderMode_51(System.Runtime.InteropServices.HandleRef pThis, int mode);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderModeToDefault_52", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderModeToDefault_52(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderModeToGPU_53", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderModeToGPU_53(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderModeToRayCast_54", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderModeToRayCast_54(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderModeToRayCastAndTexture_55", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderModeToRayCastAndTexture_55(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedRenderModeToTexture_56", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedRenderModeToTexture_56(System.Runtime.InteropServices.HandleRef pThis);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetRequestedResamplingMode_57", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetRequestedResamplingMode_57(System.Runtime.InteropServices.HandleRef pThis, int _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetResamplerUpdateTolerance_58", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetResamplerUpdateTolerance_58(System.Runtime.InteropServices.HandleRef pThis, double _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetScalarMode_59", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetScalarMode_59(System.Runtime.InteropServices.HandleRef pThis, int mode);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_SetUseDefaultThreading_60", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_SetUseDefaultThreading_60(System.Runtime.InteropServices.HandleRef pThis, byte _arg);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_UpdateResampler_61", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_UpdateResampler_61(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef ren, System.Runtime.InteropServices.HandleRef amr);
  [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingVolumeAMR.Unmanaged.dll", EntryPoint="vtkAMRVolumeMapper_UpdateResamplerFrustrumMethod_62", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
  internal static extern void vtkAMRVolumeMapper_UpdateResamplerFrustrumMethod_62(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef ren, System.Runtime.InteropServices.HandleRef amr);
  /// <summary>
  /// Runs once, before the first use of the class, so the class-name key is registered before New,
  /// NewInstance or SafeDownCast ask the runtime to wrap a native pointer.
  /// </summary>
  static vtkAMRVolumeMapper() {
    Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
  }
  /**
   * Needed by the C# wrapping system so that it can wrap an existing C++ object
   */
  public vtkAMRVolumeMapper(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) {}
  /// <summary>
  /// Creates a native mapper and wraps it. The index starts at 0xffffffff and the status and
  /// reference count at zero, and the native call overwrites all three. If the native call returns
  /// a zero pointer, no wrapper is built and the method returns null.
  /// </summary>
  public static vtkAMRVolumeMapper New() {
    vtkAMRVolumeMapper ret = null;
    uint mteIndex=0xffffffff;
    uint mteStatus = 0;
    uint rawRefCount = 0;
    System.IntPtr rawCppThis = vtkAMRVolumeMapper_New(ref mteStatus, ref mteIndex, ref rawRefCount);
    if (System.IntPtr.Zero != rawCppThis) {
      bool justCreated;
      // The counters from the native call go to the runtime unchanged together with the pointer.
      // The out flag is not read here because a freshly created native object gets no extra
      // Register call.
      ret = (vtkAMRVolumeMapper)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis , true, out justCreated);
    }
    return ret;
  }
  /**
   * Instantiate the underlying C++ object, as the VTK class creation mechanism would
   */
  public vtkAMRVolumeMapper() : base(System.IntPtr.Zero, false, false) {
    // The base constructor ran with a zero pointer, so this object has no native counterpart until
    // SetCppThis below attaches the one created here.
    uint mteIndex=0xffffffff;
    uint mteStatus = 0;
    uint rawRefCount = 0;
    System.IntPtr ret = vtkAMRVolumeMapper_New(ref mteStatus, ref mteIndex, ref rawRefCount);
    // The wrapper holds the native object strongly only when native code reports a nonzero status
    // and at least two references. For example, status 1 with a count of 2 gives a strong wrapper,
    // while status 1 with a count of 1, or status 0 with any count, gives a weak one.
    bool strong = mteStatus != 0 && rawRefCount >= 2;
    // Passing true asks for the disposal method to be called, so disposing this wrapper goes
    // through the base class's teardown of the native pointer attached here.
    SetCppThis(ret, true , strong);
    
  }
  /// <summary>
  /// Adds nothing of its own. All release work happens in base.Dispose, which receives the same
  /// disposing flag.
  /// </summary>
  protected override void Dispose(bool disposing) 
  {
    base.Dispose(disposing);
  }
  /**
   * Compute the resampler dataset bounds based on the frustum intersection with
   * the data bounds. Returns true if an intersection is found and false otherwise.
   */
  public static bool ComputeResamplerBoundsFrustumMethod(vtkCamera camera, vtkRenderer renderer, System.IntPtr data_bounds, System.IntPtr out_bounds) {
    // Static, so it needs no mapper instance. A null camera or renderer is passed as a zero
    // handle, not rejected. data_bounds and out_bounds are raw addresses the caller must keep
    // valid for the call; the result is read from out_bounds only when true is returned.
    bool ret;
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = (camera == null)? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero): (System.Runtime.InteropServices.HandleRef)camera.GetCppThis();
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = (renderer == null)? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero): (System.Runtime.InteropServices.HandleRef)renderer.GetCppThis();
    // Any nonzero byte from native code counts as true; only zero means no intersection was found.
    ret = (vtkAMRVolumeMapper_ComputeResamplerBoundsFrustumMethod_01(mrInvokeSlot1, mrInvokeSlot2, data_bounds, out_bounds) != 0);
    return ret;
  }
  /**
   * Get the array access mode.
   */
  public override int GetArrayAccessMode() {
    // Plain pass-through: the integer comes straight from the native mapper with no range check or
    // mapping on this side.
    int ret = vtkAMRVolumeMapper_GetArrayAccessMode_02(GetCppThis());
    return ret;
  }
  /**
   * The id of the scalar attribute
   */
  public override int GetArrayId() {
    int ret = vtkAMRVolumeMapper_GetArrayId_03(GetCppThis());
    return ret;
  }
  /**
   * The name of the scalar attribute
   */
  public override string GetArrayName() {
    // PtrToStringAnsi reads the native characters up to the terminating zero using the platform's
    // ANSI decoding.
    string ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(vtkAMRVolumeMapper_GetArrayName_04(GetCppThis()));
    // for some strange reason the utf8 sometimes does not convert correctly to c# strings
    ret = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Default.GetBytes(ret));
    return ret;
  }
  /**
   * Get the blend mode.
   */
  public override int GetBlendMode() {
    int ret = vtkAMRVolumeMapper_GetBlendMode_05(GetCppThis());
    return ret;
  }
  /**
   * Get the bounds for this mapper as (Xmin,Xmax,Ymin,Ymax,Zmin,Zmax). 
   */
  public override double[] GetBounds() {
    // The native pointer refers to memory owned by the mapper. Copying it right away means later
    // changes on the native side do not affect the array handed to the caller.
    System.IntPtr tempReturn72 = vtkAMRVolumeMapper_GetBounds_06(GetCppThis());
  double[] tempArrayReturn72 = null;
  // A zero pointer makes the method return null, not an empty array, so callers must check for
  // null before indexing.
  if (System.IntPtr.Zero != tempReturn72) {
    // Six slots hold the bounds in min/max pairs per axis. For example, a unit cube at the origin
    // comes back as 0,1,0,1,0,1.
    tempArrayReturn72 = new double[6];
    System.Runtime.InteropServices.Marshal.Copy(tempReturn72, tempArrayReturn72, 0, tempArrayReturn72.Length); }
    return tempArrayReturn72;
  }
  /**
   * Get the bounds for this mapper as (Xmin,Xmax,Ymin,Ymax,Zmin,Zmax). 
   */
  public override void GetBounds(System.IntPtr bounds) {
    // The buffer must have room for six doubles; native code writes into it directly and no length
    // is checked here.
    vtkAMRVolumeMapper_GetBounds_07(GetCppThis(), bounds);
  }
  /**
   * Get the status of cropping
   */
  public override int GetCropping() {
    // Returned as an int, not a bool, so callers compare against zero themselves.
    int ret = vtkAMRVolumeMapper_GetCropping_08(GetCppThis());
    return ret;
  }
  /**
   * The Flags used when cropping
   */
  public override int GetCroppingRegionFlags() {
    // The flags are returned as one integer exactly as stored natively, with no decoding into
    // regions on this side.
    int ret = vtkAMRVolumeMapper_GetCroppingRegionFlags_09(GetCppThis());
    return ret;
  }
  /**
   * Get the cropping region in Cropping Region Planes (6 doubles)
   */
  public override void GetCroppingRegionPlanes(System.IntPtr planes) {
    // Writes six doubles into caller memory, which must be large enough; nothing is allocated or
    // checked here.
    vtkAMRVolumeMapper_GetCroppingRegionPlanes_10(GetCppThis(), planes);
  }
  /**
   * Get the cropping region in Cropping Region Planes (6 doubles)
   */
  public override double[] GetCroppingRegionPlanes() {
    // Same copy-out pattern as GetBounds: the six doubles are copied from native memory at once,
    // and a zero pointer yields null.
    System.IntPtr tempReturn74 = vtkAMRVolumeMapper_GetCroppingRegionPlanes_11(GetCppThis());
  double[] tempArrayReturn74 = null;
  if (System.IntPtr.Zero != tempReturn74) {
    tempArrayReturn74 = new double[6];
    System.Runtime.InteropServices.Marshal.Copy(tempReturn74, tempArrayReturn74, 0, tempArrayReturn74.Length); }
    return tempArrayReturn74;
  }
  /**
   * Whether the focal point is frozen.
   */
  public virtual bool GetFreezeFocalPoint() {
    // The native byte becomes a bool by comparing with zero, so values such as 2 also read as
    // true.
    bool ret = (vtkAMRVolumeMapper_GetFreezeFocalPoint_12(GetCppThis()) != 0);
    return ret;
  }
  /**
   * Get the method used when calculating the intensity of a ray within the volume.
   */
  public int GetInterpolationMode() {
    // The mode is returned as the raw integer stored natively; the three SetInterpolationModeTo
    // shortcuts are the named ways to set it.
    int ret = vtkAMRVolumeMapper_GetInterpolationMode_13(GetCppThis());
    return ret;
  }
  /**
   * Get the distance, in inheritance hierarchy, from this class to the
   * highest class that defines type.  The distance is the number of
   * generations from the base class of this class (distance 0) to the
   * base class of this class that is also a subclass of type.  If
   * type is not a base of this type -1 is returned. 
   */
  public override long GetNumberOfGenerationsFromBase(string type) {
    // Asks the native object, so the answer reflects the object's actual native type, which can be
    // a subclass of this one.
    long ret = vtkAMRVolumeMapper_GetNumberOfGenerationsFromBase_14(GetCppThis(), type);
    return ret;
  }
  /**
   * Get the distance, in inheritance hierarchy, from this class to the
   * highest class that defines type.  The distance is the number of
   * generations from the base class of this class (distance 0) to the
   * base class of this class that is also a subclass of type.  If
   * type is not a base of this type -1 is returned. 
   */
  public static long GetNumberOfGenerationsFromBaseType(string type) {
    // Static form that needs no instance and answers for this class itself. Per the description
    // above, -1 means the named type is not a base.
    long ret = vtkAMRVolumeMapper_GetNumberOfGenerationsFromBaseType_15(type);
    return ret;
  }
  /**
   * Get the number of samples for each ray cast
   */
  public virtual int[] GetNumberOfSamples() {
    // Three integers are copied out of native memory into a new array, one count per sample
    // direction. If native code returns a zero pointer, the result is null.
    System.IntPtr tempReturn88 = vtkAMRVolumeMapper_GetNumberOfSamples_16(GetCppThis());
  int[] tempArrayReturn88 = null;
  if (System.IntPtr.Zero != tempReturn88) {
    tempArrayReturn88 = new int[3];
    System.Runtime.InteropServices.Marshal.Copy(tempReturn88, tempArrayReturn88, 0, tempArrayReturn88.Length); }
    return tempArrayReturn88;
  }
  /**
   * Get the number of samples for each ray cast
   */
  public virtual void GetNumberOfSamples(ref int _arg1, ref int _arg2, ref int _arg3) {
    // The three ref variables are overwritten by native code in place, so whatever the caller held
    // in them beforehand is lost.
    vtkAMRVolumeMapper_GetNumberOfSamples_17(GetCppThis(), ref _arg1, ref _arg2, ref _arg3);
  }
  /**
   * Get the number of samples for each ray cast
   */
  public virtual void GetNumberOfSamples(System.IntPtr _arg) {
    // The caller's buffer must hold three ints; native code fills it and nothing is allocated
    // here.
    vtkAMRVolumeMapper_GetNumberOfSamples_18(GetCppThis(), _arg);
  }
  /**
   * The requested rendering mode
   */
  public int GetRequestedRenderMode() {
    // Returns the raw integer. It can be cast to DefaultRenderMode_WrapperEnum, so 2 reads as
    // RayCastRenderMode.
    int ret = vtkAMRVolumeMapper_GetRequestedRenderMode_19(GetCppThis());
    return ret;
  }
  /**
   * How often to update the alternate grid
   */
  public virtual int GetRequestedResamplingMode() {
    // Passed through as a plain integer; this class defines no names for the resampling modes.
    int ret = vtkAMRVolumeMapper_GetRequestedResamplingMode_20(GetCppThis());
    return ret;
  }
  /**
   * How much of a camera change will trigger a resampling
   */
  public virtual double GetResamplerUpdateTolerance() {
    // Read straight from the native mapper and paired with SetResamplerUpdateTolerance below,
    // which also passes its value through without any checks.
    double ret = vtkAMRVolumeMapper_GetResamplerUpdateTolerance_21(GetCppThis());
    return ret;
  }
  /**
   * Return the method of scalar mapping as a descriptive character string.
   */
  public string GetScalarModeAsString() {
    // Same two-step conversion as GetArrayName: decode with the platform ANSI code page, then
    // re-decode the resulting bytes as UTF-8.
    string ret = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(vtkAMRVolumeMapper_GetScalarModeAsString_22(GetCppThis()));
    // for some strange reason the utf8 sometimes does not convert correctly to c# strings
    ret = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Default.GetBytes(ret));
    return ret;
  }
  /**
   * Whether default threading is used.
   */
  public virtual bool GetUseDefaultThreading() {
    // The byte-to-bool conversion treats any nonzero value as true.
    bool ret = (vtkAMRVolumeMapper_GetUseDefaultThreading_23(GetCppThis()) != 0);
    return ret;
  }
  /**
   * Return 1 if this class is the same type of (or a subclass of) the
   * named class. Returns 0 otherwise.  This method works in
   * combination with vtkTypeMacro found in vtkSetGet.h.
   */
  public override int IsA(string type) {
    // Checked against the native object's runtime type, so a subclass instance answers 1 for this
    // class name as well.
    int ret = vtkAMRVolumeMapper_IsA_24(GetCppThis(), type);
    return ret;
  }
  /**
   * Return 1 if this class type is the same type of (or a subclass
   * of) the named class. Returns 0 otherwise.  This method works in
   * combination with vtkTypeMacro found in vtkSetGet.h.
   */
  public static int IsTypeOf(string type) {
    // Static check against this class's own type, needing no instance; it returns 1 or 0 as an
    // int, not a bool.
    int ret = vtkAMRVolumeMapper_IsTypeOf_25(type);
    return ret;
  }
  /**
   * Create a new instance of the object. This is just a
   * convenient wrapper around New() that returns the compiler the type
   * the user expects. If you override New() then you must override 
   * this function as well. 
   */
  public vtkAMRVolumeMapper NewInstance() {
    // Same wrapping steps as New, except that the native call starts from this object's pointer. A
    // zero result again yields null, and, unlike SafeDownCast, no extra Register call is made.
    vtkAMRVolumeMapper ret = null;
    uint mteIndex=0xffffffff;
    uint mteStatus = 0;
    uint rawRefCount = 0;
    System.IntPtr rawCppThis = vtkAMRVolumeMapper_NewInstance_27(GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
    if (System.IntPtr.Zero != rawCppThis) {
      bool justCreated;
      ret = (vtkAMRVolumeMapper)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis , true, out justCreated);
    }
    return ret;
  }
  /**
   * Release any graphics resources that are being consumed by this mapper.
   * The parameter window could be used to determine which graphic
   * resources to release.
   */
  public override void ReleaseGraphicsResources(vtkWindow arg0) 
  {
    // Both handles start as zero handles and are then overwritten, so the window's handle stays
    // zero only when the caller passed null.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (arg0 != null) { mrInvokeSlot2 = arg0.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    // A null window reaches native code as a zero handle. Whether that releases everything or
    // nothing is decided there, not here.
    vtkAMRVolumeMapper_ReleaseGraphicsResources_28(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * Render the volume.
   */
  public override void Render(vtkRenderer ren, vtkVolume vol) 
  {
    // All three handles start as zero and are replaced below. A null renderer or volume therefore
    // reaches native code as a zero handle, with no exception on the managed side.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (ren != null) { mrInvokeSlot2 = ren.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    if (vol != null) { mrInvokeSlot3 = vol.GetCppThis(); } else {mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    // The call returns nothing; any drawing or resampling happens inside the native mapper.
    vtkAMRVolumeMapper_Render_29(mrInvokeSlot1, mrInvokeSlot2, mrInvokeSlot3);
    
  }
  /// <summary>
  /// Asks native code whether the object is a vtkAMRVolumeMapper. A null argument becomes a zero
  /// handle, and a zero pointer back from native code makes the method return null instead of
  /// throwing.
  /// </summary>
  public static vtkAMRVolumeMapper SafeDownCast(vtkObjectBase o) {
    vtkAMRVolumeMapper ret = null;
    uint mteIndex=0xffffffff;
    uint mteStatus = 0;
    uint rawRefCount = 0;
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = (o == null)? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero): (System.Runtime.InteropServices.HandleRef)o.GetCppThis();
    System.IntPtr rawCppThis = vtkAMRVolumeMapper_SafeDownCast_30(mrInvokeSlot1, ref mteStatus, ref mteIndex, ref rawRefCount);
    if (System.IntPtr.Zero != rawCppThis) {
      bool justCreated;
      // The runtime reuses an existing wrapper for this pointer when it has one, and reports
      // through justCreated whether it had to build a new one.
      ret = (vtkAMRVolumeMapper)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThis , true, out justCreated);
      // Only a newly built wrapper gets Register(null), which adds one native reference for it. A
      // wrapper that already existed comes back without a further reference, so repeated downcasts
      // of the same object do not keep raising its count.
      if (justCreated)
      {
        ret.Register(null);
      }
    }
    return ret;
  }
  /**
   * Select the scalar array by index.
   */
  public override void SelectScalarArray(int arrayNum) {
    // Picks the array by position. The index is passed through unchecked, so an out-of-range
    // number is left to native code.
    vtkAMRVolumeMapper_SelectScalarArray_31(GetCppThis(), arrayNum);
  }
  /**
   * Select the scalar array by name.
   */
  public override void SelectScalarArray(string arrayName) {
    // Name-based overload; the name is sent as UTF-8, so non-ASCII array names keep their
    // characters.
    vtkAMRVolumeMapper_SelectScalarArray_32(GetCppThis(), arrayName);
  }
  /**
   * Set the blend mode.
   */
  public override void SetBlendMode(int mode) {
    // The mode is handed over as a plain int; GetBlendMode reads the stored value back.
    vtkAMRVolumeMapper_SetBlendMode_33(GetCppThis(), mode);
  }
  /**
   * Set the status of cropping
   */
  public override void SetCropping(int arg0) {
    // Takes an int, so any nonzero value may be passed, and GetCropping returns whatever native
    // code stored.
    vtkAMRVolumeMapper_SetCropping_34(GetCppThis(), arg0);
  }
  /**
   * The Flags used when cropping
   */
  public override void SetCroppingRegionFlags(int mode) {
    // The flags value goes to native code as one integer; no validation happens on this side.
    vtkAMRVolumeMapper_SetCroppingRegionFlags_35(GetCppThis(), mode);
  }
  /**
   * Set the cropping region in Cropping Region Planes (6 doubles)
   */
  public override void SetCroppingRegionPlanes(double arg1, double arg2, double arg3, double arg4, double arg5, double arg6) {
    // The six values are passed in argument order to native code, matching the six-double layout
    // read back by GetCroppingRegionPlanes.
    vtkAMRVolumeMapper_SetCroppingRegionPlanes_36(GetCppThis(), arg1, arg2, arg3, arg4, arg5, arg6);
  }
  /**
   * Set the cropping region in Cropping Region Planes (6 doubles)
   */
  public override void SetCroppingRegionPlanes(System.IntPtr planes) {
    // Pointer form. The address must hold six readable doubles for the length of the call.
    vtkAMRVolumeMapper_SetCroppingRegionPlanes_37(GetCppThis(), planes);
  }
  /**
   * Set whether the focal point is frozen.
   */
  public virtual void SetFreezeFocalPoint(bool _arg) {
    // Converted to exactly 1 or 0 before crossing into native code.
    vtkAMRVolumeMapper_SetFreezeFocalPoint_38(GetCppThis(), (byte)(_arg?1:0));
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public override void SetInputConnection(int port, vtkAlgorithmOutput input) 
  {
    // Every handle starts as a zero handle, so a null input is sent as a zero handle on the given
    // port.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    int mrInvokeSlot2 = 0;
    System.Runtime.InteropServices.HandleRef mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    mrInvokeSlot2 = port;
    if (input != null) { mrInvokeSlot3 = input.GetCppThis(); } else {mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    // The port number goes through unchanged; no range check happens on the managed side.
    vtkAMRVolumeMapper_SetInputConnection_39(mrInvokeSlot1, mrInvokeSlot2, mrInvokeSlot3);
    
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public override void SetInputConnection(vtkAlgorithmOutput input) 
  {
    // Overload without a port number. It calls its own native entry point, which chooses the port
    // there.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (input != null) { mrInvokeSlot2 = input.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_SetInputConnection_40(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public override void SetInputData(vtkImageData arg0) 
  {
    // The four SetInputData overloads each call a separate native entry point. C# picks among them
    // by the argument's declared type at compile time. For example, a variable declared as
    // vtkDataSet goes to the vtkDataSet entry even when it holds image data, while one declared as
    // vtkOverlappingAMR goes to the AMR entry.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (arg0 != null) { mrInvokeSlot2 = arg0.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_SetInputData_41(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public override void SetInputData(vtkDataSet arg0) 
  {
    // Chosen for arguments whose static type is vtkDataSet, or a subclass with no closer overload
    // above; null is sent as a zero handle.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (arg0 != null) { mrInvokeSlot2 = arg0.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_SetInputData_42(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public override void SetInputData(vtkRectilinearGrid arg0) 
  {
    // Used only when the argument's declared type is vtkRectilinearGrid, since that is the most
    // specific match.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (arg0 != null) { mrInvokeSlot2 = arg0.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_SetInputData_43(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * Connect the mapper to the AMR dataset.
   */
  public virtual void SetInputData(vtkOverlappingAMR arg0) 
  {
    // Declared virtual instead of override, so it adds a new overload here and is not a
    // replacement for a base method.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (arg0 != null) { mrInvokeSlot2 = arg0.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    // The AMR dataset handle goes to its own native entry point, the one UpdateResampler and
    // UpdateResamplerFrustrumMethod also take as their dataset type.
    vtkAMRVolumeMapper_SetInputData_44(mrInvokeSlot1, mrInvokeSlot2);
    
  }
  /**
   * What method to use when calculating the intensity of a ray within the
   * volume.
   */
  public void SetInterpolationMode(int mode) {
    // The raw integer is stored natively; the three shortcut methods below set it without the
    // caller knowing the numbers.
    vtkAMRVolumeMapper_SetInterpolationMode_45(GetCppThis(), mode);
  }
  /// <summary>
  /// Each interpolation shortcut calls its own native entry point and does no managed-side work.
  /// </summary>
  public void SetInterpolationModeToCubic() {
    vtkAMRVolumeMapper_SetInterpolationModeToCubic_46(GetCppThis());
  }
  public void SetInterpolationModeToLinear() {
    vtkAMRVolumeMapper_SetInterpolationModeToLinear_47(GetCppThis());
  }
  public void SetInterpolationModeToNearestNeighbor() {
    vtkAMRVolumeMapper_SetInterpolationModeToNearestNeighbor_48(GetCppThis());
  }
  /**
   * Set the number of samples for each ray cast
   */
  public virtual void SetNumberOfSamples(int _arg1, int _arg2, int _arg3) {
    // The three counts are sent unchanged; zero or negative values are not rejected here.
    vtkAMRVolumeMapper_SetNumberOfSamples_49(GetCppThis(), _arg1, _arg2, _arg3);
  }
  /**
   * Set the number of samples for each ray cast
   */
  public virtual void SetNumberOfSamples(System.IntPtr _arg) {
    // The pointer must address three ints readable for the length of the call.
    vtkAMRVolumeMapper_SetNumberOfSamples_50(GetCppThis(), _arg);
  }
  /**
   * The requested rendering mode
   */
  public void SetRequestedRenderMode(int mode) {
    // Accepts any int. Casting a DefaultRenderMode_WrapperEnum value, for example
    // (int)GPURenderMode, which is 4, gives the matching number.
    vtkAMRVolumeMapper_SetRequestedRenderMode_51(GetCppThis(), mode);
  }
  /// <summary>
  /// The five shortcuts below each call their own native setter, so the managed side never passes a
  /// number for them.
  /// </summary>
  public void SetRequestedRenderModeToDefault() {
    vtkAMRVolumeMapper_SetRequestedRenderModeToDefault_52(GetCppThis());
  }
  public void SetRequestedRenderModeToGPU() {
    vtkAMRVolumeMapper_SetRequestedRenderModeToGPU_53(GetCppThis());
  }
  public void SetRequestedRenderModeToRayCast() {
    vtkAMRVolumeMapper_SetRequestedRenderModeToRayCast_54(GetCppThis());
  }
  public void SetRequestedRenderModeToRayCastAndTexture() {
    vtkAMRVolumeMapper_SetRequestedRenderModeToRayCastAndTexture_55(GetCppThis());
  }
  public void SetRequestedRenderModeToTexture() {
    vtkAMRVolumeMapper_SetRequestedRenderModeToTexture_56(GetCppThis());
  }
  /**
   * How often to update the alternate grid
   */
  public virtual void SetRequestedResamplingMode(int _arg) {
    // Passed through unchanged; the paired getter above reads it back.
    vtkAMRVolumeMapper_SetRequestedResamplingMode_57(GetCppThis(), _arg);
  }
  /**
   * How much of a camera change will trigger a resampling
   */
  public virtual void SetResamplerUpdateTolerance(double _arg) {
    // The tolerance is passed as given, with no range or sign check on the managed side.
    vtkAMRVolumeMapper_SetResamplerUpdateTolerance_58(GetCppThis(), _arg);
  }
  /**
   * Set the method of scalar mapping to use for volume rendering.
   */
  public override void SetScalarMode(int mode) {
    // Overrides the base setter so that the call reaches this mapper's own native entry point.
    vtkAMRVolumeMapper_SetScalarMode_59(GetCppThis(), mode);
  }
  /**
   * Set whether default threading is used.
   */
  public virtual void SetUseDefaultThreading(bool _arg) {
    // Converted to exactly 1 or 0, the same encoding that GetUseDefaultThreading reads back with
    // its nonzero test.
    vtkAMRVolumeMapper_SetUseDefaultThreading_60(GetCppThis(), (byte)(_arg?1:0));
  }
  /**
   * Determine whether or not the alternate grid should be resampled
   * and update it as necessary.
   */
  public void UpdateResampler(vtkRenderer ren, vtkOverlappingAMR amr) 
  {
    // Same marshaling as Render: three zero handles, two of them replaced when renderer or dataset
    // is non-null, then one native call that decides whether to resample.
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (ren != null) { mrInvokeSlot2 = ren.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    if (amr != null) { mrInvokeSlot3 = amr.GetCppThis(); } else {mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_UpdateResampler_61(mrInvokeSlot1, mrInvokeSlot2, mrInvokeSlot3);
    
  }
  /// <summary>
  /// Same argument handling as UpdateResampler, but it calls the native frustum-based entry point,
  /// which fits with ComputeResamplerBoundsFrustumMethod above.
  /// </summary>
  public void UpdateResamplerFrustrumMethod(vtkRenderer ren, vtkOverlappingAMR amr) 
  {
    System.Runtime.InteropServices.HandleRef mrInvokeSlot1 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    System.Runtime.InteropServices.HandleRef mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);
    mrInvokeSlot1 = GetCppThis();
    if (ren != null) { mrInvokeSlot2 = ren.GetCppThis(); } else {mrInvokeSlot2 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    if (amr != null) { mrInvokeSlot3 = amr.GetCppThis(); } else {mrInvokeSlot3 = new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero);}
    vtkAMRVolumeMapper_UpdateResamplerFrustrumMethod_62(mrInvokeSlot1, mrInvokeSlot2, mrInvokeSlot3);
    
  }
  #endregion
  #region Explicit dependencies
  #endregion
  }
}
