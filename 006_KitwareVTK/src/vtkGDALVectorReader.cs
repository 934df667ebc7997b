/*
 * Wraps a native vector reader that exposes a file as layers, letting managed code set the file
 * name, pick an active layer and toggle whether feature ids are added and whether features are
 * appended. Each public method forwards to a Cdecl export in Kitware.VTK.vtkIOGDAL.Unmanaged.dll
 * using the handle from GetCppThis, so calls only reach a native object once a constructor or
 * factory has bound one. New, NewInstance and SafeDownCast read a state, an index and a reference
 * count from the native side and build wrappers through
 * Kitware.mummy.Runtime.Methods.CreateWrappedObject. The static constructor registers the type
 * before any of these run. The flags are plain ints, and strings come back as ANSI copies.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using System.Reflection;

    /// <summary>
    /// Derives from vtkMultiBlockDataSetAlgorithm, so an instance can take that type's place in
    /// managed code; the members here are bound to this class's own native exports.
    /// </summary>
    public class vtkGDALVectorReader : vtkMultiBlockDataSetAlgorithm {
        /// <summary>
        /// Resolved by Type.GetType in the static constructor; the new modifier hides the inherited
        /// constant.
        /// </summary>
        public new const string MRFullTypeName = "Kitware.VTK.vtkGDALVectorReader";
        /// <summary>
        /// Assigned once in the static constructor, where it is used as the registration key.
        /// </summary>
        public static readonly string MRClassNameKey;
        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_New", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALVectorReader_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// Runs before the first instance or static member access, so the type is registered by the
        /// time New or the default constructor binds a native object.
        /// </summary>
        static vtkGDALVectorReader() {
            MRClassNameKey = "class vtkGDALVectorReader";
            // If Type.GetType cannot resolve the name in this assembly or the core library, it
            // passes null to RegisterType.
            Kitware.mummy.Runtime.Methods.RegisterType(Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }

        /// <summary>
        /// Wraps a native pointer that already exists; no native object is created here.
        /// </summary>
        public vtkGDALVectorReader(IntPtr rawCppThis, bool callDisposalMethod, bool strong) :
                base(rawCppThis, callDisposalMethod, strong) {
        }

        public static new vtkGDALVectorReader New() {
            vtkGDALVectorReader ret = null;
            // Seeds for the outputs of the native factory: state 0, index UInt32.MaxValue and
            // reference count 0.
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALVectorReader_New(ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // A zero pointer from the factory makes New return null.
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                // The wrapper is created with disposal on, and the newObject flag is not used, so
                // no Register call follows.
                ret = (vtkGDALVectorReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
            }
            return ret;
        }

        /**
         * Default constructor. Will call the constructor of the base class.
         */
        public vtkGDALVectorReader() :
                base(IntPtr.Zero, false, false) {
            // The base was handed IntPtr.Zero with disposal off, and the real native pointer is
            // attached only by SetCppThis below.
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALVectorReader_New(ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // The reference is strong only for a nonzero state with at least two references: state
            // 2 with count 3 is strong, while state 0 with count 5 is weak.
            SetCppThis(rawResult, /* callDispose = */ true, ((resultVarState != 0) && (rawRefCount >= 2)));
        }

        /// <summary>
        /// Only forwards to the base Dispose, which handles releasing the native object.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_AddFeatureIdsOff_01", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_AddFeatureIdsOff_01(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Setting this flag to off changes only native state; nothing is cached on the managed
        /// side.
        /// </summary>
        public virtual void AddFeatureIdsOff() {
            vtkGDALVectorReader_AddFeatureIdsOff_01(this.GetCppThis());
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_AddFeatureIdsOn_02", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_AddFeatureIdsOn_02(System.Runtime.InteropServices.HandleRef pThis);

        public virtual void AddFeatureIdsOn() {
            vtkGDALVectorReader_AddFeatureIdsOn_02(this.GetCppThis());
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_AppendFeaturesOff_03", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_AppendFeaturesOff_03(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Clears the append flag on the native object; GetAppendFeatures then reads the value back
        /// from the native side.
        /// </summary>
        public virtual void AppendFeaturesOff() {
            vtkGDALVectorReader_AppendFeaturesOff_03(this.GetCppThis());
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_AppendFeaturesOn_04", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_AppendFeaturesOn_04(System.Runtime.InteropServices.HandleRef pThis);

        public virtual void AppendFeaturesOn() {
            vtkGDALVectorReader_AppendFeaturesOn_04(this.GetCppThis());
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetActiveLayer_05", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetActiveLayer_05(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Read on every call from the native object, so it reflects the last SetActiveLayer made
        /// through any wrapper of that object.
        /// </summary>
        public virtual int GetActiveLayer() {
            int ret = vtkGDALVectorReader_GetActiveLayer_05(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetActiveLayerFeatureCount_06", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetActiveLayerFeatureCount_06(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Takes no index and reports the count for whichever layer is currently active on the
        /// native side.
        /// </summary>
        public int GetActiveLayerFeatureCount() {
            int ret = vtkGDALVectorReader_GetActiveLayerFeatureCount_06(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetActiveLayerType_07", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetActiveLayerType_07(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// The layer type is returned as the raw native int, with no managed enum mapping.
        /// </summary>
        public int GetActiveLayerType() {
            int ret = vtkGDALVectorReader_GetActiveLayerType_07(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetAddFeatureIds_08", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetAddFeatureIds_08(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// An int flag rather than a bool; it pairs with SetAddFeatureIds and the On and Off calls.
        /// </summary>
        public virtual int GetAddFeatureIds() {
            int ret = vtkGDALVectorReader_GetAddFeatureIds_08(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetAppendFeatures_09", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetAppendFeatures_09(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Like GetAddFeatureIds, this returns the raw int flag as stored natively.
        /// </summary>
        public virtual int GetAppendFeatures() {
            int ret = vtkGDALVectorReader_GetAppendFeatures_09(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetFeatureCount_10", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetFeatureCount_10(System.Runtime.InteropServices.HandleRef pThis, int layerIndex);

        /// <summary>
        /// The layer index goes to the native side unchecked; no managed range check against
        /// GetNumberOfLayers is made.
        /// </summary>
        public int GetFeatureCount(int layerIndex) {
            int ret = vtkGDALVectorReader_GetFeatureCount_10(this.GetCppThis(), layerIndex);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetFileName_11", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALVectorReader_GetFileName_11(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Declared virtual rather than override; the result is an ANSI copy, or null when the
        /// native pointer is zero.
        /// </summary>
        public virtual string GetFileName() {
            string ret = Marshal.PtrToStringAnsi(vtkGDALVectorReader_GetFileName_11(this.GetCppThis()));
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetLayerProjection_12", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALVectorReader_GetLayerProjection_12(System.Runtime.InteropServices.HandleRef pThis, int layerIndex);

        /// <summary>
        /// The index is passed unchecked, and a zero native pointer yields null from
        /// PtrToStringAnsi.
        /// </summary>
        public string GetLayerProjection(int layerIndex) {
            string ret = Marshal.PtrToStringAnsi(vtkGDALVectorReader_GetLayerProjection_12(this.GetCppThis(), layerIndex));
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetLayerType_13", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetLayerType_13(System.Runtime.InteropServices.HandleRef pThis, int layerIndex);

        /// <summary>
        /// Returns the native int for the given layer; the index is not validated on the managed
        /// side.
        /// </summary>
        public int GetLayerType(int layerIndex) {
            int ret = vtkGDALVectorReader_GetLayerType_13(this.GetCppThis(), layerIndex);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_GetNumberOfLayers_14", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_GetNumberOfLayers_14(System.Runtime.InteropServices.HandleRef pThis);

        /// <summary>
        /// Valid layer indexes for the per-layer queries can be bounded by this count, though no
        /// method here enforces that bound.
        /// </summary>
        public int GetNumberOfLayers() {
            int ret = vtkGDALVectorReader_GetNumberOfLayers_14(this.GetCppThis());
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_IsA_15", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_IsA_15(System.Runtime.InteropServices.HandleRef pThis, System.String type);

        /// <summary>
        /// The type name is marshalled as ANSI by default, and the native int answer is passed
        /// straight back.
        /// </summary>
        public override int IsA(string type) {
            int ret = vtkGDALVectorReader_IsA_15(this.GetCppThis(), type);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_IsTypeOf_16", CallingConvention=CallingConvention.Cdecl)]
        internal static extern int vtkGDALVectorReader_IsTypeOf_16(System.String type);

        /// <summary>
        /// Static, so no native handle is involved and no instance needs to exist.
        /// </summary>
        public static new int IsTypeOf(string type) {
            int ret = vtkGDALVectorReader_IsTypeOf_16(type);
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_NewInstance_18", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALVectorReader_NewInstance_18(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        /// <summary>
        /// Creates the new native object through this instance's handle; it is wrapped with
        /// disposal on and never registered again here.
        /// </summary>
        public new vtkGDALVectorReader NewInstance() {
            vtkGDALVectorReader ret = null;
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            System.IntPtr rawResult = vtkGDALVectorReader_NewInstance_18(this.GetCppThis(), ref resultVarState, ref resultVarIndex, ref rawRefCount);
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                ret = (vtkGDALVectorReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
            }
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_SafeDownCast_19", CallingConvention=CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkGDALVectorReader_SafeDownCast_19(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);

        public static new vtkGDALVectorReader SafeDownCast(vtkObjectBase o) {
            vtkGDALVectorReader ret = null;
            uint resultVarState = 0;
            System.UInt32 resultVarIndex = UInt32.MaxValue;
            uint rawRefCount = 0;
            // A null argument becomes a HandleRef with a zero pointer instead of a call on null.
            System.IntPtr rawResult = vtkGDALVectorReader_SafeDownCast_19(((object)o == null) ? (new HandleRef(null, IntPtr.Zero)) : o.GetCppThis(), ref resultVarState, ref resultVarIndex, ref rawRefCount);
            // A zero native result makes the method return null.
            if (System.IntPtr.Zero != rawResult) {
                bool newObject;
                ret = (vtkGDALVectorReader) Kitware.mummy.Runtime.Methods.CreateWrappedObject(resultVarState, resultVarIndex, rawRefCount, rawResult, /* callDisposal = */ true, out newObject);
                // Register(null) is called only for a freshly created wrapper; an existing wrapper
                // returned for the same native pointer gets no extra Register.
                if (newObject) {
                    ret.Register(null);
                }
            }
            return ret;
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_SetActiveLayer_20", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_SetActiveLayer_20(System.Runtime.InteropServices.HandleRef pThis, int _arg);

        /// <summary>
        /// The value goes to the native side as is, and nothing here checks it against
        /// GetNumberOfLayers.
        /// </summary>
        public virtual void SetActiveLayer(int _arg) {
            vtkGDALVectorReader_SetActiveLayer_20(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_SetAddFeatureIds_21", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_SetAddFeatureIds_21(System.Runtime.InteropServices.HandleRef pThis, int _arg);

        /// <summary>
        /// Accepts any int as the flag; the native side interprets it.
        /// </summary>
        public virtual void SetAddFeatureIds(int _arg) {
            vtkGDALVectorReader_SetAddFeatureIds_21(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_SetAppendFeatures_22", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_SetAppendFeatures_22(System.Runtime.InteropServices.HandleRef pThis, int _arg);

        /// <summary>
        /// As with SetAddFeatureIds, the raw int is forwarded without checking.
        /// </summary>
        public virtual void SetAppendFeatures(int _arg) {
            vtkGDALVectorReader_SetAppendFeatures_22(this.GetCppThis(), _arg);
        }

        [DllImport("Kitware.VTK.vtkIOGDAL.Unmanaged.dll", EntryPoint="vtkGDALVectorReader_SetFileName_23", CallingConvention=CallingConvention.Cdecl)]
        internal static extern void vtkGDALVectorReader_SetFileName_23(System.Runtime.InteropServices.HandleRef pThis, System.String _arg);

        /// <summary>
        /// Marshals the name as ANSI; a later GetFileName returns a new managed copy of it, not
        /// this same string.
        /// </summary>
        public virtual void SetFileName(string _arg) {
            vtkGDALVectorReader_SetFileName_23(this.GetCppThis(), _arg);
        }
    }
}
