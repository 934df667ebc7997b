namespace Kitware.VTK
{
    //----------------------------------------------------------------------------
    /// <summary>
    /// a pimpl encapsulation for vtkStatisticsAlgorithm containing various containers.
    ///</summary>
    /// <remarks>
    /// vtkStatisticsAlgorithmPrivate contains a map from std_strings onto
    /// columns, a vector referencing a row (observation) of an input table,
    /// a vector of requests (each one being a vector of strings specifying columns), a vector of vectors
    /// of doubles representing either a model or statistical tests results (values are sorted the same way
    /// as request strings), and some iterators on these containers.
    ///</remarks>
    public class vtkStatisticsAlgorithmPrivate : Kitware.VTK.WrappedObject {
      /// <summary>
      /// The static constructor registers this key against the type named by MRFullTypeName, so
      /// this string must stay equal to the native class name the runtime reports.
      /// </summary>
      public static readonly string MRClassNameKey = "class vtkStatisticsAlgorithmPrivate";
      /// <summary>
      /// Adds the current buffer to the requests.
      ///</summary>
      public int AddBufferToRequests() {
        // The native int status is returned unchanged; this wrapper neither checks nor translates
        // it.
        int retVal = vtkStatisticsAlgorithmPrivate_AddBufferToRequests_01(GetCppThis());
        return retVal;
      }
      
      /// <summary>
      /// Convenience method to add a request for a pair of columns.
      ///
      /// Both cola and colb are names of input columns.
      ///</summary>
      public int AddColumnPairToRequests(string cola, string colb) {
        // Both names are marshalled as ANSI strings, and the native side forms one request from
        // them.
        int retVal = vtkStatisticsAlgorithmPrivate_AddColumnPairToRequests_02(GetCppThis(), cola, colb);
        return retVal;
      }
      
      /// <summary>
      /// Convenience method to add a request for one of the input columns by name.
      ///</summary>
      public int AddColumnToRequests(string col) {
        int retVal = vtkStatisticsAlgorithmPrivate_AddColumnToRequests_03(GetCppThis(), col);
        return retVal;
      }
      
      /// <summary>
      /// Looks up column c of request r.
      ///</summary>
      public bool GetColumnForRequest(long r, long c, string columnName) {
        // The native call returns a byte; any nonzero value maps to true and only zero maps to
        // false.
        bool retVal = (vtkStatisticsAlgorithmPrivate_GetColumnForRequest_04(GetCppThis(), r, c, columnName) == 0) ? false : true;
        return retVal;
      }
      
      /// <summary>
      /// The request index r is forwarded as is; nothing here compares it with GetNumberOfRequests.
      /// </summary>
      public long GetNumberOfColumnsForRequest(long r) {
        long retVal = vtkStatisticsAlgorithmPrivate_GetNumberOfColumnsForRequest_05(GetCppThis(), r);
        return retVal;
      }
      
      /// <summary>
      /// Return the number of requests.
      ///</summary>
      public long GetNumberOfRequests() {
        long retVal = vtkStatisticsAlgorithmPrivate_GetNumberOfRequests_06(GetCppThis());
        return retVal;
      }
      
      /// <summary>
      /// This method resets the buffer.
      ///</summary>
      public int ResetBuffer() {
        // The native status is passed straight through, just as AddBufferToRequests passes its
        // own.
        int retVal = vtkStatisticsAlgorithmPrivate_ResetBuffer_07(GetCppThis());
        return retVal;
      }
      
      /// <summary>
      /// Clears all requests.
      ///</summary>
      public void ResetRequests() {
        // Unlike ResetBuffer, this reports no status, so a caller cannot tell from here whether
        // anything was cleared.
        vtkStatisticsAlgorithmPrivate_ResetRequests_08(GetCppThis());
      }
      
      /// <summary>
      /// Sets the status (used or not) of a given column in the buffer.
      ///</summary>
      public int SetBufferColumnStatus(string colName, int status) {
        int retVal = vtkStatisticsAlgorithmPrivate_SetBufferColumnStatus_09(GetCppThis(), colName, status);
        return retVal;
      }
      
      /// <summary>
      /// Wraps a native object that already exists; the ownership flags are handed unchanged to the
      /// base wrapper.
      /// </summary>
      public vtkStatisticsAlgorithmPrivate(System.IntPtr rawCppThis, bool callDisposalMethod, bool strong) : base(rawCppThis, callDisposalMethod, strong) {
      }
      protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
      }
      public const string MRFullTypeName = "Kitware.VTK.vtkStatisticsAlgorithmPrivate";
      /// <summary>
      /// Every entry point below uses the Cdecl convention with the same unmanaged library name,
      /// and their signatures must match the native exports exactly.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static int vtkStatisticsAlgorithmPrivate_AddBufferToRequests_01(System.Runtime.InteropServices.HandleRef pThis);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static int vtkStatisticsAlgorithmPrivate_AddColumnPairToRequests_02(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string cola, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string colb);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static int vtkStatisticsAlgorithmPrivate_AddColumnToRequests_03(System.Runtime.InteropServices.HandleRef pThis, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
 string col);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static byte vtkStatisticsAlgorithmPrivate_GetColumnForRequest_04(System.Runtime.InteropServices.HandleRef pThis, long r, long c, string columnName);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static long vtkStatisticsAlgorithmPrivate_GetNumberOfColumnsForRequest_05(System.Runtime.InteropServices.HandleRef pThis, long r);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static long vtkStatisticsAlgorithmPrivate_GetNumberOfRequests_06(System.Runtime.InteropServices.HandleRef pThis);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static int vtkStatisticsAlgorithmPrivate_ResetBuffer_07(System.Runtime.InteropServices.HandleRef pThis);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static void vtkStatisticsAlgorithmPrivate_ResetRequests_08(System.Runtime.InteropServices.HandleRef pThis);
      [System.Runtime.InteropServices.DllImport("Kitware.VTK.FiltersStatistics.Unmanaged.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
      extern internal static int vtkStatisticsAlgorithmPrivate_SetBufferColumnStatus_09(System.Runtime.InteropServices.HandleRef pThis, string colName, int status);
      /// <summary>
      /// Runs once, before the type is first used, so the runtime can map native objects of this
      /// class to this wrapper type.
      /// </summary>
      static vtkStatisticsAlgorithmPrivate() {
         Kitware.mummy.Runtime.Methods.RegisterType(System.Reflection.Assembly.GetExecutingAssembly(), MRClassNameKey, System.Type.GetType(MRFullTypeName));
      }
    }
}
