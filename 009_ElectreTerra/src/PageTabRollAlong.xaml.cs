/*
 * Plans a roll-along survey from the distances and electrode-move counts the user enters for X and
 * for Y or Z. Getters work out the number of rolls per axis from the device grid, read time
 * estimates from the device and format them as text. The button calls CreateRollAlong, which asks
 * the device to compute the setup, raises change notifications for the derived values and flags
 * the graph for a redraw; Reset clears the device roll-along and the inputs. The input properties
 * raise no notification when set, so derived values on screen refresh only when Reset,
 * CreateRollAlong or the Loaded handler raise them.
 */
using CLI;
using Electre_Terra.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utils;
using static Electre_Terra.Page2D;

namespace Electre_Terra
{
    /// <summary>
    /// Interaction logic for PageTabRollAlong.xaml
    /// </summary>
    public partial class PageTabRollAlong : PageTab, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        //Total of measure
        public double TotalMeasureDistanceX { get; set; } = 0;
        /// <summary>
        /// Compared with the Y extent of the grid in 2.5D mode and with the Z extent otherwise; see
        /// NbRollAlongYOrZ.
        /// </summary>
        public double TotalMeasureDistanceYOrZ { get; set; } = 0;

        //nombre d'electrodes a bouger.
        public uint NbElectrodeToMoveX { get; set; } = 0;
        /// <summary>
        /// Despite the name, this count is multiplied by SpacingZ rather than SpacingY outside 2.5D
        /// mode.
        /// </summary>
        public uint NbElectrodeToMoveY { get; set; } = 0;

        public TimeSpan EstimatedAcquisitionTimeRollAlong
        {
            get
            {
                // Returns a zero span when there is no parent or device, and also when the
                // conversion fails; the failure is logged as an Error under Page2D.
                if (PageParent == null || PageParent.m_device == null) return new TimeSpan();
                try
                {
                    return (TimeSpan)Convert.ChangeType(PageParent.m_device.EstimatedAcquisitionTimeRollAlong, typeof(TimeSpan));
                }
                catch (Exception ex)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.Page2D), "Estimated Acquisition Time roll along : " + ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                    return new TimeSpan();
                }
            }
        }
        public TimeSpan EstimatedAcquisitionTime
        {
            get
            {
                if (PageParent == null || PageParent.m_device == null) return new TimeSpan();
                try
                {
                    return (TimeSpan)Convert.ChangeType(PageParent.m_device.EstimatedAcquisitionTime, typeof(TimeSpan));
                }
                catch (Exception ex)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.Page2D), "Estimated Acquisition Time : " + ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                    return new TimeSpan();
                }
            }
        }

        /// <summary>
        /// With at least one axis at zero rolls, the time is one acquisition plus one roll time per
        /// move counted on both axes. For example, 3 X moves, 0 on Y or Z, 10 min base and 5 min
        /// per roll give 25 min. When both axes move, one roll time is counted for every other
        /// combination of X and Y or Z positions.
        /// </summary>
        public TimeSpan EstimatedAcquisitionTimeTotal
        {
            get
            {
                // When both axes roll, every grid of X and Y-or-Z positions except the starting
                // one costs one roll. For example, 2 X rolls and 3 Y rolls give 3 × 4 − 1 = 11
                // roll times added to the base time.
                if (NbRollAlongX == 0 || NbRollAlongYOrZ == 0)
                    return EstimatedAcquisitionTime + EstimatedAcquisitionTimeRollAlong * (NbRollAlongX + NbRollAlongYOrZ);
                else
                {
                    if (PageParent == null)
                        return EstimatedAcquisitionTime;

                    //determine the time to measure by electrode
                    return EstimatedAcquisitionTime + EstimatedAcquisitionTimeRollAlong * ((NbRollAlongX + 1) * (NbRollAlongYOrZ + 1) - 1);
                }
            }
        }

        public string TimeOfRoll
        {
            get
            {
                // Formatted with TimeSpanToString, so a negative span shows as empty text.
                return TimeSpanToString(EstimatedAcquisitionTimeRollAlong);
            }
        }

        public string TotalTimeMeasure
        {
            get
            {
                return TimeSpanToString(EstimatedAcquisitionTimeTotal);
            }
        }

        public List<SequenceCLI> AllRollAlong
        {
            get
            {
                if (PageParent == null) return new List<SequenceCLI>();
                bool oldMemory = false;
                // The whole sequence list is recomputed by the device on every read. The
                // high-resolution flag is taken from the configuration frame, and the cast throws
                // if that frame holds another page type.
                return PageParent.m_device.ComputeAllRollAlong(NbElectrodeToMoveX, NbElectrodeToMoveY, ref oldMemory, new CancelProgressCallbackCli(), ((PageTabConfiguration2D)PageParent.FramePageConfig.Content).HighResolution, NbRollAlongX, NbRollAlongYOrZ);
            }
        }

        public uint NbRollAlongX
        {
            get
            {
                if (PageParent == null) return 0;
                GridCLI gridParams = PageParent.m_device.Grid;
                // Worked example: SizeX 10 with SpacingX 5 gives a 50 span. Moving 4 electrodes
                // shifts 20, so a total of 120 needs ceil((120 − 50) / 20) = ceil(3.5) = 4 rolls.
                double sizeOfGrid = gridParams.SizeX * gridParams.SpacingX;
                double sizeRollAlongDistance = NbElectrodeToMoveX * gridParams.SpacingX;
                // A move count of zero would divide by zero, so zero rolls are reported instead.
                if (sizeRollAlongDistance == 0) return 0;
                int nbRollAlong = (int)Math.Ceiling((TotalMeasureDistanceX - sizeOfGrid) / sizeRollAlongDistance);
                // A total distance shorter than the grid gives a negative count; the default total
                // of 0 is one such case.
                if (nbRollAlong < 0) return 0;//in this case it's not possible because the sizeRollAlongDistance is to big or the number of electrode to move is 0
                return (uint)nbRollAlong;
            }
        }
        public uint NbRollAlongYOrZ
        {
            get
            {
                if (PageParent == null) return 0;
                GridCLI gridParams = PageParent.m_device.Grid;
                // A Line layout has no second axis to roll along.
                if (gridParams.TypeOfMeasurement == ETypeOfMeasurementCLI.Line) return 0;
                // 2.5D uses the Y size and spacing, and every other non-Line type, Surface
                // included, uses Z.
                double sizeOfGrid = gridParams.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D ? gridParams.SizeY * gridParams.SpacingY : gridParams.SizeZ * gridParams.SpacingZ;
                double sizeRollAlongDistance = gridParams.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D ? NbElectrodeToMoveY * gridParams.SpacingY : NbElectrodeToMoveY * gridParams.SpacingZ;
                if (sizeRollAlongDistance == 0) return 0;
                int nbRollAlong = (int)Math.Ceiling((TotalMeasureDistanceYOrZ - sizeOfGrid) / sizeRollAlongDistance);
                if (nbRollAlong < 0) return 0;
                return (uint)nbRollAlong;
            }
        }

        public string TextMoveY
        {
            get
            {
                // Returns an empty label for Line or any unrecognised measurement type, the Y
                // wording for 2.5D and the Z wording for Surface; the next two properties follow
                // the same rule.
                if (PageParent == null || PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Line) return "";
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D) return Properties.Resources.LabelNumberNodeToMoveY;
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface) return Properties.Resources.LabelNumberNodeToMoveZ;
                return "";
            }
        }
        public string TextNbRollAlongYOrZ
        {
            get
            {
                if (PageParent == null || PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Line) return "";
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D) return Properties.Resources.LabelNbRollAlongY;
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface) return Properties.Resources.LabelNbRollAlongZ;
                return "";
            }
        }

        public string TextTotalMeasureDistanceYOrZ
        {
            get
            {
                if (PageParent == null || PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Line) return "";
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D) return Properties.Resources.LabelTotalMeasureDistanceY;
                if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface) return Properties.Resources.LabelTotalMeasureDistanceZ;
                return "";
            }
        }

        //----Size Font----
        public int SizePoint { get; set; }

        /// <summary>
        /// Hidden rather than Collapsed, so the controls keep their layout space for Line and other
        /// types.
        /// </summary>
        public Visibility VisibilityElectrodeMoveOnYOrZ
        {
            get
            {
                if (PageParent != null)
                {
                    if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.TYPE_2_5D || PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface)
                    {
                        return Visibility.Visible;
                    }
                }
                return Visibility.Hidden;
            }
        }

        public PageTabRollAlong(Page2D parent)
        {
            PageParent = parent;

            InitializeComponent();
            DataContext = this;

            Graph.SetCancelThreadAction = val => CancelThreadAction = val;
            Graph.GetCancelThreadAction = () => CancelThreadAction ?? ECancelThreadAction.None;
            // Roll-along graphs complete through the same end-of-thread handler as the other tabs.
            Graph.EndThreadAction += EndThreadAction;
            //Do not dispaly button create sequence
            Graph.ButtonAnimateEnabled = false;
        }



        public override bool ThreadIsBusy()
        {
            return Graph.ThreadIsBusy();
        }

        public override void FinishAllThread(ECancelThreadAction action)
        {
            CancelThreadAction = action;
            Graph.FinishAllThread(action);
        }

        private void Page_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            bool dataIsValid = true;
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, true))
            {
                var filenames = e.Data.GetData(System.Windows.DataFormats.FileDrop, true) as string[];
                if (filenames != null)
                {
                    foreach (string filename in filenames)
                    {
                        string? ext = Path.GetExtension(filename);
                        if (ext == null || ext.ToUpperInvariant() != ".SQT")
                        {
                            dataIsValid = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                dataIsValid = false;
            }

            if (!dataIsValid)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        private void Page_Drop(object sender, System.Windows.DragEventArgs e)
        {
            LoggerWpf.LoggerUI.Instance.Add(ESystemLog.TabGraph2D, "Drop file");
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);
                if (files.Length > 0)
                {
                    if (Application.Current.MainWindow is MainWindow mainWindow)
                    {
                        mainWindow.OpenSqt(files[0]);
                    }
                }
            }
        }

        internal void UpdateBackgroundGraphColor()
        {
            Graph.UpdateBackgroundGraphColor(true);
        }

        internal void UpdateDataGraph()
        {
            Graph.UpdateDataGraph();
        }

        /// <summary>
        /// The device clear runs first, and any failure is logged, so the local inputs are still
        /// reset. With the move counts back at zero, both roll counts compute to 0.
        /// </summary>
        public void Reset()
        {
            //clear
            if (PageParent != null)
            {
                try
                {
                    PageParent.m_device.ClearRollAlong();
                }
                catch (Exception ex)
                {
                    LoggerWpf.LoggerUI.Instance.Add(ESystemLog.TabRollAlong, "Clear roll along : " + ex.Message, SeverityLogger.Error);
                }
            }
            

            TotalMeasureDistanceX = 0;
            TotalMeasureDistanceYOrZ = 0;

            NbElectrodeToMoveX = 0;
            NbElectrodeToMoveY = 0;

            // The auto-properties do not notify on their own, so bindings on the inputs and
            // derived values are refreshed here.
            OnPropertyChanged("TotalMeasureDistanceX");
            OnPropertyChanged("TotalMeasureDistanceYOrZ");
            OnPropertyChanged("NbElectrodeToMoveX");
            OnPropertyChanged("NbElectrodeToMoveY");
            OnPropertyChanged("NbRollAlongX");
            OnPropertyChanged("NbRollAlongYOrZ");

            OnPropertyChanged("TimeOfRoll");
            OnPropertyChanged("TotalTimeMeasure");
        }

        /// <summary>
        /// Times are shown as hh:mm:ss with a singular or plural day prefix, for example a 26-hour
        /// span becomes "1 " + Day + " 02:00:00". A span with negative days returns an empty
        /// string.
        /// </summary>
        private string TimeSpanToString(TimeSpan time)
        {
            if (time.Days == 1) return time.Days + " " + Properties.Resources.Day + " " + time.ToString(@"hh\:mm\:ss");
            else if (time.Days == 0) return time.ToString(@"hh\:mm\:ss");
            else if (time.Days > 1) return time.Days + " " + Properties.Resources.Days + " " + time.ToString(@"hh\:mm\:ss");
            else return "";
        }

        /// <summary>
        /// The device computes the setup first, so the notifications that follow read the updated
        /// roll time and counts.
        /// </summary>
        private void CreateRollAlong()
        {
            if (PageParent == null) return;

            Graph.StepByStepActive = false;
            bool oldMemory = false;
            //Calcule roll along setup
            PageParent.m_device.ComputeRollAlong(NbElectrodeToMoveX, NbElectrodeToMoveY, ref oldMemory, new CancelProgressCallbackCli(), ((PageTabConfiguration2D)PageParent.FramePageConfig.Content).HighResolution);

            OnPropertyChanged("TimeOfRoll");
            OnPropertyChanged("NbRollAlongX");
            OnPropertyChanged("NbRollAlongYOrZ");
            OnPropertyChanged("TotalTimeMeasure");

            // NeedUpdateGraphRollAlong on the parent lets a later Loaded event on this tab request
            // a redraw again; InitControl comes last so it sees both graph flags.
            Graph.UpdatePoint = true;
            Graph.NeedUpdateGraph = true;
            PageParent.NeedUpdateGraphRollAlong = true;
            Graph.InitControl();

            // With both move counts at zero there is nothing to animate, so the button stays
            // disabled.
            Graph.ButtonAnimateEnabled = NbElectrodeToMoveX != 0 || NbElectrodeToMoveY != 0;
        }

        private void TextBox_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            if (sender is not TextBox textBox) return;
            // The text is rebuilt as it would read after the keystroke: the selection is removed
            // and the typed text inserted at the caret. The input is blocked unless the result
            // passes IsFloat without its true flag and also parses as an int, so values beyond int
            // range, such as 3000000000, are refused.
            string str = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
            str = str.Insert(textBox.CaretIndex, e.Text);
            e.Handled = !(Utils.Utils.IsFloat(str, false) && int.TryParse(str, out int _));
        }
        private void TextBox_PreviewTextInputDouble(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string str = textBox.Text;
            str = str.Remove(textBox.SelectionStart, textBox.SelectionLength);
            str = str.Insert(textBox.CaretIndex, e.Text);
            // A lone "-" is allowed so the user can start typing a negative number, which
            // double.TryParse on its own would reject.
            e.Handled = !((Utils.Utils.IsFloat(str, true) || str == "-") && (double.TryParse(str, out double _) || str == "-"));
        }


        private void PageTab_Loaded(object sender, RoutedEventArgs e)
        {
            // These values depend on the grid measurement type, so they are re-raised each time
            // the tab loads to match the current device grid.
            OnPropertyChanged("TextMoveY");
            OnPropertyChanged("TextNbRollAlongYOrZ");
            OnPropertyChanged("TextTotalMeasureDistanceYOrZ");
            OnPropertyChanged("VisibilityElectrodeMoveOnYOrZ");
            Graph.StepByStepActive = false;
            // The graph is redrawn only after CreateRollAlong has set the parent flag.
            if (PageParent != null && PageParent.NeedUpdateGraphRollAlong)
            {
                Graph.NeedUpdateGraph = true;
            }

            Graph.InitControl();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Exceptions from the device computation or the configuration cast are logged as
            // Errors under TabRollAlong and not rethrown; any notifications after the failing step
            // are skipped.
            try
            {
                CreateRollAlong();
            }
            catch (Exception ex)
            {
                LoggerWpf.LoggerUI.Instance.Add(ESystemLog.TabRollAlong, "Create roll along : " + ex.Message, SeverityLogger.Error);
            }
        }
    }

}
