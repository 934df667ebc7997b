using System;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
  public class vtkOSPRayCameraNode : vtkCameraNode
  {
#if (!_WINDOWS)
    public const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayCameraNode";
#else
    public new const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayCameraNode";
#endif
    public new static readonly string MRClassNameKey = @"class vtkOSPRayCameraNode";

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayCameraNode_New(ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayCameraNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayCameraNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayCameraNode_IsA_03(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayCameraNode_IsTypeOf_04([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayCameraNode_NewInstance_06(HandleRef pThis, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void vtkOSPRayCameraNode_Render_07(HandleRef pThis, byte prepass);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayCameraNode_SafeDownCast_08(HandleRef o, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);

    static vtkOSPRayCameraNode()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayCameraNode.MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }

    public vtkOSPRayCameraNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
      : base(rawCppThis, callDisposalMethod, strong) 
    { 
    }

    public new static vtkOSPRayCameraNode New()
    {
      vtkOSPRayCameraNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr newMRObject = vtkOSPRayCameraNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != newMRObject)
      {
        bool xferOwnership;
        ret = (vtkOSPRayCameraNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newMRObject, true, out xferOwnership);
      }
      return ret;
    }

    public vtkOSPRayCameraNode() : base(IntPtr.Zero, false, false)
    {
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr nativeObjectPointer = vtkOSPRayCameraNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      base.SetCppThis(nativeObjectPointer, true, (((0 != mteStatus) && rawRefCount >= 2) ? true : false));
    }

    protected override void Dispose(bool disposing)
    { 
      base.Dispose(disposing);
    }

    public override long GetNumberOfGenerationsFromBase(string type)
    {
      Int64 ret = vtkOSPRayCameraNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
      return ret;
    }

    public new static long GetNumberOfGenerationsFromBaseType(string type)
    {
      Int64 ret = vtkOSPRayCameraNode_GetNumberOfGenerationsFromBaseType_02(type);
      return ret;
    }

    public override int IsA(string type)
    {
      int ret = vtkOSPRayCameraNode_IsA_03(this.GetCppThis(), type);
      return ret;
    }

    public new static int IsTypeOf(string type)
    {
      int ret = vtkOSPRayCameraNode_IsTypeOf_04(type);
      return ret;
    }

    public new vtkOSPRayCameraNode NewInstance()
    {
      vtkOSPRayCameraNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr mRObj = vtkOSPRayCameraNode_NewInstance_06(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != mRObj)
      {
        bool dummy;
        ret = (vtkOSPRayCameraNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, mRObj, true, out dummy);
      }
      return ret;
    }

    public override void Render(bool prepass)
    {
      vtkOSPRayCameraNode_Render_07(this.GetCppThis(), (byte)(prepass?1:0));
    }

    public new static vtkOSPRayCameraNode SafeDownCast(vtkObjectBase o)
    {
      vtkOSPRayCameraNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr ptr = vtkOSPRayCameraNode_SafeDownCast_08(((null == o) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : o.GetCppThis()), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != ptr)
      {
        bool dummyCrossesDllBoundary = false;
        ret = (vtkOSPRayCameraNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out dummyCrossesDllBoundary);
        if ((null != ret) && (true == dummyCrossesDllBoundary))
        {
          ret.Register(null);
        }
      }
      return ret;
    }
  }
}
