/*
 * Builds a file-system tree node that lists only files whose extension is in a given list. Every
 * child node receives the same list instance, so the filter applies to the whole subtree.
 */
using System.Collections.Generic;
using System.IO;

namespace Electre_Terra.ShellClasses
{
    class FilterExtFileSystemObjectInfo : FileSystemObjectInfo
    {
        public List<string> m_accepted_extensions = new List<string>();

        public FilterExtFileSystemObjectInfo(FileSystemInfo info, List<string> accepted_extensions) : base(info)
        {
            this.m_accepted_extensions = accepted_extensions;
        }

        public FilterExtFileSystemObjectInfo(DriveInfo drive, List<string> accepted_extensions) : base(drive)
        {
            this.m_accepted_extensions = accepted_extensions;
        }

        /// <summary>
        /// Passing the list reference through keeps one filter for the whole tree.
        /// </summary>
        protected override FileSystemObjectInfo CreateChild(FileSystemInfo info) => new FilterExtFileSystemObjectInfo(info, m_accepted_extensions);

        /// <summary>
        /// The extension is lowercased and keeps its dot, so entries must look like ".txt"; a file
        /// "A.TXT" matches ".txt" but never ".TXT".
        /// </summary>
        protected override bool Accepts(FileInfo file) => m_accepted_extensions.Contains(file.Extension.ToLower());
    }
}
