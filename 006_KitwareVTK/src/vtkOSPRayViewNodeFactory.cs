/*
 * Exposes a native VTK view node factory from the ray tracing library to .NET as a thin wrapper.
 * Each method calls a Cdecl entry point in the unmanaged library, passing the native pointer from
 * GetCppThis with any arguments, and returns the native result unchanged. Methods that produce an
 * object collect a pointer and three status values through ref parameters and give them to the
 * mummy runtime to get the managed wrapper. Type registration with that runtime happens in the
 * static constructor, before first use.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using Kitware.VTK;
    public class vtkOSPRayViewNodeFactory : vtkViewNodeFactory
    {
        /// <summary>
        /// Wraps an existing native pointer; the ownership flags are passed straight to the base
        /// class.
        /// </summary>
        public vtkOSPRayViewNodeFactory(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong)
        {
        }
        
        /// <summary>
        /// Returns the new native object's pointer and also fills in the three ref values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayViewNodeFactory_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Returns null if the native side returns zero. Otherwise the runtime builds the wrapper
        /// from the pointer and the returned status values.
        /// </summary>
        public static vtkOSPRayViewNodeFactory New()
        {
            uint mteStatus = 0;
            // Set to uint.MaxValue before the call, and the native call can replace it.
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayViewNodeFactory_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayViewNodeFactory returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayViewNodeFactory)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        /// <summary>
        /// The base is first built with a zero pointer, because the native object does not exist
        /// yet. SetCppThis then binds the object created just below, with no check for a zero
        /// result.
        /// </summary>
        public vtkOSPRayViewNodeFactory() : 
                base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayViewNodeFactory_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // Strong only when the status is nonzero and the count is two or more. For example,
            // status 2 with count 3 is strong, but status 2 with count 1 is not.
            base.SetCppThis(rawCppThisAsIntPtr, true, ((0 != mteStatus) 
                            && (rawRefCount >= 2)));
        }
        
        /// <summary>
        /// Passes straight through to the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBase_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBase_01(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// The native object answers this instance query, and the long is returned untouched.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long returnCPPValue = vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBase_01(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBaseType_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBaseType_02([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Called without an instance, so only the string is marshaled.
        /// </summary>
        public static long GetNumberOfGenerationsFromBaseType(string type)
        {
            long returnCPPValue = vtkOSPRayViewNodeFactory_GetNumberOfGenerationsFromBaseType_02(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_IsA_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayViewNodeFactory_IsA_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// The result stays an int, exactly as the native side returns it.
        /// </summary>
        public override int IsA(string type)
        {
            int returnCPPValue = vtkOSPRayViewNodeFactory_IsA_03(this.GetCppThis(), type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_IsTypeOf_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkOSPRayViewNodeFactory_IsTypeOf_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static counterpart of IsA that needs no native object.
        /// </summary>
        public static int IsTypeOf(string type)
        {
            int returnCPPValue = vtkOSPRayViewNodeFactory_IsTypeOf_04(type);
            return returnCPPValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_NewInstance_06", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayViewNodeFactory_NewInstance_06(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Creates another native object of this object's class and wraps it the same way New does.
        /// A zero pointer gives null.
        /// </summary>
        public vtkOSPRayViewNodeFactory NewInstance()
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayViewNodeFactory_NewInstance_06(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayViewNodeFactory returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayViewNodeFactory)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
            }
            return returnValue;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.RenderingRayTracing.Unmanaged.dll", EntryPoint="vtkOSPRayViewNodeFactory_SafeDownCast_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkOSPRayViewNodeFactory_SafeDownCast_07(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// If o is null, a zero HandleRef is sent. A zero pointer coming back means null is
        /// returned and no wrapper or registration happens.
        /// </summary>
        public static new vtkOSPRayViewNodeFactory SafeDownCast(vtkObjectBase o)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawCppThisAsIntPtr = vtkOSPRayViewNodeFactory_SafeDownCast_07(((o != null) ? o.GetCppThis() : new HandleRef(null, IntPtr.Zero)), ref mteStatus, ref mteIndex, ref rawRefCount);
            vtkOSPRayViewNodeFactory returnValue = null;
            if (System.IntPtr.Zero != rawCppThisAsIntPtr)
            {
                bool existing;
                returnValue = ((vtkOSPRayViewNodeFactory)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, rawCppThisAsIntPtr, true, out existing)));
                // An extra Register happens only for a wrapper that already existed, balancing the
                // reference that wrapper will drop when it is disposed.
                if (existing)
                {
                    returnValue.Register(null);
                }
            }
            return returnValue;
        }
        /// <summary>
        /// Type.GetType in the static constructor finds the type by this string, so it must stay
        /// equal to the class's full name.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkOSPRayViewNodeFactory";

        public static readonly string MRClassNameKey;
        /// <summary>
        /// Sets the key first, because the registration call right after it reads the key.
        /// </summary>
        static vtkOSPRayViewNodeFactory()
        {
            MRClassNameKey = "class vtkOSPRayViewNodeFactory";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkOSPRayViewNodeFactory.MRClassNameKey, System.Type.GetType(vtkOSPRayViewNodeFactory.MRFullTypeName));
        }

      }
}
