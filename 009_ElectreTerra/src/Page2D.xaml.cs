/*
 * Drives the 2D sequence page: it owns the TerraDeviceCli that holds the current sequence and
 * loads one sub-page per tab into its frame the first time that tab is shown. Later visits refresh
 * a page only when one of the NeedUpdate flags asks for it, and opening, creating or importing a
 * file sets those flags. Before a tab switch, open, or new file, any busy sub-page thread is asked
 * to finish, and the requested target is stored so the operation can be carried out afterwards.
 * Two file-explorer trees offer context menus and the Delete key for creating, deleting and
 * copying .sqt files to the external location. Roll-along sequences are exported to .sqz files
 * from here, in the background with a progress window when there are several.
 */
using LoggerWpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CLI;
using VtkHelper;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using static System.Net.Mime.MediaTypeNames;
using ElectreTerraSequencer;
using System.Drawing.Printing;
using Electre_Terra.Services;
using Electre_Terra.ViewModel;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour Page2D.xaml
    /// </summary>
    public partial class Page2D : Page, INotifyPropertyChanged, IPageSequence
    {
        #region ENUM
        /// <summary>
        /// Reason passed to each busy sub-page's FinishAllThread, naming the user request that made
        /// the threads stop.
        /// </summary>
        public enum ECancelThreadAction
        {
            None,
            ChangeTab,
            ChangePage,
            CloseApp,
            OpenSqt,
            NewFile,
            RedrawGraphConfigPage,
            RedrawGraphGraphPage
        }
        /// <summary>
        /// Identifies which tab frame is loaded. The enum order is not the tab control's index
        /// order; see tabcontrol1_SelectionChanged for the mapping.
        /// </summary>
        internal enum ETabCreation
        {
            tabCreation2D,
            tabViewSheet2D,
            tabConfiguration2D,
            tabGraph2D,
            tabRollAlong
        }
        #endregion
        #region ATTRIBUTE
        /// <summary>
        /// Target page stored by the FinishAllThread overload that takes an EPage, so it stays
        /// available once busy threads have stopped.
        /// </summary>
        internal MainWindow.EPage m_next_page = MainWindow.EPage.page2D;
        /// <summary>
        /// File name stored by the FinishAllThread overloads used for OpenSqt and NewFile, kept
        /// with the cancel request.
        /// </summary>
        public string m_ask_filename = "";
        /// <summary>
        /// Tab stored when LoadFrame had to cancel busy threads instead of switching; null until
        /// such a request happens.
        /// </summary>
        internal ETabCreation? m_ask_tab = null;
        #region CLI_ELECTREE_TERRA

        /// <summary>
        /// Device object holding the current sequence, grid and configuration. ResetSequence
        /// disposes it and replaces it, so other code should not keep a reference across a reset.
        /// </summary>
        public TerraDeviceCli m_device = new TerraDeviceCli();
        #endregion

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Path of the sequence being edited; an empty string means an unsaved, unnamed sequence.
        /// </summary>
        public string SequenceFilePath
        {
            get
            {
                return m_sequence_file_path;
            }
            set
            {
                m_sequence_file_path = value;

                // The path is also pushed to the main window as its title and last-opened path. If
                // the application's main window is not a MainWindow, only the field changes.
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                if (!(window is null))
                {
                    window.TitleWindow = value;
                    window.LastPathOpenedFile = value;
                }
            }
        }
        /// <summary>
        /// Set to true by both OpenSqt overloads before the file is loaded; this class never sets
        /// it back to false.
        /// </summary>
        public bool OpeningFile { get; set; }

        /// <summary>
        /// Starts true and is set again on every open, new file or import so the creation tab knows
        /// its content must be rebuilt.
        /// </summary>
        public bool NeedUpdateCreate { get; set; } = true;

        /// <summary>
        /// Returns the device's estimated acquisition duration as a TimeSpan, or a zero TimeSpan
        /// when there is no device.
        /// </summary>
        public TimeSpan EstimatedAcquisitionTime
        {
            get
            {
                if (m_device is null)
                    return default;

                try
                {
                    // Convert.ChangeType is used to turn the device value into a TimeSpan. Any
                    // conversion failure is logged and yields a zero duration instead of reaching
                    // the binding.
                    TimeSpan ts = (TimeSpan)Convert.ChangeType(m_device.EstimatedAcquisitionTime, typeof(TimeSpan));
                    return ts;
                }
                catch (Exception e)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.Page2D), "Estimated Acquisition Time : " + e.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                    return default;
                }
            }
        }
        /// <summary>
        /// Formats the estimate for display. Example: 1 day 2 h 3 min 4 s gives "1 &lt;Day&gt;
        /// 02:03:04"; 0 days gives only "02:03:04"; 3 days uses the plural resource. A negative day
        /// count matches no branch and returns "".
        /// </summary>
        public string EstimatedAcquisitionTimeStr
        {
            get
            {
                TimeSpan ts = EstimatedAcquisitionTime;
                // The hh format prints only the hours inside the day, so the day count is written
                // separately in front of it.
                if (ts.Days == 1)
                    return ts.Days.ToString() + " " + Properties.Resources.Day + " " + ts.ToString(@"hh\:mm\:ss");
                else
                 if (ts.Days == 0)
                    return ts.ToString(@"hh\:mm\:ss");
                else
                 if (ts.Days > 1)
                    return ts.Days.ToString() + " " + Properties.Resources.Days + " " + ts.ToString(@"hh\:mm\:ss");
                else return "";
            }
        }

        /// <summary>
        /// Device limits and counts shown on the page. Each one falls back to 0 when there is no
        /// device, so bindings keep working during a reset.
        /// </summary>
        public double MaxInvestigationDepthOnX
        {
            get
            {
                if (m_device is null) return 0;
                return m_device.MaxInvDepthX;
            }
        }
        public double MaxInvestigationDepthOnYOrZ
        {
            get
            {
                if (m_device is null) return 0;
                return m_device.MaxInvDepthYOrZ;
            }
        }
        public int Level
        {
            get
            {
                if (m_device is null) return 0;
                return m_device.NbLevel;
            }
        }
        /// <summary>
        /// Unlike the other counters, the quadripole count is read inside a try. A failing device
        /// call is logged and shown as 0.
        /// </summary>
        public int Quadripole
        {
            get
            {
                if (m_device is null) return 0;
                try
                {
                    return m_device.NbQuadripole;
                }
                catch (Exception e)
                {
                    LoggerUI.Instance.Add(ESystemLog.Page2D, "Property Page2D.Quadripole getter : " + e.Message, SeverityLogger.Error);
                    return 0;
                }
            }
        }
        public int Injection
        {
            get
            {
                if (m_device is null) return 0;
                return m_device.NbInjection;
            }
        }
        public int ChannelUsed
        {
            get
            {
                if (m_device is null) return 0;
                return m_device.NbChannelUsed;
            }
        }

        /// <summary>
        /// Tab currently loaded. It is null until the constructor's first LoadFrame, and LoadFrame
        /// uses it to ignore requests for the tab already shown.
        /// </summary>
        internal ETabCreation? TabCreation { get; set; }
        /// <summary>
        /// With no device this reports true, so EnabledIsSyscal reports false and the dependent
        /// controls stay disabled.
        /// </summary>
        public bool IsSyscal
        {
            get
            {
                if (m_device is null)
                    return true;
                return m_device.SyscalTerraSequence;
            }
            set
            {
                if (m_device is null)
                    return;
                m_device.SyscalTerraSequence = value;
                // Changing the sequence type changes every derived statistic, so all of them are
                // re-announced to the bindings together.
                OnPropertyChanged("EstimatedAcquisitionTime");
                OnPropertyChanged("EstimatedAcquisitionTimeStr");
                OnPropertyChanged("MaxInvestigationDepthOnX");
                OnPropertyChanged("MaxInvestigationDepthOnYOrZ");
                OnPropertyChanged("Level");
                OnPropertyChanged("Quadripole");
                OnPropertyChanged("Injection");
                OnPropertyChanged("ChannelUsed");
                OnPropertyChanged("EnabledIsSyscal");
            }
        }
        /// <summary>
        /// Always the opposite of IsSyscal; the setter of IsSyscal and UpdateGUI raise its change
        /// notification.
        /// </summary>
        public bool EnabledIsSyscal
        {
            get
            {
                return !IsSyscal;
            }
        }

        /// <summary>
        /// Backing flags for the CanAccess properties. They start true, and callers can switch a
        /// tab off without touching the device.
        /// </summary>
        bool m_can_access_creation = true;
        public bool CanAccessCreation
        {
            get { return m_can_access_creation; }
            set
            {
                m_can_access_creation = value;
                OnPropertyChanged("CanAccessCreation");
            }
        }

        bool m_can_access_explorer = true;
        public bool CanAccessExplorer
        {
            get { return m_can_access_explorer; }
            set
            {
                m_can_access_explorer = value;
                OnPropertyChanged("CanAccessExplorer");
            }
        }

        /// <summary>
        /// Delegated to the creation tab page; false while that frame is still empty. A frame
        /// holding any other page type would make the cast throw.
        /// </summary>
        public bool CanAccessConfiguration
        {
            get
            {
                if (frame_page_creation.Content == null)
                    return false;

                return ((PageTabCreation2D)frame_page_creation.Content).CanAccessConfiguration;
            }
        }


        bool m_can_access_view_sheet = true;
        /// <summary>
        /// Three conditions must all hold: a device exists, the flag allows access, and the
        /// sequence has at least one quadripole. Setting the flag to true can therefore still leave
        /// the view blocked for an empty sequence.
        /// </summary>
        public bool CanAccessViewSheet
        {
            get
            {
                if (m_device == null)
                    return false;
                if (!m_can_access_view_sheet)
                    return false;
                return m_device.NbQuadripole > 0;
            }
            // The setter only raises the notification; the getter recomputes the result from the
            // device each time.
            set {
                m_can_access_view_sheet = value;
                OnPropertyChanged("CanAccessViewSheet");
            }
        }

        /// <summary>
        /// Same three-part rule as CanAccessViewSheet: device present, flag set, and more than zero
        /// quadripoles.
        /// </summary>
        bool m_can_access_view_graph = true;
        public bool CanAccessViewGraph
        {
            get
            {
                if (m_device == null)
                    return false;
                if (!m_can_access_view_graph)
                    return false;
                return m_device.NbQuadripole > 0;
            }
            set {
                m_can_access_view_graph = value;
                OnPropertyChanged("CanAccessViewGraph");
            }
        }

        bool m_can_access_view_roll_along = true;

        /// <summary>
        /// Guard for SelectionChanged. While it is false, selecting a .sqt item in the main
        /// explorer does not open it. Code that selects a file in the tree itself, after saving or
        /// opening, clears it around that call so the file is not reopened.
        /// </summary>
        bool m_load_file = true;
        /// <summary>
        /// Same three-part rule: device present, flag set, and more than zero quadripoles.
        /// </summary>
        public bool CanAccessViewRollAlong
        {
            get
            {
                if (m_device == null)
                    return false;
                if (!m_can_access_view_roll_along)
                    return false;
                return m_device.NbQuadripole > 0;
            }
            set
            {
                m_can_access_view_roll_along = value;
                OnPropertyChanged("CanAccessViewRollAlong");
            }
        }
        /// <summary>
        /// Dirty flags read by LoadFrame and the InitOrUpdate methods. Each one forces a refresh on
        /// the next visit to its tab and is cleared once that refresh has run.
        /// </summary>
        public bool NeedUpdateGraph { get; set; }
        public bool NeedUpdateGraphRollAlong { get; set; }
        public bool NeedUpdateConfig { get; set; }
        public bool NeedUpdateViewSheet { get; set; }

        /// <summary>
        /// Set when the electrode grid was rebuilt. The next configuration-tab visit then
        /// recomputes depth, refills the grid and resets the preset before clearing it.
        /// </summary>
        public bool ElectrodeGridRecreated { get; set; }
        public bool ElectrodeGeneratedAutomatically { get; set; }

        private string m_sequence_file_path="";
        /// <summary>
        /// Starts true and is set again by the two OpenSqt overloads; no code in this class clears
        /// it.
        /// </summary>
        public bool NeedUpdateGraphColorPageConfig { get; set; } = true;

        /// <summary>
        /// Directory of the last opened, imported or named sequence; an empty string when no
        /// directory is known.
        /// </summary>
        public string Workspace { get; set; } = "";

        /// <summary>
        /// When true, the next roll-along visit calls Reset on that page instead of refreshing its
        /// data.
        /// </summary>
        public bool ResetTabRollAlong { get; set; } = false;

        #endregion

        #region CONSTRUCTOR
        public Page2D()
        {
            // DataContext is set to the page itself so the XAML binds directly to the properties
            // above.
            InitializeComponent();
            DataContext = this;

            // Loads the creation tab first; this also sets TabCreation, which was null until now.
            initView();

            // The main tree opens sequences on selection and has its own context menu. The
            // external tree only gets a context menu and Delete-key handling.
            explorer.explorer_main.tree_view.SelectedItemChanged += SelectionChanged;
            explorer.explorer_main.tree_view.MouseRightButtonDown += ExplorerMainMouseRightButtonDown;
            explorer.explorer_main.tree_view.KeyUp += ExplorerMain_KeyUp;

            explorer.explorer_extern.tree_view.MouseRightButtonDown += ExplorerExternMouseRightButtonDown;
            explorer.explorer_extern.tree_view.KeyUp += ExplorerExtern_KeyUp;
        }
        #endregion

        #region PUBLIC_FUNCTION
        public TerraDeviceCli Device
        {
            get { return m_device; }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the caller's name when no name is given. Most callers here
        /// pass explicit names because they notify properties other than themselves.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion
        #region PRIVATE_FUNCTION

        // Load the frame inside the window
        private void initView()
        {
            // Passing tabCreation2D on first load creates the creation sub-page, since its frame
            // is still empty.
            LoadFrame(Page2D.ETabCreation.tabCreation2D);
        }

        /// <summary>
        /// Reports whether any loaded sub-page still has a running thread. Checking stops at the
        /// first busy page, and empty frames are skipped.
        /// </summary>
        internal bool ThreadIsBusy()
        {
            if (frame_page_creation.Content != null)
                if (((PageTabCreation2D)frame_page_creation.Content).ThreadIsBusy())
                    return true;
            if (FramePageConfig.Content != null)
                if (((PageTabConfiguration2D)FramePageConfig.Content).ThreadIsBusy())
                    return true;
            if (FramePageViewSheet.Content != null)
                if (((PageTabViewSheet2D)FramePageViewSheet.Content).ThreadIsBusy())
                    return true;
            if (FramePageGraph.Content != null)
                if (((PageTabGraph2D)FramePageGraph.Content).ThreadIsBusy())
                    return true;
            if (FramePageGraphRollAlong.Content != null)
                if (((PageTabRollAlong)FramePageGraphRollAlong.Content).ThreadIsBusy())
                    return true;
            return false;
        }

        /// <summary>
        /// Re-applies the graph background colour after a theme change, on each loaded page that
        /// draws a graph.
        /// </summary>
        public void UpdateTheme() {
            
            // When both the graph and configuration frames are empty the method stops here, so the
            // roll-along frame is updated only if at least one of those two is loaded.
            if (FramePageGraph.Content == null && FramePageConfig.Content == null)
                return;

            // Each page is updated in its own try, so one failure is logged without stopping the
            // other pages.
            try
            {
                if (FramePageGraph.Content != null)
                    ((PageTabGraph2D)FramePageGraph.Content).Graph.UpdateBackgroundGraphColor(true);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.Page2D, "Update background color graph tab graph" + e.Message, SeverityLogger.Error);
            }

            try
            {
                if (FramePageConfig.Content != null)
                    ((PageTabConfiguration2D)FramePageConfig.Content).UpdateBackgroundGraphColor(true);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.Page2D, "Update background color graph tab config" + e.Message, SeverityLogger.Error);
            }

            try
            {
                if (FramePageGraphRollAlong.Content != null)
                    ((PageTabRollAlong)FramePageGraphRollAlong.Content).UpdateBackgroundGraphColor();
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.Page2D, "Update background color graph tab roll along" + e.Message, SeverityLogger.Error);
            }

        }

        /// <summary>
        /// These overloads store what the user asked for (next page, file to open, or tab), then
        /// run the common cancellation.
        /// </summary>
        internal void FinishAllThread(ECancelThreadAction action, MainWindow.EPage nextPage)
        {
            m_next_page = nextPage;
            FinishAllThread(action);
        }
        internal void FinishAllThread(ECancelThreadAction action,string filenameOpenFile)
        {
            m_ask_filename = filenameOpenFile;
            FinishAllThread(action);
        }
        
        internal void FinishAllThread(ECancelThreadAction action, ETabCreation tab)
        {
            m_ask_tab = tab;
            FinishAllThread(action);
        }

        /// <summary>
        /// Does nothing when no page is busy. Otherwise only the busy pages get the cancellation
        /// action; idle pages are left alone.
        /// </summary>
        internal void FinishAllThread(ECancelThreadAction action)
        {
            if (!ThreadIsBusy())
                return;
            if (frame_page_creation.Content != null)
                if (((PageTabCreation2D)frame_page_creation.Content).ThreadIsBusy())
                    ((PageTabCreation2D)frame_page_creation.Content).FinishAllThread(action);
            if (FramePageConfig.Content != null)
                if (((PageTabConfiguration2D)FramePageConfig.Content).ThreadIsBusy())
                    ((PageTabConfiguration2D)FramePageConfig.Content).FinishAllThread(action);
            if (FramePageViewSheet.Content != null)
                if (((PageTabViewSheet2D)FramePageViewSheet.Content).ThreadIsBusy())
                    ((PageTabViewSheet2D)FramePageViewSheet.Content).FinishAllThread(action);
            if (FramePageGraph.Content != null)
                if (((PageTabGraph2D)FramePageGraph.Content).ThreadIsBusy())
                    ((PageTabGraph2D)FramePageGraph.Content).FinishAllThread(action);
            if (FramePageGraphRollAlong.Content != null)
                if (((PageTabRollAlong)FramePageGraphRollAlong.Content).ThreadIsBusy())
                    ((PageTabRollAlong)FramePageGraphRollAlong.Content).FinishAllThread(action);

        }
        #region EXPLORER

        /// <summary>
        /// Walks up the visual tree from the clicked element until it finds the TreeViewItem that
        /// contains it. Returns null when the click was not inside any item, for example on empty
        /// space in the tree.
        /// </summary>
        private static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }
        /// <summary>
        /// Builds the main explorer's context menu for the item under the cursor.
        /// </summary>
        private void ExplorerMainMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            // The menu is cleared first, so right-clicking empty space or an item without file
            // info shows no stale menu.
            explorer.explorer_main.tree_view.ContextMenu = null;

            var treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                // The clicked item is selected because every menu handler reads
                // tree_view.SelectedItem rather than the click position.
                treeViewItem.IsSelected = true;
                e.Handled = true;


                Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = explorer.explorer_main.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
                if (p!=null && p.FileSystemInfo!=null)
                {
                    FileAttributes attr = File.GetAttributes(p.FileSystemInfo.FullName);
                    explorer.explorer_main.tree_view.ContextMenu = new System.Windows.Controls.ContextMenu();

                    // "New sequence file" is offered for every item. Delete and copy are added
                    // only for .sqt files; "copy all sequences" only for directories.
                    MenuItem itemMenuNewSequenceFile = new MenuItem();
                    itemMenuNewSequenceFile.Header = Properties.Resources.ItemMenuNewSequenceFile;
                    itemMenuNewSequenceFile.Click += NewSequenceFile_Click;
                    explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemMenuNewSequenceFile);

                    // The extension check lower-cases it, so "A.SQT" also counts as a sequence
                    // file.
                    if ((attr & FileAttributes.Directory) != FileAttributes.Directory && p.FileSystemInfo.Extension.ToLower() == ".sqt")
                    {
                        // item delete 
                        MenuItem itemMenuDeleteSequenceFile = new MenuItem();
                        itemMenuDeleteSequenceFile.Header = Properties.Resources.ItemMenuDeleteSequence;
                        itemMenuDeleteSequenceFile.Click += DeleteSequenceFileExplorerMain_Click;
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemMenuDeleteSequenceFile);

                        // item send
                        MenuItem itemMenuCopySequenceToUsb = new MenuItem();
                        itemMenuCopySequenceToUsb.Header = Properties.Resources.ItemMenuCopySequenceToUsb;
                        itemMenuCopySequenceToUsb.Click += TransfertSequenceToUsb_Click;
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemMenuCopySequenceToUsb);
                    }
                    else if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                    {

                        MenuItem itemMenuCopySequenceToUsb = new MenuItem();
                        itemMenuCopySequenceToUsb.Header = Properties.Resources.ItemMenuCopyAllSequencesInDirectoryToUsb;
                        itemMenuCopySequenceToUsb.Click += TransfertAllSequencesInDirectoryToUsb_Click;
                        explorer.explorer_main.tree_view.ContextMenu.Items.Add(itemMenuCopySequenceToUsb);
                    }
                }
            }

        }
        /// <summary>
        /// Copies every .sqt file found directly in the selected main-tree directory to the
        /// external side, overwriting files of the same name.
        /// </summary>
        private void TransfertAllSequencesInDirectoryToUsb_Click(object sender, RoutedEventArgs e)
        {
            Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = explorer.explorer_main.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
            if (p == null || p.FileSystemInfo == null)
                return;

            // Only a directory is accepted here; a selected file makes the handler return.
            string firstPath = p.FileSystemInfo.FullName;
            if ((File.GetAttributes(firstPath) & FileAttributes.Directory) != FileAttributes.Directory)
                return;

            if (!Path.Exists(firstPath))
                return;

            // The destination defaults to the external explorer's RemotePath. A selected external
            // directory replaces it; a selected external file replaces it with that file's parent
            // directory.
            string dest = explorer.explorer_extern.RemotePath;
            if (explorer.explorer_extern.tree_view.SelectedItem != null)
            {
                Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo o = explorer.explorer_extern.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
                if (o != null && o.FileSystemInfo != null)
                {
                    if ((System.IO.File.GetAttributes(o.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        dest = o.FileSystemInfo.FullName;
                    }
                    else {
                        dest = Path.GetDirectoryName(o.FileSystemInfo.FullName);
                    }
                }
            }

            // Directory.GetFiles does not descend into subdirectories, so nested sequences are not
            // copied. For example, a.sqt, notes.txt and B.SQT give two copies.
            string[] files = Directory.GetFiles(firstPath);
            // destPath keeps the last copied target. It stays "" when nothing was copied, and then
            // the external tree is not refreshed.
            string destPath = "";
            foreach (string s in files)
            {
                if (Path.GetExtension(s).ToLower() == ".sqt")
                {
                    destPath = dest + "\\" + System.IO.Path.GetFileName(s);
                    File.Copy(s, destPath, true);
                }
            }
            if (destPath != "")
            {
                explorer.explorer_extern.Refresh();
                // After refreshing, the last copied file is selected on the external side.
                explorer.explorer_extern.SelectItem(destPath);
            }
        }
        /// <summary>
        /// Copies the selected .sqt file to the external destination, using the same destination
        /// rules as the directory copy and overwriting an existing file.
        /// </summary>
        private void TransfertSequenceToUsb_Click(object sender, RoutedEventArgs e)
        {
            Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = explorer.explorer_main.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
            if (p == null || p.FileSystemInfo==null)
                return;

            string firstPath = p.FileSystemInfo.FullName;
            if (!File.Exists(firstPath))
                return;

            string dest = explorer.explorer_extern.RemotePath;
            if (explorer.explorer_extern.tree_view.SelectedItem != null)
            {
                Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo o = explorer.explorer_extern.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
                if (o != null&&o.FileSystemInfo!=null)
                {
                    if ((System.IO.File.GetAttributes(o.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        dest = o.FileSystemInfo.FullName;
                    }
                    else {
                        dest = Path.GetDirectoryName(o.FileSystemInfo.FullName);
                    }
                }   
            }
            // The file keeps its name; only the folder changes. For example, a file named seq.sqt
            // copied to a folder D gives D\seq.sqt.
            string fileName = Path.GetFileName(p.FileSystemInfo.FullName);
            string destPath = dest + "\\" + fileName;
            File.Copy(p.FileSystemInfo.FullName, destPath, true);
            explorer.explorer_extern.Refresh();
            explorer.explorer_extern.SelectItem(destPath);
        }
        /// <summary>
        /// Deletes the selected main-tree item without confirmation, then resets the editor to a
        /// new unnamed sequence.
        /// </summary>
        private void DeleteSequenceFileExplorerMain_Click(object sender, RoutedEventArgs e)
        {
            DeleteFileExplorer(explorer.explorer_main);
            this.NewFile("");
        }

        /// <summary>
        /// Deletes the selected item of the given explorer. Directories are deleted with all their
        /// contents, and the parent folder is selected afterwards.
        /// </summary>
        private void DeleteFileExplorer(User_Controls.UserControlTreeViewWindowExplorer e,bool confirm = false)
        {
            Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = e.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
            if (p == null || p.FileSystemInfo == null)
                return;
            bool isDirectory= (File.GetAttributes(p.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory;
            // With confirm set, a Yes/No warning shows the full path, and anything other than Yes
            // stops the deletion.
            if (confirm) {
                string msg = Properties.Resources.MessageConfirmDeleteFile;
                if (isDirectory)
                    msg = Properties.Resources.MessageConfirmDeleteDirectory;
                msg += "\n" + p.FileSystemInfo.FullName;
                if (System.Windows.MessageBox.Show(msg, Properties.Resources.CaptionConfirmDeleteFileOrDirectory, MessageBoxButton.YesNo, MessageBoxImage.Warning)!=MessageBoxResult.Yes)
                    return;
            }
            // The parent directory is captured before deletion so it can still be selected once
            // the item is gone.
            string dest = Path.GetDirectoryName(p.FileSystemInfo.FullName);
            if (isDirectory)
                Directory.Delete(p.FileSystemInfo.FullName, true);
            else
                File.Delete(p.FileSystemInfo.FullName);
            e.Refresh();
            e.SelectItem(dest);
        }

        /// <summary>
        /// Asks for a new sequence file name, starting in the selected directory or in the selected
        /// file's directory, then creates that file.
        /// </summary>
        private void NewSequenceFile_Click(System.Object sender, RoutedEventArgs e)
        {
            Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = explorer.explorer_main.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
            if (p == null || p.FileSystemInfo == null)
                return;
            string name = "";
            if ((File.GetAttributes(p.FileSystemInfo.FullName) & FileAttributes.Directory) == FileAttributes.Directory)
                name = p.FileSystemInfo.FullName;
            else
                name = Path.GetDirectoryName(p.FileSystemInfo.FullName);

            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.InitialDirectory = name;
            dlg.FileName = "Sequence"; // Default file name
            dlg.DefaultExt = ".sqt"; // Default file extension
            dlg.Filter = Properties.Resources.SequenceFile+"|*.sqt";

            // Show save file dialog box
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
                NewFile(dlg.FileName);

        }

        /// <summary>
        /// Context menu for the external explorer. It is built only for .sqt files and holds a
        /// single delete entry.
        /// </summary>
        private void ExplorerExternMouseRightButtonDown(object sender, MouseEventArgs e)
        {
            explorer.explorer_extern.tree_view.ContextMenu = null; 

            var treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.IsSelected = true;
                e.Handled = true;
                Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = explorer.explorer_extern.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
                if (p != null && p.FileSystemInfo != null && (File.GetAttributes(p.FileSystemInfo.FullName) & FileAttributes.Directory) != FileAttributes.Directory && p.FileSystemInfo.Extension.ToLower() == ".sqt")
                {
                    explorer.explorer_extern.tree_view.ContextMenu = new System.Windows.Controls.ContextMenu();


                    // item delete script
                    MenuItem itemMenuDeleteScript = new MenuItem();
                    itemMenuDeleteScript.Header = Properties.Resources.ItemMenuDeleteScript;
                    itemMenuDeleteScript.Click += DeleteFileExplorerExtern_Click;
                    // For .sqt entries the header becomes the sequence-delete text instead of the
                    // script-delete text.
                    if (p.FileSystemInfo.Extension.ToLower() == ".sqt")
                    {
                        itemMenuDeleteScript.Header = Properties.Resources.ItemMenuDeleteSequence;
                    }
                    // This delete path calls DeleteFileExplorer without confirmation, and unlike
                    // the main-tree delete it does not reset the editor.
                    explorer.explorer_extern.tree_view.ContextMenu.Items.Add(itemMenuDeleteScript);
                }
            }

        }

        private void DeleteFileExplorerExtern_Click(object sender, RoutedEventArgs e)
        {
            DeleteFileExplorer(explorer.explorer_extern);
        }

        /// <summary>
        /// Shared Delete-key handling for both trees. Only .sqt files are deleted, and always after
        /// a confirmation box; directories are ignored.
        /// </summary>
        private void Explorer_KeyUp(User_Controls.UserControlTreeViewWindowExplorer ex, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Delete)//remove
            {
                Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p = ex.tree_view.SelectedItem as Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo;
                if (p != null && p.FileSystemInfo != null && (File.GetAttributes(p.FileSystemInfo.FullName) & FileAttributes.Directory) != FileAttributes.Directory && p.FileSystemInfo.Extension.ToLower() == ".sqt")
                {
                    this.DeleteFileExplorer(ex,true);
                }
            }
        }
        private void ExplorerMain_KeyUp(object sender, KeyEventArgs e) {
            this.Explorer_KeyUp(this.explorer.explorer_main,e);
        }
        private void ExplorerExtern_KeyUp(object sender, KeyEventArgs e) {
            this.Explorer_KeyUp(this.explorer.explorer_extern, e);
        }
        #endregion
        /// <summary>
        /// Opens a .sqt file when the user selects it in the main explorer; directories and other
        /// extensions are ignored.
        /// </summary>
        private void SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo p =(Electre_Terra.ShellClasses.FilterExtFileSystemObjectInfo) e.NewValue;
            if (p == null)
                return;
            // A file that vanished since the tree was built clears the current path and shows a
            // message instead of opening.
            if (!p.FileSystemInfo.Attributes.HasFlag(FileAttributes.Directory) && p.FileSystemInfo.Extension.ToLower() == ".sqt")
            {
                try
                {
                    if (!File.Exists(p.FileSystemInfo.FullName))
                    {
                        SequenceFilePath = "";
                        MessageBox.Show(Properties.Resources.FileNotExist);
                        return;
                    }
                    // While m_load_file is false, a selection made by the code itself does not
                    // reopen the file.
                    if (m_load_file)
                    {
                        MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                        if (window != null)
                            window.OpenSqt(p.FileSystemInfo.FullName);
                    }
                }
                catch (Exception ex)
                {
                    // Any error while opening also clears SequenceFilePath, so the title no longer
                    // names a file that failed to open.
                    SequenceFilePath = "";
                    MessageBox.Show(Properties.Resources.CannotOpenFile + " " + ex.Message);
                }
            }
        }
        #endregion


        ////////////   Tab page 2D for view ///////////////

        public void ResetSequence()
        {
            if (m_device != null)
                m_device.Dispose();
            m_device = new TerraDeviceCli();

            OnPropertyChanged("CanAccessViewSheet");
            OnPropertyChanged("CanAccessViewGraph");
            OnPropertyChanged("CanAccessViewRollAlong");
        }

        /// <summary>
        /// Maps tab indices to tabs: 0 creation, 1 configuration, 2 graph, 3 roll-along, 4 view
        /// sheet. Other indices are ignored.
        /// </summary>
        private void tabcontrol1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (tabcontrol1.SelectedIndex)
            {
                case 0:
                    LoadFrame(ETabCreation.tabCreation2D);
                    break;
                case 1:
                    LoadFrame(ETabCreation.tabConfiguration2D);
                    break;
                case 2:
                    LoadFrame(ETabCreation.tabGraph2D);
                    break;
                case 3:
                    LoadFrame(ETabCreation.tabRollAlong);
                    break;
                case 4:
                    LoadFrame(ETabCreation.tabViewSheet2D);
                    break;
            }
        }

        /// <summary>
        /// Copies the grid parameters and electrodes from the creation page into the device grid.
        /// LoadFrame calls it after TabCreation has been set, so it runs whenever the new tab is
        /// not the creation tab.
        /// </summary>
        private void ActualizeGridSequence()
        {
            if (TabCreation == ETabCreation.tabCreation2D)
                return;
            if (frame_page_creation.Content == null)
                return;
            // The as-cast avoids an exception if the creation frame holds something else.
            PageTabCreation2D page = frame_page_creation.Content as PageTabCreation2D;
            if (page == null)
                return;
            // The grid is read, changed and assigned back to m_device.Grid, so the device receives
            // the edited grid.
            GridCLI gc = m_device.Grid;
            gc.TypeOfMeasurement = page.TypeOfMeasurement;

            gc.SpacingX = page.XGridSpacing;
            gc.SpacingY = page.YGridSpacing;
            gc.SpacingZ = page.ZGridSpacing;

            gc.OffsetX = page.XGridOffset;
            gc.OffsetY = page.YGridOffset;
            gc.OffsetZ = page.ZGridOffset;

            gc.SizeX = page.XGridSize;
            gc.SizeY = page.YGridSize;
            gc.SizeZ = page.ZGridSize;

            // Electrodes are filled after spacing, offset and size are set; the grid then reports
            // whether it generated them itself.
            gc.fillElectrodes(page.ItemsElectrodes);
            ElectrodeGeneratedAutomatically = gc.ElectrodeGeneratedAutomatically;
            m_device.Grid = gc;

            // UpdateGUI marks the configuration tab dirty and refreshes the statistics, which
            // change with the grid.
            UpdateGUI();
        }
        /// <summary>
        /// Marks the configuration tab for re-initialisation on its next visit and re-announces the
        /// sequence-type and statistics bindings.
        /// </summary>
        public void UpdateGUI()
        {
            NeedUpdateConfig = true;
            OnPropertyChanged("IsSyscal");
            OnPropertyChanged("EnabledIsSyscal");
            OnPropertyChanged("EstimatedAcquisitionTime");
            OnPropertyChanged("EstimatedAcquisitionTimeStr");
            OnPropertyChanged("MaxInvestigationDepthOnX");
            OnPropertyChanged("MaxInvestigationDepthOnYOrZ");
            OnPropertyChanged("Level");
            OnPropertyChanged("Quadripole");
            OnPropertyChanged("Injection");
            OnPropertyChanged("ChannelUsed");
        }

        /// <summary>
        /// Switches the creation page to manual grid mode and refreshes it; used after loading a
        /// file. Does nothing if the creation page was never created.
        /// </summary>
        public void UpdateTabCreationGUI()
        {
            if (frame_page_creation.Content == null)
                return;
            ((PageTabCreation2D)frame_page_creation.Content).ModeGrid = EModeGrid.Manual;
            ((PageTabCreation2D)frame_page_creation.Content).UpdateGUI();
        }

        /// <summary>
        /// Shows a tab and creates its page on the first visit. Later visits refresh the page
        /// according to the dirty flags.
        /// </summary>
        internal void LoadFrame(  ETabCreation tabCreation)
        {
            // Asking for the tab already loaded does nothing, which also stops repeated
            // SelectionChanged events from reloading it.
            if (TabCreation == tabCreation)
                return;
            // While a thread runs, the tab switch is replaced by a ChangeTab cancellation that
            // remembers the requested tab, and TabCreation keeps its old value.
            if (ThreadIsBusy())
            {
                FinishAllThread(ECancelThreadAction.ChangeTab,  tabCreation);
                return;
            }

            // TabCreation must be set before ActualizeGridSequence, because that method skips the
            // grid copy when the new tab is the creation tab.
            TabCreation = tabCreation;
            ActualizeGridSequence();

            switch (tabCreation)
            {
                case ETabCreation.tabCreation2D:
                    if (frame_page_creation != null && frame_page_creation.Content == null)
                    {
                        PageTabCreation2D page_creation = new PageTabCreation2D(this);
                        frame_page_creation.Content = page_creation;
                    }
                    break;
                case ETabCreation.tabViewSheet2D:
                    if (FramePageViewSheet.Content == null)
                    {
                        PageTabViewSheet2D page_view_sheet = new PageTabViewSheet2D(this);
                        FramePageViewSheet.Content = page_view_sheet;
                    }
                    else if (NeedUpdateViewSheet)
                    {
                        ((PageTabViewSheet2D)FramePageViewSheet.Content).UpdateList();
                    }

                    break;
                case ETabCreation.tabConfiguration2D:
                    if (FramePageConfig.Content == null)
                    {
                        // A newly built configuration page starts from the current grid, so any
                        // pending grid-recreated signal is discarded.
                        ElectrodeGridRecreated = false;
                        PageTabConfiguration2D page_configuration = new PageTabConfiguration2D(this);
                        FramePageConfig.Content = page_configuration;
                    }
                    else
                    {
                        PageTabConfiguration2D page_configuration = (PageTabConfiguration2D)FramePageConfig.Content;
                        if (NeedUpdateConfig)
                        {
                            // Init runs once after each UpdateGUI, and the flag is cleared so
                            // repeated visits do not re-initialise.
                            page_configuration.Init();
                            NeedUpdateConfig = false;
                        }

                        // When FillElArrayCombobox returns true, the selected electrode array is
                        // reset to the page's default.
                        if (page_configuration.FillElArrayCombobox())
                            page_configuration.ElArray = page_configuration.GetDefaultElArray();

                        // A rebuilt electrode grid makes the old depth, grid and preset stale, so
                        // all three are recomputed once and the flag is cleared.
                        if (ElectrodeGridRecreated)
                        {
                            page_configuration.UpdateDepthMax();
                            page_configuration.AutoFillGrid();
                            page_configuration.ResetPreset();
                            ElectrodeGridRecreated = false;
                        }
                        // These two notifications are raised on every return to the configuration
                        // tab.
                        page_configuration.OnPropertyChanged("IsEnabledHighResolution");
                        page_configuration.OnPropertyChanged("HighResolution");
                    }
                    break;
                case ETabCreation.tabGraph2D:
                    {
                        InitOrUpdateGraphPage();
                    }
                    break;
                case ETabCreation.tabRollAlong:
                    try
                    {
                        InitOrUpdateRollAlongPage();
                    }
                    catch (Exception ex)
                    {
                        LoggerWpf.LoggerUI.Instance.Add(ESystemLog.Page2D, "Load frame tab roll along : " + ex.Message, SeverityLogger.Error);
                    }
                    break;
            }
            ((MainWindow)(System.Windows.Application.Current.MainWindow)).OnPropertyChanged("VisibilityItemMenuExportRollAlongToSqz");
        }

        /// <summary>
        /// Creates the roll-along page on the first visit. Later visits reset it or refresh its
        /// data, depending on the flags.
        /// </summary>
        private void InitOrUpdateRollAlongPage()
        {
            if (FramePageGraphRollAlong.Content == null)
            {
                PageTabRollAlong page_GraphRollAlong = new PageTabRollAlong(this);
                FramePageGraphRollAlong.Content = page_GraphRollAlong;
            }
            else
            {
                PageTabRollAlong page_GraphRollAlong = (PageTabRollAlong)FramePageGraphRollAlong.Content;
                // A pending reset takes priority and returns at once. NeedUpdateGraphRollAlong
                // stays set for a later visit.
                if (ResetTabRollAlong) {
                    page_GraphRollAlong.Reset();
                    ResetTabRollAlong = false;
                    return;
                }

                if (NeedUpdateGraphRollAlong)
                {
                    // Point size shrinks as electrodes increase: under 128 gives 5, 128 to 255
                    // gives 3, and 256 or more gives 2. For example, 200 electrodes give size 3.
                    if (m_device.Grid.NbElectrodes < 128)
                        page_GraphRollAlong.SizePoint = 5;
                    else if (m_device.Grid.NbElectrodes >= 128 && m_device.Grid.NbElectrodes < 256)
                        page_GraphRollAlong.SizePoint = 3;
                    else
                        page_GraphRollAlong.SizePoint = 2;

                    page_GraphRollAlong.UpdateDataGraph();
                    NeedUpdateGraphRollAlong = false; 
                }
            }
        }

        /// <summary>
        /// Same create-or-refresh logic for the 2D graph tab, with the same electrode thresholds
        /// for point size. It is public, so it can be called outside a tab switch.
        /// </summary>
        public void InitOrUpdateGraphPage()
        {
            if (FramePageGraph.Content == null)
            {
                PageTabGraph2D page_graph = new PageTabGraph2D(this);
                FramePageGraph.Content = page_graph;
            }
            else
            {
                if (NeedUpdateGraph)
                {
                    PageTabGraph2D page_graph = (PageTabGraph2D)FramePageGraph.Content;
                    if (m_device.Grid.NbElectrodes < 128)
                        page_graph.Graph.SizePoint = 5;
                    else if (m_device.Grid.NbElectrodes >= 128 && m_device.Grid.NbElectrodes < 256)
                        page_graph.Graph.SizePoint = 3;
                    else
                        page_graph.Graph.SizePoint = 2;

                    page_graph.Graph.UpdateDataGraph();
                    // The flag is cleared only after the data was redrawn, so an exception in
                    // UpdateDataGraph leaves it set for the next visit.
                    NeedUpdateGraph = false;
                }
            }
        }

        /// <summary>
        /// After the Syscal/Elrec toggle, the bindings are refreshed. The configuration page is
        /// told only when it is the current tab and already loaded.
        /// </summary>
        private void ToogleSyscalElrec_Toggled(object sender, RoutedEventArgs e)
        {
            OnPropertyChanged("IsSyscal");
            OnPropertyChanged("EnabledIsSyscal");
            if (TabCreation!=ETabCreation.tabConfiguration2D || FramePageConfig==null||FramePageConfig.Content==null)
                return;
            (this.FramePageConfig.Content as PageTabConfiguration2D)?.ChangeSyscalElrec();

        }
        /// <summary>
        /// Callback handed to the device during text import to show errors. Parameters are used
        /// only when enough are given: BadFileExtension needs two strings and
        /// FailedImportTxtSequence one; otherwise the plain message is shown.
        /// </summary>
        void ShowMessage(EErrorCli error,List<string> txt)
        {
            string msg = "";
            switch(error)
            {
                case EErrorCli.BadFileExtension:
                    if (txt.Count >= 2)
                        msg = String.Format(Properties.Resources.ErrorBadFileExtWithParam, txt[0], txt[1]);
                    else
                        msg = Properties.Resources.ErrorBadFileExt;
                    break;
                case EErrorCli.FailedImportTxtSequence:
                    if (txt.Count >= 1)
                        msg = String.Format(Properties.Resources.FailedImportTxtSeqWithParam, txt[0]);
                    else
                        msg = Properties.Resources.FailedImportTxtSeq;
                    break;
                default:
                    msg = Properties.Resources.Error;
                    break;
            }
            MessageBox.Show(msg);
        }
        /// <summary>
        /// Saves the device sequence to the given file. A missing device or empty name throws
        /// before any work, so callers such as NewFile must catch.
        /// </summary>
        public void SaveSqt(string filename,bool messageSaved=true)
        {
            if(m_device==null)
            {
                throw new Exception("Not initialized");
            }
            if(filename.Length==0)
            {
                throw new Exception("Filename is empty");
            }
            SqtCli sqt = new SqtCli();

            try
            {
                // A false result only shows a message; the path and explorer selection below are
                // still updated.
                bool saved = m_device.SaveFile(filename);
                if (saved && messageSaved)
                {
                    MessageBox.Show(Properties.Resources.MessageFileSaved + " (" + filename + ")");
                }
                if (!saved)
                {
                    MessageBox.Show(Properties.Resources.MessageFileNotSaved);
                }

                SequenceFilePath = filename;
                // The explorer selection is changed with m_load_file off, so selecting the
                // just-saved file does not trigger a reopen.
                m_load_file = false;
                explorer.explorer_main.Refresh();

                explorer.explorer_main.SelectItem(filename);
                m_load_file = true;
            }
            catch (Exception ex)
            {
                // Save exceptions are logged and shown to the user, not rethrown.
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqt file not save : " + ex.Message, SeverityLogger.Error);
                MessageBox.Show(Properties.Resources.MessageFileNotSaved + " (" + ex.Message + ")");
            }
        }
        /// <summary>
        /// Loads a sequence from an already-read SqtCli object, with filename used for the path,
        /// workspace and explorer selection.
        /// </summary>
        public void OpenSqt(SqtCli sqt,string filename)
        {
            // If a thread is busy, only the file name is kept with the OpenSqt cancellation; the
            // SqtCli object passed in is not stored.
            if (ThreadIsBusy()) { FinishAllThread(ECancelThreadAction.OpenSqt, filename); return; }

            // Every tab is marked dirty so each one rebuilds from the new sequence on its next
            // visit.
            NeedUpdateViewSheet = true;
            NeedUpdateCreate = true;
            NeedUpdateGraph = true;
            NeedUpdateGraphRollAlong = true;
            NeedUpdateGraphColorPageConfig = true;


            Workspace = Path.GetDirectoryName(filename) ?? "";
            OpeningFile = true;
            // The file check happens before the try, so a missing file throws to the caller after
            // Workspace and OpeningFile have already changed.
            if (!File.Exists(filename))
                throw new FileNotFoundException(filename);

            SequenceFilePath = filename;
            try
            {
                m_load_file = false;
                explorer.explorer_main.SelectItem(filename);
                m_load_file = true;

                // A new device is created before loading, so nothing from the previous sequence
                // remains.
                this.ResetSequence();
                
                m_device.LoadSqt(sqt);
                // Selecting index 0 shows the creation tab; its SelectionChanged handler then runs
                // LoadFrame.
                tabcontrol1.SelectedIndex = 0;
                this.UpdateGUI();
                this.UpdateTabCreationGUI();
                // The shared graph data is rebuilt from the new quadripoles and electrodes.
                GraphData.Instance.FillPoints(m_device.Quadripoles,m_device.Grid.ListElectrodes,m_device.Grid.TypeOfMeasurement, null);
            }
            catch (Exception ex) {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqt file not open : " + ex.Message, SeverityLogger.Error);
                MessageBox.Show(Properties.Resources.MessageFileNotOpen + " (" + ex.Message + ")");
            }
        }
        /// <summary>
        /// Same sequence as the other overload, except that the device reads the file from disk
        /// with OpenFile.
        /// </summary>
        public void OpenSqt(string filename)
        {
            if (ThreadIsBusy()) {
                FinishAllThread(ECancelThreadAction.OpenSqt, filename);
                return;
            }

            NeedUpdateViewSheet = true;
            NeedUpdateCreate = true;
            NeedUpdateGraph = true;
            NeedUpdateGraphRollAlong = true;
            NeedUpdateGraphColorPageConfig = true;


            Workspace = Path.GetDirectoryName(filename) ?? "";
            OpeningFile = true;
            if (!File.Exists(filename))
                throw new FileNotFoundException(filename);

            SequenceFilePath = filename;
            try
            {
                m_load_file = false;
                explorer.explorer_main.SelectItem(filename);
                m_load_file = true;

                this.ResetSequence();
                
                m_device.OpenFile(filename);
                tabcontrol1.SelectedIndex = 0;
                this.UpdateGUI();
                this.UpdateTabCreationGUI();
                GraphData.Instance.FillPoints(m_device.Quadripoles,m_device.Grid.ListElectrodes,m_device.Grid.TypeOfMeasurement, null);
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqt file not open : " + ex.Message, SeverityLogger.Error);
                MessageBox.Show(Properties.Resources.MessageFileNotOpen + " (" + ex.Message + ")");
            }

        }

        /// <summary>
        /// Starts a new sequence. An empty filename gives an unnamed, unsaved sequence and leaves
        /// Workspace unchanged.
        /// </summary>
        public void NewFile(string filename)
        {
            if (ThreadIsBusy())
            {
                FinishAllThread(ECancelThreadAction.NewFile,filename);
                return;
            }

            NeedUpdateViewSheet = true;
            NeedUpdateCreate = true;
            NeedUpdateGraph = true;
            NeedUpdateGraphRollAlong = true;

            SequenceFilePath = filename;
            if (filename != "")
                Workspace = Path.GetDirectoryName(filename) ?? "";

            // The device is reset and the creation tab selected before the grid is built, so
            // CreateGrid works on the fresh device.
            this.ResetSequence();
            tabcontrol1.SelectedIndex = 0;
            this.UpdateGUI();

            // The creation frame is expected to hold its page already; initView creates it in the
            // constructor.
            PageTabCreation2D page_create = (PageTabCreation2D)frame_page_creation.Content;
            page_create.UpdateGUI();
            page_create.CreateGrid();

            if (filename != "")
            {
                try
                {
                    // The new file is written right away without a confirmation box; save failures
                    // are only logged.
                    SaveSqt(filename,false);
                }
                catch (Exception e)
                {
                    LoggerUI.Instance.Add(ESystemLog.Page2D, "Fail SaveSqt("+filename+") : "+e.Message, SeverityLogger.Error);
                }
                if (System.IO.Path.GetDirectoryName(filename) != Path.GetTempPath())
                {
                    explorer.explorer_main.Refresh();
                    explorer.explorer_main.SelectItem(filename);
                }
                explorer.explorer_main.SelectItem("");
            }
        }

        /// <summary>
        /// Imports a text sequence, saves it as .sqt, then reopens the .sqt through the main
        /// window.
        /// </summary>
        public void ImportFromTxt(string filename)
        {
            // Workspace is set before the existence check, so a missing file still changes it
            // before the FileNotFoundException.
            Workspace = Path.GetDirectoryName(filename) ?? ""; 
            
            if (!File.Exists(filename))
                throw new FileNotFoundException(filename);

            NeedUpdateViewSheet = true;
            NeedUpdateCreate = true;
            NeedUpdateGraph = true;
            NeedUpdateGraphRollAlong = true;

            ((MainWindow)System.Windows.Application.Current.MainWindow).LastPathOpenedFile = filename;

            try
            {
                this.ResetSequence();

                ShowMessageCallback showMessage = new ShowMessageCallback(ShowMessage);
                // Import errors reach the user through ShowMessage, which the device calls with an
                // error code and parameters.
                m_device.ImportFromTxtFile(filename, showMessage);
                string outputFilename = filename;

                // The output keeps the path and swaps the extension, e.g. C:\d\seq.txt gives
                // C:\d\seq.sqt.
                outputFilename = System.IO.Path.ChangeExtension(outputFilename, ".sqt");

                // If that .sqt already exists, the user is warned and asked for another name
                // instead of the file being overwritten silently.
                if (File.Exists(outputFilename))
                {
                    MessageBox.Show(Properties.Resources.MessageFileAlreadyExist, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Configure save file dialog box
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                    dlg.DefaultExt = ".sqt"; // Default file extension
                    dlg.Filter = Electre_Terra.Properties.Resources.SequenceFile + "|*.sqt";
                    dlg.FileName = System.IO.Path.GetFileNameWithoutExtension(outputFilename);
                    // Show save file dialog box
                    bool? result = dlg.ShowDialog();

                    // Process save file dialog box results
                    if (result == false)
                    {
                        MessageBox.Show(Properties.Resources.MessageFileNotOpen, Properties.Resources.MessageAbandonment, MessageBoxButton.OK, MessageBoxImage.Stop);
                        this.NewFile("");
                        return;
                    }
                    // Save document
                    string fileName = dlg.FileName;
                    outputFilename = fileName;
                }

                // The imported sequence is written before it is opened; a failed write stops here
                // with a message.
                if (!m_device.SaveFile(outputFilename))
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, "Fail saved file to SQT", SeverityLogger.Error);
                    MessageBox.Show(Properties.Resources.MessageFileNotOpen + " (" + Properties.Resources.MessageFileNotSaved + ")", Properties.Resources.MessageFailed, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                explorer.explorer_main.Refresh();
                MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                if (window != null)
                {
                    // Reopening the saved .sqt through the main window runs the same open path as
                    // a file chosen by the user.
                    window.OpenSqt(outputFilename);
                }
                else
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqt file not open", SeverityLogger.Error);
                    MessageBox.Show(Properties.Resources.MessageFileNotOpen, Properties.Resources.MessageFailed, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqt file not open : "+ex.Message, SeverityLogger.Error);
                MessageBox.Show(Properties.Resources.MessageFileNotOpen + " ("+ex.Message+")", Properties.Resources.MessageFailed, MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Exports the sequence as text. A missing device or empty name throws before the try.
        /// </summary>
        public void ExportToTxt(string filename, bool messageExported=true)
        {
            if (m_device==null)
            {
                throw new Exception("Not initialized");
            }
            if (filename.Length == 0)
            {
                throw new Exception("Filename is empty");
            }

            try
            {
                // The extension is always forced to .txt, e.g. out.sqt becomes out.txt.
                filename = System.IO.Path.ChangeExtension(filename, ".txt");
                bool saved = m_device.ExportToTxtFile(filename);
                if (saved&&messageExported)
                {
                    MessageBox.Show(Properties.Resources.MessageFileSaved + " ("+filename+")", "", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                if (!saved)
                {
                    MessageBox.Show(Properties.Resources.MessageFileNotSaved, Properties.Resources.MessageFailed, MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Txt file not exported : "+ ex.Message, SeverityLogger.Error);
                MessageBox.Show(Properties.Resources.MessageFileNotSaved + " ("+ex.Message+")", Properties.Resources.MessageFailed, MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        #region Drag n Drop
        

        /// <summary>
        /// Rejects a drag unless it carries files and every file ends in .sqt, ignoring case. A
        /// single other file rejects the whole drop.
        /// </summary>
        private void Page_DragOver(object sender, DragEventArgs e)
        {
            bool droppedDataIsValid = true;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] files = e.Data.GetData(DataFormats.FileDrop, true) as string[];//handles multiple files dragged in
                // When the file list cannot be read, the handler returns without marking the drag
                // as rejected.
                if (files == null)
                    return;
                foreach (string file in files)
                {
                    if (System.IO.Path.GetExtension(file).ToUpperInvariant() != ".SQT")
                    {
                        droppedDataIsValid = false;
                        break;
                    }
                }
            }
            else
                droppedDataIsValid = false;

            if (!droppedDataIsValid)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Only the first dropped file is opened, through the main window; any further files are
        /// ignored.
        /// </summary>
        private void Page_Drop(object sender, DragEventArgs e)
        {
            LoggerUI.Instance.Add(ESystemLog.Page2D, "Drop file", SeverityLogger.Debug);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (files.Length != 0)
                {
                    MainWindow window = System.Windows.Application.Current.MainWindow as MainWindow;
                    if (window != null)
                    {
                        window.OpenSqt(files[0]);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// On load, the main explorer is moved to the folder of the last opened file, or to that
        /// path itself if it is a directory.
        /// </summary>
        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            MainWindow window = (MainWindow)System.Windows.Application.Current.MainWindow;
            if (window == null)
                return;

            string lastpath = window.LastPathOpenedFile;
            if (lastpath != "" || lastpath.Contains(Path.GetTempPath()))
            {
                try
                {
                    // GetAttributes throws when the path no longer exists; the catch logs it and
                    // the explorer stays where it was.
                    FileAttributes attr = System.IO.File.GetAttributes(lastpath);
                    string s = lastpath;
                    if (!attr.HasFlag(System.IO.FileAttributes.Directory))
                        s = System.IO.Path.GetDirectoryName(lastpath)??"";
                    if (s != "")
                    {
                        // The guard is turned off while selecting, so moving to the folder cannot
                        // open a file.
                        m_load_file = false;
                        explorer.explorer_main.SelectItem(s);
                        m_load_file = true;
                    }
                }
                catch (Exception ex) {
                    LoggerUI.Instance.Add(ESystemLog.Page2D, "Open explorer on last folder opened : "+ex.Message, SeverityLogger.Error);
                }
            }
        }

        /// <summary>
        /// Exports the roll-along result to .sqz files; only possible while the roll-along tab is
        /// current and loaded.
        /// </summary>
        public void ExportRollAlongToSqz(string filename) {
            if (TabCreation != ETabCreation.tabRollAlong)
                return;

            if (FramePageGraphRollAlong == null || FramePageGraphRollAlong.Content == null)
                return;

            PageTabRollAlong page = FramePageGraphRollAlong.Content as PageTabRollAlong;
            if (page != null)
            {

                if (page.PageParent == null)
                    return;
                // Without a computed roll-along there is nothing to write, so an error box is
                // shown.
                if (page.PageParent.m_device.RollAlong == null)
                {
                    MessageBox.Show(Properties.Resources.RollAlongNotCreated, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                string newFilenameSqz;
                // Any other extension is replaced, e.g. run.dat becomes run.sqz, while run.SQZ is
                // kept as is.
                if (Path.GetExtension(filename).ToLower() != ".sqz")
                    newFilenameSqz = Path.ChangeExtension(filename, ".sqz");
                else
                    newFilenameSqz = filename;
                // With both roll counts at zero, the device's single RollAlong sequence is written
                // to one file on the UI thread.
                if (page.NbRollAlongX == 0 && page.NbRollAlongYOrZ == 0)
                {
                    SqzCli sqz = new SqzCli();
                    try
                    {
                        sqz.Write(newFilenameSqz, page.PageParent.m_device.Config, page.PageParent.m_device.RollAlong);
                        MessageBox.Show(Properties.Resources.MessageFileSaved + " (" + newFilenameSqz + ")");

                    }
                    catch (Exception e)
                    {
                        LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqz file not save : " + e.Message, SeverityLogger.Error);
                        MessageBox.Show(Properties.Resources.MessageFileNotSaved + " (" + e.Message + ")");
                    }
                }
                else {
                    // With several rolls, files are numbered from 1 after the base name, e.g.
                    // C:\out\run.sqz gives run1.sqz, run2.sqz and so on in the same folder.
                    string baseFilenameRoll = Path.Combine(Path.GetDirectoryName(newFilenameSqz)??"",Path.GetFileNameWithoutExtension(newFilenameSqz)??"Seq~");
                    string ext = Path.GetExtension(newFilenameSqz)??".sqz";
                    // Both message strings are captured by the two lambdas: the worker appends to
                    // them, and the completion action reads them afterwards.
                    string messageError = "";
                    string messageOk = "";
                    List<SequenceCLI> rollsAlongs = page.AllRollAlong;
                    ConfigSyscalTerraCLI config = page.PageParent.m_device.Config;

                    WindowService windowService = new WindowService();
                    ProgressViewModel viewModel = new ProgressViewModel(windowService);
                    // After the work ends, successes and failures are logged separately and shown
                    // together in one box, successes first.
                    viewModel.CompletedAction = (e) =>
                    {
                        if (messageError != "" || messageOk != "")
                        {
                            if (messageError != "")
                                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqz file not save : \n" + messageError, SeverityLogger.Error);
                            if (messageOk != "")
                                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Sqz file save : \n" + messageOk, SeverityLogger.Info);
                            string msg = "";
                            if (messageOk != "")
                                msg += messageOk;
                            if (messageError != "")
                            {
                                if (msg != "") msg += "\n\n";
                                msg += messageError;
                            }
                            if(msg!=null)MessageBox.Show(msg);
                        }
                    };
                    // Runs in the progress window's background work. Each sequence is written in
                    // order, and a failed file is recorded without stopping the remaining ones.
                    viewModel.DoWorkAction = (e) =>
                    {
                        try
                        {
                            for (int i = 0; i < rollsAlongs.Count; i++)
                            {
                                // Cancellation is checked before each file, so the file being
                                // written always finishes and only later files are skipped.
                                if (viewModel.CancellationPending)
                                {
                                    e.Cancel = true;
                                    break;
                                }

                                SequenceCLI seq = rollsAlongs[i];
                                SqzCli sqz = new SqzCli();
                                string filenameSqz = baseFilenameRoll + (i + 1) + ext;
                                try
                                {
                                    
                                    sqz.Write(filenameSqz, config, seq);
                                    if (messageOk != "") messageOk += "\n";
                                    messageOk += Properties.Resources.MessageFileSaved + " (" + filenameSqz + ")";
                                }
                                catch (Exception ex)
                                {
                                    if (messageError != "") messageError += "\n";
                                    messageError += Properties.Resources.MessageFileNotSaved + " (" + ex.Message + ")";
                                }

                                // Progress is the share of files done, rounded up. For example,
                                // with 3 sequences it reports 34, 67 and 100.
                                double ratio = (double)(i + 1) / rollsAlongs.Count * 100;
                                viewModel.ReportProgress((int)Math.Ceiling(ratio));
                            }

                        }
                        catch (Exception ex)
                        {
                            // Reached only for errors outside the per-file try, such as reading
                            // the sequence list; the message is appended without a separating
                            // newline.
                            messageError += Properties.Resources.MessageFileNotSaved + " (" + ex.Message + ")";
                        }
                    };
                    // The progress window is shown modally by its type name and runs DoWorkAction,
                    // then CompletedAction.
                    windowService.ShowDialog(viewModel, "Electre_Terra.Windows.WindowProgressBar");
                }
            }
        }
    }
}
