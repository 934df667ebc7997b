/*
 * Hosts the main window: it restores preferences from the current-user registry, checks the
 * licence key and parses command-line switches, then loads a page into frame_page. The 2D and 3D
 * pages share one Page2D.xaml host. File-menu actions branch on the Page field: sequence work
 * (.sqt, .txt, .sqz) goes to the IPageSequence content, and script work (.scr) goes to
 * PageMonitoring. IsFileSaved and last_selected_index_menu decide when the user is asked to save.
 * Navigation runs SelectionChanged, then AskSaveFile, then the busy-thread check, then
 * NavigationMenuListBoxSelectionChanged, LoadFrame and UpdateMenuItemVisibility. A WinForms timer
 * moves native log entries into LoggerUI, and preferences are written back when the window has
 * closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using Wrapper;
using LoggerWpf;
using Electre_Terra.Windows;
using CLI;
using Electre_Terra.ViewModel;
using System.Windows.Threading;
using Utils;
using System.Globalization;
using System.Threading;
using ControlzEx.Theming;
using ElectreTerraSequencer.Services.Enums.ComSyscalPro;
using System.Runtime.CompilerServices;
using ThinkSharp.FeatureTouring.Navigation;
using System.Drawing.Text;
using ThinkSharp.FeatureTouring;
using ThinkSharp.FeatureTouring.Models;
using System.Drawing;
using ThinkSharp.FeatureTouring.Logging;

namespace Electre_Terra
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow, INotifyPropertyChanged
    {

        /// <summary>
        /// Member names are also the culture names that setLanguage passes to CultureInfo. The
        /// numeric values (en = 0, fr = 1) are what the registry stores under lang, so renaming or
        /// reordering members changes both the culture and how saved settings read back.
        /// </summary>
        internal enum ELang
        {
            en,
            fr
        };

        /// <summary>
        /// Light and Dark are passed by name to ThemeManager as base colours, while Windows
        /// switches to app-mode sync instead. The integer value (Light 0, Dark 1, Windows 2) is
        /// what WriteRegistry stores as theme.
        /// </summary>
        internal enum ETheme
        {
            Light,
            Dark,
            Windows
        };

        /// <summary>
        /// Tells which content frame_page holds. Many methods return early unless it is page2D or
        /// page3D, and GetIndexFromPage maps each value except pageEmpty to a navigation list
        /// index.
        /// </summary>
        internal enum EPage
        {
            pageEmpty,
            page2D,
            page3D,
            pageMonitoring
        };

        /// <summary>
        /// Positions in NavigationMenuListBox, which must match the XAML item order. Index 0 is the
        /// entry that toggles the menu labels and is not a page; 1 to 3 are the pages.
        /// </summary>
        const int m_index_menu = 0;
        const int m_index_page_2d = 1;
        const int m_index_page_3d = 2;
        const int m_index_page_monitoring = 3;

        /// <summary>
        /// Defaults kept when ReadRegistry finds no stored preference; both are written back by
        /// WriteRegistry on close.
        /// </summary>
        internal ELang m_language = ELang.en;
        internal ETheme m_theme = ETheme.Light;

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Defaults to the caller's member name, but most callers pass a name explicitly because
        /// they announce other properties, such as the visibility getters.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Global command to open help doc
        /// </summary>
        public ICommand HelpCommand { get; }
        /// <summary>
        /// Both commands are built in the constructor as RelayCommands over ExportRollAlongToSqz
        /// and UploadSqzToSyscal, so menus can bind to them.
        /// </summary>
        public ICommand ExportRollAlongToSqzCommand { get; }
        public ICommand UploadSqzToSyscalCommand { get; }

        //Encapsulation element in Page 2d & 3d
        private IPageSequence? PageSequence 
        { 
            // Gives the frame content as IPageSequence only while a 2D or 3D page is active. On
            // the monitoring or empty page, or when the cast fails, callers get null and do
            // nothing.
            get 
            { 
                if (Page == EPage.page2D || Page == EPage.page3D)
                {
                    return frame_page.Content as IPageSequence;
                }
                else
                {
                    return null;
                }
            } 
        }

        /// <summary>
        /// Page actuellement affichée dans MainWindow
        /// </summary>
        internal EPage Page { get; set; } = EPage.pageEmpty;

        /// <summary>
        /// Contient le chemin du répertoire où sont enregistrées les séquences 2d et 3d
        /// </summary>
        internal string Workspace { 
            get 
            { 
                return m_workspace; 
            }

            set
            {
                // Any value containing the temp folder path is dropped and the previous workspace
                // kept. For example, setting a folder under Path.GetTempPath() leaves m_workspace
                // unchanged.
                if (value.Contains(Path.GetTempPath()))  //contains temporary file -> no save
                    return;

                m_workspace = value;
            }
        }

        private string m_workspace = "";
        /// <summary>
        /// Est-ce que l'application est lancé en mode advanced ?
        /// mode advance si -e ou non
        /// </summary>
        internal bool IsAdvancedMode { get { return arguments.ContainsKey("e"); } }

        /// <summary>
        /// Starts as the bare resource title; the TitleWindow setter adds that title as a prefix to
        /// whatever it is given.
        /// </summary>
        private string m_title = Electre_Terra.Properties.Resources.Title;
        /// <summary>
        /// Texte de la ligne de titre de la fenêtre
        /// </summary>
        public string TitleWindow
        {
            get
            {
                return m_title;
            }

            set
            {
                // A temp-folder path is blanked first, so the title falls back to the bare title
                // instead of showing the temporary location.
                if (value.Contains(Path.GetTempPath()))  //contains temporary file -> no save
                {
                    value = "";
                }

                // With resource title T: "T - a.sqt" is kept as is, "D:/data/a.sqt" becomes "T -
                // D:/data/a.sqt", and "" becomes "T". A value that already carries the prefix
                // therefore never gets it twice.
                if (value.StartsWith(Electre_Terra.Properties.Resources.Title))
                {
                    m_title = value;
                }
                else 
                {
                    if (value != "")
                    {
                        m_title = $"{Electre_Terra.Properties.Resources.Title} - {value}";
                    }
                    else
                    {
                        m_title = Electre_Terra.Properties.Resources.Title;
                    }
                }

                OnPropertyChanged("TitleWindow");
            }
        }

        /// <summary>
        /// Cleared when a file is opened or created, and set again after a save or on navigation.
        /// AskSaveFile only prompts while it is false.
        /// </summary>
        public bool IsFileSaved { get; set; } = true;

        private bool m_enabled_menu_file = true;
        /// <summary>
        /// Bindable switch for the file menu that raises PropertyChanged on every assignment, even
        /// when the value is the same; EnabledMenuNavigation below works the same way.
        /// </summary>
        public bool EnabledMenuFile
        {
            get
            {
                return m_enabled_menu_file;
            }

            set
            {
                m_enabled_menu_file = value;
                OnPropertyChanged("EnabledMenuFile");
            }
        }

        private bool m_enabled_menu_navigation = true;
        public bool EnabledMenuNavigation
        {
            get
            {
                return m_enabled_menu_navigation;
            }

            set
            {
                m_enabled_menu_navigation = value;
                OnPropertyChanged("EnabledMenuNavigation");
            }
        }

        /// <summary>
        /// Holds a folder, never a file: the setter turns an existing file path into its folder,
        /// and the getter hides folders that no longer exist.
        /// </summary>
        private string m_last_path_opened_file = "";
        public string LastPathOpenedFile
        {
            get
            {
                // Returning "" for a vanished folder lets the open dialogs skip DefaultDirectory
                // instead of pointing at a deleted location.
                if (!Directory.Exists(m_last_path_opened_file))
                    return "";

                return m_last_path_opened_file;
            }
            set
            {
                string new_value = value;

                // Only an existing file is reduced to its folder; a folder path or a non-existent
                // path is stored unchanged. For example, an existing "D:/s/a.sqt" stores "D:/s",
                // while "D:/s" stays "D:/s".
                if (File.Exists(value))
                {
                    try
                    {
                        new_value = Path.GetDirectoryName(value) ?? "";
                    }
                    catch (Exception e)
                    {
                        // If GetDirectoryName throws, the error is logged and new_value still
                        // holds the original text, which is then stored.
                        LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail GetDirectoryName({value}) : {e.Message}", SeverityLogger.Error);
                    }
                }

                m_last_path_opened_file = new_value;
            }
        }

        public bool IsTemporaryFile
        {
            // Exact string comparison, so this is true only when the raw stored value equals
            // Path.GetTempPath() itself, not a subfolder of it.
            get { return m_last_path_opened_file == Path.GetTempPath(); }
        }

        //Menu visibility
        public Visibility VisibilityMenu2D
        {
            get
            {
                // CheckSoftKey runs again on every read. The binding only re-reads when
                // PropertyChanged is raised for this name, as the constructor and the key-dialog
                // handler do.
                if (!CheckSoftKey())
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        public Visibility VisibilityMenu3D
        {
            get
            {
                // Same key rule as VisibilityMenu2D, so both sequence menus appear or disappear
                // together.
                if (!CheckSoftKey())
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// True only when the frame holds a Page2D whose creation tab is the roll-along tab. The 3D
        /// page is hosted by the same Page2D type, so its tab counts too.
        /// </summary>
        public bool VisibilityItemMenuExportRollAlongToSqz 
        { 
            get 
            {
                if (Page != EPage.page2D && Page != EPage.page3D)
                    return false;

                if (frame_page.Content == null)
                    return false;

                Page2D? page = frame_page.Content as Page2D;
                if (page != null)
                    return page.TabCreation == Page2D.ETabCreation.tabRollAlong;

                return false;
            } 
        }
        public Visibility VisibilityItemMenuExportToSqz
        {
            get
            {  
                // Visible for the 2D and 3D entries. Monitoring, the toggle entry (0) and no
                // selection (-1) all collapse it.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityItemMenuOpenSequence
        {
            get
            {
                // Same selection table as VisibilityItemMenuExportToSqz: shown only on the 2D and
                // 3D entries.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityItemMenuNewSequence
        {
            get
            {
                // Same 2D/3D-only rule; a new sequence makes no sense on the monitoring page.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityItemMenuSaveSequence
        {
            get
            {
                // Same 2D/3D-only rule, matching the early return in SaveSqt.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityItemMenuSaveAsSequence
        {
            get
            {
                // Same 2D/3D-only rule as the plain save item.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityItemMenuImportExportTxtSeq
        {
            get
            {
                // Same 2D/3D-only rule, matching the page checks in the txt import and export
                // methods.
                Visibility v = Visibility.Visible;

                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_3d:
                        v = Visibility.Visible;
                        break;
                    case m_index_page_monitoring:
                        v = Visibility.Collapsed;
                        break;
                    default:
                        v = Visibility.Collapsed;
                        break;

                }
                return v;
            }
        }
        public Visibility VisibilityScriptMenuItem
        {
            get
            {
                // The reverse of the sequence items: visible only while the monitoring entry is
                // selected, so script commands appear only there.
                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        return Visibility.Collapsed;
                    case m_index_page_3d:
                        return Visibility.Collapsed;
                    case m_index_page_monitoring:
                        return Visibility.Visible;
                    default:
                        return Visibility.Collapsed;
                    
                }
            }
        }
        public Visibility VisibilitySeparator1
        {
            get
            {
                // Mirrors VisibilityScriptMenuItem so the separator is shown only next to the
                // script items.
                switch (NavigationMenuListBox.SelectedIndex)
                {
                    case m_index_page_2d:
                        return Visibility.Collapsed;
                    case m_index_page_3d:
                        return Visibility.Collapsed;
                    case m_index_page_monitoring:
                        return Visibility.Visible;
                    default:
                        return Visibility.Collapsed;

                }
            }
        }

        /// <summary>
        /// Index of the navigation entry handled last, -1 before the first selection. AskSaveFile
        /// uses it to know which page is being left. NavigationMenuListBoxSelectionChanged uses it
        /// to tell a real page change from the re-selection that follows a menu toggle.
        /// </summary>
        private int last_selected_index_menu = -1;

        /// <summary>
        /// WinForms timer that ticks on the UI message loop; initLogger sets its interval from
        /// delay and hooks Timer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private int delay = 250; //delay in ms

        //variables d'Electre Terra passées en paramètres de lancement
        internal Dictionary<string, string> arguments = new Dictionary<string, string>();


        public MainWindow()
        { 
            // Preferences are read and the UI culture set before InitializeComponent, so resources
            // resolved while the XAML loads already use the stored language.
            ReadRegistry();
            setLanguage(m_language);

            InitializeComponent();
            // The window is its own binding source for the title, the visibility properties and
            // the commands.
            DataContext = this;

            //GlobalCommands
            HelpCommand = new Electre_Terra.Base.RelayCommand(OpenHelp);
            ExportRollAlongToSqzCommand = new Electre_Terra.Base.RelayCommand(ExportRollAlongToSqz);
            UploadSqzToSyscalCommand = new Electre_Terra.Base.RelayCommand(UploadSqzToSyscal);


            // The menu check marks follow m_language as ReadRegistry left it.
            UpdateLanguageMenu();

            // Creates the LoggerUI singleton and starts the log timer; every later
            // LoggerUI.Instance call relies on this.
            initLogger();

            // Without a valid key, an expiry notice is shown first when the stored key has
            // expired. Then the key dialog opens modally so the user can enter a key before any
            // page loads.
            if (!CheckSoftKey())
            {
                if (IsSoftKeyExpired())
                {
                    MessageBox.Show(Electre_Terra.Properties.Resources.MessageExpiredSerial);
                }

				new SetKeyWindow().ShowDialog();
			} 

            // Checked again after the dialog. When valid, the 2D/3D menu bindings are refreshed,
            // and the result also picks the start page below.
            bool isCompatible = CheckSoftKey();
            if (isCompatible)
            {
                OnPropertyChanged("VisibilityMenu2D");
                OnPropertyChanged("VisibilityMenu3D");
            }


            // Load arguments in command line if exist
            CommandLineArgs();
            // Start-page rule: an invalid key or a .scr file argument (any case) opens monitoring;
            // anything else opens 2D. For example, "run.SCR" gives monitoring, while "a.sqt" or no
            // file gives 2D. The file itself is opened later, in Window_Loaded.
            if (isCompatible == false || (arguments.ContainsKey("file") && Path.GetExtension(arguments["file"]).ToLower() == ".scr"))
            {
                NavigationMenuListBox.SelectedIndex = m_index_page_monitoring; //select menu monitoring
                LoadFrame(EPage.pageMonitoring); //load page monitoring
            }
            else
            {
                NavigationMenuListBox.SelectedIndex = m_index_page_2d; //select menu 2d
                LoadFrame(EPage.page2D); //load page 2d
            }
                

            //Write log Electre Terra version
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
            // Logs the product major and minor parts with the file build part. For example,
            // product 3.2 with file build 17 logs "3.2.17".
            LoggerUI.Instance.Add(ESystemLog.MainWindow, $"{versionInfo.ProductMajorPart.ToString()}.{versionInfo.ProductMinorPart.ToString()}.{versionInfo.FileBuildPart.ToString()}", SeverityLogger.Info);

            
            //Write log operating system version
            string registryKeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

            // Read from the Windows NT CurrentVersion key; a missing or non-string value ends up
            // as "" through the default and the as-cast.
            string productName = Microsoft.Win32.Registry.GetValue(registryKeyName, "productName", "") as string ?? "";
            string releaseId = Microsoft.Win32.Registry.GetValue(registryKeyName, "ReleaseId", "") as string ?? "";
            string os_ver = Environment.OSVersion.Version.ToString();

            string arch = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            string build = Microsoft.Win32.Registry.GetValue(registryKeyName, "CurrentBuildNumber", "") as string ?? "";

            LoggerUI.Instance.Add(ESystemLog.MainWindow, $"{productName} Release {releaseId} - Build {build} ({os_ver}) {arch}", SeverityLogger.Info);

            //Write arguments on log if app have arguments
            if (arguments.Count > 0)
            {
                // Builds a single log entry with one line per argument as "key value"; flag-only
                // switches show an empty value.
                string arg_log = "Arguments :";
                foreach (var m in arguments)
                {
                    arg_log = $"{arg_log}\n{m.Key} {m.Value}";
                }

                LoggerUI.Instance.Add(ESystemLog.MainWindow, arg_log, SeverityLogger.Info);
            }

            // The tour button captions are set here, after the culture was applied, so they come
            // from the active language's resources.
            InitTuto();
        }

        internal void setLanguage(ELang lang)
        {
            string? culture = null;

            try
            {
                // Enum names are the culture names, so en gives "en" and fr gives "fr". An
                // undefined number read from the registry, such as 5, gives null, and the culture
                // is left unchanged.
                culture = Enum.GetName(typeof(ELang), lang);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail get name for element '{lang.ToString()}' in enum ELang : {e.Message}", SeverityLogger.Error);
            }

            if (culture == null)
                return;

            // Only the current thread's UI culture changes. XAML that is already loaded keeps its
            // text, which is why the language menu asks for a restart.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        }

        internal void setTheme(ETheme theme)
        {
            // Stored before anything else so WriteRegistry saves the choice even if applying it
            // below throws.
            m_theme = theme;

            try
            {
                if (m_theme == ETheme.Windows)
                {
                    // Windows mode makes the base colour follow the system app theme instead of a
                    // fixed value.
                    ThemeManager.Current.ThemeSyncMode = ThemeSyncMode.SyncWithAppMode;
                    ThemeManager.Current.SyncTheme();
                }
                else
                {
                    // When leaving Windows mode, sync is switched off first so the explicit base
                    // colour set below is not overridden by the system setting.
                    if (ThemeManager.Current.ThemeSyncMode == ThemeSyncMode.SyncWithAppMode)
                    {
                        ThemeManager.Current.ThemeSyncMode = ThemeSyncMode.DoNotSync;
                        ThemeManager.Current.SyncTheme();
                    }

                    // The initial value is replaced by the enum name, so Light and Dark arrive as
                    // "Light" and "Dark".
                    string? color_theme = "BaseLight";

                    try
                    {
                        color_theme = Enum.GetName(typeof (ETheme), m_theme);
                    }
                    catch (Exception e)
                    {
                        LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail get name for element '{m_theme.ToString()}' in ETheme enum : {e.Message}", SeverityLogger.Error);
                    }

                    // Null only for an undefined enum value, for example a number out of range
                    // from the registry; the current base colour then stays.
                    if (color_theme != null)
                        ThemeManager.Current.ChangeThemeBaseColor(Application.Current, color_theme);
                }

                Application.Current?.MainWindow?.Activate();
            }
            catch (Exception e)
            {
                // Theme errors are shown to the user but do not stop the page refresh below.
                MessageBox.Show(e.Message);
            }

            // Only sequence pages are told to refresh, through IPageSequence.UpdateTheme;
            // monitoring and empty pages are skipped.
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            IPageSequence? page = frame_page.Content as IPageSequence;
            if (page == null)
                return;

            page.UpdateTheme();
        }

        internal void WriteRegistry()
        {
            // registry key structure (reg add ...)
            // Software
            //   EvveVo
            //     ElectreTerra
            //       lastPathOpenedFile = ""
            //       Preferences
            //         lang = int
            //         theme = int

            Microsoft.Win32.RegistryKey? key;

            try
            {
                // Opened writable so CreateSubKey can add the application's subkeys under it; a
                // failure is logged and nothing is written.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry open sub key 'Software' : {e.Message}", SeverityLogger.Error);
                return;
            }

            if (key == null)
                return;

            // CreateSubKey opens the key if it exists and creates it otherwise, so this works on
            // the first run and on later runs alike.
            key = key.CreateSubKey("EvveVo");
            key = key.CreateSubKey("ElectreTerra");

            // The last folder is skipped when it is the temp folder, so a temporary sequence never
            // becomes the next dialog's start folder. The preferences below are still written.
            if (IsTemporaryFile)
            {
                //Program must not be saved if a temporary file is selected
            }
            else
            {
                key.SetValue("lastPathOpenedFile", m_last_path_opened_file);
            }

            // Enums are stored as integers and cast back to their enum types in ReadRegistry.
            key = key.CreateSubKey("Preferences");
            key.SetValue("lang", (int)m_language);
            key.SetValue("theme", (int)m_theme);
        }

        internal void ReadRegistry()
        {
            // registry key structure (reg add ...)
            // Software
            //   EvveVo
            //     ElectreTerra
            //       lastPathOpenedFile = ""
            //       Preferences
            //         lang = int
            //         theme = int

            Microsoft.Win32.RegistryKey? key;

            // Each level is opened in turn, and any missing key ends the read with the field
            // defaults kept. Only this first open is writable; the others are read-only.
            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
            if (key == null)
                return;

            key = key.OpenSubKey("EvveVo", false);
            if (key == null)
                return;

            key = key.OpenSubKey("ElectreTerra", false);
            if (key == null)
                return;

            try
            {
                // A non-string value falls back to "" through the as-cast.
                m_last_path_opened_file = key.GetValue("lastPathOpenedFile") as string ?? "";
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'lastPathOpenedFile' : {e.Message}", SeverityLogger.Error);
            }

            //Program must not be saved if a temporary file is selected
            if (IsTemporaryFile)
            {
                // A stored temp folder is discarded on read as well, matching the rule in
                // WriteRegistry.
                m_last_path_opened_file = "";
            }

            key = key.OpenSubKey("Preferences", false);
            if (key == null)
                return;
            try
            {
                // The stored value is unboxed into the enum, falling back to the current value
                // when absent. A value of another registry type throws and is logged, keeping the
                // default. An out-of-range integer is accepted and later ignored by setLanguage.
                m_language = (ELang)key.GetValue("lang", (int)m_language);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'lang' : {e.Message}", SeverityLogger.Error);
            }

            try
            {
                // Same pattern for the theme. An undefined number leaves no theme menu item
                // checked and no base-colour change in setTheme.
                m_theme = (ETheme)key.GetValue("theme", (int)m_theme);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'theme' : {e.Message}", SeverityLogger.Error);
            }
        }

        /// <summary>
        /// Static captions from the tour library, shared by every tour started later.
        /// </summary>
        private void InitTuto()
        {
            TextLocalization.Next = Electre_Terra.Properties.Resources.TutoButtonNext;
            TextLocalization.Close = Electre_Terra.Properties.Resources.TutoButtonClose;
            TextLocalization.DoIt = Electre_Terra.Properties.Resources.TutoButtonDoIt;
        }

        private void StartTutoHowCreateSeq2D()
        {
            // Builds a tour through the 2D creation workflow, step by step in this order. Each
            // Step is anchored to the element registered under its TutoElementID.
            Tour tour = new Tour();
            tour.Name = Electre_Terra.Properties.Resources.TutoNameHowCreateSeq2D;
            tour.ShowNextButtonDefault = true;

            tour.Steps = new[]
            {
                new Step(TutoElementID.Menu2D,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DMenu2D,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DMenu2D)
                {
                    // Steps with ShowNextButton = false wait for the user to act and are advanced
                    // by code. NavigationMenuListBox_MouseUp and LoadFrame do this for Menu2D
                    // through IfCurrentStepEquals(...).GoNext().
                    ShowNextButton = false
                },
                new Step(TutoElementID.GroupBoxTypeOfMeasurement,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DTypeOfMeas,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DTypeOfMeas),
                new Step(TutoElementID.EditXGridSpacing,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DEditXGridSpacing,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DEditXGridSpacing),
                new Step(TutoElementID.EditXGridOffset,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DEditXGridOffset,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DEditXGridOffset),
                new Step(TutoElementID.EditXGridSize,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DEditXGridSize,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DEditXGridSize),
                new Step(TutoElementID.RadioAutoGridElectrode,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DRadioAutoGridElectrode,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DRadioAutoGridElectrode),
                new Step(TutoElementID.ButtonCreateGridElectrode,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DButtonCreateGridElectrode,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DButtonCreateGridElectrode)
                {
                    ShowNextButton = false
                },
                new Step(TutoElementID.TabConfiguration,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DTabConfiguration,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DTabConfiguration)
                {
                    ShowNextButton = false
                },
                new Step(TutoElementID.SelectElArray,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DSelectElArray,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DSelectElArray),
                new Step(TutoElementID.ResistivityPreset,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DResistivityPreset,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DResistivityPreset)
                {
                    ShowNextButton = false
                },
                new Step(TutoElementID.CreateSequence,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DCreateSequence,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DCreateSequence)
                {
                    ShowNextButton = false
                },
                new Step(TutoElementID.SaveSequenceResumePopup,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DSaveSequenceResumePopup,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DSaveSequenceResumePopup),
                new Step(TutoElementID.CloseResumePopup,
                         Electre_Terra.Properties.Resources.HeaderStepTutoNameHowCreateSeq2DCloseResumePopup,
                         Electre_Terra.Properties.Resources.ContentStepTutoNameHowCreateSeq2DCloseResumePopup)
                {
                    ShowNextButton = false
                }
            };
            // Start shows the first step; from then on, progress depends on the Next button or on
            // navigator calls.
            tour.Start();
        }

        private void MenuItemTutoHowCreateSeq2D_Click(object sender, RoutedEventArgs e)
        {
            StartTutoHowCreateSeq2D();
        }

        /// <summary>
        /// Vérifie la clé Electre Terra
        /// </summary>
        /// <returns></returns>
        public bool CheckSoftKey()
        {
            // Reads the stored serial and asks SoftwareKey whether it is a valid key. The result
            // gates the 2D/3D menus and the start page.
            return SoftwareKey.CheckProKey(SoftwareKey.GetSerial(SoftwareKey.KeyRegDataElectreTerra, SoftwareKey.KeySerial));
        }

        /// <summary>
        /// Vérifie si la clé Electre Terra est expirée
        /// </summary>
        /// <returns></returns>
        public bool IsSoftKeyExpired()
        {
            // Used only after CheckSoftKey fails, to decide whether the expiry message comes
            // before the key dialog.
            return SoftwareKey.IsExpired(SoftwareKey.GetSerial(SoftwareKey.KeyRegDataElectreTerra, SoftwareKey.KeySerial));
        }

        /// <summary>
        /// Charge les arguments en paramètres
        /// </summary>
        private void CommandLineArgs()
        {
            // args[0] is the executable path, so parsing starts at index 1.
            string[] args = Environment.GetCommandLineArgs();

            int i = 1;
            while (i < args.Length)
            {
                string key = args[i];

                // Only the very first argument may be a bare file name; later bare arguments are
                // skipped. Trace: "app data.sqt -e -x 5" gives file=data.sqt, e="" and x=5.
                if (i == 1 && !key.StartsWith("-")) //first param == filename
                {
                    arguments.Add("file", key);
                    i++;
                } 
                else if (key.StartsWith("-")) 
                {
                    // Replace strips every dash, not only the leading ones, so "--log-level"
                    // becomes the key "loglevel".
                    key = key.Replace("-", "");

                    // A repeated switch keeps its first value. Only the switch itself is skipped,
                    // so a value after it lands in the bare-argument branch and is skipped too.
                    if(arguments.ContainsKey(key))
                    {
                        i++;
                    }
                    else if (i + 1 < args.Length && !args[i + 1].StartsWith("-"))
                    {
                        // The next argument becomes the value only if it does not start with '-';
                        // a negative number such as "-3" is therefore read as a new switch.
                        arguments.Add(key, args[i + 1]);
                        i += 2;

                    } else
                    {
                        // A flag without a value is stored with an empty string, which is enough
                        // for ContainsKey checks such as IsAdvancedMode.
                        arguments.Add(key, "");
                        i++;
                    }
                } 
                else
                {
                    i++;
                }
            }

            // The logger menu entry exists only in advanced mode, that is when -e was given.
            if (!IsAdvancedMode)
                menu_item_logger.Visibility = Visibility.Collapsed;
            else
                menu_item_logger.Visibility = Visibility.Visible;
        }

        private void Timer_Tick(object? sender, EventArgs? e)
        {
            CLI.Logger logger;

            // Each tick builds a CLI.Logger and pops entries while has_log reports more. Each
            // entry keeps its own timestamp and severity and is filed under the C++ system name.
            logger = new CLI.Logger();

            while (logger.has_log())
            {
                Tuple<DateTime, Tuple<SeverityLogger, string>> m = logger.pop_log();
                LoggerUI.Instance.Add(m.Item1,
                                      ExtensionSystemLog.ToString(ESystemLog.CPlusPLus),
                                      m.Item2.Item2,
                                      ExtensionSeverityLogger.ToString(m.Item2.Item1));
            }
        }

        /// <summary>
        /// Create new script file
        /// </summary>
        private void new_script_file()
        {
            // Script actions only run while the monitoring page is shown and its content really is
            // a PageMonitoring.
            if (Page != EPage.pageMonitoring)
                return;

            PageMonitoring? page = frame_page.Content as PageMonitoring;
            if (page == null)
                return;

            string filename = "";

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = "Program"; 
            dlg.DefaultExt = ".scr";
            dlg.Filter = Electre_Terra.Properties.Resources.ScriptFile + "|*.scr";

            bool? result = dlg.ShowDialog();

            // If the dialog is cancelled, filename stays "" and NewFile is still called with it.
            if (result == true)
                filename = dlg.FileName;

            page.NewFile(filename);
            // A new script counts as unsaved, so navigating away prompts until save_script_file
            // writes it.
            IsFileSaved = false;
            // Workspace copies the page's folder; the setter ignores temp folders.
            Workspace = page.Workspace;
        }

        /// <summary>
        /// Open script file
        /// </summary>
        private void open_script_file()
        {
            if (Page != EPage.pageMonitoring)
                return;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            // Starts in the last used folder only when it still exists, as the LastPathOpenedFile
            // getter ensures.
            if (LastPathOpenedFile != "")
                dlg.DefaultDirectory = LastPathOpenedFile;
            dlg.DefaultExt = ".scr";
            dlg.Filter = Electre_Terra.Properties.Resources.ScriptFile + "|*.scr";

            bool? result = dlg.ShowDialog();

            if (result == true)
                open_script_file(dlg.FileName);
        }

        /// <summary>
        /// Open script file
        /// </summary>
        /// <param name="filename"></param>
        private void open_script_file(string filename)
        {
            if (Page != EPage.pageMonitoring)
                return;

            // A missing file is only logged, not shown in a message box.
            if (!File.Exists(filename))
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), $"{filename} cannot open because not exist", ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                return;
            }

            if (frame_page.Content == null)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), $"open_script_file : frame_page.content == null", ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                return;
            }

            ((PageMonitoring)frame_page.Content).LoadFile(filename);
            // Opening marks the script unsaved, so leaving the page prompts to save it.
            IsFileSaved = false;
            Workspace = ((PageMonitoring)frame_page.Content).Workspace;
        }

        /// <summary>
        /// save script file
        /// </summary>
        /// <param name="save_as">true -> select new filename</param>
        private void save_script_file(bool save_as)
        {
            if (Page != EPage.pageMonitoring)
                return;

            PageMonitoring? page = frame_page.Content as PageMonitoring;
            if (page == null)
                return;

            string filename;

            // A plain save reuses the script's current path; save-as starts from "" so the dialog
            // is forced.
            if (save_as == false)
            {
                filename = page.ScriptFilePath;
            }
            else
            {
                filename = "";
            }

            // The dialog also appears for a plain save when the script has no path yet.
            if (save_as || filename.Length == 0)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = "Program"; 
                dlg.DefaultExt = ".scr";
                dlg.Filter = Electre_Terra.Properties.Resources.ScriptFile + "|*.scr";

                bool? result = dlg.ShowDialog();

                if (result == true)
                    filename = dlg.FileName;
            }

            // A cancelled dialog leaves filename empty, so the user is told the file was not saved
            // and nothing is written.
            if (filename.Length > 0)
            {
                page.SaveFile(filename);
            }
            else
            {
                MessageBox.Show(Electre_Terra.Properties.Resources.FileNotSave);
            }

            // The file is marked saved only when a name was chosen and the file was written.
            if (filename.Length > 0)
                IsFileSaved = true;
            // Workspace is refreshed from the page whether or not a file was written.
            Workspace = page.Workspace;
        }

        private void NewSqt()
        {
            // A new sequence is created on a fixed file in the temp folder. SaveSqt treats any
            // temp path as having no real location, so the first save always asks for a name.
            if(Page != EPage.page2D && Page != EPage.page3D)
                return;

            IPageSequence page = (IPageSequence)frame_page.Content;

            string filename = "";

            try
            {
                // GetTempPath ends with a separator, so plain concatenation gives
                // "<temp>/sequence.sqt".
                filename = Path.GetTempPath() + "sequence.sqt";
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail get temp path : {e.Message}", SeverityLogger.Error);
            }

            // Unlike the open and import paths, IsFileSaved and Workspace are not touched here.
            page.NewFile(filename);
        }

        /// <summary>
        /// Open sqt file
        /// </summary>
        private void OpenSqt()
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            if(LastPathOpenedFile!="")
                dlg.DefaultDirectory = LastPathOpenedFile;
            dlg.DefaultExt = ".sqt";
            dlg.Filter = Electre_Terra.Properties.Resources.SequenceFile + "|*.sqt";
            

            bool? result = dlg.ShowDialog();

            // A chosen file goes to the string overload, which validates it and routes it to the
            // right page.
            if (result == true) 
                OpenSqt(dlg.FileName);
        }

        /// <summary>
        /// Open sqt file
        /// </summary>
        public void OpenSqt(string filename)
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            // An empty or missing name falls back to the dialog overload, so a bad command-line
            // file still lets the user pick another one.
            if(filename.Length == 0 || !File.Exists(filename))
            {
                OpenSqt();
                return;
            }


            SqtCli sqt = new SqtCli();

            try
            {
                // The file is parsed here first to learn its TypeOfMeasurement, which decides the
                // page; a parse failure is shown and nothing changes.
                sqt.OpenFile(filename);

            } catch(Exception e)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFailOpenSqt} : {filename} ({e.Message})");
                return;
            }

            // Surface sequences belong on the 3D page and all others on 2D. If the wrong page is
            // active, the menu and frame are switched and the method calls itself; Page then
            // matches, so the second pass reaches the load. Example: a Surface file opened on 2D
            // selects index 2, loads page3D and recurses.
            if(sqt.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface && Page != EPage.page3D)
            {
                NavigationMenuListBox.SelectedIndex = m_index_page_3d; //select menu 3d
                LoadFrame(EPage.page3D); //load page 3d
                OpenSqt(filename);
                return;
            }
            
            if (sqt.TypeOfMeasurement != ETypeOfMeasurementCLI.Surface && Page != EPage.page2D)
            {
                NavigationMenuListBox.SelectedIndex = m_index_page_2d; //select menu 2d
                LoadFrame(EPage.page2D); //load page 2d
                OpenSqt(filename);
                return;
            }


            // Cast directly: both sequence pages are hosted by Page2D, and the Page check above
            // has passed.
            IPageSequence page = (IPageSequence)frame_page.Content;

            try
            {
                // The page receives the already parsed SqtCli together with the file name; a
                // failure is shown and the saved state is left alone.
                page.OpenSqt(sqt, filename);
            }
            catch (Exception e)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFailOpenSqt} : {filename} ({e.Message})");
                return;
            }

            // A freshly opened sequence counts as unsaved, and Workspace follows the page's
            // folder.
            IsFileSaved = false;
            Workspace = ((IPageSequence)frame_page.Content).Workspace;
        }

        /// <summary>
        /// Save Sqt
        /// </summary>
        /// <param name="save_as">true -> select new filename</param>
        public void SaveSqt(bool save_as = false)
        {
            if(Page != EPage.page2D && Page != EPage.page3D)
                return;

            // The default target is the page's current sequence path.
            string filename = ((IPageSequence)frame_page.Content).SequenceFilePath;

            // The dialog is forced for save-as, for a sequence with no path, and for one under the
            // temp folder, such as a new sequence from NewSqt.
            if (save_as == true || filename == "" || filename.Contains(Path.GetTempPath())) //selection new filename
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.DefaultExt = ".sqt";
                dlg.Filter = Electre_Terra.Properties.Resources.SequenceFile + "|*.sqt";

                bool? result = dlg.ShowDialog();

                // Only an explicit false cancels; nothing is written and IsFileSaved keeps its
                // value.
                if (result == false) 
                    return;

                filename = dlg.FileName;
            }

            SaveSqt(filename);
        }
        /// <summary>
        /// Writes through the page and marks the state saved only when the page's SaveSqt returns
        /// without throwing.
        /// </summary>
        private void SaveSqt(string filename)
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            // An empty name sends control back to the prompting overload.
            if (filename.Length == 0)
            {
                SaveSqt(false);
                return;
            }

            IPageSequence page = (IPageSequence)frame_page.Content;

            try
            {
                page.SaveSqt(filename, true);
            }
            catch (Exception e)
            {
                // A failure is both logged and shown, and IsFileSaved keeps its previous value.
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"fail save sqt file '{filename}' : {e.Message}", SeverityLogger.Error);
                MessageBox.Show($"{Electre_Terra.Properties.Resources.SaveFileFailed} ({e.Message})");
                return;
            }


            IsFileSaved = true;
        }

        private void UploadSqzToSyscal()
        {
            // The user confirms first; Cancel ends the upload with only a log entry.
            if (MessageBox.Show(Electre_Terra.Properties.Resources.MessageSelectUploadSequenceFromDevice, Electre_Terra.Properties.Resources.UploadProcess, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.Cancel)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Cancel upload sequence by user (selected cancel on message box SelectUploadSequenceFromDevice", SeverityLogger.Info);
                return;
            }
            
            // The SortedSet drops duplicate picks and fixes the upload order by the default string
            // comparer; an empty set means the dialog was cancelled.
            SortedSet<string> filenames = OpenDialogUploadSqz();
            if(filenames.Count == 0)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Cancel upload sequence. No sqz files selected", SeverityLogger.Info);
                return;
            }

            // A USB port instance, passed to UploadSqz together with AskConnectDevice as a
            // callback for asking the user to plug the device in.
            TPortVirtCli portCom = TPortVirtCli.CreateUsbInstance();

            // Filled by UploadSqz. memoryStored maps a file to the number shown after
            // "StoredOnMemory #", and alerts maps a file to an Alert; both are read in
            // CompletedAction.
            Dictionary<string, int> memoryStored = new Dictionary<string, int>();

            Dictionary<string, ElectreTerraSequencer.Services.Enums.ComSyscalPro.Alert> alerts = new Dictionary<string, ElectreTerraSequencer.Services.Enums.ComSyscalPro.Alert>();
            CancelProgressCallbackCli progressSequence = new CancelProgressCallbackCli();

            Electre_Terra.Services.WindowService windowService = new Electre_Terra.Services.WindowService();
            ComSyscalProCli comSyscalPro = new ComSyscalProCli();
            // error, ret and exception are captured by both lambdas: DoWorkAction writes them, and
            // CompletedAction reads them to build the summary.
            ElectreTerraSequencer.Services.Enums.ComSyscalPro.Error error = Error.None;
            
            bool ret = false;
            string exception = ""; //store exception
            
            ProgressViewModel viewModel = new ProgressViewModel(windowService);

            // Builds the upload summary window from the captured state once the work step has
            // finished.
            viewModel.CompletedAction = (e) => {

                Electre_Terra.Services.WindowService windowService = new Electre_Terra.Services.WindowService();
                Electre_Terra.ViewModel.ResumeUploadSqzViewModel resumeUploadSqzViewModel = new ResumeUploadSqzViewModel(windowService);

                resumeUploadSqzViewModel.WarningItemsSource.Clear();
                // Only alerts other than None become warning lines, written as "file : alert".
                if (alerts.Count > 0)
                {
                    foreach (var alert in alerts)
                    {
                        if (alert.Value != Alert.None)
                        {
                            resumeUploadSqzViewModel.WarningItemsSource.Add($"{alert.Key} : {ExtensionComSyscalProAlert.ToString(alert.Value)}");
                        }
                    }
                }

                resumeUploadSqzViewModel.ErrorItemsSource.Clear();
                // Error lines appear only when ret is false. Each known Error value maps to one
                // localized message, and any other value maps to the generic Error text.
                if (!ret)
                {
                    switch (error)
                    {
                        case Error.None:
                            break;
                        case Error.PortNotFound:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.MessageFailedConnectUsb);
                            break;
                        case Error.NoSqzComputed:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.SequenceNotComputed);
                            break;
                        case Error.DeviceNotOk:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.DeviceVersionTooOld);
                            break;
                        case Error.UploadFailed:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.ErrorDuringUpload);
                            break;
                        case Error.MemoryFull:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.MemoryFull);
                            break;
                        case Error.Cancel:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.UserCancelled);
                            break;
                        default:
                            resumeUploadSqzViewModel.ErrorItemsSource.Add(Properties.Resources.Error);
                            break;
                    }
                }


                // A caught exception message is added as an extra error line after the mapped one.
                if (exception != "")
                {
                    resumeUploadSqzViewModel.ErrorItemsSource.Add(exception);
                }



                resumeUploadSqzViewModel.SuccessItemsSource.Clear();
                // Every file recorded in memoryStored gets a success line, even when the overall
                // result was false.
                foreach (var m in memoryStored)
                {
                    resumeUploadSqzViewModel.SuccessItemsSource.Add($"{m.Key} {Properties.Resources.StoredOnMemory} # {m.Value.ToString()}"); 
                }


                windowService.ShowDialog(resumeUploadSqzViewModel, "Electre_Terra.Windows.WindowResumeUploadSqz");
            };

            // UploadSqz gets the progress view model's callback for progress and progressSequence
            // for cancellation. Any exception becomes ret = false plus its message.
            viewModel.DoWorkAction = (e) =>
            {
                try
                {
                    ret = comSyscalPro.UploadSqz(filenames, AskConnectDevice, portCom, ref error, alerts, memoryStored, viewModel.ProgressCallback, progressSequence);
                }
                catch (Exception ex)
                {
                    exception = ex.Message;
                    ret = false;
                }
            };
            // Shows the progress window with this view model, which carries both the work step and
            // the completion step.
            windowService.ShowDialog(viewModel, "Electre_Terra.Windows.WindowProgressBar");
        }

        private SortedSet<string> OpenDialogUploadSqz()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".sqz";
            dlg.Filter = Electre_Terra.Properties.Resources.SyscalProSequence + "|*.sqz";
            dlg.Multiselect = true;

            bool? result = dlg.ShowDialog();

            // Any result other than true, including null, yields an empty set, which the caller
            // treats as a cancel.
            if (result != true)
                return new SortedSet<string>();

            return new SortedSet<string>(dlg.FileNames);
        }

        private bool AskConnectDevice()
        {
            // Returns true only for OK; Cancel or closing the box counts as a refusal.
            if (MessageBox.Show(Electre_Terra.Properties.Resources.MessageConnectUsbToSyscal, Electre_Terra.Properties.Resources.Communication, MessageBoxButton.OKCancel, MessageBoxImage.Information) != MessageBoxResult.OK)
                return false;
            else
                return true;
        }

        /// <summary>
        /// export roll-along to sqz 
        /// </summary>
        private void ExportRollAlongToSqz()
        {
            // Works on 2D or 3D pages through PageSequence; null means no sequence page is shown
            // and nothing happens.
            IPageSequence? page = PageSequence;
            if (page == null)
                return;

            // "Seq~" is only the proposed name; the page writes the roll-along export to whatever
            // path the user confirms.
            string? filename = OpenDialogSelectSqz("Seq~");
            if (filename == null)
                return;
            
            page.ExportRollAlongToSqz(filename);
        }

        private string? OpenDialogSelectSqz(string? defaultName = null)
        {
            // The warning appears before every .sqz save dialog, whatever the user does next.
            MessageBox.Show(Electre_Terra.Properties.Resources.MessageWarningMaxCaractereSeqFileInSysPro, Electre_Terra.Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            // A null defaultName proposes "Seq".
            dlg.FileName = defaultName ?? "Seq"; 
            dlg.DefaultExt = ".sqz";
            dlg.Filter = Electre_Terra.Properties.Resources.SyscalProSequence + "|*.sqz";

            if (dlg.ShowDialog() != true)
                return null;

            return dlg.FileName;
        }

        /// <summary>
        /// export sequence to sqz 
        /// </summary>
        private void ExportToSqz()
        {
            // Checked before the dialog so no prompt appears outside the sequence pages.
            if (PageSequence == null)
                return;

            string? filename = OpenDialogSelectSqz(null);
            if (filename == null)
                return;

            ExportToSqz(filename);
        }

        private void ExportToSqz(string filename)
        {
            IPageSequence? page = PageSequence;
            if (page == null)
                return;

            // Forces the .sqz extension, ignoring case: "out.SQZ" is kept, "out.txt" becomes
            // "out.sqz", and "out" becomes "out.sqz".
            if (Path.GetExtension(filename).ToLower() != ".sqz")
                filename = Path.ChangeExtension(filename, ".sqz");

            SqzCli sqz = new SqzCli();

            try
            {
                // Writes the page's Device to the file. Success and failure are both reported in a
                // message box, and failures are also logged.
                sqz.Write(filename, page.Device);
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFileSaved} ({filename})");
            }
            catch(Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Sqz file not save : {e.Message}", SeverityLogger.Error);
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFileNotSaved} ({e.Message})");
            }
        }

        /// <summary>
        /// Import TXT Sequence
        /// </summary>
        private void ImportTxtSequence()
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            if (LastPathOpenedFile != "")
                dlg.DefaultDirectory = LastPathOpenedFile;
            dlg.DefaultExt = ".txt";
            dlg.Filter = Electre_Terra.Properties.Resources.SequenceFile + "|*.txt";

            bool? result = dlg.ShowDialog();

            // A chosen file is passed to the string overload, which checks it and runs the page
            // import.
            if (result == true)
                ImportTxtSequence(dlg.FileName);
        }

        /// <summary>
        /// Import txt sequence
        /// </summary>
        private void ImportTxtSequence(string filename)
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            if (filename.Length == 0 || !File.Exists(filename))
            {
                OpenSqt();
                return;
            }

            ((IPageSequence)frame_page.Content).ImportFromTxt(filename);

                // An import marks the sequence unsaved and syncs Workspace, like the other open
                // paths.
                IsFileSaved = false;
                Workspace = ((IPageSequence)frame_page.Content).Workspace;
        }
        
        /// <summary>
        /// Export txt sequence
        /// </summary>
        /// <param name="save_as">true -> select new filename</param>
        private void ExportTxtSequence(bool save_as = false)
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            // Without save-as, the page's SequenceFilePath is used as the target unchanged.
            string filename = ((IPageSequence)frame_page.Content).SequenceFilePath;

            if (save_as == true || filename == "") //selection new filename
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.DefaultExt = ".txt";
                dlg.Filter = Electre_Terra.Properties.Resources.SequenceFile + "|*.txt";

                bool? result = dlg.ShowDialog();

                // Only an explicit false cancels the export.
                if (result == false)
                    return;

                filename = dlg.FileName;
            }

            ExportTxtSequence(filename);
        }


        /// <summary>
        /// Export txt sequence
        /// </summary>
        private void ExportTxtSequence(string filename)
        {
            if (Page != EPage.page2D && Page != EPage.page3D)
                return;

            // An empty name returns to the prompting overload.
            if (filename.Length == 0)
            {
                ExportTxtSequence(false);
                return;
            }

            ((IPageSequence)frame_page.Content).ExportToTxt(filename, true);
        }

        /// <summary>
        /// Initialize logger
        /// </summary>
        private void initLogger()
        {
            // Get program name
            string programName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name ?? "";

            // Initialize logger
            LoggerUI.Initialize(programName);

            // Add close event
            LoggerUI.Instance.window.Closing += Window_Closing;

            // Configure log level
            List<Level> levels = new List<Level>();
            // Levels are registered in this order with their colours. Their names come from
            // ExtensionSeverityLogger, so they match the strings later passed to LoggerUI.Add.
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Debug), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Debug) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Timer), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Timer) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Event), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Event) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Info), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Info) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.File), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.File) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Warning), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Warning) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Success), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Success) });
            levels.Add(new Level() { Name = ExtensionSeverityLogger.ToString(SeverityLogger.Error), Color = ExtensionSeverityLogger.GetColor(SeverityLogger.Error) });
            LoggerUI.Instance.ConfigureLevels(levels);

            // Configure others system
            List<string> systems = new();
            // Every ESystemLog value is registered as a system name, including CPlusPLus, which
            // Timer_Tick uses for native entries.
            foreach (var m in (ESystemLog[])Enum.GetValues(typeof(ESystemLog)))
            {
                systems.Add(ExtensionSystemLog.ToString(m));
            }
            LoggerUI.Instance.ConfigureSytems(systems);

            // Initialize list box
            timer.Interval = delay;
            // From here on, Timer_Tick polls the native log every delay milliseconds (250).
            timer.Tick += Timer_Tick;
            timer.Start();


            // Initialize FeatureTour LogTutorialForWpf
            ThinkSharp.FeatureTouring.Logging.Log.SetLogger(new LogTutorialForWpf());
        }

        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            // Handles Closing of the LoggerUI window, hooked in initLogger; with no logger
            // instance the close goes ahead.
            if(LoggerUI.Instance == null)
            {
                return;
            }

            // Unchecks the menu item so its next click shows the window again.
            menu_item_logger.IsChecked = false;

            // Cancel, so the window is not destroyed
            e.Cancel = true;
            LoggerUI.Instance.Hide();
        }
        private void CheckUpdate(bool showUpToDate)
        {
            // The file version's four parts map in order to Major, Minor, Release and Build, which
            // canUpdate compares.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
            Utils.Version version = new Utils.Version();
            version.Major = versionInfo.FileMajorPart;
            version.Minor = versionInfo.FileMinorPart;
            version.Release = versionInfo.FileBuildPart;
            version.Build = versionInfo.FilePrivatePart;
            bool isUpdateAvailable = false;

            try
            {
                // A failed check is logged and shown even for the silent start-up call.
                isUpdateAvailable = Utils.UpdateVersion.canUpdate(version, ESoftwareIris.ELECTRETERRA_BATT_7_WIFI);

            } catch(Exception e)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.MainWindow), e.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageErrorCheckUpdate} ({e.Message})");
                return;
            }


            
            if (!isUpdateAvailable)
            {
                // showUpToDate is false at start-up (Window_Loaded) and true from the menu, so
                // only a manual check reports "up to date".
                if (showUpToDate)
                    MessageBox.Show(Electre_Terra.Properties.Resources.MessageUpToDate);
            } 
            else 
            {
                // Answering No keeps the current version running.
                if (MessageBox.Show(Electre_Terra.Properties.Resources.MessageUpdateAvailable, Electre_Terra.Properties.Resources.MessageNewVersion, MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;

                Electre_Terra.Services.WindowService windowService = new Electre_Terra.Services.WindowService();
                Electre_Terra.Services.Interfaces.IUserDialogService userDialogService = new Electre_Terra.Services.UserDialogService();
                Electre_Terra.ViewModel.ProgressDownloadViewModel mv = new ProgressDownloadViewModel(windowService, userDialogService);
                bool? result = null;

                try
                {
                    // The download runs inside the progress window. An exception while showing it
                    // is only logged, and result stays null.
                    result = windowService.ShowDialog(mv, "Electre_Terra.Windows.WindowProgressBar");
                }
                catch (Exception e)
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, $"ShowDialog Electre_Terra.Windows.WindowProgressBar : {e.Message}", SeverityLogger.Error);
                }
                

                // Only a true result ends the application. The shutdown is queued at
                // ApplicationIdle so the dispatcher finishes pending work first.
                if (result == true)
                    this.Dispatcher.BeginInvoke(new Action(() => App.Current.Shutdown()), DispatcherPriority.ApplicationIdle);
            }
        }

        private void UpdateLanguageMenu()
        {
            // Everything is unchecked first so at most one item ends up checked; an undefined
            // language leaves none checked.
            menu_lang_fr.IsChecked = false;
            menu_lang_en.IsChecked = false;       

            switch (m_language)
            {
                case ELang.en:
                    menu_lang_en.IsChecked = true;
                    break;
                case ELang.fr:
                    menu_lang_fr.IsChecked = true;
                    break;
                default:
                    break;
            }
        }

        private void UpdateThemeMenu()
        {
            // Same uncheck-then-check pattern for the three theme items.
            menu_theme_dark.IsChecked = false;
            menu_theme_light.IsChecked = false;
            menu_theme_windows.IsChecked = false;

            switch (m_theme)
            {
                case ETheme.Dark:
                    menu_theme_dark.IsChecked = true;
                    break;
                case ETheme.Light:
                    menu_theme_light.IsChecked = true;
                    break;
                case ETheme.Windows:
                    menu_theme_windows.IsChecked = true;
                    break;
            }

        }

        /// <summary>
        /// on close window
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Preferences and the last folder are written only once the main window has closed.
            WriteRegistry();
        }

        /// <summary>
        /// on closing window
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Offers to save the current file; this override does not cancel the close, so closing
            // goes on whatever the answer.
            AskSaveFile();
        }

        /// <summary>
        /// on closed window
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // If a sequence page still has busy threads, they are asked to finish with CloseApp,
            // and the method returns before base.OnClosed and Shutdown.
            if (frame_page != null && frame_page.Content != null)
            {
                Page2D page;

                if (Page == EPage.page2D || Page == EPage.page3D)
                {
                    // page2D and page3D both host Page2D, so this cast covers both.
                    page = (Page2D)frame_page.Content;

                    if(page.ThreadIsBusy())
                    {
                        page.FinishAllThread(Page2D.ECancelThreadAction.CloseApp);
                        return;
                    }
                } 
            }

            //close app not close
            base.OnClosed(e);
            // Shutdown ends the application even while other windows, such as the hidden logger
            // window, still exist.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Ask before change page
        /// </summary>
        public void AskSaveFile()
        {
            // With the toggle entry selected, no page is being left, so there is nothing to ask.
            if (NavigationMenuListBox.SelectedIndex == m_index_menu)
                return;

            // The switch is on the page being left, not on the new selection. 2D and 3D save
            // through SaveSqt; monitoring saves through save_script_file.
            switch (last_selected_index_menu)
            {
                case m_index_page_2d:
                case m_index_page_3d:
                    if (frame_page.Content != null &&
                        !IsFileSaved &&
                        MessageBox.Show(Electre_Terra.Properties.Resources.MessageWouldYouSaveFile, Electre_Terra.Properties.Resources.FileNotSave, MessageBoxButton.YesNo) == MessageBoxResult.Yes
                       )
                    {
                        // SaveSqt(false) can still open a dialog, for a sequence with no path or
                        // one on a temp path.
                        SaveSqt(false);
                    }
                    break;
                case m_index_page_monitoring:
                    if (NavigationMenuListBox.SelectedIndex != m_index_menu &&
                        frame_page.Content != null &&
                        !IsFileSaved &&
                        MessageBox.Show(Electre_Terra.Properties.Resources.MessageWouldYouSaveFile, Electre_Terra.Properties.Resources.FileNotSave, MessageBoxButton.YesNo) == MessageBoxResult.Yes
                       )
                    {
                        save_script_file(false);
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Change menu in navigation menu
        /// </summary>
        private void NavigationMenuListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (NavigationMenuListBox.SelectedItem == null)
                return;

            AskSaveFile();
            // The flag is reset after the prompt whatever the answer, so the next page starts out
            // as saved.
            IsFileSaved = true;

            // Leaving a 2D/3D page while its Page2D has busy threads defers the switch: the target
            // page is computed and handed to FinishAllThread with ChangePage, and nothing is
            // loaded here.
            if (NavigationMenuListBox.SelectedIndex != m_index_menu && (last_selected_index_menu == m_index_page_2d || last_selected_index_menu == m_index_page_3d))
            {
                if (frame_page.Content != null)
                {
                    Page2D? page = frame_page.Content as Page2D;
                    if (page != null && page.ThreadIsBusy())
                    {
                        // Stays pageEmpty when the selection matches no page index.
                        EPage nextpage = EPage.pageEmpty;

                        switch (NavigationMenuListBox.SelectedIndex)
                        {
                            case m_index_page_2d:
                                nextpage = EPage.page2D;
                                break;
                            case m_index_page_3d:
                                nextpage = EPage.page3D;
                                break;
                            case m_index_page_monitoring:
                                nextpage = EPage.pageMonitoring;
                                break;
                        }

                        page.FinishAllThread(Page2D.ECancelThreadAction.ChangePage, nextpage);
                        return;
                    }
                }

            }

            // The normal path: the selected index goes to the shared handler that ChangePage also
            // uses.
            NavigationMenuListBoxSelectionChanged(NavigationMenuListBox.SelectedIndex);
        }

        private void NavigationMenuListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the 2D entry advances the tour's Menu2D step even when 2D was already
            // selected, since SelectionChanged does not fire in that case.
            if (NavigationMenuListBox.SelectedIndex == m_index_page_2d)
            {
                FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.Menu2D).GoNext();
            }
        }

        /// <summary>
        /// The reverse of GetIndexFromPage; it throws for index 0 or unknown indices, and callers
        /// catch and log that.
        /// </summary>
        private EPage GetPageFromIndex(int indexMenu)
        {
            switch (indexMenu)
            {
                case m_index_page_2d:
                    return EPage.page2D;              
                case m_index_page_3d:
                    return EPage.page3D;
                case m_index_page_monitoring:
                    return EPage.pageMonitoring;
                default:
                    throw new ArgumentException($"index {indexMenu} not supported");
            }
        }

        /// <summary>
        /// pageEmpty has no list index, so it throws like any unknown value.
        /// </summary>
        private int GetIndexFromPage(EPage page)
        {
            switch (page)
            {
                case EPage.page2D:
                    return m_index_page_2d;
                case EPage.page3D:
                    return m_index_page_3d;
                case EPage.pageMonitoring:
                    return m_index_page_monitoring;
                default:
                    throw new ArgumentException($"Page {page} not supported");
            }
        }

        /// <summary>
        /// Lets code request navigation. It calls the shared handler directly, so AskSaveFile, the
        /// busy-thread check and the list's SelectedIndex are all bypassed.
        /// </summary>
        internal void ChangePage(EPage page)
        {
            try
            {
                int iMenu = GetIndexFromPage(page);
                NavigationMenuListBoxSelectionChanged(iMenu);
            }
            catch(Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Change page : {page.ToString()} ({e.Message})", SeverityLogger.Error);
            }
            
        }

        private void NavigationMenuListBoxSelectionChanged(int index)
        {
            switch (index)
            {
                // Index 0 toggles the labels and then selects the current page's entry again. That
                // raises SelectionChanged once more, which arrives here with
                // last_selected_index_menu == 0 and only updates that field, so the page is not
                // reloaded. Example: on 2D, clicking the toggle flips the labels and selection
                // returns to 1 without LoadFrame.
                case m_index_menu:
                    SwitchHamburgerMenu();
                    last_selected_index_menu = index;

                    try
                    {
                        // With Page == pageEmpty, GetIndexFromPage throws; the error is logged and
                        // the selection stays on the toggle entry.
                        NavigationMenuListBox.SelectedIndex = GetIndexFromPage(Page);
                    }
                    catch(Exception e)
                    {
                        LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Nav menu selection changed : {e.Message}", SeverityLogger.Error);
                    }
                    break;
                case m_index_page_2d:
                case m_index_page_3d:
                case m_index_page_monitoring:
                    // Skipped when coming from the toggle entry, as described above. Otherwise the
                    // page loads and the title goes back to the bare title.
                    if (last_selected_index_menu != m_index_menu)
                    {
                        try
                        {
                            LoadFrame(GetPageFromIndex(index));
                            TitleWindow = Electre_Terra.Properties.Resources.Title;
                        }
                        catch (Exception e)
                        {
                            LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Nav menu selection changed : {e.Message}", SeverityLogger.Error);
                        }
                    }
                    last_selected_index_menu = index;
                    break;
                default:
                    // Any other index loads the empty page unless the previous entry was the
                    // toggle.
                    if (last_selected_index_menu != m_index_menu)
                    {
                        LoadFrame(EPage.pageEmpty);
                        frame_page.Source = new Uri("");
                        TitleWindow = Electre_Terra.Properties.Resources.Title;
                        last_selected_index_menu = index;
                    }
                    break;
            }
        }


        /// <summary>
        /// Load frame in main window
        /// </summary>
        private void LoadFrame(EPage page)
        {
            // previous_page decides whether the existing Page2D host can be reused.
            EPage previous_page = Page;
            Page = page;

            switch (page)
            {
                case EPage.page2D:
                case EPage.page3D:
                        // Moving between 2D and 3D reuses the existing Page2D when its creation
                        // frame exists. The tab control returns to the first tab, and the creation
                        // tab refreshes its mode and rebuilds the grid. In every other case
                        // Page2D.xaml is loaded again.
                        if ((previous_page == EPage.page3D || previous_page == EPage.page2D) && frame_page.Content != null && ((Page2D)frame_page.Content).frame_page_creation != null)
                        {
                            ((Page2D)frame_page.Content).tabcontrol1.SelectedIndex = 0;     //rerturn sur le premier tab de la loupe   
                            PageTabCreation2D? tabPage = (PageTabCreation2D?)((Page2D)frame_page.Content).frame_page_creation.Content;
                            if (tabPage != null)
                            {
                                tabPage.UpdateMode();
                                tabPage.CreateGrid();
                            }
                        }
                        else
                        {
                            frame_page.Source = new Uri("Page2D.xaml", UriKind.Relative);
                        }

                        // Advances the tour's Menu2D step whenever the 2D entry is the selected
                        // one.
                        if(NavigationMenuListBox.SelectedIndex == m_index_page_2d)
                        {
                            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.Menu2D).GoNext();
                        }
                    break;
                case EPage.pageMonitoring:
                        frame_page.Source = new Uri("PageMonitoring.xaml", UriKind.Relative);
                    break;
                case EPage.pageEmpty:
                        frame_page.Source = new Uri("");
                    break;
            }

            // Update visibility of menu items
            UpdateMenuItemVisibility();
        }


        /// <summary>
        /// Update visibility of menu items
        /// </summary>
        private void UpdateMenuItemVisibility()
        {
            // Skipped when nothing is selected. The getters read SelectedIndex, so they are raised
            // again after every page load.
            if (NavigationMenuListBox.SelectedItem != null)
            {
                OnPropertyChanged("VisibilityItemMenuExportToSqz");
                OnPropertyChanged("VisibilityItemMenuOpenSequence");
                OnPropertyChanged("VisibilityItemMenuNewSequence");
                OnPropertyChanged("VisibilityItemMenuSaveSequence");
                OnPropertyChanged("VisibilityItemMenuSaveAsSequence");
                OnPropertyChanged("VisibilityItemMenuImportExportTxtSeq");
                OnPropertyChanged("VisibilityScriptMenuItem");
                OnPropertyChanged("VisibilitySeparator1");
            }
        }

        /// <summary>
        /// Switch hamburger menu
        /// </summary>
        private void SwitchHamburgerMenu()
        {
            Visibility visibility = Visibility.Collapsed;
            // label_menu's state drives the toggle, and the three page labels copy it so all four
            // stay in step.
            if (label_menu.Visibility == Visibility.Collapsed)
            {
                visibility = Visibility.Visible;
            }

            label_menu.Visibility = visibility;
            label_2d.Visibility = visibility;
            label_3d.Visibility = visibility;
            label_monitoring.Visibility = visibility;
        }

        private void menu_item_new_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each script menu handler catches any exception and shows it in a message box
                // instead of letting it escape.
                new_script_file();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
            }
        }

        private void menu_item_open_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                open_script_file();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
            }
        }

        private void menu_item_save_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                save_script_file(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
            }
        }

        private void menu_item_save_as_script_file_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                save_script_file(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
            }
        }

        private void menu_item_change_workspace_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts from the monitoring page's workspace, so the current folder is kept if
                // the dialog changes nothing.
                if (Page == EPage.pageMonitoring)
                {
                    Workspace = ((PageMonitoring)frame_page.Content).Workspace;
                }

                System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
                dlg.Description = Electre_Terra.Properties.Resources.SelectSqtDirectory;
                System.Windows.Forms.DialogResult ret = dlg.ShowDialog();

                // OK or Yes applies the chosen folder, and Cancel leaves everything untouched; any
                // other result goes on with the current value.
                if (ret == System.Windows.Forms.DialogResult.OK || ret == System.Windows.Forms.DialogResult.Yes)
                { 
                    Workspace = dlg.SelectedPath;
                }
                else if (ret == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                // A blank or deleted folder becomes "" before the value is pushed back.
                if (Workspace == "" || !Directory.Exists(Workspace))
                {
                    Workspace = "";
                }

                // The monitoring page receives the final value; on sequence pages only the
                // window's Workspace changes.
                if (Page == EPage.pageMonitoring)
                {
                    ((PageMonitoring)frame_page.Content).Workspace = Workspace;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
            }
        }

        private void menu_item_logger_Click(object sender, RoutedEventArgs e)
        {
            // For a checkable item, IsChecked has already flipped when Click fires, so it already
            // gives the wanted state.
            if (menu_item_logger.IsChecked)
            {
                LoggerUI.Instance.Show();
            }
            else
            {
                LoggerUI.Instance.Hide();
            }
        }

        private void menu_item_about_Click(object sender, RoutedEventArgs e)
        {
            // Owned by the main window, centred on it and shown modally.
            var w = new AboutWindow()
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            w.ShowDialog();

        }

        private void menu_item_check_update_Click(object sender, RoutedEventArgs e)
        {
            CheckUpdate(true);
        }

        private void menu_item_set_register_key_Click(object sender, RoutedEventArgs e)
        {
            var w = new SetKeyWindow()
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            w.ShowDialog();

            // After the key dialog, a key that is now valid reveals the 2D/3D menus; an invalid
            // one leaves the bindings as they were.
            if (CheckSoftKey())
            {
                OnPropertyChanged("VisibilityMenu2D");
                OnPropertyChanged("VisibilityMenu3D");
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Silent check: only an available update or an error produces a message.
            CheckUpdate(false);


            // Load file if exist on params
            if(arguments.ContainsKey("file") && Path.GetExtension(arguments["file"]).ToLower() == ".scr") 
            {
                try
                {
                    open_script_file(arguments["file"]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"{Electre_Terra.Properties.Resources.Error} : {ex.Message}");
                }
            }
            else if(arguments.ContainsKey("file") && Path.GetExtension(arguments["file"]).ToLower() == ".sqt")
            {
                OpenSqt(arguments["file"]);

            }

            // The stored theme is applied only now, after loading, and the menu checks follow it.
            setTheme(m_theme);
            UpdateThemeMenu();
        }

        private void OpenChmRelative(string fileName)
        {
            // The help file is looked up next to the entry assembly, not in the working directory.
            var assemblyDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location);

            if (string.IsNullOrEmpty(assemblyDir))
            {
                throw new InvalidOperationException("Unable to determine the application folder.");
            }

            var chmPath = System.IO.Path.Combine(assemblyDir, fileName);

            // A missing folder or file throws to the caller; only a failure to start the viewer is
            // caught below.
            if (!System.IO.File.Exists(chmPath))
            {
                throw new System.IO.FileNotFoundException($"The CHM file could not be found at the location : {chmPath}");
            }

            // hh.exe is started through the shell with the path in quotes so paths with spaces
            // survive.
            var info = new ProcessStartInfo
            {
                FileName = "hh.exe",
                Arguments = $"\"{chmPath}\"",
                UseShellExecute = true
            };

            try
            {
                Process.Start(info);
            }
            catch (Exception e)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Error opening help : {e.Message}", SeverityLogger.Error);
                MessageBox.Show(Electre_Terra.Properties.Resources.ErrorOpeningHelp, Electre_Terra.Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void OpenHelp()
        {
            // Runs through HelpCommand; exceptions thrown by OpenChmRelative are not caught here.
            OpenChmRelative("ELECTRETERRA.chm");
        }

        private void menu_lang_en_Click(object sender, RoutedEventArgs e)
        {
            m_language = ELang.en;
            // The restart notice appears before the culture changes, so it is in the current
            // language. The new choice is saved by WriteRegistry when the window closes.
            System.Windows.MessageBox.Show(Electre_Terra.Properties.Resources.MessageRestartForChangeLanguage);
            setLanguage(m_language);
            UpdateLanguageMenu();
        }

        private void menu_lang_fr_Click(object sender, RoutedEventArgs e)
        {
            m_language = ELang.fr;
            // Same steps as the English handler, with fr stored and applied.
            System.Windows.MessageBox.Show(Electre_Terra.Properties.Resources.MessageRestartForChangeLanguage);
            setLanguage(m_language);
            UpdateLanguageMenu();
        }

        private void menu_item_export_to_sqz_Click(object sender, RoutedEventArgs e)
        {
            ExportToSqz();
        }

        private void menu_theme_light_Click(object sender, RoutedEventArgs e)
        {
            // Each theme handler applies the theme first and then syncs the check marks to
            // m_theme.
            setTheme(ETheme.Light);
            UpdateThemeMenu();
        }

        private void menu_theme_dark_Click(object sender, RoutedEventArgs e)
        {
            setTheme(ETheme.Dark);
            UpdateThemeMenu();
        }

        private void menu_theme_windows_Click(object sender, RoutedEventArgs e)
        {
            setTheme(ETheme.Windows);
            UpdateThemeMenu();
        }

        private void menu_item_open_sequence_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Open errors are caught and shown in a message box.
                OpenSqt();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.ErrorOpeningFile} : {ex.Message}");
            }
        }

        private void menu_item_save_sequence_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A plain save; it still asks for a name when the sequence has none or lives in
                // the temp folder.
                SaveSqt(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.ErrorSavingFile} : {ex.Message}");
            }
        }

        private void menu_item_save_as_sequence_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Save-as always shows the dialog.
                SaveSqt(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"{Electre_Terra.Properties.Resources.ErrorSavingFile} : {ex.Message}");
            }
        }

        private void menu_item_new_sequence_Click(object sender, RoutedEventArgs e)
        {
            // Starts a sequence on the temp path; see NewSqt.
            NewSqt();
        }

        private void menu_item_import_sequence_txt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Import failures are logged and shown to the user.
                ImportTxtSequence();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail import TXT sequence : {ex.Message}", SeverityLogger.Error);
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFailImportTxtSeq} : {ex.Message}");
            }
        }

        private void menu_item_export_sequence_txt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without save-as, ExportTxtSequence targets the page's current sequence path;
                // failures are logged and shown.
                ExportTxtSequence();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Fail export TXT sequence : {ex.Message}", SeverityLogger.Error);
                MessageBox.Show($"{Electre_Terra.Properties.Resources.MessageFailExportTxtSeq} : {ex.Message}");
            }
        }
    }

}
