/*
 * Lets the user define an electrode grid (size, spacing and offset along X, Y and Z) for line,
 * borehole or roll-along measurements and edit the electrode ids shown in a DataGrid, one row per
 * Y or Z line. The fill runs on a BackgroundWorker that calls CLI.GridCLI.FillGridElectrode with
 * two callbacks. The callbacks send each row to the UI thread through ReportProgress. Those rows
 * are held in a buffer and appended to ItemsElectrodes when the worker completes, and only then
 * are the columns built and, if asked, the device's electrodes placed into cells. Setting any of
 * the nine grid dimension properties clears the current rows. Mouse selections number cells in a
 * back-and-forth order, and key and mouse handlers recompute the duplicate flags that decide
 * CanAccessConfiguration.
 */
using System;
using System.Collections.Generic;
using LoggerWpf;
using Utils;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using System.Linq;
using ThinkSharp.FeatureTouring;
using ThinkSharp.FeatureTouring.Navigation;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour PageTabCreation2D.xaml
    /// </summary>
    public partial class PageTabCreation2D : PageTab, INotifyPropertyChanged
    {
        /// <summary>
        /// Picks whether the page acts as the 2D or the 3D creation tab. It drives
        /// Page2DVisibility, Page3DVisibility and IsVisibleZPanel.
        /// </summary>
        public enum EMode
        {
            MODE_2D,
            MODE_3D
        }

        /// <summary>
        /// One DataGrid row. IdElectrode holds one entry per X column, with null for an empty cell,
        /// and Duplicate holds a flag for each of those columns. IEditableObject lets the DataGrid
        /// snapshot the row when an edit starts and restore it when the edit is cancelled.
        /// </summary>
        public class ItemElectrode : IEditableObject, INotifyPropertyChanged, CLI.IItemElectrode
        {
            private bool m_inEdit;
            private ItemElectrode m_backupCopy;

            public event PropertyChangedEventHandler? PropertyChanged;

            public List<int?> IdElectrode { get; set; } = new List<int?>();
            public double YOrZValue { get; set; }
            public List<bool> Duplicate { get; set; } = new List<bool>();

            public void BeginEdit()
            {
                // If an edit is already open, the snapshot taken when it started is kept.
                if (m_inEdit)
                    return;

                m_inEdit = true;
                // MemberwiseClone makes a shallow copy, so the backup refers to the same
                // IdElectrode and Duplicate list instances as this row.
                m_backupCopy = this.MemberwiseClone() as ItemElectrode;
            }

            public void CancelEdit()
            {
                if (!m_inEdit)
                    return;

                // The edit is marked closed before restoring, so a CancelEdit with no matching
                // BeginEdit does nothing.
                m_inEdit = false;
                if (m_backupCopy == null)
                    return;
                // Puts back the property values captured by BeginEdit.
                IdElectrode = m_backupCopy.IdElectrode;
                YOrZValue = m_backupCopy.YOrZValue;
                Duplicate = m_backupCopy.Duplicate;
            }

            public void EndEdit()
            {
                if (!m_inEdit)
                    return;

                // Committing only drops the snapshot, because the values edited in place are
                // already the current ones.
                m_inEdit = false;
                m_backupCopy = null;
            }

            /// <summary>
            /// Public so that page code can raise "IdElectrode" or "Duplicate" after it writes list
            /// elements by index. A List&lt;T&gt; indexer raises no change notification of its own.
            /// </summary>
            public void OnPropertyChanged([CallerMemberName] string? name = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The message kinds the worker thread sends through ReportProgress, telling the UI thread
        /// to empty the buffer and grid or to buffer one new row.
        /// </summary>
        protected enum EActionBWFillElectrode { None, ClearElectrode, AddElectrode }

        /// <summary>
        /// Tells the completion handler what to do with the filled rows: only rebuild the columns,
        /// or also write the device's existing electrodes into the cells.
        /// </summary>
        protected enum EActionAfterFillNodesWorker { None, InitGrid, InitGridAndUpdateGui }

        /// <summary>
        /// Binding validation for an id cell. A null value passes. Other values must be accepted by
        /// int.Parse, and each kind of parse failure gets its own localized message.
        /// </summary>
        public class IntegerValidationRule : ValidationRule
        {
            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                if (value == null)
                {
                    return ValidationResult.ValidResult;
                }

                // The cultureInfo argument is not used here, so int.Parse applies the current
                // culture.
                try
                {
                    // If the value is convertable to an integer, it passes the check
                    int.Parse(value.ToString());
                }
                catch (FormatException ex)
                {
                    return new ValidationResult(false, Electre_Terra.Properties.Resources.ValueNotValidInt);
                }
                catch (OverflowException ex)
                {
                    return new ValidationResult(false, Electre_Terra.Properties.Resources.ValueTooLargeOrSmall);
                }
                catch (ArgumentNullException ex)
                {
                    return new ValidationResult(false, Electre_Terra.Properties.Resources.MustContainValue);
                }
                catch (Exception e)
                {
                    // Any other exception is reported using its own message.
                    return new ValidationResult(false, string.Format("{0}", e.Message));
                }

                return ValidationResult.ValidResult;
            }
        }

        /// <summary>
        /// Runs the integer check first, then an inclusive Min–Max range check on the parsed value.
        /// </summary>
        public class MinMaxIntegerValidationRule : IntegerValidationRule
        {
            public int Min { get; set; }
            public int Max { get; set; }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                ValidationResult valid = base.Validate(value, cultureInfo);
                // A failure from the integer check is returned unchanged, so the range messages
                // only appear for text that is already a valid integer.
                if (valid != ValidationResult.ValidResult)
                {
                    return valid;
                }
                if (value == null)
                {
                    return ValidationResult.ValidResult;
                }
                // The base check has already proven that this parse succeeds. Example with Min 1
                // and Max 48: 48 passes, 49 gets the lower-number message formatted with 48, and 0
                // gets the greater-number message formatted with 1.
                float size = int.Parse(value.ToString());
                if (size > Max)
                {
                    return new ValidationResult(false, string.Format(Electre_Terra.Properties.Resources.MessageEnterLowerNumber, Max));
                }
                else if (size < Min)
                {
                    return new ValidationResult(false, string.Format(Electre_Terra.Properties.Resources.MessageEnterGreaterNumber, Min));
                }
                return ValidationResult.ValidResult;
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private EMode m_mode;
        /// <summary>
        /// The setter raises the three visibility properties that depend on the mode, but not Mode
        /// itself.
        /// </summary>
        public EMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                OnPropertyChanged("Page2DVisibility");
                OnPropertyChanged("Page3DVisibility");
                OnPropertyChanged("IsVisibleZPanel");
            }
        }

        private CLI.ETypeOfMeasurementCLI m_type_of_measurement;
        /// <summary>
        /// The setter hands the new type to ChangeTypeOfMeasurement, which may reset the device
        /// grid and copy its dimensions back here. It does not raise "TypeOfMeasurement", so
        /// callers raise that themselves.
        /// </summary>
        public CLI.ETypeOfMeasurementCLI TypeOfMeasurement
        {
            get { return m_type_of_measurement; }
            set
            {
                m_type_of_measurement = value;
                ChangeTypeOfMeasurement(m_type_of_measurement);
                OnPropertyChanged("IsVisibleZPanel");
            }
        }

        private CLI.EModeGrid m_modeGrid;
        /// <summary>
        /// Read by the worker and passed to FillGridElectrode.
        /// </summary>
        public CLI.EModeGrid ModeGrid
        {
            get { return m_modeGrid; }
            set
            {
                m_modeGrid = value;
                OnPropertyChanged("ModeGrid");
            }
        }

        /// <summary>
        /// Each of the nine grid dimension setters clears the rows, so the DataGrid never shows ids
        /// laid out for old dimensions. None of these setters raises PropertyChanged;
        /// ChangeTypeOfMeasurement raises all nine after assigning them.
        /// </summary>
        private float m_xGridSpacing;
        public float XGridSpacing
        {
            get { return m_xGridSpacing; }
            set
            {
                m_xGridSpacing = value;
                ClearGridElectrode();
            }
        }

        private float m_xGridOffset;
        public float XGridOffset
        {
            get { return m_xGridOffset; }
            set
            {
                m_xGridOffset = value;
                ClearGridElectrode();
            }
        }

        private int m_xGridSize;
        public int XGridSize
        {
            get
            {
                return m_xGridSize;
            }
            set
            {
                m_xGridSize = value;
                ClearGridElectrode();
            }
        }

        private float m_zGridSpacing;
        public float ZGridSpacing
        {
            get { return m_zGridSpacing; }
            set
            {
                m_zGridSpacing = value;
                ClearGridElectrode();
            }
        }

        private float m_zGridOffset;
        public float ZGridOffset
        {
            get { return m_zGridOffset; }
            set
            {
                m_zGridOffset = value;
                ClearGridElectrode();
            }
        }

        private int m_zGridSize;
        public int ZGridSize
        {
            get
            {
                return m_zGridSize;
            }
            set
            {
                m_zGridSize = value;
                ClearGridElectrode();
            }
        }

        private float m_yGridSpacing;
        public float YGridSpacing
        {
            get { return m_yGridSpacing; }
            set
            {
                m_yGridSpacing = value;
                ClearGridElectrode();
            }
        }

        private float m_yGridOffset;
        public float YGridOffset
        {
            get { return m_yGridOffset; }
            set
            {
                m_yGridOffset = value;
                ClearGridElectrode();
            }
        }

        private int m_yGridSize;
        public int YGridSize
        {
            get
            {
                return m_yGridSize;
            }
            set
            {
                m_yGridSize = value;
                ClearGridElectrode();
            }
        }

        /// <summary>
        /// Counts the non-null ids in every row, counting a repeated id each time it appears.
        /// Example: rows [1, null, 3] and [3] give 3.
        /// </summary>
        public int NbNodes
        {
            get
            {
                if (ItemsElectrodes != null)
                {
                    int nbNodes = 0;
                    foreach (var itemElectrode in ItemsElectrodes)
                    {
                        foreach (int? idElec in (itemElectrode as ItemElectrode).IdElectrode)
                        {
                            if (idElec.HasValue)
                            {
                                nbNodes++;
                            }
                        }
                    }
                    return nbNodes;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the smallest id in the grid, or 0 when there are no rows or no ids.
        /// </summary>
        public int FirstNode
        {
            get
            {
                if (ItemsElectrodes != null)
                {
                    int firstNode = Int32.MaxValue;
                    foreach (var itemElectrode in ItemsElectrodes)
                    {
                        foreach (int? idElec in (itemElectrode as ItemElectrode).IdElectrode)
                        {
                            if (idElec.HasValue && idElec < firstNode)
                            {
                                firstNode = idElec.Value;
                            }
                        }
                    }
                    // If the sentinel is still in place, no cell held an id.
                    if (firstNode == Int32.MaxValue)
                    {
                        return 0;
                    }
                    return firstNode;
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the largest id, or 0 when there is none. The mouse-up numbering starts at
        /// LastNode + 1 when the first selected cell is empty.
        /// </summary>
        public int LastNode
        {
            get
            {
                if (ItemsElectrodes != null)
                {
                    int lastNode = Int32.MinValue;
                    foreach (var itemElectrode in ItemsElectrodes)
                    {
                        foreach (int? idElec in (itemElectrode as ItemElectrode).IdElectrode)
                        {
                            if (idElec.HasValue && idElec > lastNode)
                            {
                                lastNode = idElec.Value;
                            }
                        }
                    }
                    if (lastNode == Int32.MinValue)
                    {
                        return 0;
                    }
                    return lastNode;
                }
                return 0;
            }
        }

        /// <summary>
        /// Configuration is reachable only if at least one id exists and no cell is flagged
        /// duplicate. The duplicate flags of every row are looked at.
        /// </summary>
        public bool CanAccessConfiguration
        {
            get
            {
                // An empty grid never allows configuration.
                if (ItemsElectrodes == null || ItemsElectrodes.Count == 0)
                {
                    return false;
                }
                bool hasId = false;
                foreach (ItemElectrode item in ItemsElectrodes)
                {
                    // si les valeurs sont dupliquées il ne faut pas poursuivre
                    foreach (bool duplicate in item.Duplicate)
                    {
                        if (duplicate)
                        {
                            // Returns as soon as any flag is set, even before an id has been
                            // found.
                            return false;
                        }
                    }
                    foreach (int? idElec in item.IdElectrode)
                    {
                        if (idElec.HasValue)
                        {
                            hasId = true;
                        }
                    }
                }
                return hasId;
            }
        }

        /// <summary>
        /// The Z panel is shown only for a borehole measurement in 2D mode.
        /// </summary>
        public Visibility IsVisibleZPanel
        {
            get
            {
                if (Mode != EMode.MODE_2D)
                {
                    return Visibility.Hidden;
                }
                if (CLI.ETypeOfMeasurementCLI.Borehole != TypeOfMeasurement)
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// A plain property with no notification, so each place that changes it raises
        /// "IsVisibileDataGridElectrodes" afterwards.
        /// </summary>
        public Visibility IsVisibileDataGridElectrodes { get; set; }

        /// <summary>
        /// Visible while the device's grid still comes from an SQT file. CreateGrid sets the origin
        /// to UNKNOWN, which hides the warning.
        /// </summary>
        public Visibility IsVisibleWarningMessageGridRecreated
        {
            get
            {
                if (PageParent != null && PageParent.m_device != null
                        && PageParent.m_device.OriginFile == CLI.EOriginFile.SQT)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        public Visibility Page2DVisibility
        {
            get
            {
                if (Mode == EMode.MODE_2D)
                    return Visibility.Visible;
                else return Visibility.Hidden;
            }
        }

        public Visibility Page3DVisibility
        {
            get
            {
                if (Mode == EMode.MODE_3D)
                    return Visibility.Visible;
                else return Visibility.Hidden;
            }
        }

        /// <summary>
        /// The rows bound to DataGridElectrodes in InitView. The worker's buffer is appended here
        /// only when the worker completes.
        /// </summary>
        public RangeObservableCollection<CLI.IItemElectrode> ItemsElectrodes { get; set; } = new();

        /// <summary>
        /// The rectangle numbered by the last mouse-up. A mouse-up with an equal rectangle does not
        /// number the cells again.
        /// </summary>
        private RectArea m_lastRectArea = new RectArea(new List<System.Windows.Point>());
        /// <summary>
        /// When true, ChangeTypeOfMeasurement resets the device grid to the defaults for the type.
        /// UpdateGUI sets it to false for a moment so that the device's own grid is copied instead.
        /// </summary>
        private bool m_initGrid = true;
        public bool EnabledButtonCreateGrid { get; set; } = true;
        public Visibility IsVisibleFillGridProgressBar { get; set; } = Visibility.Hidden;
        protected BackgroundWorkerProgressCallback m_fillNodesWorker = new BackgroundWorkerProgressCallback();
        /// <summary>
        /// Rows the worker has reported, added to on the UI thread by ProgressChanged and moved
        /// into ItemsElectrodes on completion.
        /// </summary>
        protected List<CLI.IItemElectrode> m_itemsElectrodeBWFillElectrode = new List<CLI.IItemElectrode>();

        /// <summary>
        /// Set by InitGridElectrode and read once by the completion handler.
        /// </summary>
        protected EActionAfterFillNodesWorker m_actionAfterFillNodesWorker;
        /// <summary>
        /// Set when a fill is requested while one is running. The completion handler then starts a
        /// fresh run instead of using the cancelled run's rows.
        /// </summary>
        protected bool m_restartFillNodesWorker;
        /// <summary>
        /// Whether InitGridElectrodeEnd asks the parent to reset its sequence.
        /// </summary>
        protected bool m_resetSequence;

        /// <summary>
        /// PageParent is assigned before InitView because InitView reads the device grid.
        /// InitializeComponent must run first because InitView uses DataGridElectrodes. The worker
        /// handlers are attached before anything can start it.
        /// </summary>
        public PageTabCreation2D(Page2D parent)
        {
            PageParent = parent;
            InitializeComponent();
            DataContext = this;
            m_fillNodesWorker.WorkerReportsProgress = true;
            m_fillNodesWorker.WorkerSupportsCancellation = true;
            m_fillNodesWorker.DoWork += fillNodesWorker_DoWork;
            m_fillNodesWorker.ProgressChanged += fillNodesWorker_ProgressChanged;
            m_fillNodesWorker.RunWorkerCompleted += fillNodesWorker_RunWorkerCompleted;
            InitView();
            InitTutorial();
        }

        /// <summary>
        /// Registers feature-tour callbacks that set the same values a user click would set when
        /// the tour leaves the measurement-type and grid-mode steps.
        /// </summary>
        private void InitTutorial()
        {
            // lorsque l'utilisateur quitte l'étape du type de mesure on coche radio button ligne
            FeatureTour.GetNavigator().OnStepLeft(TutoElementID.GroupBoxTypeOfMeasurement).Execute((ThinkSharp.FeatureTouring.Models.Step leavedStep) =>
            {
                // comme si l'utilisateur avait cliqué sur ligne
                TypeOfMeasurement = CLI.ETypeOfMeasurementCLI.Line;
                // Needed because the TypeOfMeasurement setter does not notify for itself, so the
                // radio buttons would not update.
                OnPropertyChanged("TypeOfMeasurement");
            });
            FeatureTour.GetNavigator().OnStepLeft(TutoElementID.RadioAutoGridElectrode).Execute((ThinkSharp.FeatureTouring.Models.Step leavedStep) =>
            {
                // comme si l'utilisateur avait cliqué sur radio button mode grille auto, maj ModeGrid
                ModeGrid = CLI.EModeGrid.Auto;
                OnPropertyChanged("ModeGrid");
            });
        }

        /// <summary>
        /// The page counts as busy only while the fill worker runs.
        /// </summary>
        public override bool ThreadIsBusy()
        {
            return m_fillNodesWorker.IsBusy ;
        }

        /// <summary>
        /// Records what the parent wants done and requests cancellation. The completion handler
        /// then runs EndThreadAction instead of using the filled rows.
        /// </summary>
        public override void FinishAllThread(Page2D.ECancelThreadAction action)
        {
            if (m_fillNodesWorker.IsBusy)
            {
                CancelThreadAction = action;
                m_fillNodesWorker.CancelAsync();
            }
        }

        #region Worker

        /// <summary>
        /// Runs on the UI thread. The order is: clear the parent's update flag; if a parent
        /// cancellation is pending, run its end action and drop the buffered rows; if a restart is
        /// pending, start again; otherwise append the rows, build the columns and unlock the UI.
        /// </summary>
        private void fillNodesWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (PageParent != null)
            {
                PageParent.NeedUpdateCreate = false;
            }
            if (CancelThreadAction != null && CancelThreadAction != Page2D.ECancelThreadAction.None)
            {
                try
                {
                    EndThreadAction();
                }
                catch (Exception ex)
                {
                    // A failure in the end action is logged so that the completion handler still
                    // returns normally.
                    LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Error end thread action : " + ex.Message, CLI.SeverityLogger.Error);
                }
                return;
            }

            if (m_restartFillNodesWorker)
            {
                m_restartFillNodesWorker = false;
                // DoWork reads the grid properties again, so the restarted run uses the latest
                // dimensions. The buffer is emptied by the ClearElectrode message of the new run.
                m_fillNodesWorker.RunWorkerAsync();
                return;
            }

            // All rows are added in one range after the worker finishes, not one by one as they
            // arrive.
            ItemsElectrodes.AddRange(m_itemsElectrodeBWFillElectrode);
            switch (m_actionAfterFillNodesWorker)
            {
                case EActionAfterFillNodesWorker.InitGrid:
                    InitGridElectrodeEnd();
                    break;

                case EActionAfterFillNodesWorker.InitGridAndUpdateGui:
                    InitGridElectrodeEnd();
                    UpdateGuiEnd();
                    break;
            }
            // The controls are unlocked only on this normal completion path. The cancel and
            // restart paths return before reaching it.
            IsVisibleFillGridProgressBar = Visibility.Hidden;
            UpdateEnabledCreateSequence(true);
            // Advances the tour if it is waiting on the create-grid button.
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.ButtonCreateGridElectrode).GoNext();
        }

        /// <summary>
        /// Runs on the UI thread for every ReportProgress call made by the two callbacks. A report
        /// with no state is ignored.
        /// </summary>
        private void fillNodesWorker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            if (e.UserState == null)
            {
                return;
            }
            // The state is always one of the tuples built in ClearItemsElectrodes or
            // AddItemsElectrodes.
            var uis = (Tuple<EActionBWFillElectrode, ItemElectrode>)e.UserState;
            switch (uis.Item1)
            {
                case EActionBWFillElectrode.ClearElectrode:
                    m_itemsElectrodeBWFillElectrode.Clear();
                    // A clear message empties both the buffer and the rows already shown.
                    ItemsElectrodes.RemoveAll();
                    break;

                case EActionBWFillElectrode.AddElectrode:
                    if (uis.Item2 != null)
                    {
                        // A row with no item is skipped.
                        m_itemsElectrodeBWFillElectrode.Add(uis.Item2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread. For a borehole the second axis uses the Z dimensions, and for
        /// other types it uses Y. Example: Borehole with ZGridSize 10 passes 10 as sizeY.
        /// </summary>
        private void fillNodesWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            var clearItemsElectrodes = new CLI.ClearItemsElectrodesCallback(ClearItemsElectrodes);
            var addItemsElectrodes = new CLI.AddItemsElectrodesCallback(AddItemsElectrodes);
            var cancel = new CLI.CancelProgressCallbackCli();
            int sizeY = (TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Borehole) ? ZGridSize : YGridSize;
            float offsetY = (TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Borehole) ? ZGridOffset : YGridOffset;
            float spacingY = (TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Borehole) ? ZGridSpacing : YGridSpacing;
            CLI.GridCLI.FillGridElectrode(
                clearItemsElectrodes,
                addItemsElectrodes,
                ModeGrid,
                TypeOfMeasurement,
                XGridSize,
                sizeY,
                offsetY,
                spacingY,
                cancel
            );
        }

        #endregion Worker

        #region Update GUI

        /// <summary>
        /// Refuses the drag unless every dropped item is a file with the .sqt extension in any
        /// letter case, so "a.Sqt" is accepted and a mix of .sqt and .csv files is refused.
        /// </summary>
        private void Page_DragOver(object sender, DragEventArgs e)
        {
            bool is_extension = true;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                // s'il y a un fichier n'ayant pas l'extension sqt on sort
                var data = e.Data.GetData(DataFormats.FileDrop, true) as string[];
                foreach (var item in data)
                {
                    string? extension = Path.GetExtension(item);
                    // Path.GetExtension returns an empty string for a name without an extension,
                    // which fails this comparison.
                    if (extension == null || extension.ToUpperInvariant() != ".SQT")
                    {
                        is_extension = false;
                        break;
                    }
                }
            }
            else
            {
                is_extension = false;
            }
            if (!is_extension)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens only the first dropped path, through the main window. Nothing happens if the main
        /// window is not a MainWindow.
        /// </summary>
        private void Page_Drop(object sender, DragEventArgs e)
        {
            LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Drop file", CLI.SeverityLogger.Info);
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // on ne prend que le premier fichier si plusieurs ont été déposés
                string[]? paths = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (paths != null && paths.Length > 0)
                {
                    MainWindow? parent = Application.Current.MainWindow as MainWindow;
                    if (parent != null)
                    {
                        parent.OpenSqt(paths[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Called from PageParent when switching page (2d to 3d tab_creation, or tab_creation to 2d) or when changing wiew (line to borehole, borehole to line)
        /// </summary>
        public void UpdateGUI()
        {
            if (PageParent == null || PageParent.m_device == null)
            {
                return;
            }
            // The device grid is the source of truth here. Its type and electrodes are copied into
            // the page.
            CLI.GridCLI grid = PageParent.m_device.Grid;

            // si il y a un changement de vue/page relatif à la configuration courante alors on met à jour le type de mesure
            // si l'utilisateur a changé la configuration puis a changé de vue c'est à la fillGridWorker qu'incombe la responsabilité de mettre à jour
            if ((grid.TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Line || grid.TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Borehole) && (Mode != EMode.MODE_2D))
            {
                // A line or borehole grid is only loaded into the 2D page.
                return;
            }

            // si l'utilisateur a changé la configuration puis a changé de vue c'est à la fillGridWorker qu'incombe la responsabilité de mettre à jour
            // il y a 2d parce que l'utilisateur peut changer de page soit par le tabcontrol en haut soit par le menu "view"
            if (grid.TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.TOM_ROLLALONG && Mode != EMode.MODE_3D)
            {
                // A roll-along grid is only loaded into the 3D page.
                return;
            }

            // With m_initGrid false, ChangeTypeOfMeasurement copies the device's current
            // dimensions instead of resetting them to defaults. The flag is restored right
            // afterwards.
            m_initGrid = false;
            TypeOfMeasurement = grid.TypeOfMeasurement;
            OnPropertyChanged("TypeOfMeasurement");
            m_initGrid = true;

            ItemsElectrodes.Clear();
            // Keeps the sequence, and after the fill writes the device's electrode ids into the
            // cells.
            InitGridElectrode(false, true);
        }


        #endregion Update GUI

        #region SetElectrode

        /// <summary>
        /// When m_initGrid is true, resets the device grid to the defaults for the chosen type. It
        /// then copies the grid's offsets, sizes and spacings into the nine properties, which
        /// clears the rows, and raises their change notifications. An unknown type with m_initGrid
        /// true returns without copying anything.
        /// </summary>
        private void ChangeTypeOfMeasurement(CLI.ETypeOfMeasurementCLI type)
        {
            if (PageParent == null)
            {
                return;
            }
            CLI.GridCLI grid = PageParent.m_device.Grid;
            if (m_initGrid)
            {
                if (type == CLI.ETypeOfMeasurementCLI.Line)
                {
                    // définit une grille avec lignes et colonnes
                    // on peint les electrodes à la main pour la ligne
                    grid.InitDefaultLine();
                }
                else if (type == CLI.ETypeOfMeasurementCLI.Borehole)
                {
                    // définit une grille avec lignes et colonnes
                    grid.InitDefaultBorehole();
                }
                // rollalong
                else if (type == CLI.ETypeOfMeasurementCLI.TOM_ROLLALONG)
                {
                    // définit une grille de points (i3-4)
                    grid.InitDefaultSurface();
                }
                else
                {
                    return;
                }
            }

            // Keeps the page's type equal to the grid's. This assignment re-enters this method
            // through the setter.
            if (TypeOfMeasurement != grid.TypeOfMeasurement)
            {
                TypeOfMeasurement = grid.TypeOfMeasurement;
            }
            // Each of these assignments clears the rows through its setter.
            XGridOffset = grid.OffsetX;
            XGridSize = grid.SizeX;
            XGridSpacing = grid.SpacingX;

            ZGridOffset = grid.OffsetZ;
            ZGridSize = grid.SizeZ;
            ZGridSpacing = grid.SpacingZ;

            YGridOffset = grid.OffsetY;
            YGridSize = grid.SizeY;
            YGridSpacing = grid.SpacingY;

            OnPropertyChanged("XGridOffset");
            OnPropertyChanged("XGridSize");
            OnPropertyChanged("XGridSpacing");

            OnPropertyChanged("ZGridOffset");
            OnPropertyChanged("ZGridSize");
            OnPropertyChanged("ZGridSpacing");

            OnPropertyChanged("YGridOffset");
            OnPropertyChanged("YGridSize");
            OnPropertyChanged("YGridSpacing");
        }

        /// <summary>
        /// Mode still has its default value here, MODE_2D (the first enum member), so a new page
        /// starts as a line measurement.
        /// </summary>
        private void InitView()
        {
            IsVisibileDataGridElectrodes = Visibility.Hidden;
            ModeGrid = CLI.EModeGrid.Auto;
            if (Mode == EMode.MODE_2D)
            {
                ChangeTypeOfMeasurement(CLI.ETypeOfMeasurementCLI.Line);
            }
            else if (Mode == EMode.MODE_3D)
            {
                ChangeTypeOfMeasurement(CLI.ETypeOfMeasurementCLI.TOM_ROLLALONG);
            }
            // The rows are bound in code rather than in XAML.
            DataGridElectrodes.ItemsSource = ItemsElectrodes;
        }

        /// <summary>
        /// Called by native code on the worker thread. It does nothing once the worker is no longer
        /// running.
        /// </summary>
        private void ClearItemsElectrodes()
        {
            if (!m_fillNodesWorker.IsBusy)
            {
                return;
            }
            // ReportProgress queues the message to the UI thread, so the clear has not happened
            // yet when this call returns.
            m_fillNodesWorker.ReportProgress(0, new Tuple<EActionBWFillElectrode, ItemElectrode?>(EActionBWFillElectrode.ClearElectrode, null));

            // sans cette attente la méthode suivante est exécutée avant
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Turns one native row into an ItemElectrode on the worker thread and queues it to the UI
        /// thread. The lists are stored in the row exactly as they were passed in.
        /// </summary>
        private void AddItemsElectrodes(List<int?> idElectrodes, double yOrZValue, List<bool> duplicates)
        {
            if (!m_fillNodesWorker.IsBusy)
            {
                return;
            }
            m_fillNodesWorker.ReportProgress(0, new Tuple<EActionBWFillElectrode, ItemElectrode?>(EActionBWFillElectrode.AddElectrode, new ItemElectrode() { IdElectrode = idElectrodes, YOrZValue = yOrZValue, Duplicate = duplicates }));
        }

        /// <summary>
        /// Shows the progress bar. If a fill is already running, it cancels that fill and marks a
        /// restart, so the completion handler starts a new fill instead of appending stale rows.
        /// </summary>
        private void FillGridElectrode()
        {
            IsVisibleFillGridProgressBar = Visibility.Visible;
            if (m_fillNodesWorker.IsBusy)
            {
                m_restartFillNodesWorker = true;
                m_fillNodesWorker.CancelAsync();
            }
            else
            {
                m_fillNodesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Drops any pending selection anchor, stores what the completion handler must do, then
        /// starts the fill. The defaults, used by CreateGrid, reset the sequence and place no
        /// device electrodes.
        /// </summary>
        private void InitGridElectrode(bool resetSequence = true, bool updateGui = false)
        {
            m_selecting = false;
            m_firstIdElectrodeSelected = null;
            m_firstRowElectrodeSelected = null;
            m_firstColElectrodeSelected = null;
            m_resetSequence = resetSequence;
            if (updateGui)
            {
                m_actionAfterFillNodesWorker = EActionAfterFillNodesWorker.InitGridAndUpdateGui;
            }
            else
            {
                m_actionAfterFillNodesWorker = EActionAfterFillNodesWorker.InitGrid;
            }
            FillGridElectrode();
        }

        /// <summary>
        /// Init<see cref="DataGridElectrodes"/>. Called when the datagrid's colum need to be create
        /// Mostly when a change occured and when the <see cref="ItemsElectrodes"/>'s datagrid is not filled yet
        /// </summary>
        private void InitGridElectrodeEnd()
        {
            // The columns are rebuilt from scratch, one for each X index from 0 to XGridSize − 1.
            DataGridElectrodes.Columns.Clear();

            for (int x = 0; x < XGridSize; x++)
            {
                var textBoxColumn = new DataGridTextColumn();

                // Header
                textBoxColumn.Header = string.Format("{0:N2}", (x * XGridSpacing) + XGridOffset);

                // binding
                Binding binding = new Binding("IdElectrode[" + x + "]");
                // An empty cell (null id) shows as blank, and a row too short for this column also
                // shows as blank through the fallback.
                binding.TargetNullValue = "";
                binding.FallbackValue = "";
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

                // The largest id allowed is XGridSize times YGridSize, or times ZGridSize when
                // YGridSize is 0. Example: X 12, Y 0, Z 8 gives 96, so ids from 1 to 96 are valid.
                int nbNodes = XGridSize;
                if (YGridSize > 0)
                {
                    nbNodes *= YGridSize;
                }
                else if (ZGridSize > 0)
                {
                    nbNodes *= ZGridSize;
                }

                // on accepte les id jusqu'à nx*ny
                binding.ValidationRules.Add(new MinMaxIntegerValidationRule() { Min = 1, Max = nbNodes });
                textBoxColumn.Binding = binding;

                // background red for duplicate cells
                // src : https://stackoverflow.com/questions/2503501/apply-style-trigger-based-on-column-header-not-cell-value
                textBoxColumn.CellStyle = new Style(typeof(DataGridCell));

                DataTrigger trigger = new DataTrigger();
                // Colors the cell red with white text while the row's Duplicate flag for this
                // column is set.
                trigger.Binding = new Binding("Duplicate[" + x + "]") { TargetNullValue = false, FallbackValue = false };
                trigger.Value = "true";
                trigger.Setters.Add(new Setter(DataGridCell.BackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom("#d41216")));
                trigger.Setters.Add(new Setter(DataGridCell.ForegroundProperty, Brushes.White));

                textBoxColumn.CellStyle.Triggers.Add(trigger);
                DataGridElectrodes.Columns.Add(textBoxColumn);
            }
            // Refreshes the warning and counters only after the columns exist.
            OnPropertyChanged("IsVisibleWarningMessageGridRecreated");
            IsVisibileDataGridElectrodes = Visibility.Visible;
            OnPropertyChanged("IsVisibileDataGridElectrodes");
            OnPropertyChanged("FirstNode");
            OnPropertyChanged("LastNode");
            OnPropertyChanged("NbNodes");
            // A grid created through CreateGrid resets the parent's sequence. A reload from
            // UpdateGUI keeps it.
            if (m_resetSequence)
            {
                PageParent.ResetSequence();
                PageParent.OnPropertyChanged("CanAccessConfiguration");
            }
        }

        /// <summary>
        /// Writes each device electrode id into the cell given by its position. The column is (X −
        /// OffsetX) / SpacingX, truncated. The row is taken from Z when SpacingZ &gt; 0, otherwise
        /// from Y. Example: X 7.5, OffsetX 0.5, SpacingX 1 gives column 7; Z 3, OffsetZ 1, SpacingZ
        /// 1 gives row 2.
        /// </summary>
        private void UpdateGuiEnd()
        {
            if (PageParent == null)
            {
                return;
            }

            CLI.GridCLI grid = PageParent.m_device.Grid;

            // maj DataGrid
            foreach (var elec in grid.ListElectrodes)
            {
                int x = 0;
                if (grid.SpacingX > 0)
                {
                    x = (int)((elec.X - grid.OffsetX) / grid.SpacingX);
                }

                int y = 0;
                if (grid.SpacingZ > 0)
                {
                    y = (int)((elec.Z - grid.OffsetZ) / grid.SpacingZ);
                }
                else if (grid.SpacingY > 0)
                {
                    y = (int)((elec.Y - grid.OffsetY) / grid.SpacingY);
                }

                try
                {
                    // A position outside the rows or columns throws. The error is logged and that
                    // electrode is skipped.
                    ItemsElectrodes[y].IdElectrode[x] = elec.Id;
                }
                catch (Exception e)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Fill ItemsElectrodes[" + y + "].IdElectrode[" + x + "] : " + e.Message, CLI.SeverityLogger.Error);
                }
            }
            IsVisibileDataGridElectrodes = Visibility.Visible;
            OnPropertyChanged("IsVisibileDataGridElectrodes");
            // The parent's access flags depend on the ids just written.
            PageParent.OnPropertyChanged("CanAccessConfiguration");
            PageParent.OnPropertyChanged("CanAccessViewSheet");
            PageParent.OnPropertyChanged("CanAccessViewGraph");
            PageParent.OnPropertyChanged("CanAccessViewRollAlong");

            OnPropertyChanged("FirstNode");
            OnPropertyChanged("LastNode");
            OnPropertyChanged("NbNodes");
        }

        /// <summary>
        /// Clear Grid Electrodes. Called when opening sqt file to clear nodes when the device has no electrode
        /// Called by Button ClearGridElectrode.
        /// </summary>
        private void ClearGridElectrode()
        {
            if (ItemsElectrodes == null)
            {
                return;
            }
            // Forgets the selection anchor so that a mouse-up after the clear cannot reuse an id
            // from before it.
            m_selecting = false;
            m_firstIdElectrodeSelected = null;
            m_firstRowElectrodeSelected = null;
            m_firstColElectrodeSelected = null;

            ItemsElectrodes.RemoveAll();
            OnPropertyChanged("FirstNode");
            OnPropertyChanged("LastNode");
            OnPropertyChanged("NbNodes");
            PageParent?.OnPropertyChanged("CanAccessConfiguration");
        }

        #endregion SetElectrode

        /// <summary>
        /// Locks or unlocks the create button, the other tabs and the file and navigation menus.
        /// CreateGrid locks them before the fill, and the normal completion path unlocks them.
        /// </summary>
        private void UpdateEnabledCreateSequence(bool enabled)
        {
            EnabledButtonCreateGrid = enabled;
            if (PageParent != null)
            {
                PageParent.CanAccessCreation = enabled;
                PageParent.CanAccessViewGraph = enabled;
                PageParent.CanAccessViewRollAlong = enabled;
                PageParent.CanAccessViewSheet = enabled;
                PageParent.CanAccessExplorer = enabled;
            }
            if (Application.Current.MainWindow is MainWindow mainWindow)
            {
                mainWindow.EnabledMenuFile = enabled;
                mainWindow.EnabledMenuNavigation = enabled;
            }
        }

        private void ButtonCreateGrid_Click(object sender, RoutedEventArgs e)
        {
            CreateGrid();
        }

        /// <summary>
        /// Called by PageMain (TabImportCSV) when closing ElectrodeSequenceErrorWindow in importation csv step
        /// </summary>
        public void CreateGrid()
        {
            // The labels "spacing" after the offsets print the grid sizes.
            LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Create grid electrode : \n" + TypeOfMeasurement + "\nX - spacing : " + XGridSpacing + ", offset : " + XGridOffset + ", spacing : " + XGridSize
                + "\nY - spacing : " + YGridSpacing + ", offset : " + YGridOffset + ", spacing : " + YGridSize
                + "\nZ - spacing : " + ZGridSpacing + ", offset : " + ZGridOffset + ", spacing : " + ZGridSize + "\nMode : " + ModeGrid, CLI.SeverityLogger.Debug);

            // Recreating the grid replaces the one loaded from the SQT file, so the origin is
            // cleared and the warning hidden.
            if (PageParent != null && PageParent.m_device.OriginFile == CLI.EOriginFile.SQT)
            {
                PageParent.m_device.OriginFile = CLI.EOriginFile.UNKNOWN;
                OnPropertyChanged("IsVisibleWarningMessageGridRecreated");
            }
            if (PageParent != null)
            {
                // Marks the other views as needing a rebuild from the new grid.
                PageParent.ElectrodeGridRecreated = true;
                // on telecharge un sqt dont la séance ne contient pas de séquence, on décide d'en créer une on coche canacess*
                PageParent.NeedUpdateGraph = true;
                PageParent.NeedUpdateGraphRollAlong = true;
                PageParent.NeedUpdateViewSheet = true;
            }
            // Locks the UI before the worker starts, so the user cannot navigate while rows are
            // arriving.
            UpdateEnabledCreateSequence(false);
            InitGridElectrode();

            //Recreate graph and reset roll
            GraphData.Instance.ClearPoints();
        }

        /// <summary>
        /// A new measurement type makes the current rows invalid, so they are cleared. Choosing
        /// Line also advances the tour.
        /// </summary>
        private void RadioButtonTypeOfMeasurement_Checked(object sender, RoutedEventArgs e)
        {
            if (TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Line)
            {
                FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.GroupBoxTypeOfMeasurement).GoNext();
            }
            ClearGridElectrode();
        }

        /// <summary>
        /// Clicking a radio button that is already checked does not raise Checked, so the tour is
        /// also advanced here.
        /// </summary>
        private void RadioButtonLine_Click(object sender, RoutedEventArgs e)
        {
            if(TypeOfMeasurement == CLI.ETypeOfMeasurementCLI.Line)
            {
                FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.GroupBoxTypeOfMeasurement).GoNext();
            }
        }

        private void button_clear_grid_electrode_Click(object sender, RoutedEventArgs e)
        {
            ClearGridElectrode();
        }

        /// <summary>
        /// The selection anchor. m_selecting is set on mouse down and used by the next
        /// SelectedCellsChanged. The row comes from the mouse-down point, and the column and id
        /// come from the first added cell.
        /// </summary>
        protected bool m_selecting;
        protected int? m_firstIdElectrodeSelected;
        protected int? m_firstRowElectrodeSelected;
        protected int? m_firstColElectrodeSelected;

        /// <summary>
        /// Walks up the visual tree from the clicked element's parent to the enclosing DataGridRow
        /// and returns its index. Returns null when the click is outside any row.
        /// </summary>
        private int? getRow(MouseButtonEventArgs e)
        {
            DataGridRow row = null;
            for (DependencyObject dep = VisualTreeHelper.GetParent(e.OriginalSource as FrameworkElement); row == null && dep != null; row = dep as DataGridRow, dep = VisualTreeHelper.GetParent(dep)) { }
            if (row == null)
            {
                return null;
            }
            return row.GetIndex();
        }

        /// <summary>
        /// Clears every duplicate flag. A first pass collects each id seen more than once, and a
        /// second pass flags every cell holding such an id, including its first occurrence.
        /// Example: id 4 at row 0 col 1 and at row 2 col 3 turns both cells red. Only columns
        /// present in both lists are checked.
        /// </summary>
        private void CheckDuplicate()
        {
            foreach (var item in ItemsElectrodes)
            {
                for (int j = 0; j < item.Duplicate.Count; j++)
                {
                    item.Duplicate[j] = false;
                }
                item.OnPropertyChanged("Duplicate");
            }
            var result = new List<int>();
            var res = new List<int>();
            for (int i = 0; i < ItemsElectrodes.Count; i++)
            {
                for (int j = 0; j < ItemsElectrodes[i].IdElectrode.Count && j < ItemsElectrodes[i].Duplicate.Count; j++)
                {
                    if (ItemsElectrodes[i].IdElectrode[j] != null)
                    {
                        int value = (int)ItemsElectrodes[i].IdElectrode[j];
                        if (result.Contains(value))
                        {
                            res.Add(value);
                        }
                        else
                        {
                            result.Add(value);
                        }
                    }
                }
            }
            if (res.Count > 0)
            {
                for (int i = 0; i < ItemsElectrodes.Count; i++)
                {
                    for (int j = 0; j < ItemsElectrodes[i].IdElectrode.Count && j < ItemsElectrodes[i].Duplicate.Count; j++)
                    {
                        if (ItemsElectrodes[i].IdElectrode[j] != null)
                        {
                            if (res.Contains((int)ItemsElectrodes[i].IdElectrode[j]))
                            {
                                ItemsElectrodes[i].Duplicate[j] = true;
                                ItemsElectrodes[i].OnPropertyChanged("Duplicate");
                            }
                        }
                    }
                }
            }
            // The duplicate flags decide whether configuration is reachable.
            PageParent?.OnPropertyChanged("CanAccessConfiguration");
        }

        /// <summary>
        /// Only the first selection change after a mouse down is used. It records the anchor's
        /// column and the id in that cell, and a null id means numbering will continue from
        /// LastNode + 1.
        /// </summary>
        private void DataGridElectrodes_SelectedCellsChanged(object? sender, SelectedCellsChangedEventArgs e)
        {
            if (!m_selecting)
            {
                return;
            }
            m_selecting = false;
            var cells = e.AddedCells;
            if (cells == null || cells.Count == 0)
            {
                return;
            }
            var cell = cells.First();
            // The column's display index is used directly as the index into IdElectrode.
            m_firstColElectrodeSelected = cell.Column?.DisplayIndex;
            try
            {
                ItemElectrode item = cell.Item as ItemElectrode;
                if (item != null && m_firstColElectrodeSelected != null)
                {
                    m_firstIdElectrodeSelected = item.IdElectrode[(int)m_firstColElectrodeSelected];
                }
                else
                {
                    m_firstIdElectrodeSelected = null;
                }
            }
            catch (Exception ee)
            {
                // If the id cannot be read, the numbering falls back to LastNode + 1.
                m_firstIdElectrodeSelected = null;
                LoggerUI.Instance.Add(ESystemLog.TabCreation2D, ee.Message, CLI.SeverityLogger.Error);
            }
            LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "First selected " + (m_firstIdElectrodeSelected == null ? "null" : m_firstIdElectrodeSelected.ToString()) + " row " + (m_firstRowElectrodeSelected == null ? "null" : m_firstRowElectrodeSelected.ToString()) + " col " + m_firstColElectrodeSelected, CLI.SeverityLogger.Debug);
        }

        /// <summary>
        /// Arms the anchor capture and records the row under the pointer.
        /// </summary>
        private void DataGridElectrodes_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // dont update nodes because Values are not changed, only selection
            m_selecting = true;
            m_firstRowElectrodeSelected = getRow(e);
        }

        /// <summary>
        /// Refreshes the counters and then recomputes the duplicate flags.
        /// </summary>
        private void UpdateNodesTextAndDuplicates()
        {
            OnPropertyChanged("FirstNode");
            OnPropertyChanged("LastNode");
            OnPropertyChanged("NbNodes");
            CheckDuplicate();
        }

        /// <summary>
        /// Numbers the selected rectangle starting from the anchor. The start id is the anchor
        /// cell's id, or LastNode + 1 if that cell is empty. Rows run away from the anchor row, and
        /// the column direction flips after each row. Example: anchor at row 0 col 0, empty, with
        /// LastNode 0 and a selection of rows 0–1 and cols 0–2: row 0 gets 1, 2, 3 and row 1, from
        /// col 2 back to col 0, gets 4, 5, 6.
        /// </summary>
        private void DataGridElectrodes_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null)
            {
                return;
            }
            var selectedCells = dataGrid.SelectedCells;
            // A single cell is numbered only after a double click. Otherwise a single click only
            // refreshes the counters and duplicates.
            if (selectedCells.Count < 1 || (!m_double_click_data_grid_electrodes && selectedCells.Count == 1))
            {
                // when only one electrode is selected the cell would not be selectaed
                UpdateNodesTextAndDuplicates();
                return;
            }
            if (m_double_click_data_grid_electrodes)
            {
                // The double-click flag is used by this one mouse-up.
                m_double_click_data_grid_electrodes = false;
            }

            var selectedCellsPoints = new List<System.Windows.Point>();

            foreach (var cellInfo in selectedCells)
            {
                if (cellInfo.IsValid)
                {
                    var rowIndex = dataGrid.Items.IndexOf(cellInfo.Item);
                    var colIndex = cellInfo.Column.DisplayIndex;
                    // Each cell is stored as a point with the column as X and the row as Y.
                    selectedCellsPoints.Add(new System.Windows.Point(colIndex, rowIndex));
                }
            }
            RectArea newRectArea = new RectArea(selectedCellsPoints);
            try
            {
                // An equal rectangle means these cells were already numbered, so nothing is
                // written again.
                if (newRectArea == m_lastRectArea) // an other on was updated by opening sqt file event that will be removed soon
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // If the comparison throws, the error is logged and numbering goes ahead.
                LoggerUI.Instance.Add(ESystemLog.TabCreation2D, ex.Message, CLI.SeverityLogger.Error);
            }
            m_lastRectArea = newRectArea;

            double top = newRectArea.Top;

            int totalTo, fromLine, toLine;

            // When the rectangle's Top is the anchor row, numbering runs from Top to Bottom;
            // otherwise it runs from Bottom up to Top.
            if (top == m_firstRowElectrodeSelected)
            {
                fromLine = (int)newRectArea.Top;
                toLine = (int)newRectArea.Bottom;
            }
            else
            {
                fromLine = (int)newRectArea.Bottom;
                toLine = (int)newRectArea.Top;
            }

            double left = newRectArea.Left;

            int fromCol, toCol;
            // The column direction is chosen the same way, from the edge that holds the anchor
            // column.
            if (left == m_firstColElectrodeSelected)
            {
                fromCol = (int)newRectArea.Left;
                toCol = (int)newRectArea.Right;
            }
            else
            {
                fromCol = (int)newRectArea.Right;
                toCol = (int)newRectArea.Left;
            }

            // Existing ids are overwritten without any check. Any clash is flagged afterwards by
            // UpdateNodesTextAndDuplicates.
            totalTo = m_firstIdElectrodeSelected == null ? LastNode + 1 : (int)m_firstIdElectrodeSelected;
            try
            {
                if (fromLine <= toLine)
                {
                    // Both loops stop at the last existing row and the last column of each row.
                    for (int i = fromLine; i <= toLine && i < ItemsElectrodes.Count; i++)
                    {
                        if (fromCol <= toCol)
                        {
                            for (int j = fromCol; j <= toCol && j < ItemsElectrodes[i].IdElectrode.Count; j++)
                            {
                                ItemsElectrodes[i].IdElectrode[j] = totalTo;
                                totalTo++;
                            }
                        }
                        // bug fix si aller jusqu'à la fin de la ligne, alors le deuxième "int j = ..." de cette méthode ne modifie pas idelec
                        else if (fromCol < ItemsElectrodes[i].IdElectrode.Count)
                        {
                            for (int j = fromCol; j >= toCol; j--)
                            {
                                ItemsElectrodes[i].IdElectrode[j] = totalTo;
                                totalTo++;
                            }
                        }
                        // Swapping the column bounds makes the next row run the other way, which
                        // gives the back-and-forth order.
                        int tmp = toCol;
                        toCol = fromCol;
                        fromCol = tmp;
                        // Needed because writing list elements by index raises no notification.
                        ItemsElectrodes[i].OnPropertyChanged("IdElectrode");
                    }
                }
                else if (fromLine < ItemsElectrodes.Count)
                {
                    // Rows are numbered upward, starting from a row that is known to exist.
                    for (int i = fromLine; i >= toLine; i--)
                    {
                        if (fromCol <= toCol)
                        {
                            for (int j = fromCol; j <= toCol && j < ItemsElectrodes[i].IdElectrode.Count; j++)
                            {
                                ItemsElectrodes[i].IdElectrode[j] = totalTo;
                                totalTo++;
                            }
                        }
                        else if (fromCol < ItemsElectrodes[i].IdElectrode.Count)
                        {
                            // bug fix quand la ligne sélectionnée est en fait la derniere ligne alors line va de haut en bas mais sans fix col va de droite à gauche,
                            for (int j = fromCol; j >= toCol; j--)
                            {
                                ItemsElectrodes[i].IdElectrode[j] = totalTo;
                                totalTo++;
                            }
                        }
                        int tmp = toCol;
                        toCol = fromCol;
                        fromCol = tmp;
                        ItemsElectrodes[i].OnPropertyChanged("IdElectrode");
                    }
                }
            }
            catch (Exception ee)
            {
                // Any error while numbering is logged. Rows already numbered keep their new ids,
                // and the refresh below still runs.
                LoggerUI.Instance.Add(ESystemLog.TabCreation2D, ee.Message, CLI.SeverityLogger.Error);
            }

            UpdateNodesTextAndDuplicates();
        }

        /// <summary>
        /// Set by a double click so that the next mouse-up numbers even a single selected cell.
        /// </summary>
        protected bool m_double_click_data_grid_electrodes;
        private void DataGridElectrodes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            m_double_click_data_grid_electrodes = true;
        }

        /// <summary>
        /// Sets every cell in the bounding rectangle of the selection to null, after putting the
        /// bounds in ascending order. Indices beyond the rows or columns are skipped.
        /// </summary>
        private void DeleteElectrodesSelectedCells()
        {
            var dataGrid = DataGridElectrodes;
            var selectedCells = dataGrid.SelectedCells;
            if (selectedCells.Count == 0)
            {
                return;
            }

            var selectedCellsPoints = new List<System.Windows.Point>();

            foreach (var cellInfo in selectedCells)
            {
                if (cellInfo.IsValid)
                {
                    var rowIndex = dataGrid.Items.IndexOf(cellInfo.Item);
                    var colIndex = cellInfo.Column.DisplayIndex;
                    selectedCellsPoints.Add(new System.Windows.Point(colIndex, rowIndex));
                }
            }
            RectArea rectArea = new RectArea(selectedCellsPoints);

            int fromLine = (int)rectArea.Top, toLine = (int)rectArea.Bottom, fromCol = (int)rectArea.Left, toCol = (int)rectArea.Right;
            if (fromLine > toLine)
            {
                int t = toLine;
                toLine = fromLine;
                fromLine = t;
            }
            if (fromCol > toCol)
            {
                int t = toCol;
                toCol = fromCol;
                fromCol = t;
            }
            for (int i = fromLine; i <= toLine && i < ItemsElectrodes.Count; i++)
            {
                for (int j = fromCol; j <= toCol && j < ItemsElectrodes[i].IdElectrode.Count; j++)
                {
                    ItemsElectrodes[i].IdElectrode[j] = null;
                }
                // Each touched row raises "IdElectrode" so its cells refresh.
                ItemsElectrodes[i].OnPropertyChanged("IdElectrode");
            }
            OnPropertyChanged("FirstNode");
            OnPropertyChanged("LastNode");
            OnPropertyChanged("NbNodes");
        }

        /// <summary>
        /// Delete empties the selected cells and returns. For any other key, a key that is neither
        /// a digit nor Enter is marked handled. After each key the counters and duplicate flags are
        /// recomputed.
        /// </summary>
        private void DataGridElectrodes_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteElectrodesSelectedCells();
                return;
            }
            char keyChar = Utils.Utils.GetCharFromKey(e.Key);
            if (!char.IsDigit(keyChar) && e.Key != Key.Enter)
                e.Handled = true;
            // on vérifie si on doit colorier des cellules en rouge pour indiquer des duplications d'indices d'électrodes
            UpdateNodesTextAndDuplicates();

        }

        /// <summary>
        /// Assure que la TextBox n'acceptera plus d'entrée si ce n'est des chiffres.
        /// Utilise la propriété PreviewTextInput pour déclencher l'événement AVANT que la TextBox n'affiche le caractère pressé.
        /// </summary>
        /// <see cref="https://www.wpftutorial.net/TextControlsInput.html"/>
        private void TextBox_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            // Builds the text as it would be after this input: the selection is removed and the
            // typed text is inserted at the caret. Example: "12" with the caret at the end, typing
            // "5", gives "125", which is accepted.
            var textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }
            string expectedText = textBox.Text;

            expectedText = expectedText.Remove(textBox.SelectionStart, textBox.SelectionLength);
            expectedText = expectedText.Insert(textBox.CaretIndex, e.Text);

            // A lone "-" is let through so that a negative number can be typed.
            bool isFloat = Utils.Utils.IsFloat(expectedText, true) || expectedText == "-";
            if (!isFloat)
            {
                e.Handled = true;
                return;
            }
            // Text that passes the float test but is not an integer is still refused. For example,
            // "1.5" is blocked because int.TryParse fails on it.
            e.Handled = !(int.TryParse(expectedText, out int _) || expectedText == "-");
        }

        /// <summary>
        /// Assure que la TextBox n'acceptera plus d'entrée si ce n'est des chiffres à virgule.
        /// Utilise la propriété PreviewTextInput pour déclencher l'événement AVANT que la TextBox n'affiche le caractère pressé.
        /// </summary>
        private void TextBox_PreviewTextInputDouble(object sender, TextCompositionEventArgs e)
        {
            // Same projection as the integer handler, but the final check is double.TryParse in
            // the current culture.
            var textBox = (TextBox)sender;
            string expectedText = textBox.Text;

            expectedText = expectedText.Remove(textBox.SelectionStart, textBox.SelectionLength);
            expectedText = expectedText.Insert(textBox.CaretIndex, e.Text);

            bool isFloat = Utils.Utils.IsFloat(expectedText, true) || expectedText == "-";
            if (!isFloat)
            {
                e.Handled = true;
                return;
            }
            // A lone "-" is accepted here too, so the sign can be typed before the digits.
            e.Handled = !(double.TryParse(expectedText, out double _) || expectedText == "-");
        }

        #region TextBox Drop event

        /// <summary>
        /// Assure que la TextBox n'acceptera plus d'entrée si ce n'est des chiffres ou '.'.
        /// Utilise la propriété PreviewDrop pour déclencher l'événement AVANT que la TextBox n'affiche le caractère pressé.
        /// </summary>
        /// <see cref="https://www.wpftutorial.net/TextControlsInput.html"/>
        private void TextBox_PreviewDrop(object sender, DragEventArgs e)
        {
            // The projected text inserts the dragged text at the drop point. The drop is refused
            // unless the result parses as an int.
            var textBox = (TextBox)sender;

            // Finds the character nearest the drop point. The text is inserted at that index to
            // get the resulting value.
            var position = e.GetPosition(textBox);
            var characterIndex = textBox.GetCharacterIndexFromPoint(position, true);
            var text = Utils.Utils.TextAfterDrop(textBox, e, characterIndex);

            bool isFloat = Utils.Utils.IsFloat(text, true);
            if (!isFloat)
            {
                e.Handled = true;
                return;
            }
            // Unlike the typed-input handler, a lone "-" is refused on drop.
            e.Handled = !(int.TryParse(text, out int _));
        }

        /// <summary>
        /// Assure que la TextBox n'acceptera plus d'entrée si ce n'est des chiffres.
        /// Utilise la propriété PreviewDrop pour déclencher l'événement AVANT que la TextBox n'affiche le caractère pressé.
        /// </summary>
        private void TextBox_PreviewDropDouble(object sender, DragEventArgs e)
        {
            // Same as TextBox_PreviewDrop, but the result only has to parse as a double.
            var textBox = (TextBox)sender;

            var position = e.GetPosition(textBox);
            var characterIndex = textBox.GetCharacterIndexFromPoint(position, true);
            var text = Utils.Utils.TextAfterDrop(textBox, e, characterIndex);

            bool isFloat = Utils.Utils.IsFloat(text, true);
            if (!isFloat)
            {
                e.Handled = true;
                return;
            }
            // The drop is refused when the resulting text does not parse as a double in the
            // current culture.
            e.Handled = !(double.TryParse(text, out double _));
        }

        #endregion TextBox Drop event

        #region Page Actions

        /// <summary>
        /// Permet de mettre à jour les indicateurs de page 2d ou 3d quand l'onglet création séquence/électrode est visible.
        /// </summary>
        public void UpdateMode()
        {
            // si on arrive pour la premiere fois à l'onglet "Create sequence / electrodes position" on n'arrive jamais ici
            // donc UpdateMode ne peut pas être appelée ici avant ouverture du fichier
            MainWindow.EPage page = ((MainWindow)Application.Current.MainWindow).Page;
            // Maps the main window's page to a mode and a default type. With m_initGrid true, the
            // type assignment resets the device grid through ChangeTypeOfMeasurement.
            if (page == MainWindow.EPage.page2D)
            {
                Mode = EMode.MODE_2D;
                TypeOfMeasurement = CLI.ETypeOfMeasurementCLI.Line;
            }
            else if (page == MainWindow.EPage.page3D)
            {
                Mode = EMode.MODE_3D;
                TypeOfMeasurement = CLI.ETypeOfMeasurementCLI.TOM_ROLLALONG;
            }
            else
            {
                // On any other page the rows are cleared and the unexpected page is logged.
                ClearGridElectrode();
                LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "La page main window n'est pas sur 2d ou 3d " + page, CLI.SeverityLogger.Error);
            }
            // Raised by hand because the TypeOfMeasurement setter does not notify for itself.
            OnPropertyChanged("TypeOfMeasurement");
        }

        /// <summary>
        /// Resyncs only when the parent asks for it. The fill worker's completion clears that
        /// request.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // permet de mettre à jour l'onglet actif lors du changement de page
            if (PageParent != null && PageParent.NeedUpdateCreate)
            {
                // UpdateMode sets the mode first, because UpdateGUI decides from the mode whether
                // to load the device grid.
                UpdateMode();
                UpdateGUI();
            }
        }

#endregion Page Actions


        /// <summary>
        /// Advances the tour when it is waiting on the automatic grid mode button.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.RadioAutoGridElectrode).GoNext();
        }


        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Covers a click on a button that is already checked, which raises no Checked event.
            if(ModeGrid==CLI.EModeGrid.Auto)
            {
                FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.RadioAutoGridElectrode).GoNext();
            }
        }
    }
}
