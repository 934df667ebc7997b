/*
 * Dialog that configures an SP measurement in one of three ModeSP modes and exposes the result
 * through Arg1, Arg2 and ScheduleDate for the caller to read after the dialog returns true. ExtRef
 * and IntRef use an electrode range and a spacing value, while Expert uses a sequence file picked
 * in the UCSelectSqt control. The window is its own DataContext. The Mode setter raises change
 * events for the visibility properties so the XAML swaps the visible panels whenever the mode
 * changes.
 */
using Electre_Terra.User_Controls;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowSP.xaml
    /// </summary>
    public partial class WindowSP : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// True until the sequence list in UCSelectSqt has been filled once, either by the Mode
        /// setter or by the Expert branch of the second constructor.
        /// </summary>
        private bool m_listSqtNotInit = true;
        public ModeSP Mode
        {
            get
            {
                return m_mode;
            }
            // The list is filled only the first time Expert is chosen, with no file preselected.
            // The visibility properties are derived from Mode, so their change events are raised
            // here too.
            set
            {
                m_mode = value;
                //lazy load
                if (value == ModeSP.Expert && UCSelectSqt != null && m_listSqtNotInit)
                {                    
                    UCSelectSqt.FillListbox("");
                    m_listSqtNotInit = false;
                }
                OnPropertyChanged("Mode");
                OnPropertyChanged("IsVisibleFirstLastElectrode");
                OnPropertyChanged("IsVisiblePicture");
                OnPropertyChanged("IsVisibleSeqSqt");
            }
        }
        private ModeSP m_mode = ModeSP.ExtRef;
        public int FirstElectrode
        {
            get
            {
                return m_firstElectrode;
            }
            set
            {
                m_firstElectrode = value;
                OnPropertyChanged("FirstElectrode");
            }
        }
        private int m_firstElectrode = 1;
        public int LastElectrode
        {
            get
            {
                return m_lastElectrode;
            }
            set
            {
                m_lastElectrode = value;
                OnPropertyChanged("LastElectrode");
            }
        }
        private int m_lastElectrode = 48;
        /// <summary>
        /// Returns the first entry of UCSelectSqt.Arg1, or an empty string when nothing is
        /// selected. The setter hands the name to CheckFile and raises no change event.
        /// </summary>
        public string SequenceSqt
        {
            get
            {
                if(UCSelectSqt.Arg1.Count == 0)
                {
                    return "";
                }
                return UCSelectSqt.Arg1.First();
            }
            set
            {
                UCSelectSqt.CheckFile(value);
            }
        }
        private string m_sequenceSqt = "";

        public uint SpacingMin
        {
            get
            {
                return m_spacingMin;
            }
            set
            {
                m_spacingMin = value;
                OnPropertyChanged("SpacingMin");
            }
        }
        private uint m_spacingMin = 5;

        /// <summary>
        /// Each visibility depends only on Mode: ExtRef shows the electrode range and the picture,
        /// IntRef shows only the electrode range, and Expert shows only the sequence selector.
        /// </summary>
        public Visibility IsVisibleFirstLastElectrode
        {
            get
            {
                if(Mode == ModeSP.Expert)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility IsVisiblePicture
        {
            get
            {
                if (Mode == ModeSP.ExtRef)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility IsVisibleSeqSqt
        {
            get
            {
                if (Mode == ModeSP.Expert)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// In Expert mode the argument is the selected sequence file name. In the other modes
        /// CLI.Script.GetArg1 builds it from the numeric mode and the electrode range.
        /// </summary>
        public string Arg1
        {
            get
            {
                if (Mode == ModeSP.Expert)
                {
                    return SequenceSqt;
                }

                return CLI.Script.GetArg1((int)Mode, FirstElectrode, LastElectrode);
            }
        }

        /// <summary>
        /// The mode as the text of its underlying integer value.
        /// </summary>
        public string Arg2
        {
            get
            {
                return ((int)Mode).ToString();
            }
        }

        /// <summary>
        /// Another name for SpacingMin; writing it goes through the SpacingMin setter and so raises
        /// that property's change event.
        /// </summary>
        public uint ScheduleDate
        {
            get
            {
                return SpacingMin;
            }
            set
            {
                SpacingMin = value;
            }
        }

        public WindowSP(string workspace)
        {
            InitializeComponent();
            DataContext = this;
            if(UCSelectSqt != null)
            {
                UCSelectSqt.Workspace = workspace;
            }
        }

        public WindowSP(string workspace, ModeSP mode, int firstElectrode, int lastElectrode, uint scheduledate, string filenameSqtSeq)
        {
            InitializeComponent();
            DataContext = this;
            if (UCSelectSqt != null)
            {
                UCSelectSqt.Workspace = workspace;
            }

            // Only the values that belong to the given mode are applied: the range and spacing for
            // IntRef or ExtRef, and the sequence file for Expert.
            if(mode == ModeSP.IntRef || mode == ModeSP.ExtRef)
            {
                FirstElectrode = firstElectrode;
                LastElectrode = lastElectrode;
                ScheduleDate = scheduledate;
            }
            else if (mode == ModeSP.Expert && UCSelectSqt != null)
            {
                // The list is filled with the given file and the flag is cleared before Mode is
                // set, so the Mode setter does not fill it again with no file selected.
                UCSelectSqt.FillListbox(filenameSqtSeq);
                m_listSqtNotInit = false;
            }
            // Mode is assigned last, so its change events reach the bindings after the other
            // values are already in place.
            Mode = mode;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
