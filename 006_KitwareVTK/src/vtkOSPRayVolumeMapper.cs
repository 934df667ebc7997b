/*
 * Wraps a native VTK volume mapper from the ray tracing library, derived here from
 * vtkOSPRayVolumeInterface, so .NET code can create it, initialize it, render a volume and release
 * graphics resources. Each member calls a Cdecl entry point in the unmanaged library, using
 * GetCppThis for this object and for each wrapped argument, and sends null arguments as zero
 * handles. Creation and casting return a native pointer plus three status values through ref
 * parameters, which the mummy runtime turns into the managed wrapper. The static constructor
 * registers the type with that runtime by its class-name key.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using Kitware.VTK;
    public class vtkOSPRayVolumeMapper : vtkOSPRayVolumeInterface
    {
        /// <summary>
        /// Takes over a native pointer that already exists; the pointer and both flags go to the
        /// base unchanged, and nothing native is allocated.
        /// </summary>
        public vtkOSPRayVolumeMapper(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong)
        {
        }
        
        /// <summary>
        /// Besides the returned pointer, the native side writes the three ref values that the
        /// wrapper runtime needs.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeMapper_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// A zero native pointer makes this return null instead of a wrapper. Any other pointer
        /// goes with the three returned values to CreateWrappedObject.
        /// </summary>
        public static vtkOSPRayVolumeMapper New()
        {
            uint mteStatus = 0;
            // Starts at uint.MaxValue; the ref parameter lets the native call replace it.
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayVolumeMapper_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayVolumeMapper returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayVolumeMapper)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        /// <summary>
        /// The base is built with a zero pointer and both flags false, and the real native object
        /// is attached afterwards through SetCppThis. This constructor does not check for a zero
        /// pointer, whereas New does.
        /// </summary>
        public vtkOSPRayVolumeMapper() : 
                base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayVolumeMapper_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // Strong holds only when both parts hold. Status 1 with count 2 is strong, status 1
            // with count 1 is not, and status 0 is never strong whatever the count.
            base.SetCppThis(rawCppThisAsIntPtr, true, ((0 != mteStatus) 
                            && (rawRefCount >= 2)));
        }
        
        /// <summary>
        /// Adds no work of its own and leaves all release to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBase_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBase_01(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Sends the type name with this object's handle and returns the native long unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long returnCPPValue = vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBaseType_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBaseType_02([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static: needs no wrapped object, so only the type name is marshaled.
        /// </summary>
        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            long returnCPPValue = vtkOSPRayVolumeMapper_GetNumberOfGenerationsFromBaseType_02(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_Init_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayVolumeMapper_Init_03(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Virtual, so subclasses can replace it. The only thing passed is this object's native
        /// handle, and nothing is returned.
        /// </summary>
        public virtual void Init()
        {
            vtkOSPRayVolumeMapper_Init_03(this.GetCppThis());
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_IsA_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayVolumeMapper_IsA_04(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Returns the native answer as an int, without turning it into a bool.
        /// </summary>
        public override int IsA(string type)
        {
            int returnCPPValue = vtkOSPRayVolumeMapper_IsA_04(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_IsTypeOf_05", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayVolumeMapper_IsTypeOf_05([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static counterpart of IsA, answered without any instance.
        /// </summary>
        public static int IsTypeOf(string type)
        {
            int returnCPPValue = vtkOSPRayVolumeMapper_IsTypeOf_05(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_NewInstance_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeMapper_NewInstance_07(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Asks this native object for a new object of its own class and wraps it as New does. A
        /// zero pointer gives null.
        /// </summary>
        public vtkOSPRayVolumeMapper NewInstance()
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayVolumeMapper_NewInstance_07(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayVolumeMapper returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayVolumeMapper)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_ReleaseGraphicsResources_08", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayVolumeMapper_ReleaseGraphicsResources_08(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0);
        
        /// <summary>
        /// A null window is sent as a zero handle instead of being dereferenced on the managed
        /// side.
        /// </summary>
        public override void ReleaseGraphicsResources(vtkWindow arg0)
        {
            vtkOSPRayVolumeMapper_ReleaseGraphicsResources_08(this.GetCppThis(), arg0 == null ? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis());
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_Render_09", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkOSPRayVolumeMapper_Render_09(System.Runtime.InteropServices.HandleRef pThis, System.Runtime.InteropServices.HandleRef arg0, System.Runtime.InteropServices.HandleRef arg1);
        
        /// <summary>
        /// Each argument is converted on its own, so either may be null and is then sent as a zero
        /// handle. The renderer and the volume reach the native Render in that order.
        /// </summary>
        public override void Render(vtkRenderer arg0, vtkVolume arg1)
        {
            vtkOSPRayVolumeMapper_Render_09(this.GetCppThis(), arg0 == null ? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis(), arg1 == null ? new HandleRef(null, IntPtr.Zero) : arg1.GetCppThis());
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayVolumeMapper_SafeDownCast_10", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayVolumeMapper_SafeDownCast_10(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// A null o is sent as a zero HandleRef. A zero result, from a null input or a cast that
        /// does not apply, returns null with no extra Register.
        /// </summary>
        public static new vtkOSPRayVolumeMapper SafeDownCast(vtkObjectBase o)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayVolumeMapper_SafeDownCast_10(((o != null) ? o.GetCppThis() : new HandleRef(null, IntPtr.Zero)), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayVolumeMapper returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayVolumeMapper)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
                // Only a wrapper that already existed registers a reference, so that its later
                // release leaves the original owner's reference intact.
                if (existing)
                {
                    returnValue.Register(null);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// The static constructor resolves the Type from this string, so it must stay equal to the
        /// class's namespace-qualified name.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayVolumeMapper";

        public static readonly string MRClassNameKey;
        /// <summary>
        /// Runs once before first use. It sets the key before the registration call that reads it,
        /// then registers the key and the Type from the executing assembly with the mummy runtime.
        /// </summary>
        static vtkOSPRayVolumeMapper()
        {
            MRClassNameKey = "class vtkOSPRayVolumeMapper";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayVolumeMapper.MRClassNameKey, System.Type.GetType(vtkOSPRayVolumeMapper.MRFullTypeName));
        }

      }
}
