namespace Kitware.VTK {
    using System;
    
    
    /// <summary>
    ///Class for creating an MP4 movie.
    /// Before using this class, make sure that you have a working
    /// version of MPEG2Encode by testing it with MPEG2Decode on an
    /// .m2v file or with mpeg2play on an .mpg file. 
    ///
    /// The class takes as input a list of vtkImageData. Each image
    /// is written as a separate frame in the movie. The output is
    /// a single .m2v file (MPEG2 video stream).
    ///
    /// To initialize the writer, set the File name,
    /// rate, quality,bitrate and the less important
    /// variables described below.
    ///
    /// .SECTION Params
    /// File name - the create writers takes a file name as input.
    /// Rate - The rate of the movie. For standard TV / DVD this should be 24, 30, or 25.
    /// See params.sample files for more info. This is not how fast the movie plays
    /// but the number of frames / sec.
    ///
    /// Quality - there are a number of values to set, see
    /// /params.sample about what they mean. Generally don't change
    /// these values. A value of 2 for quality is the best, 31 is the worst.
    /// Even on 31 most people would still say that quality is watchable.
    /// Bitrate - Increasing the rate will increase the size of the movie and make it better looking.
    /// Bitrate is measure bits /second.
    /// Examples of bitrates for standard TV/DVD are 5,000,000 per second - 10 megs/second.
    /// This is the default since it looks the best but this rate will generate enormous
    /// files. A more reasonable rate might be 3,000,000 or 2 megs/second.
    /// Actual bitrate should be 2,000,000 /sec for DVD. Right now we default to 10,000,000.
    ///
    /// Again, it is best to leave the other variables alone.
    ///Actual bitrate should be 2,000,000/sec for DVD:10,000,000 for best handling.
    ///
    /// @sa
    /// vtkMPEG2Writer vtkGenericMovieWriter
    /// </summary>
    /// <remarks>
    ///To create an instance of class vtkMP4Writer, use the NewInstance method.
    /// </remarks>
    /// <seealso>
    ///Kitware.VTK.vtkMPEG2Writer
    ///
    ///Kitware.VTK.vtkGenericMovieWriter
    ///</seealso>
    public class vtkMP4Writer : vtkGenericMovieWriter {
        
        /// <summary>
        ///Fields
        /// </summary>
        public new const string MRFullTypeName = "Kitware.VTK.vtkMP4Writer";
        
        public new static readonly string MRClassNameKey = "class vtkMP4Writer";
        
        /// <summary>
        /// Registers this type under MRClassNameKey so the runtime can map native objects of this
        /// class to vtkMP4Writer. CreateWrappedObject relies on this when the results below are
        /// cast to vtkMP4Writer.
        /// </summary>
        static vtkMP4Writer() {
            Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), vtkMP4Writer.MRClassNameKey, typeof(vtkMP4Writer));
        }
        
        /// <summary>
        /// Wraps an existing native pointer. callDisposalMethod and strong control whether the
        /// wrapper releases it and how firmly it holds it.
        /// </summary>
        public vtkMP4Writer(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : 
                base(rawCppThis, callDisposalMethod, strong) {
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_New", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkMP4Writer_New(ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        /// <summary>
        /// Returns null, not an exception, if the native library yields no object.
        /// </summary>
        public static new vtkMP4Writer New() {
            vtkMP4Writer result = null;
            // The three values are filled in by the native call and passed unchanged to
            // CreateWrappedObject. mteIndex starts at uint.MaxValue rather than zero.
            uint mteStatus = ((uint)(0));
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = ((uint)(0));
            System.IntPtr newObject = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newObject)) {
                bool alreadyAccountedFor;
                // The native object is newly created, so its reference is handed to the wrapper as
                // is. Unlike SafeDownCast, no Register call is made here.
                result = ((vtkMP4Writer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out alreadyAccountedFor)));
            }
            return result;
        }
        
        /// <summary>
        /// Creates a new native object of the same type as this one. Returns null when the native
        /// side returns a zero pointer.
        /// </summary>
        public new vtkMP4Writer NewInstance() {
            vtkMP4Writer result = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = ((uint)(0));
            System.IntPtr newObject = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_NewInstance_11(this.GetCppThis(), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newObject)) {
                bool alreadyAccountedFor;
                result = ((vtkMP4Writer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out alreadyAccountedFor)));
            }
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_SafeDownCast_12", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkMP4Writer_SafeDownCast_12(System.Runtime.InteropServices.HandleRef o, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        public static vtkMP4Writer SafeDownCast(vtkObjectBase o) {
            vtkMP4Writer result = null;
            uint mteStatus = ((uint)(0));
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = ((uint)(0));
            // A null argument is passed as an empty handle rather than dereferenced. Whenever the
            // native call returns a zero pointer, for null input or a type mismatch, the method
            // returns null.
            System.IntPtr newObject = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_SafeDownCast_12(((object)(o)) != null ? o.GetCppThis() : default(System.Runtime.InteropServices.HandleRef), ref mteStatus, ref mteIndex, ref rawRefCount);
            if ((System.IntPtr.Zero != newObject)) {
                bool alreadyAccountedFor;
                result = ((vtkMP4Writer)(Kitware.mummy.Runtime.Methods.CreateWrappedObject(mteStatus, mteIndex, rawRefCount, newObject, true, out alreadyAccountedFor)));
                // When the object was already wrapped, an extra native reference is taken here, so
                // releasing it later does not free an object other holders still use. A newly
                // created wrapper already holds the reference it was created with, so no extra
                // reference is added.
                if (alreadyAccountedFor) {
                    result.Register(null);
                }
            }
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_IsA_08", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_IsA_08(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Returns nonzero when this object is of the named type or derives from it. The name is
        /// marshalled as UTF-8.
        /// </summary>
        public override int IsA(string type) {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_IsA_08(this.GetCppThis(), type);
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_IsTypeOf_09", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_IsTypeOf_09([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Static form of IsA that checks the class itself, without needing an instance.
        /// </summary>
        public static new int IsTypeOf(string type) {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_IsTypeOf_09(type);
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_NewInstance_11", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern System.IntPtr vtkMP4Writer_NewInstance_11(System.Runtime.InteropServices.HandleRef pThis, ref uint mteStatus, ref uint mteIndex, ref uint rawRefCount);
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetBitRate_02", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_GetBitRate_02(System.Runtime.InteropServices.HandleRef pThis);
        
        public virtual int GetBitRate() {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetBitRate_02(this.GetCppThis());
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetNumberOfGenerationsFromBase_03", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkMP4Writer_GetNumberOfGenerationsFromBase_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        /// <summary>
        /// Counts the inheritance steps from the named base type to this object's type.
        /// </summary>
        public override long GetNumberOfGenerationsFromBase(string type) {
            long result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetNumberOfGenerationsFromBase_03(this.GetCppThis(), type);
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetNumberOfGenerationsFromBaseType_04", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern long vtkMP4Writer_GetNumberOfGenerationsFromBaseType_04([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPUTF8Str)] string type);
        
        public static long GetNumberOfGenerationsFromBaseType(string type) {
            long result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetNumberOfGenerationsFromBaseType_04(type);
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetRate_05", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_GetRate_05(System.Runtime.InteropServices.HandleRef pThis);
        
        public virtual int GetRate() {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetRate_05(this.GetCppThis());
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetRateMaxValue_06", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_GetRateMaxValue_06(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Together with GetRateMinValue, this reports the range of frame rates the native writer
        /// works with. Check it before calling SetRate.
        /// </summary>
        public virtual int GetRateMaxValue() {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetRateMaxValue_06(this.GetCppThis());
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_GetRateMinValue_07", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern int vtkMP4Writer_GetRateMinValue_07(System.Runtime.InteropServices.HandleRef pThis);
        
        public virtual int GetRateMinValue() {
            int result = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_GetRateMinValue_07(this.GetCppThis());
            return result;
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_SetBitRate_13", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkMP4Writer_SetBitRate_13(System.Runtime.InteropServices.HandleRef pThis, int _arg);
        
        /// <summary>
        /// Bit rate is in bits per second. A higher value gives a larger, better looking file, for
        /// example 10,000,000 against 2,000,000.
        /// </summary>
        public virtual void SetBitRate(int _arg) {
            Kitware.VTK.vtkMP4Writer.vtkMP4Writer_SetBitRate_13(this.GetCppThis(), _arg);
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_SetRate_14", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkMP4Writer_SetRate_14(System.Runtime.InteropServices.HandleRef pThis, int _arg);
        
        /// <summary>
        /// The rate is frames per second, such as 24, 25 or 30. It is not playback speed.
        /// </summary>
        public virtual void SetRate(int _arg) {
            Kitware.VTK.vtkMP4Writer.vtkMP4Writer_SetRate_14(this.GetCppThis(), _arg);
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_Start_15", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkMP4Writer_Start_15(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Call before the first Write so the movie is open to receive frames.
        /// </summary>
        public override void Start() {
            Kitware.VTK.vtkMP4Writer.vtkMP4Writer_Start_15(this.GetCppThis());
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_End_01", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkMP4Writer_End_01(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Finishes the movie. Frames written after this are not part of it.
        /// </summary>
        public override void End() {
            Kitware.VTK.vtkMP4Writer.vtkMP4Writer_End_01(this.GetCppThis());
        }
        
        [System.Runtime.InteropServices.DllImport("Kitware.VTK.IOMovie.Unmanaged.dll", EntryPoint="vtkMP4Writer_Write_16", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        internal static extern void vtkMP4Writer_Write_16(System.Runtime.InteropServices.HandleRef pThis);
        
        /// <summary>
        /// Adds one frame per call. It belongs between Start and End.
        /// </summary>
        public override void Write() {
            Kitware.VTK.vtkMP4Writer.vtkMP4Writer_Write_16(this.GetCppThis());
        }
        
        /// <summary>
        /// The base is built with a zero pointer and no ownership. The native object is attached
        /// afterwards, once its status and reference count are known.
        /// </summary>
        public vtkMP4Writer() : 
                base(System.IntPtr.Zero, false, false) {
            uint mteStatus = ((uint)(0));
            uint mteIndex = uint.MaxValue;
            uint rawRefCount = ((uint)(0));
            System.IntPtr newCppThis = Kitware.VTK.vtkMP4Writer.vtkMP4Writer_New(ref mteStatus, ref mteIndex, ref rawRefCount);
            // The wrapper is strong only when the native status is nonzero and at least two
            // references exist. For example, status 1 with count 2 gives true, while count 1 or
            // status 0 gives false.
            this.SetCppThis(newCppThis, true, ((mteStatus != ((uint)(0))) 
                            && (rawRefCount >= ((uint)(2)))));
        }
        
        /// <summary>
        /// Adds nothing of its own. Native release is left to the base class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }
    }
}
