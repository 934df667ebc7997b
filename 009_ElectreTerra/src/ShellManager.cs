/*
 * Gets the Windows shell icon for a file or folder through SHGetFileInfo and returns it as a
 * managed Icon. Because SHGFI_USEFILEATTRIBUTES is passed, the shell picks the icon from the given
 * attribute and the path's name or extension, so the path does not have to exist. The native icon
 * handle is cloned into a managed Icon and then destroyed.
 */
using Electre_Terra.Enums;
using Electre_Terra.Structs;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Electre_Terra
{
    public class ShellManager
    {
        private const uint FileAttributeDirectory = 0x10;
        private const uint FileAttributeFile = 0x100;
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint SHGFI_OPENICON = 0x2;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_LARGEICON = 0x0;

        public static Icon GetIcon(string path, ItemType type, IconSize iconSize, ItemState state)
        {
            // Any type other than Folder is treated as a plain file.
            uint attribute = (type == ItemType.Folder) ? FileAttributeDirectory : FileAttributeFile;
            uint flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES;

            // Add the open flag if neccessary
            if (state == ItemState.Open && type == ItemType.Folder)
                flags = flags | SHGFI_OPENICON;

            // SHGFI_LARGEICON is zero, so OR-ing it changes nothing; the large icon is simply what
            // the shell returns when the small flag is absent.
            if (iconSize == IconSize.Small)
                flags = flags | SHGFI_SMALLICON;
            else
                flags = flags | SHGFI_LARGEICON;

            ShellFileInfo shfi = new ShellFileInfo();
            // The size of the struct is passed so the native call knows how much of it to fill.
            uint shellFileInfoSize = (uint)Marshal.SizeOf(shfi);

            // Retrieve the file information
            IntPtr result = Interop.SHGetFileInfo(path, attribute, out shfi, shellFileInfoSize, flags);

            // If the result is null, then throw the exception matching the last Win32 error
            if (result == IntPtr.Zero)
            {
                // A zero result is converted from the last Win32 error into an HRESULT, and the
                // matching exception is thrown. No icon handle is freed on this path.
                throw Marshal.GetExceptionForHR(Marshal.GetHRForLastWin32Error());
            }

            try
            {
                // Clone makes a managed copy that does not depend on hIcon. That is what allows
                // the finally block to destroy the native handle; without the clone, the returned
                // Icon would point at a destroyed handle.
                return (Icon)System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
            }
            catch
            {
                throw;
            }
            finally
            {
                // Free resources
                Interop.DestroyIcon(shfi.hIcon);
            }
        }
    }
}
