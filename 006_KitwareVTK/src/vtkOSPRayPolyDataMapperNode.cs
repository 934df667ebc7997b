using System;
using System.Runtime.InteropServices;

namespace Kitware.VTK
{
  public class vtkOSPRayPolyDataMapperNode : vtkPolyDataMapperNode
  {
#if (!_WINDOWS)
    public const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayPolyDataMapperNode";
#else
    public new const string MRFullTypeName = @"Kitware.VTK.vtkOSPRayPolyDataMapperNode";
#endif
    public new static readonly string MRClassNameKey = @"class vtkOSPRayPolyDataMapperNode";

    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayPolyDataMapperNode_New(ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayPolyDataMapperNode_GetNumberOfGenerationsFromBase_01(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.Int64 vtkOSPRayPolyDataMapperNode_GetNumberOfGenerationsFromBaseType_02([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void vtkOSPRayPolyDataMapperNode_Invalidate_03(HandleRef pThis, byte prepass);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayPolyDataMapperNode_IsA_04(HandleRef pThis, [MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int vtkOSPRayPolyDataMapperNode_IsTypeOf_05([MarshalAs(UnmanagedType.LPUTF8Str)] string type);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayPolyDataMapperNode_NewInstance_07(HandleRef pThis, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void vtkOSPRayPolyDataMapperNode_Render_08(HandleRef pThis, byte prepass);
    [DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern System.IntPtr vtkOSPRayPolyDataMapperNode_SafeDownCast_09(HandleRef o, ref UInt32 mteStatus, ref UInt32 mteIndex, ref UInt32 rawRefCount);

    static vtkOSPRayPolyDataMapperNode()
    {
      Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayPolyDataMapperNode.MRClassNameKey, System.Type.GetType(MRFullTypeName));
    }

    public vtkOSPRayPolyDataMapperNode(IntPtr rawCppThis, bool callDisposalMethod, bool strong)
      : base(rawCppThis, callDisposalMethod, strong) 
    { 
    }

    public new static vtkOSPRayPolyDataMapperNode New()
    {
      vtkOSPRayPolyDataMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr newMRObject = vtkOSPRayPolyDataMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != newMRObject)
      {
        bool xferOwnership;
        ret = (vtkOSPRayPolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newMRObject, true, out xferOwnership);
      }
      return ret;
    }

    public vtkOSPRayPolyDataMapperNode() : base(IntPtr.Zero, false, false)
    {
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr nativeObjectPointer = vtkOSPRayPolyDataMapperNode_New(ref mteStatus, ref mteIndex, ref rawRefCount);
      base.SetCppThis(nativeObjectPointer, true, (((0 != mteStatus) && rawRefCount >= 2) ? true : false));
    }

    protected override void Dispose(bool disposing)
    { 
      base.Dispose(disposing);
    }

    public override long GetNumberOfGenerationsFromBase(string type)
    {
      Int64 ret = vtkOSPRayPolyDataMapperNode_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
      return ret;
    }

    public new static long GetNumberOfGenerationsFromBaseType(string type)
    {
      Int64 ret = vtkOSPRayPolyDataMapperNode_GetNumberOfGenerationsFromBaseType_02(type);
      return ret;
    }

    public override void Invalidate(bool prepass)
    {
      vtkOSPRayPolyDataMapperNode_Invalidate_03(this.GetCppThis(), (byte)(prepass?1:0));
    }

    public override int IsA(string type)
    {
      int ret = vtkOSPRayPolyDataMapperNode_IsA_04(this.GetCppThis(), type);
      return ret;
    }

    public new static int IsTypeOf(string type)
    {
      int ret = vtkOSPRayPolyDataMapperNode_IsTypeOf_05(type);
      return ret;
    }

    public new vtkOSPRayPolyDataMapperNode NewInstance()
    {
      vtkOSPRayPolyDataMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr mRObj = vtkOSPRayPolyDataMapperNode_NewInstance_07(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != mRObj)
      {
        bool dummy;
        ret = (vtkOSPRayPolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, mRObj, true, out dummy);
      }
      return ret;
    }

    public override void Render(bool prepass)
    {
      vtkOSPRayPolyDataMapperNode_Render_08(this.GetCppThis(), (byte)(prepass?1:0));
    }

    public new static vtkOSPRayPolyDataMapperNode SafeDownCast(vtkObjectBase o)
    {
      vtkOSPRayPolyDataMapperNode ret = null;
      UInt32 mteStatus = 0;
      UInt32 mteIndex = UInt32.MaxValue;
      UInt32 rawRefCount = 0;
      IntPtr ptr = vtkOSPRayPolyDataMapperNode_SafeDownCast_09(((null == o) ? new System.Runtime.InteropServices.HandleRef(null, System.IntPtr.Zero) : o.GetCppThis()), ref mteStatus, ref mteIndex, ref rawRefCount);
      if (System.IntPtr.Zero != ptr)
      {
        bool dummyCrossesDllBoundary = false;
        ret = (vtkOSPRayPolyDataMapperNode)Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out dummyCrossesDllBoundary);
        if ((null != ret) && (true == dummyCrossesDllBoundary))
        {
          ret.Register(null);
        }
      }
      return ret;
    }
  }
}
