/*
 * Copies each row of a jagged ushort array into its own block of COM task memory and returns the
 * block pointers for native code. The caller must later pass that pointer array to
 * FreeMarshalledMemory, which releases each block.
 */
using System;
using System.Runtime.InteropServices;

namespace GarviTor.CSWrapperUtilities
{
  public static class InterOpUtils
  {
    #region Private static methods

    private static unsafe void CopyToNative<T>(T[] source, int startIndex, IntPtr destination, int length)
    {
      if (source == null)
        throw new ArgumentNullException("source");
      if (destination == IntPtr.Zero)
        throw new ArgumentNullException("destination");
      // The destination span counts elements of T, not bytes, so length elements are copied from
      // source starting at startIndex.
      new Span<T>(source, startIndex, length).CopyTo(new Span<T>(destination.ToPointer(), length));
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// This method marshal 2D array to 1D array
    /// </summary>
    /// <returns>Marshalled pointer</returns>
    public static IntPtr[] Marshal2Dto1DPtr(ushort[][] inputArrayOfArrays, int countOfPoints, int dimension)
    {
      IntPtr[] arrayElements = new IntPtr[countOfPoints];
      for (int i = 0; i < countOfPoints; ++i)
      {
        // Each block holds dimension ushort values at two bytes each, so a dimension of 3
        // allocates 6 bytes.
        IntPtr ptrToArrayElement = Marshal.AllocCoTaskMem(dimension * sizeof(ushort));
        CopyToNative(inputArrayOfArrays[i], 0, ptrToArrayElement, inputArrayOfArrays[i].Length);
        arrayElements[i] = ptrToArrayElement;
      }
      return arrayElements;
    }

    /// <summary>
    /// This method frees marshalled memory
    /// </summary>
    public static void FreeMarshalledMemory(ref IntPtr[] marshalledObjects)
    {
      if (marshalledObjects == null) return;
      foreach (IntPtr arrayElement in marshalledObjects)
      {
        Marshal.FreeCoTaskMem(arrayElement);
      }
      // Setting the caller's reference to null makes a second call with it return at once rather
      // than free the same blocks again.
      marshalledObjects = null;
    }
    #endregion
  }
}
