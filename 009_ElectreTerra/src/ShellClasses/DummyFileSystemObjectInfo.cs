/*
 * A FileSystemObjectInfo built on a fixed, relative DirectoryInfo name rather than a real path.
 */
using System.IO;

namespace Electre_Terra.ShellClasses
{
    class DummyFileSystemObjectInfo : FileSystemObjectInfo
    {
        public DummyFileSystemObjectInfo()
            : base(new DirectoryInfo("DummyFileSystemObjectInfo"))
        { }
    }
}
