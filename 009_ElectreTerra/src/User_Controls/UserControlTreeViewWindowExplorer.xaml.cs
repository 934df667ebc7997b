using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Electre_Terra.ShellClasses;

namespace Electre_Terra.User_Controls
{
    /// <summary>
    /// A tree of the drives of one kind (DriveType), listing folders and the files whose extension
    /// is in AcceptedExtensions.
    /// </summary>
    public partial class UserControlTreeViewWindowExplorer : UserControl
    {
        private readonly ObservableCollection<FilterExtFileSystemObjectInfo> m_roots = new ObservableCollection<FilterExtFileSystemObjectInfo>();

        public UserControlTreeViewWindowExplorer()
        {
            InitializeComponent();
            tree_view.ItemsSource = m_roots;
        }

        public DriveType DriveType { get; set; } = DriveType.Fixed;

        public List<string> AcceptedExtensions { get; set; } = new List<string> { ".sqt", ".scr" };

        /// <summary>The root of the first drive shown, or "" when there is none.</summary>
        public string RemotePath => m_roots.FirstOrDefault()?.FileSystemInfo.FullName ?? "";

        /// <summary>Reads the drives again; folders are read again when expanded.</summary>
        public void Refresh()
        {
            m_roots.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType && d.IsReady))
                m_roots.Add(new FilterExtFileSystemObjectInfo(drive, AcceptedExtensions));
            tree_view.UpdateLayout();
        }

        /// <summary>Expands the folders down to a path and selects it; the selection event comes before it returns.</summary>
        public void SelectItem(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            IEnumerable<FileSystemObjectInfo> level = m_roots;
            while (level != null)
            {
                FileSystemObjectInfo item = level.FirstOrDefault(i => i.FileSystemInfo != null && IsSameOrParent(i.FileSystemInfo.FullName, full));
                if (item == null)
                    return;
                if (string.Equals(item.FileSystemInfo.FullName.TrimEnd(Path.DirectorySeparatorChar), full, StringComparison.OrdinalIgnoreCase))
                {
                    item.IsSelected = true;
                    return;
                }
                item.IsExpanded = true;
                tree_view.UpdateLayout();
                level = item.Children;
            }
        }

        private static bool IsSameOrParent(string candidate, string path)
        {
            string c = candidate.TrimEnd(Path.DirectorySeparatorChar);
            return string.Equals(c, path, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(c + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
