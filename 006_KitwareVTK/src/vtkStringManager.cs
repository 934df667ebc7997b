/*
 * Exposes a native string-management object to .NET by holding a pointer to it and forwarding each
 * call through P/Invoke into Kitware.VTK.CommonCore.Unmanaged.dll. Every instance method passes
 * GetCppThis() as its first native argument, so the wrapper must hold a native pointer before any
 * such call is made. The public constructor and the New, NewInstance and SafeDownCast factories
 * are how one is obtained. The factories share one pattern: seed status, index and reference-count
 * values, let the native call receive them by reference, then hand the pointer to the mummy
 * runtime to build the managed wrapper. Native byte results become bool by testing for non-zero,
 * and strings cross the boundary as UTF-8.
 */
namespace Kitware.VTK {
    using System;
    using System.Runtime.InteropServices;
    using Kitware.mummy.Runtime;
    /// <summary>
    /// Inherits vtkObject, so disposal and storage of the native pointer come from the base chain;
    /// this class adds the string-manager entry points and type queries.
    /// </summary>
    public class vtkStringManager : vtkObject {
        /// <summary>
        /// Must match the namespace and class name exactly, because the static constructor resolves
        /// the Type from this string with Type.GetType; a mismatch makes that call return null.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkStringManager";
        /// <summary>
        /// Assigned once in the static constructor; readonly keeps the registration key fixed
        /// afterwards.
        /// </summary>
        public static readonly string MRClassNameKey;
        /// <summary>
        /// Cdecl must match the native export; the three ref values are received by the native side
        /// and later passed on to CreateWrappedObject.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr vtkStringManager_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// LPUTF8Str marshals the managed string as a null-terminated UTF-8 buffer for the duration
        /// of the call.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern uint vtkStringManager_Compute_01(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string ss);

        /// <summary>
        /// The native boolean comes back as a byte; the public wrapper turns it into bool.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Contains_02(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Contains_03(HandleRef pThis, uint ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Contains_04(HandleRef pThis, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Empty_05(HandleRef pThis);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern uint vtkStringManager_Find_06(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string s);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Int64 vtkStringManager_GetNumberOfGenerationsFromBase_07(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        /// <summary>
        /// Static export with no HandleRef, so it needs no instance.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern Int64 vtkStringManager_GetNumberOfGenerationsFromBaseType_08([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern uint vtkStringManager_Insert_09(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Insert_10(HandleRef pThis, uint ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkStringManager_IsA_11(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkStringManager_IsTypeOf_12([MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern uint vtkStringManager_Manage_13(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string ss);

        /// <summary>
        /// Same by-reference contract as vtkStringManager_New, but tied to an existing instance
        /// through pThis.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr vtkStringManager_NewInstance_15(HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Remove_16(HandleRef pThis, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern byte vtkStringManager_Remove_17(HandleRef pThis, uint ss, uint hh);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkStringManager_Reset_18(HandleRef pThis);

        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern IntPtr vtkStringManager_SafeDownCast_19(HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// The 64-bit unsigned result is surfaced unchanged by Unmanage.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern UInt64 vtkStringManager_Unmanage_20(HandleRef pThis, uint hh);

        /// <summary>
        /// The return attribute makes the marshaler build a managed string from the UTF-8 pointer
        /// the native side returns.
        /// </summary>
        [DllImport("Kitware.VTK.CommonCore.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)]
        internal static extern string vtkStringManager_Value_21(HandleRef pThis, uint hh);

        /// <summary>
        /// Runs once, before any instance is created or static member used, registering the key and
        /// the resolved Type with the mummy runtime.
        /// </summary>
        static vtkStringManager() {
            MRClassNameKey = "class vtkStringManager";
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
        }

        /// <summary>
        /// Used when a native pointer already exists; callDisposalMethod and strong go unchanged to
        /// the base.
        /// </summary>
        public vtkStringManager(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong) {
        }

        /// <summary>
        /// Returns null rather than throwing when the native call yields a zero pointer. Status 0,
        /// index uint.MaxValue and count 0 are what CreateWrappedObject sees if the native side
        /// leaves them untouched.
        /// </summary>
        public static vtkStringManager New() {
            vtkStringManager ret = null;
            uint MRreturnStatus = 0;
            uint MRreturnIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRretVal = vtkStringManager_New(ref MRreturnStatus, ref MRreturnIndex, ref rawRefCount);
            if (IntPtr.Zero != MRretVal)
            {
              bool MRreturnFlag;
              // The returned flag is received but not acted on here, unlike in SafeDownCast.
              ret = (vtkStringManager)Kitware.mummy.Runtime.Methods.CreateWrappedObject(MRreturnStatus, MRreturnIndex, rawRefCount, MRretVal, true, out MRreturnFlag);
            }
            return ret;
        }
        
        /// <summary>
        /// Starts the base with IntPtr.Zero and no disposal, then creates and attaches the native
        /// object in the body.
        /// </summary>
        public vtkStringManager() : 
                base(IntPtr.Zero, false, false) {
            uint MRreturnStatus1 = 0, MRreturnIndex1 = uint.MaxValue, rawRefCount1 = 0;
            var rawThis = vtkStringManager_New(ref MRreturnStatus1, ref MRreturnIndex1, ref rawRefCount1);
            // Strong is true only when status is non-zero and the count is at least two: status 1
            // with count 2 gives true, status 1 with count 1 or status 0 with any count gives
            // false. Disposal is requested in every case.
            SetCppThis(rawThis, true, (MRreturnStatus1 != 0 && rawRefCount1 >= 2) ? true : false);
        }

        /// <summary>
        /// Adds nothing over the base; releasing the native object is left to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes ss unchanged and returns the native uint as is; a null ss reaches native code as
        /// a null pointer, with no managed check.
        /// </summary>
        public uint Compute(string ss) {
            uint MRretVal = vtkStringManager_Compute_01(GetCppThis(), ss);
            return MRretVal;
        }

        public bool Contains(string ss, uint hh) {
            // Any non-zero byte counts as true, so native values other than 0 and 1 still map to a
            // valid bool.
            bool MRretVal = (vtkStringManager_Contains_02(GetCppThis(), ss, hh) != 0);
            return MRretVal;
        }

        /// <summary>
        /// Overload resolution picks this one when the first argument is a uint, and
        /// Contains(string, uint) when it is a string.
        /// </summary>
        public bool Contains(uint ss, uint hh) {
            bool MRretVal = (vtkStringManager_Contains_03(GetCppThis(), ss, hh) != 0);
            return MRretVal;
        }

        public bool Contains(uint hh) {
            bool MRretVal = (vtkStringManager_Contains_04(GetCppThis(), hh) != 0);
            return MRretVal;
        }

        public bool Empty() {
            bool MRretVal = (vtkStringManager_Empty_05(GetCppThis()) != 0);
            return MRretVal;
        }

        public uint Find(string s) {
            uint MRretVal = vtkStringManager_Find_06(GetCppThis(), s);
            return MRretVal;
        }

        /// <summary>
        /// Overrides the base virtual so the answer comes from this class's native type.
        /// </summary>
        public override Int64 GetNumberOfGenerationsFromBase(string type) {
            Int64 MRretVal = vtkStringManager_GetNumberOfGenerationsFromBase_07(GetCppThis(), type);
            return MRretVal;
        }

        /// <summary>
        /// static new hides the base static of the same name; a call made through the base type
        /// reaches the base version instead.
        /// </summary>
        public static new Int64 GetNumberOfGenerationsFromBaseType(string type) {
            Int64 MRretVal = vtkStringManager_GetNumberOfGenerationsFromBaseType_08(type);
            return MRretVal;
        }

        /// <summary>
        /// This overload returns the native uint, while Insert(uint, uint) reports only a bool.
        /// </summary>
        public uint Insert(string ss, uint hh) {
            uint MRretVal = vtkStringManager_Insert_09(GetCppThis(), ss, hh);
            return MRretVal;
        }

        public bool Insert(uint ss, uint hh) {
            bool MRretVal = (vtkStringManager_Insert_10(GetCppThis(), ss, hh) != 0);
            return MRretVal;
        }

        public override int IsA(string type) {
            int MRretVal = vtkStringManager_IsA_11(GetCppThis(), type);
            return MRretVal;
        }

        /// <summary>
        /// Static, so the type name is checked against this class without any instance.
        /// </summary>
        public static new int IsTypeOf(string type) {
            int MRretVal = vtkStringManager_IsTypeOf_12(type);
            return MRretVal;
        }

        public uint Manage(string ss) {
            uint MRretVal = vtkStringManager_Manage_13(GetCppThis(), ss);
            return MRretVal;
        }

        /// <summary>
        /// Creates a new native object through pThis and wraps it; null is returned when the native
        /// side gives a zero pointer.
        /// </summary>
        public vtkStringManager NewInstance() {
            vtkStringManager ret = null;
            uint MRreturnStatus = 0;
            uint MRreturnIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr MRretVal = vtkStringManager_NewInstance_15(GetCppThis(), ref MRreturnStatus, ref MRreturnIndex, ref rawRefCount);
            if (IntPtr.Zero != MRretVal)
            {
              bool MRreturnFlag;
              ret = (vtkStringManager)Kitware.mummy.Runtime.Methods.CreateWrappedObject(MRreturnStatus, MRreturnIndex, rawRefCount, MRretVal, true, out MRreturnFlag);
            }
            return ret;
        }

        public bool Remove(string ss, uint hh) {
            bool MRretVal = (vtkStringManager_Remove_16(GetCppThis(), ss, hh) != 0);
            return MRretVal;
        }

        public bool Remove(uint ss, uint hh) {
            bool MRretVal = (vtkStringManager_Remove_17(GetCppThis(), ss, hh) != 0);
            return MRretVal;
        }

        public void Reset() {
            vtkStringManager_Reset_18(GetCppThis());
        }

        /// <summary>
        /// new hides the base SafeDownCast, so the static type named in the call decides which
        /// version runs.
        /// </summary>
        public new static vtkStringManager SafeDownCast(vtkObjectBase o) {
            vtkStringManager ret = null;
            uint MRreturnStatus = 0;
            uint MRreturnIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // Casting to object forces a reference null check, bypassing any overloaded ==; a null
            // o is sent as a zero HandleRef, and the native result for that decides what is
            // returned.
            IntPtr MRretVal = vtkStringManager_SafeDownCast_19((((object)o) == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(), ref MRreturnStatus, ref MRreturnIndex, ref rawRefCount);
            if (IntPtr.Zero != MRretVal)
            {
              bool MRreturnFlag;
              ret = (vtkStringManager)Kitware.mummy.Runtime.Methods.CreateWrappedObject(MRreturnStatus, MRreturnIndex, rawRefCount, MRretVal, true, out MRreturnFlag);
              // SafeDownCast is the only factory here that calls Register. When
              // CreateWrappedObject sets the flag, this adds a reference so that the returned
              // wrapper owns one like New and NewInstance do.
              if (MRreturnFlag) 
              {
                ret.Register(null);
              }
            }
            return ret;
        }

        /// <summary>
        /// The native UInt64 and ulong are the same type, so the value passes through unchanged.
        /// </summary>
        public ulong Unmanage(uint hh) {
            ulong MRretVal = vtkStringManager_Unmanage_20(GetCppThis(), hh);
            return MRretVal;
        }

        /// <summary>
        /// A null native pointer comes back as a null string through the marshaler.
        /// </summary>
        public string Value(uint hh) {
            string MRretVal = vtkStringManager_Value_21(GetCppThis(), hh);
            return MRretVal;
        }
        /// <summary>
        /// Values are fixed explicitly; because Halt is 0, default(Visit) and an unassigned field
        /// of this type read as Halt.
        /// </summary>
        public enum Visit {
            Continue=1,
            Halt=0,
        }
    }
}
