using System;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
  public class vtkOSPRayAMRVolumeMapperNode : vtkOSPRayVolumeMapperNode
  {
#if (!_WINDOWS)
    public const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayAMRVolumeMapperNode";
#else
    public new const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayAMRVolumeMapperNode";
#endif
    public new static readonly string MRClassNameKey = @"class vtkOSPRayAMRVolumeMapperNode";

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayAMRVolumeMapperNode_New(ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayAMRVolumeMapperNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayAMRVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayAMRVolumeMapperNode_IsA_03(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayAMRVolumeMapperNode_IsTypeOf_04([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayAMRVolumeMapperNode_NewInstance_06(HandleRef pThis, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void vtkOSPRayAMRVolumeMapperNode_Render_07(HandleRef pThis, byte prepass);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayAMRVolumeMapperNode_SafeDownCast_08(HandleRef o, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);

    static vtkOSPRayAMRVolumeMapperNode()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayAMRVolumeMapperNode.MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }

    public vtkOSPRayAMRVolumeMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
      : base(rawCppThis, callDisposalMethod, strong) 
    { 
    }

    public new static vtkOSPRayAMRVolumeMapperNode New()
    {
      vtkOSPRayAMRVolumeMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr newMRObject = vtkOSPRayAMRVolumeMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != newMRObject)
      {
        bool xferOwnership;
        ret = (vtkOSPRayAMRVolumeMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newMRObject, true, out xferOwnership);
      }
      return ret;
    }

    public vtkOSPRayAMRVolumeMapperNode() : base(IntPtr.Zero, false, false)
    {
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr nativeObjectPointer = vtkOSPRayAMRVolumeMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      base.SetCppThis(nativeObjectPointer, true, (((0 != mteStatus) && rawRefCount >= 2) ? true : false));
    }

    protected override void Dispose(bool disposing)
    { 
      base.Dispose(disposing);
    }

    public override long GetNumberOfGenerationsFromBase(string type)
    {
      Int64 ret = vtkOSPRayAMRVolumeMapperNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
      return ret;
    }

    public new static long GetNumberOfGenerationsFromBaseType(string type)
    {
      Int64 ret = vtkOSPRayAMRVolumeMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
      return ret;
    }

    public override int IsA(string type)
    {
      int ret = vtkOSPRayAMRVolumeMapperNode_IsA_03(this.GetCppThis(), type);
      return ret;
    }

    public new static int IsTypeOf(string type)
    {
      int ret = vtkOSPRayAMRVolumeMapperNode_IsTypeOf_04(type);
      return ret;
    }

    public new vtkOSPRayAMRVolumeMapperNode NewInstance()
    {
      vtkOSPRayAMRVolumeMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr mRObj = vtkOSPRayAMRVolumeMapperNode_NewInstance_06(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != mRObj)
      {
        bool dummy;
        ret = (vtkOSPRayAMRVolumeMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, mRObj, true, out dummy);
      }
      return ret;
    }

    public override void Render(bool prepass)
    {
      vtkOSPRayAMRVolumeMapperNode_Render_07(this.GetCppThis(), (byte)(prepass?1:0));
    }

    public new static vtkOSPRayAMRVolumeMapperNode SafeDownCast(vtkObjectBase o)
    {
      vtkOSPRayAMRVolumeMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr ptr = vtkOSPRayAMRVolumeMapperNode_SafeDownCast_08(((null == o) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : o.GetCppThis()), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != ptr)
      {
        bool dummyCrossesDllBoundary = false;
        ret = (vtkOSPRayAMRVolumeMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out dummyCrossesDllBoundary);
        if ((null != ret) && (true == dummyCrossesDllBoundary))
        {
          ret.Register(null);
        }
      }
      return ret;
    }
  }
}
