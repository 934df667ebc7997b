using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Electre_Terra.Enums;

namespace Electre_Terra.ShellClasses
{
    /// <summary>
    /// A file, folder or drive shown in an explorer tree. A folder holds a dummy child until it is
    /// first expanded; its content is read then.
    /// </summary>
    public class FileSystemObjectInfo : BaseObject
    {
        public FileSystemObjectInfo(FileSystemInfo info)
        {
            if (this is DummyFileSystemObjectInfo)
                return;

            Children = new ObservableCollection<FileSystemObjectInfo>();
            FileSystemInfo = info;

            if (info is DirectoryInfo)
            {
                ImageSource = FolderManager.GetImageSource(info.FullName, ItemState.Undefined);
                Children.Add(new DummyFileSystemObjectInfo());
            }
            else if (info is FileInfo)
            {
                ImageSource = FileManager.GetImageSource(info.FullName);
            }

            PropertyChanged += FileSystemObjectInfo_PropertyChanged;
        }

        public FileSystemObjectInfo(DriveInfo drive) : this(drive.RootDirectory)
        {
            Drive = drive;
        }

        public ObservableCollection<FileSystemObjectInfo> Children
        {
            get { return GetValue<ObservableCollection<FileSystemObjectInfo>>("Children"); }
            private set { SetValue("Children", value); }
        }

        public ImageSource ImageSource
        {
            get { return GetValue<ImageSource>("ImageSource"); }
            private set { SetValue("ImageSource", value); }
        }

        public bool IsExpanded
        {
            get { return GetValue<bool>("IsExpanded"); }
            set { SetValue("IsExpanded", value); }
        }

        public bool IsSelected
        {
            get { return GetValue<bool>("IsSelected"); }
            set { SetValue("IsSelected", value); }
        }

        public FileSystemInfo FileSystemInfo
        {
            get { return GetValue<FileSystemInfo>("FileSystemInfo"); }
            private set { SetValue("FileSystemInfo", value); }
        }

        public DriveInfo Drive
        {
            get { return GetValue<DriveInfo>("Drive"); }
            private set { SetValue("Drive", value); }
        }

        /// <summary>The name shown in the tree: the drive or folder root for a drive, else the name.</summary>
        public string DisplayName => Drive != null ? Drive.Name : FileSystemInfo?.Name;

        /// <summary>Makes the item for a child of this folder.</summary>
        protected virtual FileSystemObjectInfo CreateChild(FileSystemInfo info) => new FileSystemObjectInfo(info);

        /// <summary>Whether a file of this folder is listed.</summary>
        protected virtual bool Accepts(FileInfo file) => true;

        /// <summary>Reads the folder's content again (it is read on expansion only).</summary>
        public void Explore()
        {
            Children.Clear();
            if (FileSystemInfo is not DirectoryInfo directory)
                return;
            try
            {
                foreach (DirectoryInfo dir in directory.GetDirectories().Where(d => (d.Attributes & (FileAttributes.System | FileAttributes.Hidden)) == 0).OrderBy(d => d.Name))
                    Children.Add(CreateChild(dir));
                foreach (FileInfo file in directory.GetFiles().Where(f => (f.Attributes & (FileAttributes.System | FileAttributes.Hidden)) == 0 && Accepts(f)).OrderBy(f => f.Name))
                    Children.Add(CreateChild(file));
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is IOException)
            {
                // A folder that cannot be read is shown empty.
            }
        }

        private void FileSystemObjectInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsExpanded" || FileSystemInfo is not DirectoryInfo)
                return;

            ImageSource = FolderManager.GetImageSource(FileSystemInfo.FullName, IsExpanded ? ItemState.Open : ItemState.Undefined);
            if (IsExpanded && Children.Any(c => c is DummyFileSystemObjectInfo))
                Explore();
        }
    }
}
