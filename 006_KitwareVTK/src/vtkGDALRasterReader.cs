/*
 * Wraps a native raster reader object so managed code can drive it: every public instance method
 * forwards to a Cdecl entry point in Kitware.VTK.vtkIOGDAL.Unmanaged.dll and passes this wrapper's
 * native handle from GetCppThis. Objects are made through the native New export, which fills a
 * state, an index and a reference count that Kitware.mummy.Runtime.Methods.CreateWrappedObject or
 * SetCppThis then use to bind a managed wrapper to the native pointer. The static constructor
 * registers the type before any of this happens. Returned strings and two-int dimension arrays are
 * copied into managed memory, while the other pointers are passed through unchanged for the caller
 * to interpret.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;

    /// <summary>
    /// Derives from vtkImageReader2, so an instance can be passed wherever that base type is
    /// expected; the members below shadow or override the base ones with this class's own native
    /// exports.
    /// </summary>
    public class vtkGDALRasterReader : vtkImageReader2 {
        /// <summary>
        /// Full managed type name, which the static constructor resolves with Type.GetType; the new
        /// modifier hides the constant that the base class inherits.
        /// </summary>
        public new const string MRFullTypeName = "Kitware.VTK.vtkGDALRasterReader";
        /// <summary>
        /// Set only in the static constructor and used there as the registration key for this type.
        /// </summary>
        public static readonly string MRClassNameKey;
        /// <summary>
        /// Native factory; the three ref arguments are outputs that the callers below read after
        /// the call returns.
        /// </summary>
        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_New", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used, so the
        /// registration is in place before New or a constructor reaches CreateWrappedObject or
        /// SetCppThis.
        /// </summary>
        static vtkGDALRasterReader() {
            MRClassNameKey = "class vtkGDALRasterReader";
            // Type.GetType without an assembly-qualified name looks only in the calling assembly
            // and the core library, and it returns null if the name does not resolve there.
            Kitware.mummy.Runtime.Methods.RegisterType(Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }

        /// <summary>
        /// Binds an existing native pointer without calling the native factory; the caller decides
        /// whether disposal runs and whether the reference is strong.
        /// </summary>
        public vtkGDALRasterReader(IntPtr rawCppThis, bool callDisposalMethod, bool strong) :
                base(rawCppThis, callDisposalMethod, strong) {
        }

        public static new vtkGDALRasterReader New() {
            vtkGDALRasterReader ret = null;
            // Seeds for the native outputs: state 0, index UInt32.MaxValue and reference count 0
            // stay as they are if the export leaves them untouched.
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALRasterReader_New(ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // A zero native pointer makes New return null instead of a wrapper.
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                // Passes callDisposal as true. The newObject flag is ignored here, and unlike
                // SafeDownCast this method never calls Register.
                ret = (vtkGDALRasterReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
            }
            return ret;
        }

        /**
         * Default constructor. Will call the constructor of the base class.
         */
        public vtkGDALRasterReader() :
                base(IntPtr.Zero, false, false) {
            // The base was given IntPtr.Zero and no disposal, so no native object is attached
            // until SetCppThis runs below.
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALRasterReader_New(ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // The strong flag is true only when the state is nonzero and at least two references
            // are reported: state 1 with count 2 gives a strong reference, while state 1 with
            // count 1, or state 0 with any count, gives a weak one.
            SetCppThis(rawResult, /* callDispose = */ true, ((resultVarState != 0) && (rawRefCount >= 2)));
        }

        /// <summary>
        /// Adds nothing; release of the native object is left entirely to the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetFileName_01", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_GetFileName_01(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Overrides the base accessor so the file name is read through this class's own export.
        /// </summary>
        public override string GetFileName() {
            // Marshal.PtrToStringAnsi copies the characters into a new managed string and returns
            // null for a zero pointer. The native buffer is not freed here.
            string ret = Marshal.PtrToStringAnsi(vtkGDALRasterReader_GetFileName_01(this.GetCppThis()));
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetGeoCornerPoints_02", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_GetGeoCornerPoints_02(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Returns the native pointer as is, with no copy and no length, so the caller must know
        /// the layout and keep this reader alive while reading through it.
        /// </summary>
        public IntPtr GetGeoCornerPoints() {
            IntPtr ret = vtkGDALRasterReader_GetGeoCornerPoints_02(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetInvalidValue_03", CallingConvention=CallingConvention.Cdecl)]
        internal static extern double vtkGDALRasterReader_GetInvalidValue_03(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// The double comes straight from the native call with no conversion.
        /// </summary>
        public double GetInvalidValue() {
            double ret = vtkGDALRasterReader_GetInvalidValue_03(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetNumberOfPoints_04", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALRasterReader_GetNumberOfPoints_04(System.Runtime.InteropServices.HandleRef pThis);

        public int GetNumberOfPoints() {
            int ret = vtkGDALRasterReader_GetNumberOfPoints_04(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetProjectionString_05", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_GetProjectionString_05(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Same marshalling as GetFileName: an ANSI copy, or null when the native side returns a
        /// zero pointer.
        /// </summary>
        public string GetProjectionString() {
            string ret = Marshal.PtrToStringAnsi(vtkGDALRasterReader_GetProjectionString_05(this.GetCppThis()));
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetRasterDimensions_06", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_GetRasterDimensions_06(System.Runtime.InteropServices.HandleRef pThis);

        /**
         * Get the raster dimensions.
         */
        public virtual int[] GetRasterDimensions() {
            // The native export returns a pointer to the dimensions rather than copying them out.
            System.IntPtr pResult = vtkGDALRasterReader_GetRasterDimensions_06(this.GetCppThis());
            int[] _result = null;
            // A zero pointer leaves the result null, so callers must check for null before
            // indexing.
            if (IntPtr.Zero != pResult) {
                _result = new int[2];
                // Copies two ints into a fresh array, so a native pair of 512 and 256 becomes
                // {512, 256}; later writes to the array do not reach the reader.
                Marshal.Copy(pResult, _result, 0, _result.Length);
            }
            return _result;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetRasterDimensions_07", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_GetRasterDimensions_07(System.Runtime.InteropServices.HandleRef pThis, ref int _arg1, ref int _arg2);

        /// <summary>
        /// The native side writes both values through the ref arguments, and any values they held
        /// before the call are not used by this method.
        /// </summary>
        public virtual void GetRasterDimensions(ref int _arg1, ref int _arg2) {
            vtkGDALRasterReader_GetRasterDimensions_07(this.GetCppThis(), ref _arg1, ref _arg2);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetRasterDimensions_08", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_GetRasterDimensions_08(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr _arg);

        /// <summary>
        /// Hands the caller's pointer to the native call unchanged; the caller owns that memory and
        /// must keep it valid for the duration of the call.
        /// </summary>
        public virtual void GetRasterDimensions(IntPtr _arg) {
            vtkGDALRasterReader_GetRasterDimensions_08(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetTargetDimensions_09", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_GetTargetDimensions_09(System.Runtime.InteropServices.HandleRef pThis);

        /**
         * Get x,y dims of pixels when rasterizing ogr geometry
         */
        public virtual int[] GetTargetDimensions() {
            // Same pattern as GetRasterDimensions: a zero pointer gives null, otherwise two ints
            // are copied into a new array.
            System.IntPtr pResult = vtkGDALRasterReader_GetTargetDimensions_09(this.GetCppThis());
            int[] _result = null;
            if (IntPtr.Zero != pResult) {
                _result = new int[2];
                Marshal.Copy(pResult, _result, 0, _result.Length);
            }
            return _result;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetTargetDimensions_10", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_GetTargetDimensions_10(System.Runtime.InteropServices.HandleRef pThis, ref int _arg1, ref int _arg2);

        /// <summary>
        /// Both ref arguments are filled by the native call.
        /// </summary>
        public virtual void GetTargetDimensions(ref int _arg1, ref int _arg2) {
            vtkGDALRasterReader_GetTargetDimensions_10(this.GetCppThis(), ref _arg1, ref _arg2);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_GetTargetDimensions_11", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_GetTargetDimensions_11(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr _arg);

        /// <summary>
        /// Passes the caller's pointer unchanged, so the caller supplies and owns the memory behind
        /// it.
        /// </summary>
        public virtual void GetTargetDimensions(IntPtr _arg) {
            vtkGDALRasterReader_GetTargetDimensions_11(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_IsA_12", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALRasterReader_IsA_12(System.Runtime.InteropServices.HandleRef pThis, System.String type);

        /// <summary>
        /// The string is marshalled as ANSI, the default for this DllImport, and the native int
        /// result is returned unchanged.
        /// </summary>
        public override int IsA(string type) {
            int ret = vtkGDALRasterReader_IsA_12(this.GetCppThis(), type);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_IsTypeOf_13", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALRasterReader_IsTypeOf_13(System.String type);

        /// <summary>
        /// Static and handle-free: it asks the native class about the type name without needing an
        /// instance.
        /// </summary>
        public static new int IsTypeOf(string type) {
            int ret = vtkGDALRasterReader_IsTypeOf_13(type);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_NewInstance_15", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_NewInstance_15(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// Like New, but the native call is made on this object's handle; the result is wrapped
        /// with disposal on, and Register is never called.
        /// </summary>
        public new vtkGDALRasterReader NewInstance() {
            vtkGDALRasterReader ret = null;
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALRasterReader_NewInstance_15(this.GetCppThis(), ref resultVarState, ref resultVarIndex, ref rawRefCount);
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                ret = (vtkGDALRasterReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
            }
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_SafeDownCast_16", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALRasterReader_SafeDownCast_16(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        public static new vtkGDALRasterReader SafeDownCast(vtkObjectBase o) {
            vtkGDALRasterReader ret = null;
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            // A null argument is sent as a HandleRef with a zero pointer, so the native side sees
            // a null object instead of the wrapper throwing.
            System.IntPtr rawResult = vtkGDALRasterReader_SafeDownCast_16(((object)o == null) ? (new HandleRef(null, IntPtr.Zero)) : o.GetCppThis(), ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // A zero result, for example from a null argument, makes the method return null.
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                ret = (vtkGDALRasterReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
                // Register(null) runs only when CreateWrappedObject reports a freshly created
                // wrapper; if it hands back a wrapper that already existed, that wrapper is
                // returned without another Register.
                if (newObject) {
                    ret.Register(null);
                }
            }
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_SetFileName_17", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_SetFileName_17(System.Runtime.InteropServices.HandleRef pThis, System.String _arg);

        /// <summary>
        /// The managed string is marshalled as ANSI for the call.
        /// </summary>
        public override void SetFileName(string _arg) {
            vtkGDALRasterReader_SetFileName_17(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_SetTargetDimensions_18", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_SetTargetDimensions_18(System.Runtime.InteropServices.HandleRef pThis, int _arg1, int _arg2);

        /**
         * Specify the x,y dimensions of the pixels for rasterizing ogr geometry.
         * @param _arg1 Specifies x dimension
         * @param _arg2 Specifies y dimension.
         */
        public virtual void SetTargetDimensions(int _arg1, int _arg2) {
            // Both integers are passed by value, x first and then y.
            vtkGDALRasterReader_SetTargetDimensions_18(this.GetCppThis(), _arg1, _arg2);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALRasterReader_SetTargetDimensions_19", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALRasterReader_SetTargetDimensions_19(System.Runtime.InteropServices.HandleRef pThis, System.IntPtr _arg);

        /// <summary>
        /// Passes a raw pointer through unchanged; the caller provides the memory it points to.
        /// </summary>
        public void SetTargetDimensions(IntPtr _arg) {
            vtkGDALRasterReader_SetTargetDimensions_19(this.GetCppThis(), _arg);
        }
    }
}
