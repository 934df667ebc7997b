/*
 * Declares the two Windows API calls behind the icon lookup, and the structure that SHGetFileInfo
 * fills in.
 */
using System;
using System.Runtime.InteropServices;
using Electre_Terra.Structs;

namespace Electre_Terra
{
    /// <summary>Shell calls used by ShellManager to get file and folder icons.</summary>
    public static class Interop
    {
        /// <summary>
        /// The size argument should be the marshalled size of ShellFileInfo. An icon handle
        /// returned in hIcon stays open until DestroyIcon is called on it.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SHGetFileInfo(string path, uint attributes, out ShellFileInfo fileInfo, uint size, uint flags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int DestroyIcon(IntPtr hIcon);
    }
}

namespace Electre_Terra.Structs
{
    /// <summary>
    /// Field order and types follow the Win32 SHFILEINFO layout, so sequential layout is required.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ShellFileInfo
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// The fixed lengths of 260 and 80 characters match the inline buffers of the native
        /// structure.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
