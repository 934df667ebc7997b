/*
 * Shows a device's electrodes and quadripoles in two grids, fills them in the background, and
 * exports or prints them. UpdateList clears both collections and starts one background worker per
 * grid. Each worker reads from PageParent.m_device off the UI thread and hands every row back
 * through ReportProgress, so the bound collections only change in the ProgressChanged handlers.
 * The completion handlers either hide the progress indicator and restart a deferred refill, or run
 * EndThreadAction when FinishAllThread has asked the page to stop. Export writes the current
 * collections to .xlsx through the Open XML SDK or to .csv/.txt, and printing passes a temporary
 * PDF to an external tool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using LoggerWpf;
using Microsoft.Win32;
using Path = System.IO.Path;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour PageTabViewSheet2D.xaml
    /// </summary>
    public partial class PageTabViewSheet2D : PageTab, INotifyPropertyChanged
    {
        /// <summary>
        /// One row of the nodes grid, built in fillNodesWorker_DoWork from an electrode's Id, X, Y
        /// and Z, and read back by the node exports.
        /// </summary>
        public class Node
        {
            public int NodeId { get; set; }
            public double X { get; set; }
            public double Y { get; set; }
            public double Z { get; set; }
        }

        /// <summary>
        /// One row of the quadripoles grid, built in fillQuadripolesWorker_DoWork; A, B, M and N
        /// are copied from the source's IdA, IdB, IdM and IdN.
        /// </summary>
        public class Quadripole
        {
            /// <summary>
            /// Holds the source Id plus one, so a source id of 0 shows and exports as 1.
            /// </summary>
            public int QuadripoleId { get; set; }
            public int A { get; set; }
            public int B { get; set; }
            public int M { get; set; }
            public int N { get; set; }
            public int SpacingCoef { get; set; }
            public int Level { get; set; }
            public double Depth { get; set; }
            public double KFactor { get; set; }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The setters below pass their property names explicitly, and each string must match the
        /// bound property's name or the binding won't refresh.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public PageTabViewSheet2D(Page2D parent)
        {
            PageParent = parent;

            // The grids below keep these exact instances, so the rest of the page clears and
            // refills them in place rather than replacing them.
            Nodes = new ObservableCollection<Node>();
            Quadripoles = new ObservableCollection<Quadripole>();

            InitializeComponent();
            // Binding to the page itself lets the XAML read VisibilityProgressFillNodesGrid and
            // VisibilityProgressFillQuadGrid, which raise PropertyChanged when set.
            DataContext = this;
            // The DataGrid fields exist only after InitializeComponent, so this assignment must
            // come after it.
            DataGridNodes.ItemsSource = Nodes;
            DataGridQuadripoles.ItemsSource = Quadripoles;


            // DoWork sends each row through ReportProgress, and UpdateList and FinishAllThread
            // call CancelAsync, so both flags must be on.
            m_fillNodesWorker.WorkerReportsProgress = true;
            m_fillNodesWorker.WorkerSupportsCancellation = true;
            
            // DoWork runs off the UI thread; ProgressChanged and RunWorkerCompleted are the
            // handlers that touch the grids and the progress visibility.
            m_fillNodesWorker.DoWork += new DoWorkEventHandler(fillNodesWorker_DoWork);
            m_fillNodesWorker.ProgressChanged += new ProgressChangedEventHandler(fillNodesWorker_ProgressChanged);
            m_fillNodesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(fillNodesWorker_RunWorkerCompleted);

            // The quadripole worker is wired the same way but is independent, so the two grids
            // fill side by side and are cancelled and restarted separately.
            m_fillQuadripolesWorker.WorkerReportsProgress = true;
            m_fillQuadripolesWorker.WorkerSupportsCancellation = true;

            m_fillQuadripolesWorker.DoWork += new DoWorkEventHandler(fillQuadripolesWorker_DoWork);
            m_fillQuadripolesWorker.ProgressChanged += new ProgressChangedEventHandler(fillQuadripolesWorker_ProgressChanged);
            m_fillQuadripolesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(fillQuadripolesWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// True while either worker runs, including one that has been asked to cancel but hasn't
        /// stopped yet.
        /// </summary>
        public override bool ThreadIsBusy()
        {
            return (m_fillNodesWorker.IsBusy || m_fillQuadripolesWorker.IsBusy);
        }

        /// <summary>
        /// Records the action for the completion handlers and asks any running worker to cancel.
        /// When neither worker is busy, the action is not stored and nothing else happens here.
        /// </summary>
        public override void FinishAllThread(Page2D.ECancelThreadAction action)
        {
            if (ThreadIsBusy())
            {
                // Stored before CancelAsync so that whichever completion handler runs when a
                // worker stops already sees the requested action.
                CancelThreadAction = action;

                if (m_fillNodesWorker.IsBusy)
                    m_fillNodesWorker.CancelAsync();

                if (m_fillQuadripolesWorker.IsBusy)
                    m_fillQuadripolesWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Replacing this collection through the setter raises no PropertyChanged, and
        /// DataGridNodes keeps the instance it was given in the constructor.
        /// </summary>
        ObservableCollection<Node> _Nodes;
        public ObservableCollection<Node> Nodes { get => _Nodes; set => _Nodes = value; }

        ObservableCollection<Quadripole> _Quadripoles;
        public ObservableCollection<Quadripole> Quadripoles { get => _Quadripoles; set => _Quadripoles = value; }

        /// <summary>
        /// Starts hidden; UpdateList shows it before starting the worker, and the nodes completion
        /// handler hides it once a normal run ends.
        /// </summary>
        private Visibility m_visibilityProgressFillNodesGrid = Visibility.Hidden;
        public Visibility VisibilityProgressFillNodesGrid
        {
            get
            {
                return m_visibilityProgressFillNodesGrid;
            }
            set
            {
                // PropertyChanged is raised on every assignment, even when the value is unchanged.
                m_visibilityProgressFillNodesGrid = value;
                OnPropertyChanged("VisibilityProgressFillNodesGrid");
            }
        }

        /// <summary>
        /// Same role as the nodes visibility, driven by UpdateList and the quadripoles completion
        /// handler.
        /// </summary>
        private Visibility m_visibilityProgressFillQuadGrid = Visibility.Hidden;
        public Visibility VisibilityProgressFillQuadGrid
        {
            get
            {
                return m_visibilityProgressFillQuadGrid;
            }
            set
            {
                m_visibilityProgressFillQuadGrid = value;
                OnPropertyChanged("VisibilityProgressFillQuadGrid");
            }
        }

        /// <summary>
        /// Rejects the drag unless every dropped path ends in .SQT. For example, "a.sqt" with
        /// "b.txt" is rejected, and so is a path with no extension, whose extension is an empty
        /// string.
        /// </summary>
        private void Page_DragOver(object sender, DragEventArgs e)
        {
            bool isOnlyFileSQT = true;

            // Data that isn't a file drop is rejected.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] fileNameArray = e.Data.GetData(DataFormats.FileDrop, true) as string[];

                foreach (string filename in fileNameArray)
                {
                    string extension = Path.GetExtension(filename);

                    // The upper-casing makes the test case-insensitive, so ".sqt" and ".Sqt" pass
                    // as well.
                    if (extension.ToUpperInvariant() != ".SQT")
                    {
                        isOnlyFileSQT = false;
                        break;
                    }
                }
            }
            else
                isOnlyFileSQT = false;

            // On acceptance, Effects is left as it came in; only a rejection overrides it and
            // marks the event handled.
            if (!isOnlyFileSQT)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only the first dropped path is opened; any further paths are ignored.
        /// </summary>
        private void Page_Drop(object sender, DragEventArgs e)
        {
            MyExtensionMethods.Add(LoggerUI.Instance, ESystemLog.TabViewSheet2D, "Drop file");

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileNameArray = (string[])e.Data.GetData(DataFormats.FileDrop);

                if (fileNameArray.Length > 0)
                {
                    // Nothing is opened when the application's main window is not a MainWindow.
                    if (Application.Current.MainWindow is MainWindow MainWindowSqt)
                    {
                        MainWindowSqt.OpenSqt(fileNameArray[0]);
                    }
                }
            }
        }

        /// <summary>
        /// One worker per grid; UpdateList, FinishAllThread and ThreadIsBusy all act on both.
        /// </summary>
        BackgroundWorkerProgressCallback m_fillNodesWorker = new BackgroundWorkerProgressCallback();
        BackgroundWorkerProgressCallback m_fillQuadripolesWorker = new BackgroundWorkerProgressCallback();
        /// <summary>
        /// Set by UpdateList when a refill is requested while a worker is still running, and
        /// consumed by that worker's completion handler to start a new run.
        /// </summary>
        bool m_restartFillNodesWorder = false, m_restartFillQuadripolesWorder = false;

        /// <summary>
        /// Refills both grids from the device. A worker that is still running can't be started
        /// again, so it is cancelled and its restart flag is set instead. For example, two quick
        /// calls leave the first run cancelled, and its completion handler then starts the second
        /// run.
        /// </summary>
        public void UpdateList()
        {
            // Cleared before the worker starts or is cancelled. Rows the old run has already
            // queued still arrive, but ProgressChanged drops them while cancellation is pending.
            Nodes.Clear();

            if (m_fillNodesWorker.IsBusy)
            {
                m_fillNodesWorker.CancelAsync();
                m_restartFillNodesWorder = true;                
            }
            else
            {
                // Shown before the run starts, so the indicator is visible for the whole fill.
                VisibilityProgressFillNodesGrid = Visibility.Visible;
                m_fillNodesWorker.RunWorkerAsync();
            }
            
            // The quadripoles grid follows the same cancel-or-start steps as the nodes grid.
            Quadripoles.Clear();

            if (m_fillQuadripolesWorker.IsBusy)
            {
                m_fillQuadripolesWorker.CancelAsync();
                m_restartFillQuadripolesWorder = true;
            }
            else
            {
                VisibilityProgressFillQuadGrid = Visibility.Visible;
                m_fillQuadripolesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs for every end of a nodes run: normal, cancelled or stopped early.
        /// </summary>
        private void fillNodesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared in every outcome, so Page_Loaded won't start another refill until the parent
            // sets the flag again.
            if (PageParent != null)
                PageParent.NeedUpdateViewSheet = false;

            // A shutdown was requested through FinishAllThread. EndThreadAction runs instead of
            // the normal ending, failures are only logged, and the progress indicator and restart
            // flag are left as they are.
            if (CancelThreadAction != null && CancelThreadAction != Page2D.ECancelThreadAction.None)
            {
                try
                {
                    EndThreadAction();
                }
                catch(Exception exc)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Error end thread action : " + exc.Message, CLI.SeverityLogger.Error);
                }
                
                return;
            }

            VisibilityProgressFillNodesGrid = Visibility.Hidden;

            // A refill was requested while this run was still going, so a fresh run starts now
            // with the indicator shown again.
            if (m_restartFillNodesWorder)
            {
                m_restartFillNodesWorder = false;
                VisibilityProgressFillNodesGrid = Visibility.Visible;
                m_fillNodesWorker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the worker thread and never touches Nodes directly. Each row is handed to
        /// fillNodesWorker_ProgressChanged through ReportProgress.
        /// </summary>
        private void fillNodesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (PageParent == null)
                return;

            // The worker's m_progress is passed into the fetch. Cancellation is checked only after
            // the fetch returns, so a cancel request made during the fetch takes effect here.
            List<CLI.ElectrodeCLI>? grid = PageParent.m_device.Grid.GetListElectrodes(m_fillNodesWorker.m_progress);

            if (m_fillNodesWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            int Done = 0;
            foreach (var node in grid)
            {
                if (m_fillNodesWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // Percentage of rows sent so far, taken before the current row. For 4 electrodes
                // the values are 0, 25, 50 and 75, so 100 is never reported. For 8 electrodes, row
                // 1 gives 12.5, which Convert.ToInt32 rounds to 12.
                int iPercentComplete = Convert.ToInt32(((double)Done / (double)grid.Count) * 100.0);

                (sender as BackgroundWorker).ReportProgress(iPercentComplete, new Node() { NodeId = node.Id, X = node.X, Y = node.Y, Z = node.Z });

                Done++;
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker, so it can add to the bound collection.
        /// </summary>
        private void fillNodesWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Rows from a run that is being cancelled are dropped, so a cleared grid isn't
            // refilled with stale rows.
            if (e.UserState != null && !m_fillNodesWorker.CancellationPending)
            {
                Node? node = e.UserState as Node;

                Nodes.Add(node);
            }
        }

        /// <summary>
        /// This follows the same steps as the nodes completion handler, including its test on
        /// CancelThreadAction. Change the two handlers together with care.
        /// </summary>
        private void fillQuadripolesWorker_RunWorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            if (PageParent != null)
                PageParent.NeedUpdateViewSheet = false;


            if (CancelThreadAction != null && CancelThreadAction != Page2D.ECancelThreadAction.None)
            {
                EndThreadAction();
                return;
            }

            VisibilityProgressFillQuadGrid = Visibility.Hidden;

            if (m_restartFillQuadripolesWorder)
            {
                m_restartFillQuadripolesWorder = false;
                VisibilityProgressFillQuadGrid = Visibility.Visible;
                m_fillQuadripolesWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread, like the nodes DoWork.
        /// </summary>
        private void fillQuadripolesWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            if (PageParent == null)
                return;

            List<CLI.QuadripoleCLI>? quadripoles = null;
            try
            {
                // A failure is logged and the method returns without setting Cancel, so the
                // completion handler treats the run as finished normally and leaves the grid
                // empty.
                quadripoles = PageParent.m_device.GetQuadripoles(m_fillQuadripolesWorker.m_progress);
            }
            catch(Exception exc)
            {
                MyExtensionMethods.Add(LoggerUI.Instance, ESystemLog.TabViewSheet2D, exc.Message, CLI.SeverityLogger.Error);
                return;
            }

            if (m_fillQuadripolesWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // A null list also ends the run normally with an empty grid.
            if (quadripoles == null)
                return;
                        
            int Done = 0;
            foreach (var quad in quadripoles)
            {
                if (m_fillQuadripolesWorker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                // Same progress formula as the nodes loop: 0 for the first row, never 100.
                int iPercentComplete = Convert.ToInt32(((double)Done / (double)quadripoles.Count) * 100.0);

                (sender as BackgroundWorker).ReportProgress(iPercentComplete, new Quadripole() { QuadripoleId = quad.Id + 1, A = quad.IdA, B = quad.IdB, M = quad.IdM, N = quad.IdN, SpacingCoef = quad.SpacingCoef, Level = quad.Level, Depth = quad.Depth, KFactor = quad.KFactor });

                Done++;
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. It drops rows while cancellation is pending,
        /// for the same reason as the nodes handler.
        /// </summary>
        private void fillQuadripolesWorker_ProgressChanged(object? sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && !m_fillQuadripolesWorker.CancellationPending)
            {
                Quadripole? quad = e.UserState as Quadripole;

                Quadripoles.Add(quad);
            }
        }

        /// <summary>
        /// The extension test is case-sensitive. For example, "Nodes.XLSX" doesn't match, goes to
        /// the CSV path, and is saved as "Nodes.csv".
        /// </summary>
        void ExportNodes(string filename)
        {
            if(Path.GetExtension(filename).Equals(".xlsx"))
            {
                ExportNodesXlsx(filename);
                return;
            }

            ExportNodesCsv(filename);
        }

        /// <summary>
        /// Keeps a .csv or .txt name and otherwise changes the extension to .csv. FileMode.Create
        /// replaces an existing file of the same name.
        /// </summary>
        void ExportNodesCsv(string filename)
        {
            if (!Path.GetExtension(filename).Equals(".csv") && !Path.GetExtension(filename).Equals(".txt"))
                filename = Path.ChangeExtension(filename, "csv");

            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // Only the header cells are quoted. Data values are written with ToString
                    // under the invariant culture.
                    sw.WriteLine("\"" + Electre_Terra.Properties.Resources.NodeHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.XHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.YHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.ZHeaderViewSheet + "\"");

                    // Invariant formatting keeps a point as the decimal separator, so a value such
                    // as 2.5 can't become "2,5" and split into two comma-separated fields.
                    foreach (Node n in Nodes)
                        sw.WriteLine(n.NodeId.ToString() + ',' +
                                        n.X.ToString(CultureInfo.InvariantCulture) + ',' +
                                        n.Y.ToString(CultureInfo.InvariantCulture) + ',' +
                                        n.Z.ToString(CultureInfo.InvariantCulture));
                }
            }

            return;
        }

        /// <summary>
        /// Streams a one-sheet workbook with OpenXmlWriter. The worksheet part is written and
        /// closed first, then the workbook part is written with a Sheets entry that points to the
        /// worksheet by relationship id.
        /// </summary>
        void ExportNodesXlsx(string filename)
        {
            // Any name that doesn't end in .xlsx gets that extension.
            if (!Path.GetExtension(filename).Equals(".xlsx"))
                filename = Path.ChangeExtension(filename, "xlsx");

            using DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(filename, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);

            // The workbook part must exist before a worksheet part can be added under it.
            document.AddWorkbookPart();

            DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
            // The writer emits elements in order, so each WriteStartElement needs a matching
            // WriteEndElement in reverse order: Worksheet, SheetData, Row, Cell.
            DocumentFormat.OpenXml.OpenXmlWriter writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(worksheetPart);

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Worksheet());
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.SheetData());

            // Row indexes are one-based: the header is row 1 and the first node is row 2.
            int rowIdx = 1;
            List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();


            attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
            // The "r" attribute gives the row's index in the sheet.
            attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("r", null, rowIdx.ToString()));
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row(), attributes);

            attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
            // "str" marks the header cells as text; this list is passed unchanged to all four
            // header cells.
            attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("t", null, "str"));
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.NodeHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.XHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.YHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.ZHeaderViewSheet));
            writer.WriteEndElement();

            // Closes the header row.
            writer.WriteEndElement();

            // The row index goes up by one per node, so the third node lands in row 4.
            foreach (Node n in Nodes)
            {
                rowIdx++;

                attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
                attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("r", null, rowIdx.ToString()));
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row(), attributes);

                attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
                // "n" marks the cells as numeric; the same list is shared by the four data cells.
                attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("t", null, "n"));
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(n.NodeId));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(n.X));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(n.Y));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(n.Z));
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            // Closes SheetData, then Worksheet.
            writer.WriteEndElement();
            writer.WriteEndElement();

            // The worksheet writer is closed before a second writer is opened on the workbook
            // part.
            writer.Close();

            writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(document.WorkbookPart);
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Workbook());
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Sheets());

            // A single sheet with id 1, linked to the worksheet part written above.
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Name = Electre_Terra.Properties.Resources.Nodes, SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(worksheetPart) });

            writer.WriteEndElement();
            writer.WriteEndElement();

            // The document is saved and closed when the using declaration disposes it at the end
            // of the method.
            writer.Close();
        }

        /// <summary>
        /// Same routing as ExportNodes: only an exact lower-case ".xlsx" goes to the workbook
        /// export.
        /// </summary>
        void ExportQuadripoles(string filename)
        {
            if (Path.GetExtension(filename).Equals(".xlsx"))
            {
                ExportQuadripoleXlsx(filename);
                return;
            }

            ExportQuadripoleCsv(filename);            
        }

        /// <summary>
        /// Same layout rules as the node CSV, with nine columns. Integer fields use plain ToString
        /// and the two doubles use the invariant culture.
        /// </summary>
        void ExportQuadripoleCsv(string filename)
        {
            if (!Path.GetExtension(filename).Equals(".csv") && !Path.GetExtension(filename).Equals(".txt"))
                filename = Path.ChangeExtension(filename, "csv");

            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.WriteLine("\"" + Electre_Terra.Properties.Resources.QuadHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.CaHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.CbHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.PmHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.PnHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.SpacCoefHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.LevelHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.DepthHeaderViewSheet + "\",\"" +
                                         Electre_Terra.Properties.Resources.KFactorHeaderViewSheet + "\"");

                    foreach (Quadripole quad in Quadripoles)
                        sw.WriteLine(quad.QuadripoleId.ToString() + ',' +
                                        quad.A.ToString() + ',' +
                                        quad.B.ToString() + ',' +
                                        quad.M.ToString() + ',' +
                                        quad.N.ToString() + ',' +
                                        quad.SpacingCoef.ToString() + ',' +
                                        quad.Level.ToString() + ',' +
                                        quad.Depth.ToString(CultureInfo.InvariantCulture) + ',' +
                                        quad.KFactor.ToString(CultureInfo.InvariantCulture)
                          );
                }
            }

            return;
        }

        /// <summary>
        /// Same workbook structure as ExportNodesXlsx, with nine columns and a sheet named from
        /// Resources.Quadripoles.
        /// </summary>
        void ExportQuadripoleXlsx(string filename)
        {
            if (!Path.GetExtension(filename).Equals(".xlsx"))
                filename = Path.ChangeExtension(filename, "xlsx");

            using DocumentFormat.OpenXml.Packaging.SpreadsheetDocument document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(filename, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);

            document.AddWorkbookPart();

            DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart = document.WorkbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
            DocumentFormat.OpenXml.OpenXmlWriter writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(worksheetPart);

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Worksheet());
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.SheetData());

            // The header is row 1 and quadripoles start at row 2.
            int rowIdx = 1;
            List<DocumentFormat.OpenXml.OpenXmlAttribute> attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();


            attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
            attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("r", null, rowIdx.ToString()));
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row(), attributes);

            attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
            // Text type for the nine header cells.
            attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("t", null, "str"));
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.QuadHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.CaHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.CbHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.PmHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.PnHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.SpacCoefHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.LevelHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.DepthHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(Electre_Terra.Properties.Resources.KFactorHeaderViewSheet));
            writer.WriteEndElement();

            writer.WriteEndElement();

            foreach (Quadripole quad in Quadripoles)
            {
                rowIdx++;

                attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
                attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("r", null, rowIdx.ToString()));
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Row(), attributes);

                attributes = new List<DocumentFormat.OpenXml.OpenXmlAttribute>();
                // Numeric type for all nine data cells, including the one-based QuadripoleId.
                attributes.Add(new DocumentFormat.OpenXml.OpenXmlAttribute("t", null, "n"));
                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.QuadripoleId));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.A));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.B));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.M));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.N));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.SpacingCoef));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.Level));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.Depth));
                writer.WriteEndElement();

                writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Cell(), attributes);
                writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.CellValue(quad.KFactor));
                writer.WriteEndElement();

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.Close();

            writer = DocumentFormat.OpenXml.OpenXmlWriter.Create(document.WorkbookPart);
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Workbook());
            writer.WriteStartElement(new DocumentFormat.OpenXml.Spreadsheet.Sheets());

            // One sheet with id 1, linked by relationship id to the worksheet part above.
            writer.WriteElement(new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Name = Electre_Terra.Properties.Resources.Quadripoles, SheetId = 1, Id = document.WorkbookPart.GetIdOfPart(worksheetPart) });

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.Close();
        }

        /// <summary>
        /// Fails with FileNotFoundException when the PDF wasn't created. Returns SendToPrinter's
        /// result, which is false when the printer dialog is not confirmed.
        /// </summary>
        bool PrintPDF(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException();

            try
            {
                return SendToPrinter(filename);
            }
            catch (Exception exc)
            {
                // When sending to the printer throws, the PDF is deleted and the exception is
                // passed on to the caller. A false result keeps the file.
                File.Delete(filename);
                throw exc;
            }
        }
        /// <summary>
        /// Lets the user pick a printer, then starts the external tool on the PDF. Returns true
        /// once the process has started, not once printing has finished.
        /// </summary>
        bool SendToPrinter(string filename)
        {
            SelectPrinterDialog printerDialog = new SelectPrinterDialog();
            bool? result = printerDialog.ShowDialog();

            if (result == null || result == false)
                return false;

            // The tool is expected next to the running executable.
            ProcessStartInfo printProcessInfo = new ProcessStartInfo(Path.GetDirectoryName(Environment.ProcessPath) + "\\PDFtoPrinter.exe");
            // Only the file name is passed; the working directory set below is the file's folder,
            // so the tool can find it by name. An empty printer name is passed when none was
            // chosen.
            printProcessInfo.ArgumentList.Add(Path.GetFileName(filename));
            printProcessInfo.ArgumentList.Add(printerDialog.Printer ?? string.Empty);

            printProcessInfo.RedirectStandardOutput = true;
            // UseShellExecute must be false for RedirectStandardOutput to be allowed.
            printProcessInfo.UseShellExecute = false;
            printProcessInfo.WorkingDirectory = Path.GetDirectoryName(filename);
            printProcessInfo.CreateNoWindow = true;

            Process printProcess = new Process();
            printProcess.StartInfo = printProcessInfo;
            // The process is not waited on, so a failure inside the tool after it starts is not
            // reported here.
            printProcess.Start();

            return true;
        }
        
        /// <summary>
        /// Refills the grids on load only when the parent has marked the sheet as needing an
        /// update; the completion handlers clear that mark.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (PageParent != null && PageParent.NeedUpdateViewSheet)
                UpdateList();
        }
        /// <summary>
        /// Prints in two stages with separate logging. If PDF generation fails, printing is
        /// skipped; print failures are reported on their own.
        /// </summary>
        private void ButtonPrintNodeGrid_Click(object sender, RoutedEventArgs e)
        {
            // Both print buttons use the same file name in the temporary folder.
            string filename = Path.GetTempPath() + "temp.pdf";

            try
            {
                GenerateNodePDF(filename);
            }
            catch (Exception exc)
            {
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail generate nodes grid to pdf : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed + " : " + exc.Message);
                return;
            }

            try
            {
                // A false result, which includes a printer dialog that was not confirmed, also
                // shows the failure message.
                if (!PrintPDF(filename))
                    MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed);
            }
            catch (Exception exc)
            {
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail print pdf : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed + " : " + exc.Message);
            }
        }

        /// <summary>
        /// Asks for a target file and exports the nodes as .xlsx or .csv, depending on the chosen
        /// extension.
        /// </summary>
        private void ButtonExportNodeGrid_Click(object sender, RoutedEventArgs e)
        {
            string fileName = Electre_Terra.Properties.Resources.Nodes;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = fileName; // Default file name
            saveFileDialog.DefaultExt = ".xlsx"; // Default file extension
            // The filter pairs are label|pattern, so the first entry offers .xlsx and the second
            // .csv.
            saveFileDialog.Filter = Electre_Terra.Properties.Resources.ExcelFile + "|*.xlsx|" +
                                    Electre_Terra.Properties.Resources.CommaSeparatedValues + "|*.csv"; // Filter files by extension


            // Show save file dialog box
            bool? result = saveFileDialog.ShowDialog();

            // A closed or cancelled dialog exports nothing.
            if (result == null || result == false)
                return;

            string filename = saveFileDialog.FileName;

            try
            {
                ExportNodes(filename);
            }
            catch (Exception exc)
            {
                // The log entry includes the chosen extension, so xlsx and csv failures can be
                // told apart.
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail export nodes grid to " + Path.GetExtension(filename) + " : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.ExportFailed + " : " + exc.Message);
                return;
            }
        }

        /// <summary>
        /// Same two-stage generate-then-print flow as the nodes button, using the same temporary
        /// file name.
        /// </summary>
        private void ButtonPrintQuadGrid_Click(object sender, RoutedEventArgs e)
        {
            string filename = Path.GetTempPath() + "temp.pdf";

            try
            {
                GenerateQuadripolePDF(filename);
            }
            catch (Exception exc)
            {
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail generate quadripoles grid to pdf : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed + " : " + exc.Message);
                return;
            }

            try
            {
                if (!PrintPDF(filename))
                    MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed);                
            }
            catch(Exception exc)
            {
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail print pdf : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.PrintPdfFailed + " : " + exc.Message);
            }
        }

        /// <summary>
        /// Same save dialog and error reporting as the nodes export, with Resources.Quadripoles as
        /// the default name.
        /// </summary>
        private void ButtonExportQuadGrid_Click(object sender, RoutedEventArgs e)
        {

            string fileName = Electre_Terra.Properties.Resources.Quadripoles;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.FileName = fileName; // Default file name
            saveFileDialog.DefaultExt = ".xlsx"; // Default file extension
            saveFileDialog.Filter = Electre_Terra.Properties.Resources.ExcelFile + "|*.xlsx|" +
                                    Electre_Terra.Properties.Resources.CommaSeparatedValues + "|*.csv"; // Filter files by extension


            // Show save file dialog box
            bool? result = saveFileDialog.ShowDialog();

            // A closed or cancelled dialog exports nothing.
            if (result == null || result == false)
                return;

            // Save Document
            string filename = saveFileDialog.FileName;

            try
            {
                ExportQuadripoles(filename);
            }
            catch(Exception exc)
            {
                LoggerUI.Instance.Add(ESystemLog.TabViewSheet2D.ToString(), "Fail export quadripoles grid to " + Path.GetExtension(filename) + " : " + exc.Message, CLI.SeverityLogger.Error.ToString());
                MessageBox.Show(Electre_Terra.Properties.Resources.ExportFailed + " : " + exc.Message);
                return;
            }
        }
    }
}
