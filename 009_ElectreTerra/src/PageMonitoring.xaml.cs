/*
 * Lets the user edit a monitoring program (a .scr file) as a grid of script rows, browse and
 * manage script and sequence files in two file explorers, and copy a program with its .sqt files
 * to a second location. Opening a file goes through LoadFile, which has the CLI loader read it,
 * replaces m_scripts and rebinds grid_commands. Saving and creating go through SaveFile and
 * NewFile, which pass m_scripts back to that loader. Each toolbar button opens a popup, builds a
 * CLI.Script and places it with insert_script or insert_script_previous. After every change,
 * update_cmd_enabled and update_enabled_grid_commmands_selected recompute which buttons are
 * usable. The code treats the last row as the stop entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Electre_Terra.ShellClasses;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour PageMonitoring.xaml
    /// </summary>
    public partial class PageMonitoring : Page, INotifyPropertyChanged
    {
        #region Event
        /// <summary>
        /// Raised only through OnPropertyChanged, so bindings on this page, which is its own
        /// DataContext, can be told that a property changed.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// With no argument, CallerMemberName fills in the name of the calling member, so a
        /// property setter can call OnPropertyChanged() with no name. A null name is passed on
        /// unchanged.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region Constants
        /// <summary>
        /// Row limit for a program: update_cmd_enabled turns off every add button once
        /// m_scripts.Count reaches this value, for example at 99 rows.
        /// </summary>
        public static uint s_max_scripts = 99;
        /// <summary>
        /// update_cmd_enabled compares this with the number of distinct data file names found in
        /// StartSequenceAcq, FullwaveSequence and StartAcq rows. At 20, all four acquisition
        /// buttons are turned off.
        /// </summary>
        public static uint s_max_seq_data_file = 20; // Max 20 *.sqt file in Program.scr

        // max_script_fullwave_config = max_data_file because max_command_script [99] - max_data_file [20] - script * could be use by fullwave sequence
        public static uint s_max_script_fullwave_config = 20; // Max 20 fullwave config in Program.scr

        #endregion

        #region Variables
        /// <summary>
        /// One loader and writer shared by LoadFile, SaveFile and NewFile.
        /// TransfertScriptToUsb_Click builds its own instance instead, so reading a second file
        /// there does not touch the program being edited.
        /// </summary>
        internal CLI.ScriptMonitoringCLI m_script_monitoring;

        /// <summary>
        /// The list that grid_commands shows. LoadFile swaps in a new list instance, so code must
        /// read this field again rather than keep an earlier reference. Every insert, move and
        /// remove works on this list and then refreshes the grid.
        /// </summary>
        public List<CLI.Script> m_scripts = new();

        /// <summary>
        /// Folder used to resolve .sqt names and to seed the sequence popups. The popups and
        /// CommandSp write back the folder the user chose.
        /// </summary>
        private string m_workspace = "";
        /// <summary>
        /// Re-entry guard. While it is false, SelectionChanged ignores tree selections, so code can
        /// select a file in the explorer without that selection loading the file again.
        /// </summary>
        private bool m_load_file = true;
        /// <summary>
        /// Holds the backing value of ScriptFilePath. It is empty when no file is bound, for
        /// example after NewFile("") or after a failed open.
        /// </summary>
        private string m_script_file_path = "";
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// DataContext is set before InitializeComponent so that bindings declared in the XAML
        /// resolve against this page while the tree is built. If building fails, the constructor
        /// returns at once, because the named controls used later would not exist. A new page
        /// starts with a single StopMonitoring row, the same content that NewFile("") creates.
        /// </summary>
        public PageMonitoring()
        {
            // Intitile component
            try
            {
                DataContext = this;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Returning here leaves m_script_monitoring unset and no explorer handlers
                // attached; the page is left with only the error message.
                MessageBox.Show(ex.Message);
                return;
            }

            // Init variables
            try
            {
                // A failure in this block is only reported, so the right-click and key handlers
                // below are still attached.
                m_script_monitoring = new();

                // Add stop monitoring at script
                m_scripts.Add(new() { TypeOfScript = CLI.ETypeOfScript.StopMonitoring, Cmd = Properties.Resources.StopMonitoring });

                // The grid is bound straight to the List, which does not report changes, so later
                // code calls Items.Refresh after changing the list.
                grid_commands.ItemsSource = m_scripts;

                // Event change in sqt list
                explorer.explorer_main.tree_view.SelectedItemChanged += SelectionChanged;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Right-click and KeyUp on each tree drive the context menus and the Delete key. The
            // main explorer's menu can create, delete or copy a script; the other explorer's menu
            // only deletes .scr and .sqt files.
            explorer.explorer_main.tree_view.MouseRightButtonDown += ExplorerMainMouseRightButtonDown;
            explorer.explorer_main.tree_view.KeyUp += ExplorerMain_KeyUp;

            explorer.explorer_extern.tree_view.MouseRightButtonDown += ExplorerExternMouseRightButtonDown;
            explorer.explorer_extern.tree_view.KeyUp += ExplorerExtern_KeyUp;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting this property also pushes the path to the main window as its title and as the
        /// last opened file, which Page_Loaded reads back later. An empty string clears both.
        /// </summary>
        public string ScriptFilePath
        {
            get { return m_script_file_path; }
            // The setter casts Application.Current.MainWindow to MainWindow, so it throws
            // InvalidCastException if a different window type is the main window.
            set
            {
                m_script_file_path = value;

#pragma warning disable CS8602 // Dereference of a possibly null reference.
                ((MainWindow)Application.Current.MainWindow).TitleWindow = value;
                ((MainWindow)Application.Current.MainWindow).LastPathOpenedFile = value;
#pragma warning restore CS8602 // Dereference of a possibly null reference.
            }
        }

        /// <summary>
        /// Setting Workspace refreshes grid_commands, so rows whose display depends on the folder
        /// are redrawn after the folder changes.
        /// </summary>
        public string Workspace
        {
            get { return m_workspace; }
            set
            {
                m_workspace = value;
                grid_commands.Items.Refresh();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs when the main explorer selection changes. Only a .scr file with m_load_file set to
        /// true leads to LoadFile, so directories, other extensions and guarded programmatic
        /// selections are ignored.
        /// </summary>
        private void SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The hard cast throws InvalidCastException if the tree ever holds an item of another
            // type; null, which means nothing is selected, is handled below.
            FilterExtFileSystemObjectInfo? filter = (FilterExtFileSystemObjectInfo?)e.NewValue;

            if (filter == null)
                return;

            if (!filter.FileSystemInfo.Attributes.HasFlag(FileAttributes.Directory))
            {
                // Lower-casing before comparing means Program.SCR and program.scr are both
                // accepted.
                if (filter.FileSystemInfo.Extension.ToLower() == ".scr")
                {
                    try
                    {
                        // The tree can still show a file that was removed from disk. In that case
                        // the bound path is cleared and the user is told, instead of letting the
                        // loader fail.
                        if (!File.Exists(filter.FileSystemInfo.FullName))
                        {
                            ScriptFilePath = "";
                            MessageBox.Show(Properties.Resources.FileNotExist);
                            return;
                        }

                        // False while LoadFile or Page_Loaded is selecting an item in the tree;
                        // loading again at that point would call LoadFile from inside itself.
                        if (m_load_file)
                        {
                            LoadFile(filter.FileSystemInfo.FullName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from loading leaves no file bound, so a later save cannot
                        // write over the file that failed to open.
                        ScriptFilePath = "";
                        MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Loads a .scr file into the grid. The steps are: set Workspace to the file's folder;
        /// select the file in the explorer with the guard off; bind the path; have the CLI read the
        /// file; rebind the grid to the list it returns; rebuild each row's Arg1 and localized
        /// command text; refresh the buttons. A missing file returns quietly, but errors raised by
        /// the loader reach the caller, which shows them.
        /// </summary>
        public void LoadFile(string filename)
        {
            if (!File.Exists(filename))
                return;

            // Path.GetDirectoryName returns null for a root path, and Workspace then holds null.
            Workspace = Path.GetDirectoryName(filename);

            // Load file but don't make loop
            m_load_file = false;

            // With m_load_file false, the selection raised by this call is ignored by
            // SelectionChanged. Without the guard, selecting the file would call LoadFile again
            // and loop.
            explorer.explorer_main.SelectItem(filename);

            // Load file
            m_load_file = true;
            ScriptFilePath = filename;

            // Uptate grid
            m_script_monitoring.load(filename);
            // Setting ItemsSource to null first makes the grid drop the old list before the new
            // list instance from the loader is attached.
            grid_commands.ItemsSource = null;
            m_scripts = m_script_monitoring.getScript();
            grid_commands.ItemsSource = m_scripts;

            for (int i = 0; i < m_scripts.Count; i++)
            {
                // Arg1 is rebuilt from the loaded fields with generateArg1, so the text shown is
                // derived from the parsed data and not from any earlier text.
                m_scripts[i].Arg1 = m_scripts[i].generateArg1();

                // Command!
                switch (m_scripts[i].TypeOfScript)
                {
                    // The command column is replaced with the localized text for each known type.
                    // A type not listed in this switch keeps whatever Cmd the loader set.
                    case CLI.ETypeOfScript.StartSequenceAcq:
                        m_scripts[i].Cmd = Properties.Resources.StartSequenceAcq;
                        break;
                    case CLI.ETypeOfScript.StartAcq:
                        m_scripts[i].Cmd = Properties.Resources.StartAcq;
                        break;
                    case CLI.ETypeOfScript.FullwaveRecord:
                        m_scripts[i].Cmd = Properties.Resources.FullwaveRecordOnly;
                        break;
                    case CLI.ETypeOfScript.FullwaveSequence:
                        m_scripts[i].Cmd = Properties.Resources.FullWaveSequence;
                        break;
                    case CLI.ETypeOfScript.WakeUpOnTime:
                        m_scripts[i].Cmd = Properties.Resources.WakeUpOnTime;
                        break;
                    case CLI.ETypeOfScript.WakeUpOnDay:
                        m_scripts[i].Cmd = Properties.Resources.WakeUpOnDay;
                        break;
                    case CLI.ETypeOfScript.SleepFor:
                        m_scripts[i].Cmd = Properties.Resources.SleepFor;
                        break;
                    case CLI.ETypeOfScript.GoBackToLine:
                        m_scripts[i].Cmd = Properties.Resources.GoBackToLine;
                        break;
                    case CLI.ETypeOfScript.SendAnEmail:
                        m_scripts[i].Cmd = Properties.Resources.SendAnEmail;
                        break;
                    case CLI.ETypeOfScript.ForceMemoryTransfer:
                        m_scripts[i].Cmd = Properties.Resources.ForceMemoryTransfer;
                        break;
                    case CLI.ETypeOfScript.LoadFromFtpServer:
                        m_scripts[i].Cmd = Properties.Resources.LoadFromFtpServer;
                        break;
                    case CLI.ETypeOfScript.ExploreFromPcByWifi:
                        m_scripts[i].Cmd = Properties.Resources.ExploreFromPcByWifi;
                        break;
                    case CLI.ETypeOfScript.StopMonitoring:
                        m_scripts[i].Cmd = Properties.Resources.StopMonitoring;
                        break;
                    case CLI.ETypeOfScript.SelfPotential:
                        m_scripts[i].Cmd = Properties.Resources.SpCmdMonitoring;
                        break;
                }

            }
            // The rows were changed in place after binding, and a List raises no change events, so
            // this refresh is what makes the new text appear.
            grid_commands.Items.Refresh();

            // A loaded program can already contain sequence rows, acquisition rows or many rows,
            // so the add buttons must be recomputed for it.
            update_cmd_enabled();
        }

        /// <summary>
        /// Writes the current rows to filename, which becomes the bound file and sets the
        /// workspace. Unlike LoadFile, m_load_file stays true here, so if SelectItem changes the
        /// tree selection, SelectionChanged will load the saved file again.
        /// </summary>
        public void SaveFile(string filename)
        {
            ScriptFilePath = filename;
            Workspace = Path.GetDirectoryName(filename);
            // updateAndSave receives the live list, so whatever the grid shows at this moment is
            // what gets written.
            m_script_monitoring.updateAndSave(m_scripts, filename);

            // Refreshing before selecting lets a newly created file appear in the tree so it can
            // be selected.
            explorer.explorer_main.Refresh();
            explorer.explorer_main.SelectItem(filename);
        }

        /// <summary>
        /// Resets the editor to one StopMonitoring row. An empty filename only resets the view and
        /// binds no path. A non-empty filename also writes that one-row program to disk at once and
        /// selects it in the explorer.
        /// </summary>
        public void NewFile(string filename)
        {
            ScriptFilePath = filename;

            // Workspace is left as it was for an empty name, so sequence popups keep their last
            // folder after a reset.
            if (filename != "")
            {
                Workspace = Path.GetDirectoryName(filename);
            }

            // Update grid
            grid_commands.ItemsSource = null;
            // The current list instance is cleared and reused rather than replaced, unlike
            // LoadFile.
            m_scripts.Clear();
            m_scripts.Add(new() { TypeOfScript = CLI.ETypeOfScript.StopMonitoring, Cmd = Properties.Resources.StopMonitoring });
            grid_commands.ItemsSource = m_scripts;
            grid_commands.Items.Refresh();

            // Only a real path is written; NewFile("") after a delete must not create a file.
            if (filename != "")
            {
                m_script_monitoring.updateAndSave(m_scripts, filename);

                explorer.explorer_main.Refresh();
                explorer.explorer_main.SelectItem(filename);
            }

            update_cmd_enabled();
        }

#pragma warning disable CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
        /// <summary>
        /// Builds the main explorer context menu for the item under the cursor. The menu is cleared
        /// first, so a right-click outside any item shows no menu from an earlier click.
        /// </summary>
        private void ExplorerMainMouseRightButtonDown(object sender, MouseEventArgs e)
#pragma warning restore CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
        {
            explorer.explorer_main.tree_view.ContextMenu = null;

            // The click target is usually a text or image element inside the row, so the search
            // walks up to its TreeViewItem; it returns null for empty space.
            TreeViewItem? treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                // Selecting the row under the cursor makes the menu actions, which read
                // SelectedItem, act on the row that was right-clicked. Setting Handled stops the
                // event here.
                treeViewItem.IsSelected = true;
                e.Handled = true;
                FilterExtFileSystemObjectInfo? item = explorer.explorer_main.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

                if (item != null && item.FileSystemInfo != null)
                {

                    // File.GetAttributes throws if the item has been removed from disk since the
                    // tree was drawn; nothing here catches it.
                    FileAttributes fileAttributes = File.GetAttributes(item.FileSystemInfo.FullName);

                    explorer.explorer_main.tree_view.ContextMenu = new();

                    // New script is offered for both folders and files; NewScript_Click turns a
                    // file into its parent folder.
                    MenuItem mnuItemNewFromScript = new();
                    mnuItemNewFromScript.Header = Properties.Resources.ItemMenuNewScript;
                    mnuItemNewFromScript.Click += NewScript_Click;
                    explorer.explorer_main.tree_view.ContextMenu.Items.Add(mnuItemNewFromScript);

                    // Delete and copy are offered only for .scr files, because the copy reads the
                    // file as a program to find its .sqt files.
                    if ((fileAttributes & FileAttributes.Directory) != FileAttributes.Directory && item.FileSystemInfo.Extension.ToLower() == ".scr")
                    {
                        MenuItem mnuItemDelete = new();
                        mnuItemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                        mnuItemDelete.Click += DeleteScriptExplorerMain_Click;
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(mnuItemDelete);

                        MenuItem mnuItemTransfertToUsb = new();
                        mnuItemTransfertToUsb.Header = Properties.Resources.ItemMenuCopyScriptToUsb;
                        mnuItemTransfertToUsb.Click += TransfertScriptToUsb_Click;
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(mnuItemTransfertToUsb);
                    }
                }
            }
        }

#pragma warning disable CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
        /// <summary>
        /// Context menu for the second explorer. It offers only a delete item, and only for .scr
        /// and .sqt files, so folders and other files get no menu at all.
        /// </summary>
        private void ExplorerExternMouseRightButtonDown(object sender, MouseEventArgs e)
#pragma warning restore CS8622 // Nullability of reference types in type of parameter doesn't match the target delegate (possibly because of nullability attributes).
        {
            explorer.explorer_extern.tree_view.ContextMenu = null;

            TreeViewItem? treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                e.Handled = true;
                FilterExtFileSystemObjectInfo? item = explorer.explorer_extern.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

                if (item != null && item.FileSystemInfo != null)
                {
                    FileAttributes fileAttributes = File.GetAttributes(item.FileSystemInfo.FullName);

                    // For a folder, no menu is created, and the ContextMenu set to null above
                    // stays null.
                    if ((fileAttributes & FileAttributes.Directory) != FileAttributes.Directory)
                    {
                        if (item.FileSystemInfo.Extension.ToLower() == ".scr" || item.FileSystemInfo.Extension.ToLower() == ".sqt")
                        {
                            explorer.explorer_extern.tree_view.ContextMenu = new();

                            MenuItem mnuItemDelete = new();
                            mnuItemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                            mnuItemDelete.Click += DeleteFileExplorerExtern_Click;

                            // The action is the same for both extensions; only the label is
                            // changed to say script or sequence.
                            if (item.FileSystemInfo.Extension.ToLower() == ".scr")
                            {
                                mnuItemDelete.Header = Properties.Resources.ItemMenuDeleteScript;
                            }
                            else if (item.FileSystemInfo.Extension.ToLower() == ".sqt")
                            {
                                mnuItemDelete.Header = Properties.Resources.ItemMenuDeleteSequence;
                            }
                            explorer.explorer_extern.tree_view.ContextMenu.Items.Add(mnuItemDelete);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared Delete key handler for both explorers. Like the context menus it accepts only
        /// .scr and .sqt files, but it asks for confirmation first. Other keys and folders are
        /// ignored.
        /// </summary>
        private void Explorer_KeyUp(User_Controls.UserControlTreeViewWindowExplorer ex, KeyEventArgs e)
        {
            // Suppr
            if (e.Key == Key.Delete)
            {
                FilterExtFileSystemObjectInfo? item = ex.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

                if (item != null && item.FileSystemInfo != null)
                {
                    FileAttributes fileAttributes = File.GetAttributes(item.FileSystemInfo.FullName);

                    if ((fileAttributes & FileAttributes.Directory) != FileAttributes.Directory)
                    {
                        if (item.FileSystemInfo.Extension.ToLower() == ".scr" || item.FileSystemInfo.Extension.ToLower() == ".sqt")
                        {
                            // confirm is true here, while the context-menu paths leave it false
                            // and delete at once.
                            DeleteScriptExplorer(ex, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These two wrappers only tell the shared handler which explorer raised the key.
        /// </summary>
        private void ExplorerMain_KeyUp(object sender, KeyEventArgs e)
        {
            Explorer_KeyUp(explorer.explorer_main, e);
        }
        private void ExplorerExtern_KeyUp(object sender, KeyEventArgs e)
        {
            Explorer_KeyUp(explorer.explorer_extern, e);
        }

        /// <summary>
        /// Asks where to create a new program, starting in the selected folder or in the parent
        /// folder of the selected file, with Program.scr as the default name. Confirming calls
        /// NewFile, which writes a one-row program there and selects it.
        /// </summary>
        private void NewScript_Click(object sender, RoutedEventArgs e)
        {
            // Get folder or file select
            FilterExtFileSystemObjectInfo? item = explorer.explorer_main.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

            if (item == null || item.FileSystemInfo == null)
            {
                return;
            }

            // If directory, create script in directory
            string directory;

            // Throws if the selected entry has been removed from disk.
            FileAttributes fileAttributes = File.GetAttributes(item.FileSystemInfo.FullName);

            if ((fileAttributes & FileAttributes.Directory) == FileAttributes.Directory)
            {
                directory = item.FileSystemInfo.FullName;
            }
            else
            {
                // Get directory path from select file
                directory = Path.GetDirectoryName(item.FileSystemInfo.FullName);
            }

            // Configure open file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new();
            dlg.InitialDirectory = directory;
            // DefaultExt adds .scr when the user types a name without an extension.
            dlg.FileName = "Program"; // Default file name
            dlg.DefaultExt = ".scr"; // Default file extension
            dlg.Filter = Properties.Resources.ScriptFile + "|*.scr"; // Filter files by extension 

            // Show open file dialog box
            if (dlg.ShowDialog() == true)
            {
                NewFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Deletes the selected .scr without asking, then resets the editor with NewFile(""). The
        /// reset happens even if the deleted file was not the one open in the grid.
        /// </summary>
        private void DeleteScriptExplorerMain_Click(object sender, RoutedEventArgs e)
        {
            // Delete script ask confirmation
            DeleteScriptExplorer(explorer.explorer_main);

            // New script
            NewFile("");
        }

        /// <summary>
        /// Copies the selected program and the sequence files it names to the second explorer's
        /// location. The target folder is the selected folder there, or the parent folder of the
        /// selected file, or RemotePath if nothing is selected. The copied script is then selected
        /// in that explorer.
        /// </summary>
        private void TransfertScriptToUsb_Click(object sender, RoutedEventArgs e)
        {
            // Get folder or file select
            FilterExtFileSystemObjectInfo? item = explorer.explorer_main.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

            if (item == null || item.FileSystemInfo == null)
            {
                return;
            }

            // Check if file exist
            if (!File.Exists(item.FileSystemInfo.FullName))
            {
                // Nothing to do
                return;
            }

            // Get sqt file name in script
            CLI.ScriptMonitoringCLI script = new();

            try
            {
                // If the file cannot be parsed as a program, nothing is copied and no message is
                // shown.
                script.load(item.FileSystemInfo.FullName);
            }
            catch (Exception)
            {
                return;
            }

            // The names are combined with Workspace below, so they are resolved against the
            // current page folder and not necessarily the folder of the file being copied.
            List<string> files_to_copy = script.getListSequenceFilename();

            // Copy file selected
            string destination_directory = explorer.explorer_extern.RemotePath;

            // An explicit selection in the target explorer takes priority over RemotePath.
            if (explorer.explorer_extern.tree_view.SelectedItem != null)
            {
                FilterExtFileSystemObjectInfo? item2 = explorer.explorer_extern.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

                if (item2 != null && item2.FileSystemInfo != null)
                {
                    FileAttributes fileAttributes = File.GetAttributes(item2.FileSystemInfo.FullName);

                    if ((fileAttributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        destination_directory = item2.FileSystemInfo.FullName;
                    }
                    else
                    {
                        // Get directory path from select file
                        destination_directory = Path.GetDirectoryName(item2.FileSystemInfo.FullName);
                    }
                }

            }


            // Copy file and overwrite it if exist
            string file_name = Path.GetFileName(item.FileSystemInfo.FullName);
            // Paths are joined with a backslash. For example, E:\\ joined with Program.scr gives
            // E:\\\\Program.scr, which Windows still accepts.
            string file_dest = destination_directory + "\\" + file_name;

            // The script itself is copied first and overwrites any existing file. A copy failure
            // is reported to the user and stops the transfer.
            try
            {
                File.Copy(item.FileSystemInfo.FullName, file_dest, true);

                // Copy sqt file if have in workspace directory
                foreach (var file in files_to_copy)
                {
                    // A sequence file that is missing from Workspace is skipped without any
                    // message, so the copy can end up with fewer .sqt files than the program
                    // names.
                    string file_src = Workspace + "\\" + file;

                    if (File.Exists(file_src))
                    {
                        file_name = Path.GetFileName(file);
                        // The name from the script is reused as given below the destination, so a
                        // name containing a subfolder needs that folder to exist there, or
                        // File.Copy throws.
                        File.Copy(file_src, destination_directory + "\\" + file, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // Refresh explorer
            explorer.explorer_extern.Refresh();
            // The refresh first lets the newly copied file appear, so it can then be selected.
            explorer.explorer_extern.SelectItem(file_dest);
        }

        private void DeleteFileExplorerExtern_Click(object sender, RoutedEventArgs e)
        {
            DeleteScriptExplorer(explorer.explorer_extern);
        }

        /// <summary>
        /// Deletes the selected entry of the given explorer. With confirm set, it first shows a
        /// warning with the full path and continues only on OK. Folders are removed recursively.
        /// Afterwards the parent folder is selected so the tree does not point at a removed entry.
        /// </summary>
        private void DeleteScriptExplorer(User_Controls.UserControlTreeViewWindowExplorer e, bool confirm = false)
        {
            // Get folder or file selected
            FilterExtFileSystemObjectInfo? item = e.tree_view.SelectedItem as FilterExtFileSystemObjectInfo;

            if (item == null || item.FileSystemInfo == null)
            {
                return;
            }

            FileAttributes fileAttributes = File.GetAttributes(item.FileSystemInfo.FullName);
            // The attribute decides both the confirmation text and whether Directory.Delete or
            // File.Delete is used.
            bool isDirectory = (fileAttributes & FileAttributes.Directory) == FileAttributes.Directory;

            if (confirm)
            {
                // Ask confirmation
                string messageBoxText = Properties.Resources.MessageConfirmDeleteFile;

                if (isDirectory)
                {
                    messageBoxText = Properties.Resources.MessageConfirmDeleteDirectory;
                }
                messageBoxText += "\n" + item.FileSystemInfo.FullName;

                // Any answer other than OK, including closing the box, cancels the delete.
                if (MessageBox.Show(messageBoxText, Properties.Resources.CaptionConfirmDeleteFileOrDirectory, MessageBoxButton.OKCancel, MessageBoxImage.Warning) != MessageBoxResult.OK)
                {
                    return;
                }
            }

            // Get parent directory
            string parent_directory = Path.GetDirectoryName(item.FileSystemInfo.FullName);

            // Directory
            if (isDirectory)
            {
                // Recursive delete: everything inside the folder is removed too.
                Directory.Delete(item.FileSystemInfo.FullName, true);
            }
            else
            {
                File.Delete(item.FileSystemInfo.FullName);
            }

            // Refresh
            e.Refresh();
            // If this is the main explorer, selecting the parent folder reaches SelectionChanged,
            // which ignores folders, so no file is loaded.
            e.SelectItem(parent_directory);
        }
        #endregion

        #region Tools
        /// <summary>
        /// Walks the visual parents from the clicked element until it reaches a TreeViewItem. It
        /// returns null if it reaches the top first, or if source was null.
        /// </summary>
        private static TreeViewItem? VisualUpwardSearch(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }

        /// <summary>
        /// Get index insert to insert script
        /// </summary>
        /// <returns></returns>
        private int get_insert_index()
        {
            // With no selection, the index points one past the end. insert_script then pulls it
            // back in front of the stop row, while insert_script_previous appends there.
            int index = grid_commands.SelectedIndex;

            if (index == -1)
            {
                index = m_scripts.Count;
            }

            return index;
        }

        /// <summary>
        /// Replace script in selected position, must be update cmd_enabled after
        /// </summary>
        /// <param name="script"></param>
        private void insert_script(CLI.Script script)
        {
            // Places a new row at the selected position. If a row other than the last is selected,
            // that row is replaced. If nothing or the last row is selected, the new row goes just
            // before the last row. Example with [A, B, Stop]: selecting B gives [A, X, Stop];
            // selecting nothing or Stop gives [A, B, X, Stop].
            int index = get_insert_index();

            // Update index
            script.Index = index;

            // Removal happens only for a selected row other than the last, which is how editing a
            // row replaces it rather than adding a copy.
            if (index < m_scripts.Count - 1)
            {
                // Remove replace
                m_scripts.RemoveAt(index);
            }

            // Covers the no-selection case. Index Count, for example 3 in [A, B, Stop], becomes
            // Count - 1, or 2, so the insert lands before the stop row.
            if (index > m_scripts.Count - 1)
            {
                index = m_scripts.Count - 1;
            }

            // Insert
            m_scripts.Insert(index, script);

            // Update repeat from
            button_repeat_from.IsEnabled = m_scripts.Count > 1;

            // Renumbering replaces the Index set above, which for the no-selection case was one
            // too high.
            update_index_script();
            grid_commands.Items.Refresh();

            update_cmd_enabled();
            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Insert script in selected positon, must be update cmd_enabled after
        /// </summary>
        /// <param name="script"></param>
        private void insert_script_previous(CLI.Script script)
        {
            // Inserts a row in front of the selected row without replacing it. With no selection,
            // the row is appended after the current last row. For example, [A, Stop] with nothing
            // selected becomes [A, Stop, New], and with A selected becomes [New, A, Stop].
            int index = grid_commands.SelectedIndex;

            if (index == -1)
            {
                index = m_scripts.Count;
            }

            // Update index
            script.Index = index;

            // Only this path renumbers, because inserting shifts every later row down by one; the
            // append path already set Index equal to Count, which is its final position.
            if (index < m_scripts.Count)
            {
                // Insert
                m_scripts.Insert(index, script);
                update_index_script();
            }
            else
            {
                // Appending puts the new row after the stop row; button_add_script_Click uses this
                // to add another StopMonitoring row at the end.
                m_scripts.Add(script);
            }

            // Update repeat from
            button_repeat_from.IsEnabled = m_scripts.Count > 1;

            grid_commands.Items.Refresh();

            update_cmd_enabled();
            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Update index attribut in scripts
        /// </summary>
        private void update_index_script()
        {
            // Sets each row's Index to its list position. Inserts and moves call it after changing
            // the list so that Index matches what the grid shows.
            for (int i = 0; i < m_scripts.Count; i++)
            {
                m_scripts[i].Index = i;
            }
        }

        /// <summary>
        /// Move script
        /// </summary>
        /// <param name="old_index"></param>
        /// <param name="new_index"></param>
        private void move_script(int old_index, int new_index)
        {
            // Removes then inserts, so new_index refers to the list after the removal. For
            // neighbouring positions this is a swap: moving 1 to 2 in [A, B, C] gives [A, C, B].
            CLI.Script script = m_scripts[old_index];
            m_scripts.RemoveAt(old_index);
            m_scripts.Insert(new_index, script);

            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Delete script but not at last script
        /// </summary>
        /// <param name="index"></param>
        private void remove_script(int index)
        {
            // Indexes -1, the last row and anything past the end are ignored. This keeps the final
            // row from being deleted.
            if (index == -1 || index == m_scripts.Count - 1 || index >= m_scripts.Count)
                return;

            // Remove
            m_scripts.RemoveAt(index);

            // Update repeat from
            if (m_scripts.Count < 2)
            {
                button_repeat_from.IsEnabled = false;
            }

            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Delete script but not at last script
        /// </summary>
        private void remove_script()
        {
            // Get indexes to be deleted
            int index = -1;

            // Each selected row is looked up in the grid's Items and deleted through the
            // single-index overload, which refuses the last row. Renumbering and refreshing happen
            // once, after the loop.
            foreach (CLI.Script? m_script in grid_commands.SelectedItems)
            {
                index = grid_commands.Items.IndexOf(m_script);
                remove_script(index);
            }

            // After deletions the remaining rows are renumbered before the grid is redrawn.
            update_index_script();
            grid_commands.Items.Refresh();

            update_cmd_enabled();
        }

        /// <summary>
        /// Moves each selected row down one place. Rows at Count - 2 or Count - 1 are excluded, so
        /// no row moves below the last row.
        /// </summary>
        private void move_down_script()
        {
            int index = -1;
            List<int> indexes = new();

            foreach (CLI.Script? m_script in grid_commands.SelectedItems)
            {
                // Items.IndexOf gives the row position; -1 means the item is not in the view.
                index = grid_commands.Items.IndexOf(m_script);

                // Don't push last script
                if (index != -1 && index < m_scripts.Count - 2)
                {
                    indexes.Add(index);
                }
            }

            // Moving from the highest index downward keeps a selected block together. With [A, B,
            // C, D, Stop] and rows 1 and 2 selected: 2 to 3 gives [A, B, D, C, Stop], then 1 to 2
            // gives [A, D, B, C, Stop]. Ascending order would move B twice.
            indexes.Sort();
            indexes.Reverse();

            // Each move calls the shared move helper, which also marks the file as unsaved.
            foreach (int old_index in indexes)
            {
                move_script(old_index, old_index + 1);
            }

            update_index_script();
            grid_commands.Items.Refresh();

            update_enabled_grid_commmands_selected();
            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Moves each selected row up one place. Row 0 and the last row are excluded.
        /// </summary>
        private void move_up_script()
        {
            int index = -1;
            List<int> indexes = new();

            foreach (CLI.Script? m_script in grid_commands.SelectedItems)
            {
                index = grid_commands.Items.IndexOf(m_script);

                // Don't push last script and don't up first goto line
                if (index > 0 && index != m_scripts.Count - 1 && index < m_scripts.Count)
                {
                    // Only positions from 1 to Count - 2 are collected.
                    indexes.Add(index);
                }
            }

            // Ascending order keeps a selected block together when moving up. With [A, B, C, Stop]
            // and rows 1 and 2 selected: 1 to 0 gives [B, A, C, Stop], then 2 to 1 gives [B, C, A,
            // Stop].
            indexes.Sort();

            foreach (int old_index in indexes)
            {
                move_script(old_index, old_index - 1);
            }

            update_index_script();
            grid_commands.Items.Refresh();

            update_enabled_grid_commmands_selected();
            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Reopens the popup for the row's type, filled with its current values. If the user
        /// confirms, a new row is built and passed to insert_script, which replaces the selected
        /// row. That matches index when called through edit_script(). Cancel returns without
        /// change. Types with no branch, and LoadFromFtpServer, return before the file is marked
        /// unsaved.
        /// </summary>
        private void edit_script(int index)
        {
            CLI.Script script = m_scripts[index];

            // Sequence rows reopen the sequence picker in the current Workspace, with the stored
            // file name preselected.
            if (script.TypeOfScript == CLI.ETypeOfScript.StartSequenceAcq)
            {
                PopupMonitoring.WindowStartSeqAcqEdit dlg = new PopupMonitoring.WindowStartSeqAcqEdit(Workspace, script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;
#pragma warning disable CS8601 // Possible null reference assignment.
                // The picker can change the folder, and Workspace follows it even if no file was
                // chosen.
                Workspace = dlg.Workspace;
#pragma warning restore CS8601 // Possible null reference assignment.

                // Send only one file
                if (dlg.Arg1.Count > 0)
                {
                    // Only the first picked file is used, so editing replaces one row with one row
                    // even if several files were chosen.
                    insert_script(new() { TypeOfScript = CLI.ETypeOfScript.StartSequenceAcq, Arg1 = dlg.Arg1[0], Cmd = Properties.Resources.StartSequenceAcq });
                }
            }
            else if (CLI.ETypeOfScript.StartAcq == script.TypeOfScript)
            {
                PopupMonitoring.WindowStartAcq dlg = new PopupMonitoring.WindowStartAcq(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // This rebuilds the row with the popup's Arg1 only; other fields of the old row
                // are not copied over.
                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.StartAcq, Arg1 = dlg.Arg1, Cmd = Properties.Resources.StartAcq });
            }
            else if (CLI.ETypeOfScript.WakeUpOnTime == script.TypeOfScript)
            {
                PopupMonitoring.WindowWakeUpOnTime dlg = new PopupMonitoring.WindowWakeUpOnTime(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // ScheduleDate is taken from the popup along with the display text in Arg1.
                CLI.Script script_to_insert = new() { TypeOfScript = CLI.ETypeOfScript.WakeUpOnTime, Arg1 = dlg.Arg1, Cmd = Properties.Resources.WakeUpOnTime, ScheduleDate = dlg.ScheduleDate };
                insert_script(script_to_insert);
            }
            else if (CLI.ETypeOfScript.WakeUpOnDay == script.TypeOfScript)
            {
                PopupMonitoring.WindowWakeUpOnDay dlg = new PopupMonitoring.WindowWakeUpOnDay(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                CLI.Script script_to_insert = new() { TypeOfScript = CLI.ETypeOfScript.WakeUpOnDay, Arg1 = dlg.Arg1, Cmd = Properties.Resources.WakeUpOnDay, ScheduleDate = dlg.ScheduleDate };
                insert_script(script_to_insert);
            }
            else if (CLI.ETypeOfScript.SleepFor == script.TypeOfScript)
            {
                PopupMonitoring.WindowSleepFor dlg = new PopupMonitoring.WindowSleepFor(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                CLI.Script script_to_insert = new() { TypeOfScript = CLI.ETypeOfScript.SleepFor, Arg1 = dlg.Arg1, Cmd = Properties.Resources.SleepFor, ScheduleDate = dlg.ScheduleDate };
                insert_script(script_to_insert);
            }
            else if (CLI.ETypeOfScript.GoBackToLine == script.TypeOfScript)
            {
                // The popup receives the highest allowed line number. With 6 rows it gets 4.
                PopupMonitoring.WindowRepeatFrom dlg = new PopupMonitoring.WindowRepeatFrom(m_scripts.Count - 2 /* GoBackToLine and stop script */, script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // The chosen number is stored as text in Arg1.
                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.GoBackToLine, Arg1 = dlg.NumberLine.ToString(), Cmd = Properties.Resources.GoBackToLine });
            }
            else if (CLI.ETypeOfScript.SendAnEmail == script.TypeOfScript)
            {
                PopupMonitoring.WindowSendAnEmail dlg = new PopupMonitoring.WindowSendAnEmail(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // All SendAnEmail rows share one address, so every existing email row is rewritten
                // before the edited row is replaced.
                UpdateEmail(dlg.Email);
                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.SendAnEmail, Arg1 = dlg.Email, Cmd = Properties.Resources.MailTo });
            }
            else if (CLI.ETypeOfScript.LoadFromFtpServer == script.TypeOfScript)
            {
                // These rows carry a fixed argument and have no popup; the edit button is also
                // disabled for them.
                return;
            }
            else if (CLI.ETypeOfScript.ExploreFromPcByWifi == script.TypeOfScript)
            {
                PopupMonitoring.WindowExploreFromPcByWifi dlg = new PopupMonitoring.WindowExploreFromPcByWifi(script.Arg1);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.ExploreFromPcByWifi, Arg1 = dlg.Arg1, Cmd = Properties.Resources.ExploreFromPcByWifi, ScheduleDate = dlg.ScheduleDate });
                grid_commands.Items.Refresh();
            }
            else if (CLI.ETypeOfScript.SelfPotential == script.TypeOfScript)
            {
                // Arg2 holds the SP mode as a number. Unparsable text or 0 leaves the row
                // unchanged; any other value is cast to ModeSP and reopens the SP popup with the
                // stored electrodes, schedule and sequence file.
                int mode = 0;

                if (!int.TryParse(script.Arg2, out mode))
                    return;

                if (mode == 0)
                    return;

                // CommandSp does the insert itself and returns true only when the user confirmed.
                if (CommandSp((PopupMonitoring.ModeSP)mode,
                    script.FirstElectrode, script.LastElectrode, script.ScheduleDate, script.SequenceFilename))
                {
                    grid_commands.Items.Refresh();
                }
            }
            else if (CLI.ETypeOfScript.FullwaveRecord == script.TypeOfScript)
            {
                // Every stored fullwave setting is copied into the popup. VabMax and Iab are cast
                // from float to int for the controls, so fractional parts are dropped, for example
                // 12.7 is shown as 12.
                PopupMonitoring.WindowFullwaveConfig dlg = new PopupMonitoring.WindowFullwaveConfig();

                dlg.TypeOfFullwaveStart = script.FullwaveConfig.TypeOfFullwaveStart;
                dlg.TxParaControl.TypeReg = script.FullwaveConfig.TypeReg;
                dlg.TxParaControl.InputSignalLevel = script.FullwaveConfig.InputSignalLevel;
                dlg.TxParaControl.VabV = script.FullwaveConfig.VabV;
                dlg.NoiseRejection = script.FullwaveConfig.NoiseRejection;
                dlg.Notch = script.FullwaveConfig.Notch;
                dlg.SamplingRate = script.FullwaveConfig.SamplingRate;
                dlg.InjectionTimeMs = script.FullwaveConfig.InjectionTimeMs;
                dlg.RecordingTimeS = script.FullwaveConfig.RecordingTimeS;
                dlg.FileNumber = script.FullwaveConfig.FileNumber;
                dlg.TxParaControl.VabMax = (int)script.FullwaveConfig.VabMax;
                dlg.TxParaControl.Iab = (int)script.FullwaveConfig.Iab;
                dlg.StackNbr = (int)script.FullwaveConfig.NbrStackRecord;

                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // The row is rebuilt from the popup's fields, the reverse of the copies above,
                // with VabMax and Iab cast back to float.
                CLI.Script script_to_insert = new()
                {
                    TypeOfScript = CLI.ETypeOfScript.FullwaveRecord,

                    Arg1 = dlg.Arg1,
                    Cmd = Properties.Resources.FullwaveRecordOnly,
                };

                // Configurations
                script_to_insert.FullwaveConfig.InjectionTimeMs = dlg.InjectionTimeMs;
                script_to_insert.FullwaveConfig.RecordingTimeS = (int)dlg.RecordingTimeS;
                script_to_insert.FullwaveConfig.FileNumber = dlg.FileNumber;
                script_to_insert.FullwaveConfig.VabMax = (float)dlg.TxParaControl.VabMax;
                script_to_insert.FullwaveConfig.TypeReg = dlg.TxParaControl.TypeReg;
                script_to_insert.FullwaveConfig.TypeOfFullwaveStart = dlg.TypeOfFullwaveStart;
                script_to_insert.FullwaveConfig.InputSignalLevel = dlg.TxParaControl.InputSignalLevel;
                script_to_insert.FullwaveConfig.VabV = dlg.TxParaControl.VabV;
                script_to_insert.FullwaveConfig.NoiseRejection = dlg.NoiseRejection;
                script_to_insert.FullwaveConfig.Notch = dlg.Notch;
                script_to_insert.FullwaveConfig.SamplingRate = dlg.SamplingRate;
                script_to_insert.FullwaveConfig.NbrStackRecord = (uint)dlg.StackNbr;
                script_to_insert.FullwaveConfig.Iab = (float)dlg.TxParaControl.Iab;

                insert_script(script_to_insert);
                grid_commands.Items.Refresh();
            }
            else if (CLI.ETypeOfScript.FullwaveSequence == script.TypeOfScript)
            {
                // A fullwave sequence is edited in two steps: first the sequence file, then the
                // fullwave settings. Cancelling either step leaves the row unchanged.
                string seq_filename = script.SequenceFilename;

                PopupMonitoring.WindowStartSeqAcqEdit dlg = new PopupMonitoring.WindowStartSeqAcqEdit(Workspace, seq_filename);
                dlg.Owner = Application.Current.MainWindow;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg.ShowDialog() == false)
                    return;

                // The folder is kept even if the second popup is later cancelled.
                Workspace = dlg.Workspace;

                // Popup fullwave config
                PopupMonitoring.WindowFullwaveConfig dlg2 = new();

                // Same field-by-field copy as for FullwaveRecord; the same int casts apply to
                // VabMax and Iab.
                dlg2.TypeOfFullwaveStart = script.FullwaveConfig.TypeOfFullwaveStart;
                dlg2.TxParaControl.TypeReg = script.FullwaveConfig.TypeReg;
                dlg2.TxParaControl.InputSignalLevel = script.FullwaveConfig.InputSignalLevel;
                dlg2.TxParaControl.VabV = script.FullwaveConfig.VabV;
                dlg2.NoiseRejection = script.FullwaveConfig.NoiseRejection;
                dlg2.Notch = script.FullwaveConfig.Notch;
                dlg2.SamplingRate = script.FullwaveConfig.SamplingRate;
                dlg2.InjectionTimeMs = script.FullwaveConfig.InjectionTimeMs;
                dlg2.RecordingTimeS = script.FullwaveConfig.RecordingTimeS;
                dlg2.FileNumber = script.FullwaveConfig.FileNumber;
                dlg2.TxParaControl.VabMax = (int)script.FullwaveConfig.VabMax;
                dlg2.TxParaControl.Iab = (int)script.FullwaveConfig.Iab;
                dlg2.StackNbr = (int)script.FullwaveConfig.NbrStackRecord;

                dlg2.Owner = Application.Current.MainWindow;
                dlg2.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                if (dlg2.ShowDialog() == false)
                    return;

                CLI.Script script_to_insert = new()
                {
                    TypeOfScript = CLI.ETypeOfScript.FullwaveSequence,

                    Cmd = Properties.Resources.FullWaveSequence,
                };

                // Configurations
                script_to_insert.FullwaveConfig.InjectionTimeMs = dlg2.InjectionTimeMs;
                script_to_insert.FullwaveConfig.RecordingTimeS = (int)dlg2.RecordingTimeS;
                script_to_insert.FullwaveConfig.FileNumber = dlg2.FileNumber;
                script_to_insert.FullwaveConfig.VabMax = (float)dlg2.TxParaControl.VabMax;
                script_to_insert.FullwaveConfig.TypeReg = dlg2.TxParaControl.TypeReg;
                script_to_insert.FullwaveConfig.TypeOfFullwaveStart = dlg2.TypeOfFullwaveStart;
                script_to_insert.FullwaveConfig.InputSignalLevel = dlg2.TxParaControl.InputSignalLevel;
                script_to_insert.FullwaveConfig.VabV = dlg2.TxParaControl.VabV;
                script_to_insert.FullwaveConfig.NoiseRejection = dlg2.NoiseRejection;
                script_to_insert.FullwaveConfig.Notch = dlg2.Notch;
                script_to_insert.FullwaveConfig.SamplingRate = dlg2.SamplingRate;
                script_to_insert.FullwaveConfig.NbrStackRecord = (uint)dlg2.StackNbr;
                script_to_insert.FullwaveConfig.Iab = (float)dlg2.TxParaControl.Iab;

                // If no file was picked, nothing is inserted, yet the file is still marked unsaved
                // below.
                if (dlg.Arg1.Count > 0)
                {
                    // Arg1 combines the file and the settings text with "  >>  ".
                    // update_cmd_enabled later splits on spaces and takes the first token as the
                    // file name.
                    script_to_insert.Arg1 = dlg.Arg1[0] + "  >>  " + dlg2.Arg1;
                    insert_script(script_to_insert);
                    grid_commands.Items.Refresh();

                }
            }
            else
            {
                return;
            }

            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
        }

        /// <summary>
        /// Edits the row that is currently selected. The edit button is enabled only for a single
        /// selected row that is not the last one.
        /// </summary>
        private void edit_script()
        {
            edit_script(grid_commands.SelectedIndex);
        }

        /// <summary>
        /// Recomputes the add buttons from the current rows. At 99 or more rows every add button is
        /// off. Otherwise all are turned on, then the rows are scanned: any sequence row turns off
        /// plain acquisition and fullwave record, and any plain acquisition or fullwave record row
        /// turns off both sequence buttons. Reaching either distinct-count limit turns off all four
        /// acquisition buttons.
        /// </summary>
        private void update_cmd_enabled()
        {

            // Disable all cmd before check
            if (m_scripts.Count >= s_max_scripts)
            {
                // The early return keeps every button off, including the buttons for
                // non-acquisition rows, until rows are removed.
                button_start_acq.IsEnabled = false;
                button_start_seq_acq.IsEnabled = false;
                button_fullwave_record.IsEnabled = false;
                button_fullwave_seq.IsEnabled = false;
                button_wake_up_at_time.IsEnabled = false;
                button_wake_up_on_day.IsEnabled = false;
                button_wake_up_in_time.IsEnabled = false;
                button_repeat_from.IsEnabled = false;
                button_send_an_email.IsEnabled = false;
                button_send_to_ftp_server.IsEnabled = false;
                button_load_from_ftp_server.IsEnabled = false;
                button_explore_from_pc_by_wifi.IsEnabled = false;
                button_add_script.IsEnabled = false;
                return;
            }
            else
            {
                // Everything is enabled first; the scan below only turns buttons off.
                button_start_acq.IsEnabled = true;
                button_start_seq_acq.IsEnabled = true;
                button_fullwave_record.IsEnabled = true;
                button_fullwave_seq.IsEnabled = true;
                button_wake_up_at_time.IsEnabled = true;
                button_wake_up_on_day.IsEnabled = true;
                button_wake_up_in_time.IsEnabled = true;
                button_repeat_from.IsEnabled = true;
                button_send_an_email.IsEnabled = true;
                button_send_to_ftp_server.IsEnabled = true;
                button_load_from_ftp_server.IsEnabled = true;
                button_explore_from_pc_by_wifi.IsEnabled = true;
                button_add_script.IsEnabled = true;
            }

            // HashSets count distinct values. Ten rows using the same .sqt name count as one data
            // file. Configs count as equal or distinct according to TFullwaveConfig's own
            // equality.
            HashSet<string> count_seq_data = new();
            HashSet<CLI.TFullwaveConfig> count_fullwave_config = new();

            // Rows are scanned in order, and the limit check runs after each row, so the scan can
            // stop before the end.
            foreach (CLI.Script script in m_scripts)
            {
                // Both sequence-based types add their data file name, and FullwaveSequence also
                // adds its config.
                if (script.TypeOfScript == CLI.ETypeOfScript.StartSequenceAcq || script.TypeOfScript == CLI.ETypeOfScript.FullwaveSequence)
                {
                    if (script.TypeOfScript == CLI.ETypeOfScript.FullwaveSequence)
                    {
                        // In full wave space for arg1
                        string[] split = script.Arg1.Split(' ');
                        // String.Split always returns at least one element, so split[0] exists.
                        // For "seq1.sqt  >>  ..." it is "seq1.sqt".
                        if (split.Length > 0)
                        {
                            // Only the file name part counts, so the same file reached through
                            // different folders counts once.
                            count_seq_data.Add(Path.GetFileName(split[0]));
                        }

                        // Add config
                        count_fullwave_config.Add(script.FullwaveConfig);
                    }
                    else if (script.TypeOfScript == CLI.ETypeOfScript.StartSequenceAcq)
                    {
                        // Count data file
                        count_seq_data.Add(Path.GetFileName(script.Arg1));
                    }

                    // Sequence die after that
                    button_start_acq.IsEnabled = false;
                    // Sequence rows and single acquisitions are kept apart: once a sequence row
                    // exists, the single-acquisition buttons are turned off.
                    button_fullwave_record.IsEnabled = false;
                }
                else if (script.TypeOfScript == CLI.ETypeOfScript.StartAcq || script.TypeOfScript == CLI.ETypeOfScript.FullwaveRecord)
                {
                    // Fullwave records count toward the config limit, and StartAcq rows add their
                    // Arg1 file name toward the data-file limit.
                    if (script.TypeOfScript == CLI.ETypeOfScript.FullwaveRecord)
                    {
                        count_fullwave_config.Add(script.FullwaveConfig);
                    }
                    else if (script.TypeOfScript == CLI.ETypeOfScript.StartAcq)
                    {
                        // Count data file
                        count_seq_data.Add(Path.GetFileName(script.Arg1));
                    }

                    // Config acq after that
                    button_start_seq_acq.IsEnabled = false;
                    // The reverse rule: a single-acquisition row turns off both sequence buttons.
                    button_fullwave_seq.IsEnabled = false;
                }

                // Example: the 20th distinct .sqt name, or the 20th distinct fullwave config,
                // turns off all four acquisition buttons and ends the scan.
                if (count_fullwave_config.Count >= s_max_script_fullwave_config || count_seq_data.Count >= s_max_seq_data_file)
                {
                    button_fullwave_seq.IsEnabled = false;
                    button_start_seq_acq.IsEnabled = false;
                    button_start_acq.IsEnabled = false;
                    button_fullwave_record.IsEnabled = false;
                    return;
                }
                else if (button_start_seq_acq.IsEnabled == false && button_fullwave_record.IsEnabled == false &&
                        button_start_seq_acq.IsEnabled == false && button_fullwave_seq.IsEnabled == false)
                    return;
            }
        }

        /// <summary>
        /// Sets the delete, edit, up and down buttons from the grid selection. The last row cannot
        /// be deleted, edited or moved. A single row just above it cannot move down, and row 0
        /// cannot move up. A multi-row selection can be deleted or moved but not edited.
        /// </summary>
        private void update_enabled_grid_commmands_selected()
        {
            // Delete and edit start off and are turned on below only for a valid selection; up and
            // down start on and are turned off below.
            button_delete_script.IsEnabled = false;
            button_edit_script.IsEnabled = false;
            button_down.IsEnabled = true;
            button_up.IsEnabled = true;

            // Nothing in commands
            if (grid_commands.SelectedIndex == -1)
            {
                // With no selection, nothing can be moved, deleted or edited.
                button_down.IsEnabled = false;
                button_up.IsEnabled = false;
                return;
            }

            // If first and one script selected
            if (grid_commands.SelectedItems.Count == 1 && grid_commands.SelectedIndex == 0)
            {
                // This check applies only to a single selected row; with several rows,
                // move_up_script skips row 0 on its own.
                button_up.IsEnabled = false;
            }

            // If last and selected with one script
            if (grid_commands.SelectedItems.Count == 1 && grid_commands.SelectedIndex == grid_commands.Items.Count - 2) // -1 is last case and -2 is last script
            {
                // Items.Count - 1 is the last row, which is not moved, so the row before it has
                // nowhere further down to go. For 5 rows, a single selection at index 3 disables
                // Down.
                button_down.IsEnabled = false;
            }

            // Several selected rows can be deleted together, and remove_script skips the last row
            // if it is among them.
            if (grid_commands.SelectedItems.Count > 1)
            {
                button_delete_script.IsEnabled = true;
            }
            else if (grid_commands.SelectedItems.Count == 1)
            {
                // A single row other than the last can be deleted, and it can be edited unless it
                // is one of the two fixed-argument types.
                if (grid_commands.SelectedIndex < grid_commands.Items.Count - 1)
                {
                    button_delete_script.IsEnabled = true;

                    // The cast assumes the grid holds CLI.Script items, which is what m_scripts
                    // contains.
                    CLI.Script script = (CLI.Script)grid_commands.SelectedItem;
                    if (CLI.ETypeOfScript.LoadFromFtpServer != script.TypeOfScript && CLI.ETypeOfScript.ForceMemoryTransfer != script.TypeOfScript)
                    {
                        button_edit_script.IsEnabled = true;
                    }
                }
                else
                {
                    // A single selection of the last row disables moving, and delete and edit stay
                    // off.
                    button_down.IsEnabled = false;
                    button_up.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Returns the Arg1 of the first SendAnEmail row, or "" when there is none. Because
        /// UpdateEmail keeps every email row on one address, the first row stands for all of them.
        /// </summary>
        private string GetEmail()
        {
            foreach (CLI.Script script in m_scripts)
            {
                if (script.TypeOfScript == CLI.ETypeOfScript.SendAnEmail)
                {
                    return script.Arg1;
                }
            }
            return "";
        }

        /// <summary>
        /// Writes the same address into every SendAnEmail row, then refreshes the grid because the
        /// List raises no change events.
        /// </summary>
        private void UpdateEmail(string email)
        {
            for (int i = 0; i < m_scripts.Count; i++)
            {
                if (m_scripts[i].TypeOfScript == CLI.ETypeOfScript.SendAnEmail)
                {
                    m_scripts[i].Arg1 = email;
                }
            }
#pragma warning disable CS8602
            grid_commands.Items.Refresh();
#pragma warning restore CS8602
        }

        /// <summary>
        /// Opens the SP popup empty except for the current Workspace.
        /// </summary>
        private bool CommandSp()
        {
            PopupMonitoring.WindowSP dlg = new PopupMonitoring.WindowSP(Workspace);

            return CommandSp(dlg);
        }

        /// <summary>
        /// Opens the SP popup filled with an existing row's mode, electrodes, schedule and sequence
        /// file, for editing.
        /// </summary>
        private bool CommandSp(PopupMonitoring.ModeSP mode, int firstElectrode, int lastElectrode, uint scheduleDate,
                    string filenameSeqSqt)
        {
            PopupMonitoring.WindowSP dlg = new(Workspace, mode, firstElectrode, lastElectrode, scheduleDate, filenameSeqSqt);

            return CommandSp(dlg);
        }

        /// <summary>
        /// Shows the SP popup and, if confirmed, inserts a SelfPotential row through insert_script.
        /// Returns true only when a row was inserted.
        /// </summary>
        private bool CommandSp(PopupMonitoring.WindowSP windowSP)
        {
            windowSP.Owner = Application.Current.MainWindow;
            windowSP.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Workspace is copied from the popup before the result is checked, so a folder change
            // is kept even on cancel.
            bool? dlg2_result = windowSP.ShowDialog();
            Workspace = windowSP.UCSelectSqt.Workspace;

            // ShowDialog returns a value once a modal dialog closes, so casting the nullable
            // result to bool only throws if it returns null.
            if (!(bool)dlg2_result)
            {
                return false;
            }

            // Expert mode stores only Arg1 and Arg2. Other modes also store the schedule and the
            // electrode range, which edit_script reads back later.
            if (windowSP.Mode == PopupMonitoring.ModeSP.Expert)
            {
                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.SelfPotential, Arg1 = windowSP.Arg1, Arg2 = windowSP.Arg2, Cmd = Properties.Resources.SpCmdMonitoring });
            }
            else
            {
                insert_script(new()
                {
                    TypeOfScript = CLI.ETypeOfScript.SelfPotential,
                    Arg1 = windowSP.Arg1,
                    Arg2 = windowSP.Arg2,
                    ScheduleDate = windowSP.ScheduleDate,
                    Cmd = Properties.Resources.SpCmdMonitoring,
                    FirstElectrode = windowSP.FirstElectrode,
                    LastElectrode = windowSP.LastElectrode
                });
            }

            return true;
        }

        /// <summary>
        /// Sends a message to the shared UI logger, tagged as Monitoring, with the severity turned
        /// into its string form. The default severity is Info.
        /// </summary>
        private void AddLog(string message, CLI.SeverityLogger level = CLI.SeverityLogger.Info)
        {
            LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.Monitoring), message, ExtensionSeverityLogger.ToString(level));
        }

        /// <summary>
        /// Adds StartSequenceAcq rows for the sequence files chosen in the picker, starting from
        /// the current Workspace.
        /// </summary>
        private void button_start_seq_acq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Start sequence acquisition click");

            PopupMonitoring.WindowStartSeqAcq dlg = new PopupMonitoring.WindowStartSeqAcq(Workspace, "");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            Workspace = dlg.Workspace;

            // One row is inserted per chosen file, each through insert_script, so each follows
            // that method's rule for replacing or adding before the last row.
            foreach (string item in dlg.Arg1)
            {
                insert_script(new() { TypeOfScript = CLI.ETypeOfScript.StartSequenceAcq, Arg1 = item, Cmd = Properties.Resources.StartSequenceAcq });
            }
        }

        /// <summary>
        /// Adds a single StartAcq row from the popup's Arg1.
        /// </summary>
        private void button_start_acq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Start acquisition click");

            PopupMonitoring.WindowStartAcq dlg = new PopupMonitoring.WindowStartAcq();
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.StartAcq, Arg1 = dlg.Arg1, Cmd = Properties.Resources.StartAcq });
        }

        /// <summary>
        /// Any exception from the SP popup or the insert is written to the log instead of being
        /// shown in a message box.
        /// </summary>
        private void button_sp_Click(object sender, RoutedEventArgs e)
        {
            AddLog("SP click");

            try
            {
                CommandSp();
            }
            catch (Exception ex)
            {
                LoggerWpf.LoggerUI.Instance.Add(ESystemLog.Monitoring, "Fail create SP : " + ex.Message, CLI.SeverityLogger.Error);
            }
        }

        /// <summary>
        /// Adds a WakeUpOnTime row. The popup starts from an empty argument, and the row takes the
        /// popup's text and schedule.
        /// </summary>
        private void button_wake_up_at_time_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up at time click");

            PopupMonitoring.WindowWakeUpOnTime dlg = new PopupMonitoring.WindowWakeUpOnTime("");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.WakeUpOnTime, Arg1 = dlg.Arg1, Cmd = Properties.Resources.WakeUpOnTime, ScheduleDate = dlg.ScheduleDate });
        }

        private void button_wake_up_on_day_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up on day click");

            PopupMonitoring.WindowWakeUpOnDay dlg = new PopupMonitoring.WindowWakeUpOnDay("");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.WakeUpOnDay, Arg1 = dlg.Arg1, Cmd = Properties.Resources.WakeUpOnDay, ScheduleDate = dlg.ScheduleDate });
        }

        private void button_wake_up_in_time_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Wake up in time click");

            PopupMonitoring.WindowSleepFor dlg = new PopupMonitoring.WindowSleepFor("");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.SleepFor, Arg1 = dlg.Arg1, Cmd = Properties.Resources.SleepFor, ScheduleDate = dlg.ScheduleDate });
        }

        /// <summary>
        /// Adds a GoBackToLine row. The popup is told the highest allowed line, Count - 2, and is
        /// pre-filled with the selected index minus one when the selection is past row 0. Selecting
        /// row 3 pre-fills "2"; selecting row 0 or nothing leaves the field empty.
        /// </summary>
        private void button_repeat_from_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Repeat from click");

            string line = "";
            if (grid_commands.SelectedIndex > 0)
            {
                line = (grid_commands.SelectedIndex - 1).ToString();
            }

            PopupMonitoring.WindowRepeatFrom dlg = new PopupMonitoring.WindowRepeatFrom(m_scripts.Count - 2 /* GoBackToLine and stop script */, line);
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.GoBackToLine, Arg1 = dlg.NumberLine.ToString(), Cmd = Properties.Resources.GoBackToLine });
        }

        private void button_send_an_email_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Send an email click");

            // The current shared address pre-fills the popup.
            string email = GetEmail();
            PopupMonitoring.WindowSendAnEmail dlg = new PopupMonitoring.WindowSendAnEmail(email);
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            // A changed address replaces the one used by every existing email row, so the user is
            // warned first. Cancelling aborts the whole insertion; an unchanged address or a first
            // email row skips the warning.
            if (email != "" && email != dlg.Email)
            {
                if (MessageBox.Show(Properties.Resources.MessageWarningAllEmailWillBeReplace, Properties.Resources.Warning, MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                    return;

                UpdateEmail(dlg.Email);
            }

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.SendAnEmail, Arg1 = dlg.Email, Cmd = Properties.Resources.MailTo });
        }

        /// <summary>
        /// After confirmation, adds a ForceMemoryTransfer row with no argument. Rows of this type
        /// cannot be edited later.
        /// </summary>
        private void button_send_to_ftp_server_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Force memory transfer click");

            if (MessageBox.Show(Properties.Resources.MessagePopupForceMemoryTransfer,
                                Properties.Resources.ForceMemoryTransfer,
                                MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.ForceMemoryTransfer, Cmd = Properties.Resources.ForceMemoryTransfer });
        }

        /// <summary>
        /// After confirmation, adds a LoadFromFtpServer row whose argument is always Program.scr.
        /// edit_script has no popup for this type.
        /// </summary>
        private void button_load_from_ftp_server_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Load from FTP server click");

            if (MessageBox.Show(Properties.Resources.MessagePopupLoadFromFtpServer,
                                Properties.Resources.LoadFromFtpServer,
                                MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.LoadFromFtpServer, Arg1 = "Program.scr", Cmd = Properties.Resources.LoadFromFtpServer });
        }

        /// <summary>
        /// Adds an ExploreFromPcByWifi row with the popup's argument and schedule.
        /// </summary>
        private void button_explore_from_pc_by_wifi_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Explore from PC by wifi click");

            PopupMonitoring.WindowExploreFromPcByWifi dlg = new PopupMonitoring.WindowExploreFromPcByWifi("");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            insert_script(new() { TypeOfScript = CLI.ETypeOfScript.ExploreFromPcByWifi, Arg1 = dlg.Arg1, Cmd = Properties.Resources.ExploreFromPcByWifi, ScheduleDate = dlg.ScheduleDate });
            grid_commands.Items.Refresh();
        }

        /// <summary>
        /// Adds one FullwaveRecord row built from the fullwave settings popup. Its settings count
        /// toward the distinct-config limit in update_cmd_enabled.
        /// </summary>
        private void button_fullwave_record_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Fullwave record click");

            PopupMonitoring.WindowFullwaveConfig dlg = new PopupMonitoring.WindowFullwaveConfig();
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            // The row's Arg1 is the popup's summary text; the values themselves go into
            // FullwaveConfig below.
            CLI.Script script = new()
            {
                TypeOfScript = CLI.ETypeOfScript.FullwaveRecord,
                Arg1 = dlg.Arg1,
                Cmd = Properties.Resources.FullwaveRecordOnly,
            };

            // Configurations
            script.FullwaveConfig.InjectionTimeMs = dlg.InjectionTimeMs;
            script.FullwaveConfig.RecordingTimeS = (int)dlg.RecordingTimeS;
            script.FullwaveConfig.FileNumber = dlg.FileNumber;
            script.FullwaveConfig.VabMax = (float)dlg.TxParaControl.VabMax;
            script.FullwaveConfig.TypeReg = dlg.TxParaControl.TypeReg;
            script.FullwaveConfig.TypeOfFullwaveStart = dlg.TypeOfFullwaveStart;
            script.FullwaveConfig.InputSignalLevel = dlg.TxParaControl.InputSignalLevel;
            script.FullwaveConfig.VabV = dlg.TxParaControl.VabV;
            script.FullwaveConfig.NoiseRejection = dlg.NoiseRejection;
            script.FullwaveConfig.Notch = dlg.Notch;
            script.FullwaveConfig.SamplingRate = dlg.SamplingRate;
            script.FullwaveConfig.NbrStackRecord = (uint)dlg.StackNbr;
            script.FullwaveConfig.Iab = (float)dlg.TxParaControl.Iab;

            insert_script(script);
            grid_commands.Items.Refresh();
        }

        /// <summary>
        /// Two popups: the sequence picker, then one fullwave settings popup whose values are
        /// applied to every chosen file. Cancelling the second popup adds nothing, though the
        /// picked folder is already kept.
        /// </summary>
        private void button_fullwave_seq_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Fullwave sequence click");

            PopupMonitoring.WindowStartSeqAcq dlg = new PopupMonitoring.WindowStartSeqAcq(Workspace, "");
            dlg.Owner = Application.Current.MainWindow;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            if (dlg.ShowDialog() == false)
                return;

            Workspace = dlg.Workspace;

            // Config popup
            PopupMonitoring.WindowFullwaveConfig dlg2 = new PopupMonitoring.WindowFullwaveConfig();
            dlg2.Owner = Application.Current.MainWindow;
            dlg2.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Returning here adds no rows, but Workspace was already updated above.
            if (dlg2.ShowDialog() == false)
                return;

            // Each chosen file gets its own row with its own copy of the same settings, inserted
            // through insert_script.
            foreach (string item in dlg.Arg1)
            {
                CLI.Script script = new()
                {
                    TypeOfScript = CLI.ETypeOfScript.FullwaveSequence,
                    Cmd = Properties.Resources.FullWaveSequence,
                };

                // Configurations
                script.FullwaveConfig.InjectionTimeMs = dlg2.InjectionTimeMs;
                script.FullwaveConfig.RecordingTimeS = (int)dlg2.RecordingTimeS;
                script.FullwaveConfig.FileNumber = dlg2.FileNumber;
                script.FullwaveConfig.VabMax = (float)dlg2.TxParaControl.VabMax;
                script.FullwaveConfig.TypeReg = dlg2.TxParaControl.TypeReg;
                script.FullwaveConfig.TypeOfFullwaveStart = dlg2.TypeOfFullwaveStart;
                script.FullwaveConfig.InputSignalLevel = dlg2.TxParaControl.InputSignalLevel;
                script.FullwaveConfig.VabV = dlg2.TxParaControl.VabV;
                script.FullwaveConfig.NoiseRejection = dlg2.NoiseRejection;
                script.FullwaveConfig.Notch = dlg2.Notch;
                script.FullwaveConfig.SamplingRate = dlg2.SamplingRate;
                script.FullwaveConfig.NbrStackRecord = (uint)dlg2.StackNbr;
                script.FullwaveConfig.Iab = (float)dlg2.TxParaControl.Iab;

                // Same "  >>  " format as the edit path, so the first space-separated token stays
                // the file name.
                script.Arg1 = item + "  >>  " + dlg2.Arg1;
                insert_script(script);
            }

            grid_commands.Items.Refresh();
        }

        /// <summary>
        /// Adds a StopMonitoring row before the selected row, or after the last row if nothing is
        /// selected. Unlike the other add buttons, it never replaces a row.
        /// </summary>
        private void button_add_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Add script click");

            insert_script_previous(new() { TypeOfScript = CLI.ETypeOfScript.StopMonitoring, Cmd = Properties.Resources.StopMonitoring });
        }

        /// <summary>
        /// Deletes all selected rows except the last one.
        /// </summary>
        private void button_delete_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Delete script click");

            remove_script();
        }

        /// <summary>
        /// Each move button moves the whole selected block by one place.
        /// </summary>
        private void button_up_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Up click");

            move_up_script();
        }

        private void button_down_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Down click");

            move_down_script();
        }

        /// <summary>
        /// Exceptions thrown while editing, such as a failure inside a popup, are shown to the user
        /// instead of ending the app.
        /// </summary>
        private void button_edit_script_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Edit script click");

            try
            {
                edit_script();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each selection change is logged, then the row buttons are recomputed.
        /// </summary>
        private void grid_commands_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            AddLog("Selection changed");

            update_enabled_grid_commmands_selected();
        }

        /// <summary>
        /// Redraws the rows from m_scripts; no data is changed.
        /// </summary>
        private void button_refresh_grid_Click(object sender, RoutedEventArgs e)
        {
            AddLog("Refresh grid click");

            grid_commands.Items.Refresh();
        }

        /// <summary>
        /// Only the first dropped file is opened. A loader error unbinds the path and is shown to
        /// the user. DragOver has already refused drops that are not all .scr files.
        /// </summary>
        private void grid_commands_Drop(object sender, DragEventArgs e)
        {
            AddLog("Drop in grid");

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                // An empty file list opens nothing.
                if (files.Length > 0)
                {
                    try
                    {
                        // LoadFile returns quietly for a path that no longer exists.
                        LoadFile(files[0]);
                    }
                    catch (Exception ex)
                    {
                        ScriptFilePath = "";
                        MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a drag only if it carries file paths and every path ends in .scr. The extension
        /// check ignores case through ToUpperInvariant. Any other drag, such as a text drag or a
        /// mix with one .txt, shows the no-drop cursor.
        /// </summary>
        private void grid_commands_DragOver(object sender, DragEventArgs e)
        {
            //OnlyScrFile
            bool dropEnabled = true;
            // The autoConvert flag lets data in a compatible format be read as a file drop too.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true) == true)
            {
                string[]? filenames = e.Data.GetData(DataFormats.FileDrop, true) as string[];

                if (filenames is not null)
                {
                    foreach (string filename in filenames)
                    {
                        if (Path.GetExtension(filename).ToUpperInvariant() != ".SCR")
                        {
                            dropEnabled = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                dropEnabled = false;
            }
            if (!dropEnabled)
            {
                // Setting Handled keeps this refusal from being overridden along the route; an
                // accepted drag leaves the default effect.
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// When the page loads, shows the folder of the last opened file in the main explorer
        /// without loading the file into the grid.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Check if a file was opened before and auto load it
            string last_opened_file = ((MainWindow)Application.Current.MainWindow).LastPathOpenedFile;

            if (last_opened_file != "" || last_opened_file.Contains(Path.GetTempPath()))
            {
                try
                {
                    // GetAttributes throws if the path no longer exists; the catch below logs that
                    // and leaves the explorer where it is.
                    FileAttributes fileAttributes = File.GetAttributes(last_opened_file);
                    string directoryName = last_opened_file;
                    // A stored file path is reduced to its folder; a stored folder is used as it
                    // is.
                    if (!fileAttributes.HasFlag(FileAttributes.Directory))
                    {
                        directoryName = Path.GetDirectoryName(last_opened_file) ?? "";
                    }


                    if (directoryName != "")
                    {
                        // The guard keeps SelectionChanged from loading a file while the tree
                        // moves to the folder.
                        m_load_file = false;
                        explorer.explorer_main.SelectItem(directoryName);
                        m_load_file = true;
                    }

                }
                catch (Exception ex)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ESystemLog.Monitoring, "Open explorer on last folder opened : " + ex.Message, CLI.SeverityLogger.Error);
                }
            }
        }
        #endregion

    }
}
