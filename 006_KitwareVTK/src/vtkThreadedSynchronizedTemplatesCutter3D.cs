/*
 * Wraps a native cutter that subclasses vtkThreadedSynchronizedTemplates3D and adds a cut
 * function, an output point precision setting and a per-piece ThreadedExecute call. Every member
 * forwards to a DllImport entry point in the FiltersSMP unmanaged library, passes this object's
 * handle from GetCppThis and turns null managed arguments into zero handles. New, NewInstance and
 * the default constructor pass native status, index and reference-count values to the runtime.
 * GetCutFunction and SafeDownCast also register a reference when the runtime reports it. The
 * wrapper has no instance fields: SetCutFunction and SetOutputPointsPrecision only forward to
 * native code, and the getters read values back from native code on each call.
 */
namespace Kitware.VTK
{
    using System;
    using System.Runtime.InteropServices;
    using Runtime = Kitware.mummy.Runtime;

    /// <summary> 
    /// <para>
    ///  A vtkSynchronizedTemplates subclass for performing multithreaded
    ///  3D Cutting.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    ///  This is just like vtkContourGrid/2DCutter except that it does
    ///  cutting rather than using vtkContourValues.
    /// </para>
    /// </remarks>
    /// <see>
    /// <para>
    ///  vtkSynchronizedTemplates3D,
    /// vtkThreadedSynchronizedTemplates3D, vtkContourGrid,
    /// vtkContourFilter.
    /// </para>
    /// </see>
    public class vtkThreadedSynchronizedTemplatesCutter3D : vtkThreadedSynchronizedTemplates3D
    {
        /// <summary>
        /// Resolved with Type.GetType in the static constructor; it must match this class's
        /// namespace and name exactly, or the registered type is null.
        /// </summary>
        public const string MRFullTypeName = "Kitware.VTK.vtkThreadedSynchronizedTemplatesCutter3D";
        /// <summary>
        /// Hides the base class key with new, so this subclass registers under its own key and not
        /// under the key of vtkThreadedSynchronizedTemplates3D.
        /// </summary>
        public static new readonly string MRClassNameKey = "class vtkThreadedSynchronizedTemplatesCutter3D";
        #region Define the PInvoke methods
        /// <summary>
        /// Every entry point here uses the Cdecl convention; the ones returning IntPtr also report
        /// status, index and reference count through ref uint arguments for the runtime.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkThreadedSynchronizedTemplatesCutter3D_New(
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkThreadedSynchronizedTemplatesCutter3D_GetCutFunction_01(
HandleRef pThis,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        /// <summary>
        /// Returns the native modification time as a 64-bit unsigned value, matching the ulong the
        /// GetMTime override returns.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern ulong vtkThreadedSynchronizedTemplatesCutter3D_GetMTime_02(
HandleRef pThis);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkThreadedSynchronizedTemplatesCutter3D_GetNumberOfGenerationsFromBase_03(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern long vtkThreadedSynchronizedTemplatesCutter3D_GetNumberOfGenerationsFromBaseType_04(
string type);

        /// <summary>
        /// These three getters take only the handle and return plain ints, so the precision setting
        /// and its bounds are read from native code on every call.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecision_05(
HandleRef pThis);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecisionMaxValue_06(
HandleRef pThis);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecisionMinValue_07(
HandleRef pThis);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkThreadedSynchronizedTemplatesCutter3D_IsA_08(
HandleRef pThis,
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int vtkThreadedSynchronizedTemplatesCutter3D_IsTypeOf_09(
string type);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkThreadedSynchronizedTemplatesCutter3D_NewInstance_11(
HandleRef pThis,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr vtkThreadedSynchronizedTemplatesCutter3D_SafeDownCast_12(
HandleRef o,
ref uint mteStatus,
ref uint mteIndex,
ref uint rawRefCount);

        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkThreadedSynchronizedTemplatesCutter3D_SetCutFunction_13(
HandleRef pThis,
HandleRef arg0);

        /// <summary>
        /// Takes the precision as a plain int; nothing in the managed declaration restricts its
        /// range.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkThreadedSynchronizedTemplatesCutter3D_SetOutputPointsPrecision_14(
HandleRef pThis,
int _arg);

        /// <summary>
        /// Takes the image data and output information as handles plus one int, forwarded unchanged
        /// by ThreadedExecute.
        /// </summary>
        [DllImport("Kitware.VTK.FiltersSMP.Unmanaged.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void vtkThreadedSynchronizedTemplatesCutter3D_ThreadedExecute_15(
HandleRef pThis,
HandleRef data,
HandleRef outInfo,
int arg2);

        #endregion

        /// <summary>
        /// Runs once before the class is first used, so the runtime has the key-to-type mapping
        /// before any wrapper is built.
        /// </summary>
        static vtkThreadedSynchronizedTemplatesCutter3D()
        {
            Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, Type.GetType(MRFullTypeName));
        }


        /// <summary>
        /// Returns null when the native call yields a zero pointer; otherwise the runtime wraps it
        /// using the reported status, index and count. Unlike GetCutFunction and SafeDownCast, no
        /// Register follows.
        /// </summary>
        public static vtkThreadedSynchronizedTemplatesCutter3D New()
        {
            vtkThreadedSynchronizedTemplatesCutter3D ret = null;
            uint mteStatus = 0;
            // The index starts at uint.MaxValue, while status and count start at zero, before the
            // native call receives all three by reference.
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkThreadedSynchronizedTemplatesCutter3D_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkThreadedSynchronizedTemplatesCutter3D)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        /// PInvoke Constructor
        public vtkThreadedSynchronizedTemplatesCutter3D(IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong)
        {
        }


        /// <summary>
        /// The base receives a zero pointer with disposal off; the native object is created next
        /// and attached by SetCppThis.
        /// </summary>
        public vtkThreadedSynchronizedTemplatesCutter3D() : base(IntPtr.Zero, false, false)
        {
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkThreadedSynchronizedTemplatesCutter3D_New(
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            // The last flag is true only when status is nonzero and the count is at least 2:
            // status 1 and count 2 give true, status 1 and count 1 give false, and status 0 always
            // gives false.
            this.SetCppThis(ptr, true, ((mteStatus != 0) && (rawRefCount >= 2)));
        }


        /// <summary>
        /// Adds no cleanup of its own; all release work stays in the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing); // Call the superclass method.
            return;
        }



        /// <summary> 
        /// <para>
        ///  User can specify a cut
        ///  function. This should be a concrete subclass of
        ///  vtkImplicitFunction such as vtkPlane, vtkSphere,
        ///  etc.
        /// </para>
        /// </summary>
        public virtual vtkImplicitFunction GetCutFunction()
        {
            vtkImplicitFunction ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // The native call receives this cutter's handle and returns the current cut function
            // pointer along with its three runtime values.
            IntPtr ptr = vtkThreadedSynchronizedTemplatesCutter3D_GetCutFunction_01(this.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            // A zero pointer means the native side has no cut function, so the method returns
            // null.
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                // The cast throws InvalidCastException if the runtime's wrapper is not a
                // vtkImplicitFunction; concrete subclasses such as a plane or sphere wrapper pass.
                ret = (vtkImplicitFunction)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
                // The pointer refers to an object already owned elsewhere; when the runtime reports
                // it through createCalledDispose, Register(null) adds the reference that this
                // wrapper will later release, so the cutter's own reference is not taken away.
                if (createCalledDispose)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }


        /// <summary>
        /// Returns whatever the native override reports, so the result depends on the native
        /// object's own notion of modification.
        /// </summary>
        public override ulong GetMTime()
        {
            ulong ret = vtkThreadedSynchronizedTemplatesCutter3D_GetMTime_02(this.GetCppThis());
            return ret;
        }


        /// <summary>
        /// Sends the type name and this handle to native code and returns its count unchanged.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type)
        {
            long ret = vtkThreadedSynchronizedTemplatesCutter3D_GetNumberOfGenerationsFromBase_03(this.GetCppThis(), type);
            return ret;
        }


        public static new long GetNumberOfGenerationsFromBaseType(string type)
        {
            long ret = vtkThreadedSynchronizedTemplatesCutter3D_GetNumberOfGenerationsFromBaseType_04(type);
            return ret;
        }


        /// <summary> 
        /// <para>
        ///  Get/Set the desired precision for the output.
        /// VTK_SINGLE_PRECISION, VTK_DOUBLE_PRECISION.
        /// </para>
        /// </summary>
        public virtual int GetOutputPointsPrecision()
        {
            // Reads the current native setting on each call; no value is cached in managed code.
            int ret = vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecision_05(this.GetCppThis());
            return ret;
        }


        /// <summary> 
        /// <para>
        ///  Get/Set the desired precision for the output.
        /// VTK_SINGLE_PRECISION, VTK_DOUBLE_PRECISION.
        /// </para>
        /// </summary>
        public virtual int GetOutputPointsPrecisionMaxValue()
        {
            // Reports the upper bound the native object exposes; SetOutputPointsPrecision does no
            // check of its own against it.
            int ret = vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecisionMaxValue_06(this.GetCppThis());
            return ret;
        }


        /// <summary> 
        /// <para>
        ///  Get/Set the desired precision for the output.
        /// VTK_SINGLE_PRECISION, VTK_DOUBLE_PRECISION.
        /// </para>
        /// </summary>
        public virtual int GetOutputPointsPrecisionMinValue()
        {
            // Reports the lower bound the native object exposes, paired with the maximum above.
            int ret = vtkThreadedSynchronizedTemplatesCutter3D_GetOutputPointsPrecisionMinValue_07(this.GetCppThis());
            return ret;
        }


        /// <summary>
        /// Returns an int rather than a bool; nonzero means the native object matches the named
        /// type.
        /// </summary>
        public override int IsA(string type)
        {
            int ret = vtkThreadedSynchronizedTemplatesCutter3D_IsA_08(this.GetCppThis(), type);
            return ret;
        }


        public static new int IsTypeOf(string type)
        {
            int ret = vtkThreadedSynchronizedTemplatesCutter3D_IsTypeOf_09(type);
            return ret;
        }


        /// <summary>
        /// Creates through this instance's handle and wraps the result like New, returning null for
        /// a zero pointer and adding no reference.
        /// </summary>
        public vtkThreadedSynchronizedTemplatesCutter3D NewInstance()
        {
            vtkThreadedSynchronizedTemplatesCutter3D ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            IntPtr ptr = vtkThreadedSynchronizedTemplatesCutter3D_NewInstance_11(this.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkThreadedSynchronizedTemplatesCutter3D)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
            }
            return ret;
        }


        public new static vtkThreadedSynchronizedTemplatesCutter3D SafeDownCast(vtkObjectBase o)
        {
            vtkThreadedSynchronizedTemplatesCutter3D ret = null;
            uint mteStatus = 0;
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = 0;
            // A null argument becomes a zero handle, so the native cast receives a null pointer
            // and this method returns null.
            IntPtr ptr = vtkThreadedSynchronizedTemplatesCutter3D_SafeDownCast_12((o == null) ? new HandleRef(null, IntPtr.Zero) : o.GetCppThis(),
										ref mteStatus,
										ref mteIndex,
										ref rawRefCount);
            if (IntPtr.Zero != ptr)
            {
                bool createCalledDispose = false;
                ret = (vtkThreadedSynchronizedTemplatesCutter3D)Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, ptr, true, out createCalledDispose);
                // The cast returns an existing object rather than a new one, so an extra reference
                // is taken, as in GetCutFunction.
                if (createCalledDispose)
                {
                    ret.Register(null);
                }
            }
            return ret;
        }


        /// <summary> 
        /// <para>
        ///  User can specify a cut
        ///  function. This should be a concrete subclass of
        ///  vtkImplicitFunction such as vtkPlane, vtkSphere,
        ///  etc.
        /// </para>
        /// </summary>
        public virtual void SetCutFunction(vtkImplicitFunction arg0)
        {
            // A null function becomes a zero handle, so the native side receives a null pointer.
            // No managed field keeps arg0, so later reads go through GetCutFunction's native call.
            vtkThreadedSynchronizedTemplatesCutter3D_SetCutFunction_13(this.GetCppThis(), (arg0 == null) ? new HandleRef(null, IntPtr.Zero) : arg0.GetCppThis());
        }


        /// <summary> 
        /// <para>
        ///  Get/Set the desired precision for the output.
        /// VTK_SINGLE_PRECISION, VTK_DOUBLE_PRECISION.
        /// </para>
        /// </summary>
        public virtual void SetOutputPointsPrecision(int _arg)
        {
            // Forwards _arg exactly as given; this wrapper does not compare it with the Min and
            // Max getters.
            vtkThreadedSynchronizedTemplatesCutter3D_SetOutputPointsPrecision_14(this.GetCppThis(), _arg);
        }


        /// <summary> 
        /// <para>
        ///  Runs the cutting on one piece of the image data.
        /// </para>
        /// </summary>
        public void ThreadedExecute(vtkImageData data, vtkInformation outInfo, int arg2)
        {
            // Each null managed object becomes a zero handle, and arg2 reaches native code
            // unchanged; the whole cut for the piece runs inside this one call.
            vtkThreadedSynchronizedTemplatesCutter3D_ThreadedExecute_15(this.GetCppThis(), (data == null) ? new HandleRef(null, IntPtr.Zero) : data.GetCppThis(), (outInfo == null) ? new HandleRef(null, IntPtr.Zero) : outInfo.GetCppThis(), arg2);
        }
    }
}
