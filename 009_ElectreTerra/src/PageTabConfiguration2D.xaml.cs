/*
 * Code-behind for the 2D configuration tab. It binds acquisition settings, electrode-array choice
 * and a grid of spacing levels to the UI, and copies them into PageParent.m_device when a sequence
 * is built. Two background workers share the Levels collection and a set of restart flags: one
 * fills the grid tooltips, the other computes the standard sequence and the graph points.
 * Completion handlers then start whatever work was deferred. Four preset buttons set groups of
 * parameters; any manual change outside m_preset_mode unchecks them. A VTK render window shows
 * report points and electrodes.
 */
using CLI;
using Electre_Terra.Properties;
using Kitware.VTK;
using LoggerWpf;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ThinkSharp.FeatureTouring.Navigation;
using Utils;
using Wrapper;

namespace Electre_Terra
{
    public partial class PageTabConfiguration2D : PageTab, INotifyPropertyChanged
    {
        /// <summary>
        /// One row of the level grid. Each array holds one slot per spacing coefficient, and
        /// columns are addressed 1-based through SelectA, UnselectA and Selected.
        /// </summary>
        public class ItemLevelGrid : INotifyPropertyChanged
        {

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Only rows with RowType 0 get the tooltip and selected-circle triggers built in
            /// InitGridLevels.
            /// </summary>
            public int RowType { get; set; }
            /// <summary>
            /// 1-based level number. UpdateLevelGridUI gives row l the Level l + 1, so Level - 1
            /// equals the row index.
            /// </summary>
            public int Level { get; set; }

            /// <summary>
            /// Selection state per column, indexed 0-based. NbLevel, UpdateLevelGrid and the cell
            /// style trigger all read it.
            /// </summary>
            public bool[] A { get; set; }
            /// <summary>
            /// Filled asynchronously by fillTooltipWorker_ProgressChanged. Slots stay null until
            /// the worker reaches them.
            /// </summary>
            public string[] Tooltip { get; set; }

            /// <summary>
            /// Per-column brushes that the mouse handlers swap between the default and highlight
            /// colours to mark the selected cells.
            /// </summary>
            public SolidColorBrush[] ColorCircle { get; set; }
            public SolidColorBrush[] ColorBackground { get; set; }

            /// <summary>
            /// Builds an empty row: every column unselected, default circle brush, transparent
            /// background.
            /// </summary>
            public ItemLevelGrid(int nbCoefSpacing, int level)
            {
                Level = level;

                ColorCircle = new SolidColorBrush[nbCoefSpacing];
                ColorBackground = new SolidColorBrush[nbCoefSpacing];
                A = new bool[nbCoefSpacing];
                Tooltip = new string[nbCoefSpacing];
                
                // Each slot gets its own brush instance, so recolouring one cell does not affect
                // the others.
                for(int i = 0; i < nbCoefSpacing; i++)
                {
                    A[i] = false;
                    ColorCircle[i] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2"));
                    ColorBackground[i] = Brushes.Transparent;
                }
            }

            /// <summary>
            /// Builds a row from the device's level grid, whose keys are column indexes and whose
            /// values are 0-based level lists.
            /// </summary>
            public ItemLevelGrid(int nbCoefSpacing, Dictionary<int, List<int>> levels, int level)
            {
                Level = level;

                ColorCircle = new SolidColorBrush[nbCoefSpacing];
                ColorBackground = new SolidColorBrush[nbCoefSpacing];
                A = new bool[nbCoefSpacing];
                Tooltip = new string[nbCoefSpacing];

                for (int i = 0; i < nbCoefSpacing; i++)
                {
                    // Level is 1-based, so the dictionary is searched for level - 1. For example,
                    // row Level 3 is selected in column 2 only when levels[2] contains 2. A
                    // missing key leaves the cell unselected.
                    A[i] = levels.ContainsKey(i) && levels[i].Contains(level-1);
                    ColorCircle[i] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2"));
                    ColorBackground[i] = Brushes.Transparent;
                }
            }

            /// <summary>
            /// Raised by the page as well as by the row itself, because writing to an element of A,
            /// Tooltip or the colour arrays does not notify on its own.
            /// </summary>
            public void OnPropertyChanged([CallerMemberName] string name = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }

            public void SelectA(int indexCol)
            {
                SetA(indexCol, true);
            }

            public void UnselectA(int indexCol)
            {
                SetA(indexCol, false);
            }

            /// <summary>
            /// indexCol is 1-based: Selected(1) reads A[0]. Zero or a negative index returns false
            /// instead of indexing out of range.
            /// </summary>
            public bool Selected(int indexCol)
            {
                if (indexCol - 1 < 0)
                {
                    return false;
                }
                return A[indexCol - 1];
            }

            /// <summary>
            /// Same 1-based mapping as Selected. SetA(0, …) does nothing. Notifying "A" makes the
            /// cell trigger re-read the whole array.
            /// </summary>
            private void SetA(int indexCol, bool selected)
            {
                if (indexCol - 1 < 0)
                {
                    return;
                }

                A[indexCol - 1] = selected;

                OnPropertyChanged(nameof(A));
            }
        }

        /// <summary>
        /// Number of spacing-coefficient columns, and the length of every row array.
        /// </summary>
        private static int MaxCoefSpacing { get { return TerraDeviceCli.MaxCoefSpacing; } }
        /// <summary>
        /// Number of rows built by UpdateLevelGridUI.
        /// </summary>
        private static int MaxLevelBySpacing { get { return TerraDeviceCli.MaxLevelBySpacing; } }

        /// <summary>
        /// Rows of the level grid. The tooltip worker reads it from a background thread, so
        /// clearing or refilling it cancels and restarts that worker through
        /// Levels_CollectionChanged.
        /// </summary>
        private ObservableCollection<ItemLevelGrid> Levels { get; set; }

        /// <summary>
        /// Display strings for the noise-rejection combobox. The combobox index is cast straight to
        /// ENoiseRejectionCLI, so the order of entries matters.
        /// </summary>
        private List<string> m_noise_rejection = new List<string> { };
        private List<string> m_fullwave_data = new List<string> { };
        /// <summary>
        /// Arrays offered in the electrode-array combobox as key/label pairs. FillElArrayCombobox
        /// rebuilds it only when its content changes.
        /// </summary>
        private ObservableCollection<KeyValuePair<EElArray, string>> m_el_array = new ObservableCollection<KeyValuePair<EElArray, string>>();

        /// <summary>
        /// Computes the per-cell tooltips. It is restarted after every array change, page load or
        /// grid rebuild.
        /// </summary>
        private BackgroundWorker m_fillTooltipWorker = new BackgroundWorker();
        /// <summary>
        /// Runs ComputeArray and the graph-point fill. Its m_progress object carries the
        /// cancellation flag that DoWork copies into e.Cancel.
        /// </summary>
        private BackgroundWorkerProgressCallback m_createStandardSeqWorker = new BackgroundWorkerProgressCallback();

        /// <summary>
        /// Set when the tooltip worker is cancelled so that it can be started again. The completion
        /// handler consumes the flag.
        /// </summary>
        private bool m_restartFillTooltipWorker = false;
        /// <summary>
        /// Set when an auto-fill is requested while the tooltip worker is busy. The completion
        /// handler does the fill.
        /// </summary>
        private bool m_autoFillGrid = false;
        /// <summary>
        /// Set when a sequence build is requested while the tooltip worker is busy. The completion
        /// handler runs CreateStdSequence.
        /// </summary>
        private bool m_createStdSequence = false;
        /// <summary>
        /// Set by a double-click and consumed by DataGridLevels_PreviewMouse, where it turns a
        /// single-cell click into a column-wide selection.
        /// </summary>
        private bool m_doubleClickLevelGrid = false;

        /// <summary>
        /// Counts selected levels per column, computed fresh on each read. For example, three rows
        /// with A[0] true and one with A[2] true give {3, 0, 1, 0, …}. It is not cached, so
        /// UpdateNbLevel must raise the notification after grid edits.
        /// </summary>
        public int[] NbLevel
        {
            get
            {
                int[] nb_level = new int[MaxCoefSpacing];
                Array.Fill(nb_level, 0);

                foreach (ItemLevelGrid level in Levels)
                {
                    for (int col = 0; col < level.A.Count(); col++)
                    {
                        if (level.A[col])
                        {
                            nb_level[col]++;
                        }
                    }
                }

                return nb_level;
            }
        }

        private float _depthMaxExpected = 0.0f;
        /// <summary>
        /// Depth passed to FillGridLevels. UpdateDepthMax recomputes it from the array and profile
        /// length.
        /// </summary>
        public float DepthMaxExpected
        {
            get { return _depthMaxExpected; }

            set
            { 
                _depthMaxExpected = value; 
                OnPropertyChanged("DepthMaxExpected");
            }
        }

        private float _estimatedRho = 100.0f;
        /// <summary>
        /// Resistivity estimate passed to FillGridLevels during auto-fill.
        /// </summary>
        public float EstimatedRho
        {
            get { return _estimatedRho; }

            set
            {
                _estimatedRho = value;
                OnPropertyChanged("EstimatedRho");
            }
        }

        private bool _highResolution = true;
        /// <summary>
        /// Passed to ComputeArray. IsEnabledHighResolution can force it back to true.
        /// </summary>
        public bool HighResolution
        {
            get { return _highResolution; }

            set
            { 
                _highResolution = value; 
                OnPropertyChanged("HighResolution");
            }
        }

        /// <summary>
        /// The getter has side effects: whenever it returns false, and for arrays outside the list
        /// below, it also sets HighResolution to true. A disabled switch therefore never leaves
        /// HighResolution off.
        /// </summary>
        public bool IsEnabledHighResolution
        {
            get
            {
                // When electrodes were not generated automatically, the option is locked and high
                // resolution is forced on.
                if (PageParent is not null)
                {
                    if(!PageParent.ElectrodeGeneratedAutomatically)
                    {
                        HighResolution = true;
                        return false;
                    }
                }

                // withCrossed is true only for the arrays listed here. Any other array forces
                // HighResolution on but still reaches the grid-visibility check.
                bool withCrossed = (ElArray == EElArray.WENNER_ALPHA || ElArray == EElArray.GRADIANT || ElArray == EElArray.MIDPOINT || ElArray == EElArray.ELECTRODEPOINT ||
                                    ElArray == EElArray.SCHLUMBERGER_RECIPROCAL || ElArray == EElArray.WENNER_SCHLUMBERGER || ElArray == EElArray.SCHLUMBERGER || ElArray == EElArray.WENUMBERGER || 
                                    ElArray == EElArray.TIP_BACK || ElArray == EElArray.DOUBLEDIPOLE || ElArray == EElArray.PARAGRADIO || ElArray == EElArray.GALeVY || ElArray == EElArray.MATRIXKWAYS);

                if (!withCrossed)
                {
                    HighResolution = true;
                }

                // A visible level grid means manual level selection, which also locks high
                // resolution on.
                if (VisibilityGridLevel == Visibility.Visible)
                {
                    HighResolution = true;
                    return false;
                }

                return withCrossed;
            }
        }

        /// <summary>
        /// True while a Set…Parameter method runs. Property setters that normally call
        /// UncheckedPresetButton skip it, so applying a preset does not uncheck itself.
        /// </summary>
        private bool m_preset_mode = false;

        private bool m_presetResistivityChecked = false;
        /// <summary>
        /// Setting true applies the resistivity preset. Setting false only clears the flag and
        /// leaves the parameters as they are.
        /// </summary>
        public bool PresetResistivityChecked
        {
            get { return m_presetResistivityChecked; } 
            set 
            { 
                m_presetResistivityChecked = value;
                // The field is stored before the parameters are applied. Resistivity runs inside
                // m_preset_mode, so the flag is not reset by the setters it calls.
                if (value)
                {
                    Resistivity();
                }
                OnPropertyChanged(nameof(PresetResistivityChecked));
                OnPropertyChanged(nameof(PresetSelectedTxt));
            }
        }

        private bool m_presetStandardIpChecked = false;
        public bool PresetStandardIpChecked
        {
            get { return m_presetStandardIpChecked; }
            set
            {
                m_presetStandardIpChecked = value;
                if(value)
                {
                    StandardIp();
                }
                OnPropertyChanged(nameof(PresetStandardIpChecked));
                OnPropertyChanged(nameof(PresetSelectedTxt));
            }
        }

        private bool m_presetOnTimeIpChecked = false;
        public bool PresetOnTimeIpChecked
        {
            get { return m_presetOnTimeIpChecked; }
            set
            { 
                m_presetOnTimeIpChecked = value;
                if(value)
                {
                    OnTimeIp();
                }
                OnPropertyChanged(nameof(PresetOnTimeIpChecked));
                OnPropertyChanged(nameof(PresetSelectedTxt));
            }
        }

        private bool m_presetFastIpChecked = false;
        public bool PresetFastIpChecked
        {
            get { return m_presetFastIpChecked; }
            set
            {
                m_presetFastIpChecked = value;
                if(value)
                {
                    FastIp();
                }
                OnPropertyChanged(nameof(PresetFastIpChecked));
                OnPropertyChanged(nameof(PresetSelectedTxt));
            }
        }

        /// <summary>
        /// The first checked preset wins, in the order standard IP, on-time IP, fast IP,
        /// resistivity. With none checked it returns an empty string.
        /// </summary>
        public string PresetSelectedTxt
        {
            get
            {
                if(PresetStandardIpChecked)
                {
                    return Properties.Resources.TooltipStandardIpConfig;
                }

                if (PresetOnTimeIpChecked)
                {
                    return Properties.Resources.TooltipTimeIpConfig;
                }

                if(PresetFastIpChecked)
                {
                    return Properties.Resources.TooltipFastIpConfig;
                }

                if(PresetResistivityChecked)
                {
                    return Properties.Resources.TooltipResistivityConfig;
                }

                return "";
            }
        }

        /// <summary>
        /// True when the current parameters equal exactly the values written by
        /// SetResistivityParameter. Page_Loaded uses it to re-check the matching preset button.
        /// </summary>
        public bool IsPresetResistivityParameter
        {
            get
            {
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.QRHO_INLIMIT)
                {
                    if (NbStackMin == 3 && NbStackMax == 6)
                    {
                        if (MaxErrorRequested == 2)
                        {
                            if (TxParaControl.TypeReg == ETypeReg.AVG)
                            {
                                if (TxParaControl.InputSignalLevel == EInputSignalLevel.RhoLevel)
                                {
                                    if (TxParaControl.VabMax == 800)
                                    {
                                        if(TimeMs == 250)
                                        {
                                            if(IpTiming == EIpTiming.NONE)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Matches SetStandardIpParameter. It is the only preset that uses MPP.
        /// </summary>
        public bool IsPresetStandardIpParameter
        {
            get
            {
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.MPP)
                {
                    if (NbStackMin == 4 && NbStackMax == 16)
                    {
                        if (MaxErrorRequested == 2)
                        {
                            if (TxParaControl.TypeReg == ETypeReg.AVG)
                            {
                                if (TxParaControl.InputSignalLevel == EInputSignalLevel.IpLevel)
                                {
                                    if (TxParaControl.VabMax == 800)
                                    {
                                        if (TimeMs == 2000)
                                        {
                                            if (IpTiming == EIpTiming.NONE)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Matches SetOnTimeIpParameter. It differs from the fast IP check only in TimeMs, 2000
        /// here against 500.
        /// </summary>
        public bool IsPresetOnTimeIpParameter
        {
            get
            {
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.QRHO_INLIMIT)
                {
                    if (NbStackMin == 4 && NbStackMax == 16)
                    {
                        if (MaxErrorRequested == 2)
                        {
                            if (TxParaControl.TypeReg == ETypeReg.ON_TIME)
                            {
                                if (TxParaControl.InputSignalLevel == EInputSignalLevel.IpLevel)
                                {
                                    if (TxParaControl.VabMax == 800)
                                    {
                                        if (TimeMs == 2000)
                                        {
                                            if (IpTiming == EIpTiming.NONE)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Matches SetFastIpParameter. TimeMs 500 keeps it distinct from on-time IP, so at most one
        /// of the two can be true.
        /// </summary>
        public bool IsPresetFastIpParameter
        {
            get
            {
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.QRHO_INLIMIT)
                {
                    if (NbStackMin == 4 && NbStackMax == 16)
                    {
                        if (MaxErrorRequested == 2)
                        {
                            if (TxParaControl.TypeReg == ETypeReg.ON_TIME)
                            {
                                if (TxParaControl.InputSignalLevel == EInputSignalLevel.IpLevel)
                                {
                                    if (TxParaControl.VabMax == 800)
                                    {
                                        if (TimeMs == 500)
                                        {
                                            if (IpTiming == EIpTiming.NONE)
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True when the current parameters match any of the four presets.
        /// </summary>
        public bool IsPresetParameters
        {
            get
            {
                return IsPresetStandardIpParameter || IsPresetFastIpParameter || IsPresetOnTimeIpParameter
                       || IsPresetResistivityParameter;
            }
        }
        /// <summary>
        /// Labels for TypeOfFullwaveStartIndex: index 0 is the first label and index 1 the second.
        /// </summary>
        public ObservableCollection<string> TypeOfFullwaveStartList { get; set; } = new ObservableCollection<string>
        {
            Properties.Resources.DutyCycle100Percent, Properties.Resources.DutyCycle50Percent
        };

        /// <summary>
        /// Glyph for the start-acquisition panel toggle: "+" when the panel is collapsed or hidden,
        /// "-" when it is visible.
        /// </summary>
        public string StrOpeningAcqParams
        {
            get
            {
                if (IsVisiblePanelStartAcqConfig != Visibility.Visible)
                {
                    return "+";
                }

                return "-";
            }
        }

        /// <summary>
        /// Same "+"/"-" glyph logic for the acquisition-option panel.
        /// </summary>
        public string StrOpeningAcqOption
        {
            get
            {
                if (IsVisiblePanelAcquisitionOption != Visibility.Visible)
                {
                    return "+";
                }

                return "-";
            }
        }

        private int _minInjTime = 0;
        public int MinInjectionTime
        {
            get { return _minInjTime; }

            set
            {
                _minInjTime = value;
                OnPropertyChanged("MinInjectionTime");
            }
        }

        private int _maxInjTime = 0;
        public int MaxInjectionTime
        {
            get { return _maxInjTime; }

            set
            {
                _maxInjTime = value;
                OnPropertyChanged("MaxInjectionTime");
            }
        }

        private int m_nb_stack_min = 2;
        /// <summary>
        /// Changing the stack count by hand unchecks every preset, unless a preset is being
        /// applied.
        /// </summary>
        public int NbStackMin
        {
            get { return m_nb_stack_min; }
            
            set
            { 
                m_nb_stack_min = value;
                OnPropertyChanged("NbStackMin");
                if(!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        private int m_nb_stack_max = 16;
        public int NbStackMax
        {
            get { return m_nb_stack_max; }

            set
            {
                m_nb_stack_max = value;
                OnPropertyChanged("NbStackMax");
                if (!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        private double m_max_error_requested = 2;
        /// <summary>
        /// Its meaning follows TypeOfFullwaveStart, which also resets it to 1 or 0. UpdateConfig
        /// writes it to QRho or to QMpp accordingly.
        /// </summary>
        public double MaxErrorRequested
        {
            get { return m_max_error_requested; }

            set
            {
                m_max_error_requested = value;
                OnPropertyChanged("MaxErrorRequested");
                if (!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        private double _xa;
        /// <summary>
        /// Coordinates of the remote electrodes A, B and N. UpdateSequence chooses which of them
        /// reach the device based on the Ca, Cb and Pn panel visibility.
        /// </summary>
        public double Xa
        {
            get { return _xa; }

            set 
            { 
                _xa = value; 
                OnPropertyChanged("Xa");
            }
        }

        private double _ya;
        public double Ya
        {
            get { return _ya; }

            set
            {
                _ya = value;
                OnPropertyChanged("Ya");
            }
        }
        private double _xb;
        public double Xb
        {
            get { return _xb; }

            set
            {
                _xb = value;
                OnPropertyChanged("Xb");
            }
        }

        private double _yb;
        public double Yb
        {
            get { return _yb; }

            set
            {
                _yb = value;
                OnPropertyChanged("Yb");
            }
        }

        private double _xn;
        public double Xn
        {
            get { return _xn; }

            set
            {
                _xn = value;
                OnPropertyChanged("Xn");
            }
        }

        private double _yn;
        public double Yn
        {
            get { return _yn; }

            set
            {
                _yn = value;
                OnPropertyChanged("Yn");
            }
        }

        /// <summary>
        /// Channel count for multi-channel optimisation. The setter caps it at the device's channel
        /// count.
        /// </summary>
        private int m_nbChannels = 20;
        public int NbChannels
        {
            get { return m_nbChannels; }

            set 
            {
                // Without a parent page the value is stored unclamped and no change is raised.
                if (PageParent is null)
                {
                    m_nbChannels = value;
                    return;
                }
                // Example: NbMaxChannel 10 with full-wave data recorded gives 9. With TIP_BACK or
                // DOUBLEDIPOLE as well it gives 7, so setting 8 stores 7. The same formula appears
                // in FullWaveData, UpdateMaxOptimizationChannel and the NbChannels text filter.
                int nb_max_channels = PageParent.m_device.NbMaxChannel;

                if (FullWaveData != CLI.EFullWaveDataCLI.NotRecorded)
                {
                    nb_max_channels -= 1;

                    if (ElArray == CLI.EElArray.TIP_BACK || ElArray == CLI.EElArray.DOUBLEDIPOLE)
                    {
                        nb_max_channels -= 2;
                    }
                }

                if (value < nb_max_channels)
                {
                    m_nbChannels = value;
                }
                else
                {
                    m_nbChannels = nb_max_channels;
                }

                OnPropertyChanged("NbChannels");
            }
        }

        private bool _isGps;
        public bool IsGps
        {
            get { return _isGps; }

            set 
            {
                _isGps = value;
                OnPropertyChanged("IsGps");
            }
        }

        private bool _isReverseQuad;
        public bool IsReverseQuadripole
        {
            get { return _isReverseQuad; }

            set
            { 
                _isReverseQuad = value;
                OnPropertyChanged("IsReverseQuadripole");
            }
        }

        private bool m_isAllowGapfiller;
        public bool IsAllowGapfiller
        { 
            get { return m_isAllowGapfiller; }
        
            set
            { 
                m_isAllowGapfiller = value;
                OnPropertyChanged("IsAllowGapfiller");
            }
        }

        private bool _isDelPolarEffect;
        public bool IsDelPolarEffect
        {
            get { return _isDelPolarEffect; }

            set 
            {
                _isDelPolarEffect = value;
                OnPropertyChanged("IsDelPolarEffect");
            }
        }

        public bool IsEnabledIpTiming { get; set; }
        public bool IsEnabledAllowGapfiller { get; set; }


        private bool m_allow_multi_channel_opti = true;
        /// <summary>
        /// Turning optimisation off forces the gap filler off and disables its control. Turning it
        /// back on re-enables the control but does not restore the gap-filler value.
        /// </summary>
        public bool IsAllowMultiChannelOptimization
        {
            get { return m_allow_multi_channel_opti; }

            set
            {
                m_allow_multi_channel_opti = value;

                if(!m_allow_multi_channel_opti)
                {
                    IsAllowGapfiller = false;
                }

                IsEnabledAllowGapfiller = m_allow_multi_channel_opti;
                OnPropertyChanged("IsAllowMultiChannelOptimization");
                OnPropertyChanged("IsAllowGapfiller");
                OnPropertyChanged("IsEnabledAllowGapfiller");
            }
        }

        /// <summary>
        /// Maps the combobox index straight onto EFullWaveDataCLI. Init fills the list with every
        /// value except NECESSARY_DATA, so the cast depends on that item order matching the enum's
        /// numeric values. With nothing selected it reads as NotRecorded.
        /// </summary>
        public CLI.EFullWaveDataCLI FullWaveData
        {
            get 
            {
                if (ComboboxFullwaveData.SelectedIndex != -1)
                {
                    return (CLI.EFullWaveDataCLI)ComboboxFullwaveData.SelectedIndex;
                }

                return EFullWaveDataCLI.NotRecorded;
            }

            // Changing whether full-wave data is recorded changes the channel limit, so the
            // current NbChannels is re-clamped below.
            set
            {
                ComboboxFullwaveData.SelectedIndex = (int)value;
                OnPropertyChanged("IsVisibleGps");

                if (PageParent is null)
                {
                    return;
                }

                int nb_max_channels = PageParent.m_device.NbMaxChannel;

                if(FullWaveData != CLI.EFullWaveDataCLI.NotRecorded)
                {
                    nb_max_channels -= 1;

                    if (ElArray == CLI.EElArray.TIP_BACK || ElArray == CLI.EElArray.DOUBLEDIPOLE)
                    {
                        nb_max_channels -= 2;
                    }
                }

                // Lowers NbChannels only. A larger limit never raises it again.
                if(NbChannels > nb_max_channels)
                {
                    NbChannels = nb_max_channels;
                    OnPropertyChanged("NbChannels");
                }
            }
        }

        /// <summary>
        /// Collapses the four start types into two combobox entries: GMAX_POINT and QRHO_INLIMIT
        /// give 0, everything else gives 1.
        /// </summary>
        public int TypeOfFullwaveStartIndex
        {
            get
            {
                if (TypeOfFullwaveStart == ETypeOfFullwaveStart.GMAX_POINT || TypeOfFullwaveStart == ETypeOfFullwaveStart.QRHO_INLIMIT)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }

            set
            {
                // With no parent page the Syscal mapping is assumed.
                bool isSyscal = true;
                if (PageParent is not null)
                {
                    isSyscal = PageParent.IsSyscal;
                }

                // 0 selects QRHO_INLIMIT on Syscal or GMAX_POINT otherwise. 1 selects MPP or
                // QMAX_POINT. Any other value is ignored.
                if (value == 0)
                {
                    TypeOfFullwaveStart = isSyscal ? ETypeOfFullwaveStart.QRHO_INLIMIT : ETypeOfFullwaveStart.GMAX_POINT;
                }
                else if (value == 1)
                {
                    TypeOfFullwaveStart = isSyscal ? ETypeOfFullwaveStart.MPP : ETypeOfFullwaveStart.QMAX_POINT;
                }
            }

        }

        private ETypeOfFullwaveStart m_type_of_fullwave_start;
        /// <summary>
        /// Central switch for the start type. It mirrors the value into TxParaControl, relabels the
        /// error field, resets MaxErrorRequested and decides whether IP timing is available.
        /// </summary>
        public ETypeOfFullwaveStart TypeOfFullwaveStart
        {
            get { return m_type_of_fullwave_start; }

            set
            {
                m_type_of_fullwave_start = value;
                TxParaControl.TypeOfFullwaveStart = TypeOfFullwaveStart;

                switch (value)
                {
                    case ETypeOfFullwaveStart.GMAX_POINT:
                    case ETypeOfFullwaveStart.QRHO_INLIMIT:
                        LabelMaxErrorRequest.Text = Properties.Resources.MaxErrorRequestedQRMawPercent;
                        // This overwrites any earlier MaxErrorRequested. Init and the preset
                        // methods therefore set MaxErrorRequested only after TypeOfFullwaveStart.
                        MaxErrorRequested = 1;
                        IsEnabledIpTiming = false;
                        break;
                    case ETypeOfFullwaveStart.QMAX_POINT:
                    case ETypeOfFullwaveStart.MPP:
                        LabelMaxErrorRequest.Text = Properties.Resources.MaxErrorRequestedQmMax;
                        MaxErrorRequested = 0;
                        IsEnabledIpTiming = true;
                        break;
                }

                // IsEnabledIpTiming is a plain auto-property, so dependent bindings are notified
                // explicitly here.
                OnPropertyChanged("IpTiming");
                OnPropertyChanged("TypeOfFullwaveStartIndex");
                OnPropertyChanged("Iab");
                OnPropertyChanged("TypeReg");
                OnPropertyChanged("IsVisibleIab");
                OnPropertyChanged("IsVisibleTypeReg");
                OnPropertyChanged("IsVisibleVabMaxV");
                OnPropertyChanged("IsVisibleInputSignalLvl");
                OnPropertyChanged("IsEnabledIpTiming");
                OnPropertyChanged("IsIpTimingVisible");

                if (!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        /// <summary>
        /// Combobox index cast to ENoiseRejectionCLI, in the order of m_noise_rejection. An empty
        /// selection reads as Standard.
        /// </summary>
        public CLI.ENoiseRejectionCLI NoiseRejection
        {
            get
            {
                if (ComboboxNoiseRejection.SelectedIndex != -1)
                {
                    return (CLI.ENoiseRejectionCLI)ComboboxNoiseRejection.SelectedIndex;
                }

                return ENoiseRejectionCLI.Standard;
            }

            set
            {
                ComboboxNoiseRejection.SelectedIndex = (int)value;
                OnPropertyChanged("IsVisiblePowerLineReject");
                OnPropertyChanged("NoiseRejection");
            }
        }

        /// <summary>
        /// The power-line notch choice is shown only for the Standard and Lowpass40 filters.
        /// </summary>
        public Visibility IsVisiblePowerLineReject
        {
            get
            {
                if (NoiseRejection == ENoiseRejectionCLI.Standard || NoiseRejection == ENoiseRejectionCLI.Lowpass40)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Backed by the two radio buttons. 60 Hz only when its radio is explicitly checked; an
        /// unchecked or indeterminate state reads as 50 Hz.
        /// </summary>
        public CLI.ENotch Notch
        {
            get
            {
                if (radio_reject_60_hz.IsChecked is not null)
                {
                    if (radio_reject_60_hz.IsChecked.Value)
                    {
                        return ENotch.Reject60Hz;
                    }
                }

                return ENotch.Reject50Hz;
            }

            // Sets both radios explicitly so they cannot both end up checked.
            set
            {
                switch (value)
                {
                    case ENotch.Reject50Hz:
                        radio_reject_60_hz.IsChecked = false;
                        radio_reject_50_hz.IsChecked = true;
                        break;
                    case ENotch.Reject60Hz:
                        radio_reject_50_hz.IsChecked = false;
                        radio_reject_60_hz.IsChecked = true;
                        break;
                }
                OnPropertyChanged("Notch");
            }
        }

        /// <summary>
        /// GPS stamping is offered only while full-wave data is recorded.
        /// </summary>
        public Visibility IsVisibleGps
        {
            get
            {
                if (FullWaveData != CLI.EFullWaveDataCLI.NotRecorded)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Injection times offered, in milliseconds, from longest to shortest.
        /// </summary>
        public ObservableCollection<int> TimeMsList { get; set; } = new ObservableCollection<int>
        {
            32000, 16000, 8000, 4000, 2000, 1000, 500, 250
        };

        private int? m_time_ms = 2000;
        /// <summary>
        /// Injection time. Each change recomputes the IP window and delays for the current IP mode.
        /// </summary>
        public int? TimeMs
        {
            get
            {
                return m_time_ms;
            }

            set
            {
                m_time_ms = value;
                OnPropertyChanged("TimeMs");

                // A null time is passed as 0. The out values replace IpWindowTm, MDelay and
                // VDelay, discarding any edits made in the IP timing dialog.
                IpTimingCLI.GetIpWindow(IpTiming, TimeMs != null ? (Int32)TimeMs : 0, out Int32[] ipWindow, out Int32 m_delay, out Int32 v_delay);

                IpWindowTm = ipWindow;
                MDelay = m_delay;
                VDelay = v_delay;

                if (!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        private CLI.EIpTiming m_ip_timing;
        /// <summary>
        /// Same recomputation as TimeMs, driven by a change of IP mode.
        /// </summary>
        public CLI.EIpTiming IpTiming
        {
            get { return m_ip_timing; }

            set
            {
                m_ip_timing = value;
                OnPropertyChanged("IpTiming");

                IpTimingCLI.GetIpWindow(IpTiming, TimeMs != null ? (Int32)TimeMs : 0, out Int32[] ipWindow, out Int32 m_delay, out Int32 v_delay);

                IpWindowTm = ipWindow;
                MDelay = m_delay;
                VDelay = v_delay;

                if (!m_preset_mode)
                {
                    UncheckedPresetButton();
                }
            }
        }

        /// <summary>
        /// The selected combobox entry. If nothing is selected yet, it falls back to the first
        /// listed array, and to NONE when the list is empty.
        /// </summary>
        public CLI.EElArray ElArray
        {
            get
            {
                if (ComboboxElArray.SelectedIndex != -1)
                {
                    var selectedElArray = (KeyValuePair<EElArray, string>)ComboboxElArray.SelectedItem;
                    return selectedElArray.Key;
                }
                else
                {
                    if (m_el_array.Count > 0)
                    {
                        return m_el_array.First().Key;
                    }

                    return EElArray.NONE;
                }
            }

            set
            {
                // Values that are not in m_el_array are ignored silently, leaving the selection
                // unchanged. Init therefore uses GetDefaultElArray, which always returns a listed
                // array or NONE.
                if (m_el_array.Any(x => x.Key == value))
                {
                    ComboboxElArray.SelectedValue = value;
                    OnPropertyChanged("IsVisibleCaPanel");
                    OnPropertyChanged("IsVisibleCbPanel");
                    OnPropertyChanged("IsVisiblePnPanel");
                    OnPropertyChanged("IsVisibleStrap");
                    OnPropertyChanged("IsEnabledSwitchManualAuto");
                    OnPropertyChanged("VisibilityGridLevel");
                    OnPropertyChanged("IsVisibleStrap");
                    OnPropertyChanged("ElArray");
                }
            }
        }

        private int _mDelay = 0;
        public int MDelay
        {
            get { return _mDelay; }

            set 
            {
                _mDelay = value;
                OnPropertyChanged("MDelay");
            }
        }

        private int _vDelay = 0;
        public int VDelay
        {
            get { return _vDelay; }

            set
            {
                _vDelay = value;
                OnPropertyChanged("VDelay");
            }
        }

        /// <summary>
        /// Starts with 20 slots. The TimeMs and IpTiming setters replace it with the array
        /// GetIpWindow returns.
        /// </summary>
        private int[] _ipWindowTm = new int[20];
        public int[] IpWindowTm
        {
            get { return _ipWindowTm; }

            set
            {
                _ipWindowTm = value;
                OnPropertyChanged("IpWindowTm");
            }
        }

        private bool m_isActiveProgressRing;
        public bool IsActiveProgressRing
        {
            get { return m_isActiveProgressRing; }

            set 
            {
                m_isActiveProgressRing = value;
                OnPropertyChanged("IsActiveProgressRing");
            }
        }

        private bool _maxQuadReached;
        public bool MaxQuadripoleReached
        {
            get { return _maxQuadReached; }

            set 
            {
                _maxQuadReached = value;
                OnPropertyChanged("MaxQuadripoleReached");
            }
        }

        private Color _backgroundColor = Color.FromRgb(220, 220, 220);
        public Color BackgroundColor
        {
            get { return _backgroundColor; }

            set 
            {
                _backgroundColor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }

        /// <summary>
        /// Icon name for the full-screen toggle, following m_levelGridFullWindow.
        /// </summary>
        public string IconMaterialFullScreen
        {
            get
            {
                if (!m_levelGridFullWindow)
                {
                    return "ArrowExpandAll";
                }
                else
                {
                    return "ArrowCollapseAll";
                }
            }
        }

        private bool m_levelGridFullWindow = false;
        /// <summary>
        /// Expanding the grid hides the parameter panel and graph. Collapsing shows them again.
        /// Either way the grid itself is made visible.
        /// </summary>
        public bool LevelGridFullWindow
        {
            get { return m_levelGridFullWindow; }

            set 
            { 
                m_levelGridFullWindow = value;
                // Every toggle also notifies IsEnabledHighResolution through the
                // VisibilityGridLevel setter, which locks HighResolution on.
                VisibilityGridLevel = Visibility.Visible;
                VisibilityConfigParamPanel = m_levelGridFullWindow ? Visibility.Hidden : Visibility.Visible;
                VisibilityGraph = m_levelGridFullWindow ? Visibility.Hidden : Visibility.Visible;

                OnPropertyChanged("LevelGridFullWindow");
                OnPropertyChanged("IconMaterialFullScreen");
                OnPropertyChanged("TitleTooltipFullScreenLevelGrid");
                OnPropertyChanged("ContentTooltipFullScreenLevelGrid");
            }
        }

        public string TitleTooltipFullScreenLevelGrid
        {
            get
            {
                if (!LevelGridFullWindow)
                {
                    return Properties.Resources.TitleTooltipExpandGrid;
                }
                else
                {
                    return Properties.Resources.TitleTooltipCollapseGrid;
                }
            }
        }

        public string ContentTooltipFullScreenLevelGrid
        {
            get
            {
                if (!LevelGridFullWindow)
                {
                    return Properties.Resources.ContentTooltipExpandGrid;
                }
                else
                {
                    return Properties.Resources.ContentTooltipCollapseGrid;
                }
            }
        }

        /// <summary>
        /// Manual/automatic switching is disabled for EDITED arrays, which never show the level
        /// grid.
        /// </summary>
        public bool IsEnabledSwitchManualAuto
        {
            get
            {
                return !(ElArray == EElArray.EDITED);
            }
        }

        private Visibility m_visibilityConfigParamPanel = Visibility.Visible;
        public Visibility VisibilityConfigParamPanel
        {
            get { return m_visibilityConfigParamPanel; }

            set
            {
                m_visibilityConfigParamPanel = value;
                OnPropertyChanged("VisibilityConfigParamPanel");
            }
        }

        /// <summary>
        /// Visible only after a sequence build reported that the quadripole limit was reached.
        /// </summary>
        public Visibility VisibilityMaxQuadReached
        {
            get
            {
                if(!MaxQuadripoleReached)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        private Visibility m_visibilityGridLevel = Visibility.Collapsed;
        /// <summary>
        /// Stored visibility of the manual level grid. EDITED overrides it to Collapsed without
        /// changing the stored value.
        /// </summary>
        public Visibility VisibilityGridLevel
        {
            get 
            {
                if (ElArray == CLI.EElArray.EDITED)
                {
                    return Visibility.Collapsed;
                }
                return m_visibilityGridLevel; 
            }

            // The grid's visibility feeds the high-resolution lock, so both dependent properties
            // are notified.
            set 
            { 
                m_visibilityGridLevel = value;
                OnPropertyChanged("VisibilityGridLevel");
                OnPropertyChanged("IsEnabledHighResolution");
                OnPropertyChanged("HighResolution");
            }
        }

        private Visibility m_visibilityProgressDrawGraph = Visibility.Collapsed;
        public Visibility VisibilityProgressDrawGraph
        {
            get { return m_visibilityProgressDrawGraph; }

            set
            {
                m_visibilityProgressDrawGraph = value;
                OnPropertyChanged("VisibilityProgressDrawGraph");
            }
        }

        private Visibility m_visibilityGraph = Visibility.Visible;
        public Visibility VisibilityGraph
        {
            get { return m_visibilityGraph; }

            set 
            {
                m_visibilityGraph = value;
                OnPropertyChanged("VisibilityGraph");
            }
        }

        private Visibility m_visibilityProgressBarCreateStandardSeq = Visibility.Collapsed;
        public Visibility VisibilityProgressBarCreateStandardSeq
        {
            get { return m_visibilityProgressBarCreateStandardSeq; }

            set
            {
                m_visibilityProgressBarCreateStandardSeq = value;
                OnPropertyChanged("VisibilityProgressBarCreateStandardSeq");
            }
        }

        /// <summary>
        /// Visible when the device's configuration came from a TXT file. The sequence-completion
        /// handler clears this by setting OriginFile to UNKNOWN.
        /// </summary>
        public Visibility IsVisibleWarningMessageConfigNotLoadedBecauseTxt
        {
            get
            {
                if(PageParent is not null && PageParent.m_device is not null)
                {
                    if(PageParent.m_device.OriginFile == EOriginFile.TXT)
                    {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }

        }

        private Visibility m_visibilityProgressFillLevelGrid = Visibility.Collapsed;
        public Visibility VisibilityProgressFillLevelGrid
        {
            get { return m_visibilityProgressFillLevelGrid; }

            set 
            {
                m_visibilityProgressFillLevelGrid = value;
                OnPropertyChanged("VisibilityProgressFillLevelGrid");
            }
        }

        /// <summary>
        /// Plain auto-properties. Every writer raises PropertyChanged by hand.
        /// </summary>
        public Visibility IsVisiblePanelAcquisitionOption
        {
            get; set;
        }

        public Visibility IsVisiblePanelStartAcqConfig
        {
            get; set;
        }

        /// <summary>
        /// Default-configuration panel, shown only for Syscal devices.
        /// </summary>
        public Visibility IsVisiblePanelDefaultConfig
        {
            get
            {
                if (PageParent is null || !PageParent.IsSyscal)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Panel for electrode A's coordinates, shown when InfElectrode reports a remote A for the
        /// current array.
        /// </summary>
        public Visibility IsVisibleCaPanel
        {
            get
            {
                // The first out parameter is the A flag here. IsVisibleCbPanel and
                // IsVisiblePnPanel reuse the same local names in other positions.
                ExtensionElArray.InfElectrode(ElArray, out bool captureA, out bool captureB, out bool captureN);

                if(!captureA)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility IsVisibleCbPanel
        {
            get
            {
                // The local named captureA receives InfElectrode's second output, and that second
                // flag decides the visibility of the B panel.
                ExtensionElArray.InfElectrode(ElArray, out bool captureB, out bool captureA, out bool captureN);

                if (!captureA)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public Visibility IsVisiblePnPanel
        {
            get
            {
                // The local named captureA receives the third output, so the N panel follows
                // InfElectrode's third flag.
                ExtensionElArray.InfElectrode(ElArray, out bool captureB, out bool captureN, out bool captureA);

                if(!captureA)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The strap control is shown for TIP_BACK and DOUBLEDIPOLE, the same two arrays that cost
        /// two extra channels in the channel limit.
        /// </summary>
        public Visibility IsVisibleStrap
        {
            get
            {
                if(ElArray == EElArray.TIP_BACK || ElArray == EElArray.DOUBLEDIPOLE)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        private bool m_enabledButtonsCreateStandardSeq = true;
        /// <summary>
        /// Cleared while a sequence is being computed. Changing it also re-evaluates
        /// EnabledButtonCreateStandardSeq.
        /// </summary>
        public bool EnabledButtonsCreateStandardSeq
        {
            get { return m_enabledButtonsCreateStandardSeq; }

            set
            {
                m_enabledButtonsCreateStandardSeq = value;
                OnPropertyChanged(nameof(EnabledButtonsCreateStandardSeq));
                OnPropertyChanged(nameof(EnabledButtonCreateStandardSeq));
            }

        }

        private bool m_enabledButtonCreateStandardSeq = true;
        /// <summary>
        /// The create button needs at least one selected grid cell and both enable flags. An empty
        /// grid keeps it disabled even when nothing is running.
        /// </summary>
        public bool EnabledButtonCreateStandardSeq
        {
            get 
            {

                // Sums NbLevel across columns. For example, {2, 0, 1} gives 3 selected cells.
                int nb_pts_by_level = 0;
                foreach (int nb_interset in NbLevel)
                {
                    nb_pts_by_level += nb_interset;
                }

                return ((nb_pts_by_level > 0) && (m_enabledButtonCreateStandardSeq) && (EnabledButtonsCreateStandardSeq)); 
            }

            set
            {
                m_enabledButtonCreateStandardSeq = value;
                OnPropertyChanged("EnabledButtonCreateStandardSeq");
            }
        }

        /// <summary>
        /// IP timing controls follow IsEnabledIpTiming, which TypeOfFullwaveStart sets.
        /// </summary>
        public Visibility IsIpTimingVisible
        {
            get
            {
                if(!IsEnabledIpTiming)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Page-level notification helper. The argument defaults to the calling member's name, but
		/// most callers pass the property name explicitly.
		/// </summary>
		public void OnPropertyChanged([CallerMemberName] string name = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

        /// <summary>
        /// Colour settings for report points. ReadRegistry may replace them through
        /// UpdateColorReportPoint.
        /// </summary>
        private vtkColorSeries.ColorSchemes m_report_point_color_schemes = vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PAIRED;
        private vtkColorSeries.LUTMode m_report_point_lut_mode = vtkColorSeries.LUTMode.CATEGORICAL;
        /// <summary>
        /// Indexes of the point subsets inside m_renderWindow. Null until the first draw, then
        /// reused so that later draws replace those subsets instead of adding new ones.
        /// </summary>
        private int? m_indexSubsetReportPoint = null;
        private int? m_indexSubsetElectrode = null;
        /// <summary>
        /// Index of the report-point lookup table in m_renderWindow.m_listLookupTable. Also null
        /// until first use.
        /// </summary>
        private int? m_indexLookupTable = null;
        private bool m_report_point_rainbow = false;
        /// <summary>
        /// Set when a draw is skipped or a build is cancelled. Page_Loaded and ToggleSwitch_Toggled
        /// redraw when it is true.
        /// </summary>
        private bool m_graphNeedUpdate = false;
        /// <summary>
        /// Created once in Page_Loaded. Drawing methods return early while it is null.
        /// </summary>
        private VtkHelper.RenderWindow m_renderWindow = null;

        /// <summary>
        /// Construction dereferences parent.OpeningFile, so parent must not be null here.
        /// </summary>
        public PageTabConfiguration2D(Page2D parent) : base() 
        {
            PageParent = parent;
            // Runs before InitializeComponent. It only sets colour fields and BackgroundColor,
            // none of which need the controls.
            ReadRegistry();
            // Captured before Init. Init selects an array, and ComboboxElArray_SelectionChanged
            // then resets PageParent.OpeningFile to false.
            bool isOpeningFile = PageParent.OpeningFile;
            InitializeComponent();
            DataContext = this;

            // Adds the DataGrid columns only. The rows come later, from UpdateLevelGridUI inside
            // Init.
            InitGridLevels();

            // Must exist before Init, which clears and refills it.
            Levels = new ObservableCollection<ItemLevelGrid>();
            Levels.CollectionChanged += Levels_CollectionChanged;

            // Cancellation is supported so that grid changes and page shutdown can stop the worker
            // mid-way. Progress carries the tooltips back to the UI thread.
            m_fillTooltipWorker.WorkerReportsProgress = true;
            m_fillTooltipWorker.WorkerSupportsCancellation = true;
            m_fillTooltipWorker.DoWork += fillTooltipWorker_DoWork;
            m_fillTooltipWorker.ProgressChanged += fillTooltipWorker_ProgressChanged;
            m_fillTooltipWorker.RunWorkerCompleted += fillTooltipWorker_RunWorkerCompleted;

            // Only cancellation is configured here. The progress bar is fed through
            // m_createStandardSeqWorker.m_progress, inside ComputeArray and FillPoints.
            m_createStandardSeqWorker.WorkerSupportsCancellation = true;
            m_createStandardSeqWorker.DoWork += createStandardSeqWorker_DoWork;
            m_createStandardSeqWorker.RunWorkerCompleted += createStandardSeqWorker_RunWorkerCompleted;

            Init();
            // A fresh configuration starts with the preset that fits the device family. An opened
            // file keeps its own parameters.
            if ((!(PageParent is null)) && (!isOpeningFile))
            {
                ResetPreset();
            }

            // Edits made inside TxParaControl uncheck the presets too, with the same guard against
            // changes made by a preset.
            TxParaControl.UncheckedPresetButton += () => { if(!m_preset_mode) { UncheckedPresetButton(); } };
        }

        /// <summary>
        /// Loads graph colours from HKEY_CURRENT_USER. A missing key at any level on the path ends
        /// the method, so a missing background subkey also skips the electrode colours.
        /// </summary>
        internal void ReadRegistry()
        {
            Microsoft.Win32.RegistryKey keyIris = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
            if(keyIris == null) { return; }
            keyIris = keyIris.OpenSubKey("EvveVo", false);
            if(keyIris == null) { return; }
            keyIris = keyIris.OpenSubKey("ElectreTerra", false);
            if(keyIris == null) { return; }
            keyIris = keyIris.OpenSubKey("Preferences", false);
            if (keyIris == null) { return; }
            keyIris = keyIris.OpenSubKey("Graph", false);
            if (keyIris == null) { return; }

            // Color schemes of report point
            try
            {
                // Stored as an integer and cast to EColorSchemes. A cast failure is logged and the
                // current scheme is kept.
                int? color = (int?)keyIris.GetValue("ReportPointColor");
                EColorSchemes? colorScheme = color.HasValue ? (EColorSchemes)color : null;
                if(colorScheme != null)
                {
                    UpdateColorReportPoint(colorScheme.Value);
                }
            }
            catch(Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Registry get value 'ReportPointColor' : " + ex.Message, SeverityLogger.Error);
            }

            // background color
            var keyBackgroundColor = keyIris.OpenSubKey("BackgroundColor", false);
            // A missing background subkey ends the method here, before the electrode colours are
            // read.
            if (keyBackgroundColor == null) { return; }
            try
            {
                // Each channel is read as an integer DWORD and narrowed to a byte. The colour is
                // applied only when all three channels exist.
                byte? R = (byte?)(int?)keyBackgroundColor.GetValue("BackgroundColorR");
                byte? G = (byte?)(int?)keyBackgroundColor.GetValue("BackgroundColorG");
                byte? B = (byte?)(int?)keyBackgroundColor.GetValue("BackgroundColorB");
                if(R != null && G != null && B != null)
                {
                    BackgroundColor = Color.FromRgb((byte)R, (byte)G, (byte)B);
                }
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Registry get value 'BackgroundColorR, G or B' : " + ex.Message, SeverityLogger.Error);
            }

            // electrode color
            var keyElectrodeColor = keyIris.OpenSubKey("ElectrodeColor", false);
            // Electrode colour goes to the shared GraphData instance, so it is not local to this
            // page.
            if (keyElectrodeColor == null) { return; }
            try
            {
                byte? R = (byte?)(int?)keyElectrodeColor.GetValue("ElectrodeColorR");
                byte? G = (byte?)(int?)keyElectrodeColor.GetValue("ElectrodeColorG");
                byte? B = (byte?)(int?)keyElectrodeColor.GetValue("ElectrodeColorB");
                if (R != null && G != null && B != null)
                {
                    GraphData.Instance.m_electrodeColor = Color.FromRgb((byte)R, (byte)G, (byte)B);
                }
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ESystemLog.MainWindow, "Registry get value 'ElectrodeColorR, G or B' : " + ex.Message, SeverityLogger.Error);
            }
        }

        /// <summary>
        /// Redraws report points and electrodes and resets the camera. If the graph is hidden, it
        /// only marks the redraw as pending.
        /// </summary>
        private void DrawGraph()
        {
            LoggerWpf.LogTimer logger = new LoggerWpf.LogTimer();

            if(PageParent is null)
            {
                return;
            }

            // A redraw while hidden is deferred through m_graphNeedUpdate, and runs later from
            // Page_Loaded or ToggleSwitch_Toggled.
            if (VisibilityGraph != Visibility.Visible)
            {
                m_graphNeedUpdate = true;
                return;
            }

            VisibilityProgressDrawGraph = Visibility.Visible;
            DrawGraphProgress.Refresh();

            // VTK warnings are shown only in advanced mode.
            if (((MainWindow)Application.Current.MainWindow).IsAdvancedMode)
            {
                vtkObject.GlobalWarningDisplayOn();
            }
            else
            {
                vtkObject.GlobalWarningDisplayOff();
            }

            // Report points go first so their lookup table exists. Both subsets must be registered
            // before GetScaleCamera reads their bounds.
            DrawReportPoint();
            DrawElectrode();

            if(m_renderWindow is not null)
            {
                m_renderWindow.InitPointPicker();
                m_renderWindow.SetBackground(BackgroundColor.R, BackgroundColor.G, BackgroundColor.B);
            }
            GraphRenderControl.RenderWindow.Render();

            if(m_renderWindow is not null)
            {
                // Looks from -Y towards the origin with Z up, so the view shows the X–Z plane.
                // When the main window is on the 3D page, the view is turned 45° in azimuth and
                // raised 25°.
                vtkCamera cam = m_renderWindow.Renderer.GetActiveCamera();
                cam.SetViewUp(0, 0, 1);
                cam.SetFocalPoint(0, 0, 0);
                cam.SetPosition(0, -1, 0);

                if (MainWindow.EPage.page3D == ((MainWindow)Application.Current.MainWindow).Page)
                {
                    cam.Azimuth(45);
                    cam.Elevation(25);
                }
                else
                {
                    cam.Azimuth(0);
                    cam.Elevation(0);
                }
                
                // The aspect transform is applied before ResetCamera, so the camera fits the
                // scaled model.
                ChangeRatio(cam);

                m_renderWindow.Renderer.ResetCamera();
                cam.Zoom(1.5);
                GraphRenderControl.RenderWindow.Render();
            }

            VisibilityProgressDrawGraph = Visibility.Collapsed;

            // Cleared only after a complete draw. The early returns above leave the pending flag
            // as it was.
            m_graphNeedUpdate = false;
            logger.Stop(ESystemLog.TabConfiguration2D, "Draw graph");
        }

        /// <summary>
        /// Builds or replaces the report-point subset from GraphData.Instance.m_reportPoints,
        /// colouring each point through the lookup table.
        /// </summary>
        private void DrawReportPoint()
        {
            if(m_renderWindow is null || PageParent is null)
            {
                return;
            }

            var colors = new List<VtkHelper.Point3D>();
            // Fills colors in the same order as m_reportPoints, so colors[i] belongs to points[i].
            FillListReportColor(GraphData.Instance.m_reportPoints, colors);

            // position is same as valuePointsReportPoint
            var points = new List<VtkHelper.Point3D>();
            foreach (var p in GraphData.Instance.m_reportPoints)
            {
                points.Add(new VtkHelper.Point3D(p.X, p.Y, p.Z));
            }

            var subset = new VtkHelper.SubsetPoint3D(points, colors, "ReportPoint roll along");
            subset.SetActorPointSize(GraphData.DefaultSizePoint);

            // The first call adds the subset and keeps its index. Later calls replace it in place.
            if (m_indexSubsetReportPoint is null)
            {
                m_indexSubsetReportPoint = m_renderWindow.AddPoints(subset);
            }
            else
            {
                m_renderWindow.ReplacePoints((int)m_indexSubsetReportPoint, subset);
            }
        }

        /// <summary>
        /// Turns each point's value into an RGB colour. It builds or updates a lookup table keyed
        /// on the distinct non-zero values, annotated with their spacing multiple.
        /// </summary>
        private void FillListReportColor(List<VtkHelper.Point3DValue> valuePoints, List<VtkHelper.Point3D> colors)
        {
            if(m_renderWindow is null)
            {
                return;
            }

            // The caller's list is cleared first, so it ends up with exactly one colour per point,
            // or empty.
            colors.Clear();

            if (valuePoints.Count == 0)
            {
                return;
            }

            // Calculate min and max value of valuePointsReportPoint
            double min = valuePoints.Min(x => x.Value);
            double max = valuePoints.Max(x => x.Value);

            // Example: values {0, 2, 1, 2} give the sorted keys {1, 2} and the annotations "… 1 x
            // A" and "… 2 x A". Zero is left out of the table but still coloured in the loop
            // below.
            List<double> uniqueValue = (from p in valuePoints
                                        select p.Value).Distinct().Where(p => p != 0).ToList();
            uniqueValue.Sort();

            List<string> annotation = new List<string>();
            for (int i = 0; i < uniqueValue.Count; i++)
            {
                annotation.Add(Properties.Resources.Spacing + " " + uniqueValue.ElementAt(i).ToString() + " x A ");
            }

            VtkHelper.LookupTable lookup;
            // The stored index is reused only if it still points inside the render window's table
            // list. Otherwise a new table is generated and registered.
            if (m_indexLookupTable != null && m_indexLookupTable < m_renderWindow.m_listLookupTable.Count)
            {
                if (m_report_point_rainbow)
                {
                    m_renderWindow.m_listLookupTable[(int)m_indexLookupTable].UpdateLookupTable(uniqueValue, true, true, annotation);
                }
                else
                {
                    m_renderWindow.m_listLookupTable[(int)m_indexLookupTable].UpdateLookupTable(uniqueValue, m_report_point_color_schemes, m_report_point_lut_mode, annotation);
                }
                lookup = m_renderWindow.m_listLookupTable[(int)m_indexLookupTable];
            }
            else
            {
                if (m_report_point_rainbow)
                {
                    lookup = VtkHelper.LookupTable.GenerateRainbow(uniqueValue, true, annotation);
                }
                else
                {
                    lookup = VtkHelper.LookupTable.Generate(uniqueValue, m_report_point_color_schemes, m_report_point_lut_mode, annotation);
                }

                m_indexLookupTable = m_renderWindow.AddLookup(lookup);
            }

            // GetColor returns components in the 0–1 range, scaled here to 0–255. For example, 0.5
            // becomes 127.5.
            for (int i = 0; i < valuePoints.Count(); i++)
            {
                double[] color = lookup.GetColor(valuePoints[i].Value);
                colors.Add(new VtkHelper.Point3D(color[0] * 255, color[1] * 255, color[2] * 255));
            }
        }

        /// <summary>
        /// Builds the electrode subset from GraphData positions and colours, adding it on the first
        /// call and replacing it afterwards.
        /// </summary>
        private void DrawElectrode()
        {
            if (PageParent is null)
            {
                return;
            }

            var points = new List<VtkHelper.Point3D>();
            foreach (VtkHelper.Point3DState p in GraphData.Instance.m_electrodePoints)
            {
                points.Add(new VtkHelper.Point3D(p.X, p.Y, p.Z));
            }

            VtkHelper.SubsetPoint3D subset = new VtkHelper.SubsetPoint3D(points, GraphData.Instance.m_electrodeColors, "Electrode");
            subset.SetActorPointSize(GraphData.DefaultSizePoint);

            // The subset is built even when the render window is missing, but it is only
            // registered once the window exists.
            if (m_renderWindow == null) { return; }

            if (m_indexSubsetElectrode == null)
            {
                m_indexSubsetElectrode = m_renderWindow.AddPoints(subset);
            }
            else
            {
                m_renderWindow.ReplacePoints((int)m_indexSubsetElectrode, subset);
            }
        }

        // Returns the matrix ratio of Focal Length based bounds and the Window Canvas size
        private void GetScaleCamera(out double xScale, out double yScale, out double zScale)
        {
            // With no render window all three scales stay 1, which ChangeRatio applies as an
            // identity scale.
            xScale = 1;
            yScale = 1;
            zScale = 1;

            if(m_renderWindow is null)
            {
                return;
            }

            var listSubset = new List<int>();
            if (m_indexSubsetReportPoint != null) { listSubset.Add((int)m_indexSubsetReportPoint); }
            if (m_indexSubsetElectrode != null) { listSubset.Add((int)m_indexSubsetElectrode); }

            // VTK bounds order: xmin, xmax, ymin, ymax, zmin, zmax, taken over the report-point
            // and electrode subsets that exist.
            var bounds = m_renderWindow.getBoundsListSubset(listSubset);

            var width = GraphRenderControl.Width;
            var height = GraphRenderControl.Height;

            // A zero height gives a 1.0 aspect instead of dividing by zero.
            double windowLevelWH = (height != 0) ? (double)width / height : 1.0;

            double zoomedWidth = Math.Abs(bounds[1] - bounds[0]);
            double zoomedHeight = Math.Abs(bounds[3] - bounds[2]);
            double zoomedDepth = Math.Abs(bounds[5] - bounds[4]);
            double depthRatioToWidth = (zoomedDepth != 0) ? zoomedWidth / zoomedDepth : 1;

            // Example: an 800×400 control gives xScale 2. Spans of 100 in X and 50 in Y give
            // yScale 2 × 2 = 4. A Z span of 20 gives zScale 100 / 20 = 5. Flat data with a zero
            // span keeps a scale of 1.
            xScale = windowLevelWH;
            yScale = (zoomedHeight > 0) ? (xScale * (zoomedWidth / zoomedHeight)) : 1;
            zScale = depthRatioToWidth;
        }

        /// <summary>
        /// Applies GetScaleCamera's factors as the camera's model transform. Each call replaces the
        /// previous transform rather than adding to it.
        /// </summary>
        private void ChangeRatio(vtkCamera camera)
        {
            double xScale = 1, yScale = 1, zScale = 1;
            GetScaleCamera(out xScale, out yScale, out zScale);
            vtkTransform t = vtkTransform.New();
            t.Scale(xScale, yScale, zScale);
            camera.SetModelTransformMatrix(t.GetMatrix());
        }

        /// <summary>
        /// Rainbow is a flag of its own. Other schemes are converted to a VTK scheme. A failed
        /// conversion is logged and leaves the previous scheme and mode in place.
        /// </summary>
        private void UpdateColorReportPoint(EColorSchemes colorSchemes)
        {
            if (colorSchemes == EColorSchemes.Rainbow)
            {
                m_report_point_rainbow = true;
            }
            else
            {
                m_report_point_rainbow = false;
                try
                {
                    m_report_point_color_schemes = colorSchemes.GetVtkColorSchemes();
                }
                catch (Exception ex)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabGraph2D, "GetVtkColorSchemes : " + ex.Message, SeverityLogger.Error);
                }
            }
        }

        /// <summary>
        /// Accepts a drag only when every dragged path ends in .SQT, in any letter case. Anything
        /// else shows the no-drop cursor.
        /// </summary>
        private void Page_DragOver(object sender, DragEventArgs e)
        {
            bool dropEnabled = true;
            // Non-file data is refused. A null file list leaves the drop enabled.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] filenames = e.Data.GetData(DataFormats.FileDrop, true) as string[];

                if (filenames is not null)
                {
                    foreach (string filename in filenames)
                    {
                        if (Path.GetExtension(filename).ToUpperInvariant() != ".SQT")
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
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }
        /// <summary>
        /// Opens only the first dropped file, through the main window.
        /// </summary>
        private void Page_Drop(object sender, DragEventArgs e)
        {
            LoggerUI.Instance.Add(ESystemLog.TabConfiguration2D, "Drop file");

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                if(dropFiles.Length == 0)
                {
                    return;
                }

                if (Application.Current.MainWindow is MainWindow mainWindow)
                {
                    mainWindow.OpenSqt(dropFiles[0]);
                }
            }
        }

        /// <summary>
        /// Any add, remove or clear of Levels while tooltips are being computed cancels the worker
        /// and asks for a restart, because the worker indexes Levels by row.
        /// </summary>
        private void Levels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if(m_fillTooltipWorker.IsBusy)
            {
                m_restartFillTooltipWorker = true;
                m_fillTooltipWorker.CancelAsync();
            }
        }

        /// <summary>
        /// True while either worker runs. The parent page uses it before closing or switching.
        /// </summary>
        public override bool ThreadIsBusy()
        {
            return (m_fillTooltipWorker.IsBusy || m_createStandardSeqWorker.IsBusy);
        }

        /// <summary>
        /// Stores the requested action and cancels the running workers. Each completion handler
        /// then calls EndThreadAction instead of finishing normally.
        /// </summary>
        public override void FinishAllThread(Page2D.ECancelThreadAction action)
        {
            if(!ThreadIsBusy())
            {
                return;
            }
            CancelThreadAction = action;

            if (m_fillTooltipWorker.IsBusy)
            {
                m_fillTooltipWorker.CancelAsync();
            }

            if(m_createStandardSeqWorker.IsBusy)
            {
                m_createStandardSeqWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Adds one template column per spacing coefficient. Column index col maps to A[col],
        /// ColorCircle[col] and ColorBackground[col], and the mouse handlers rely on DisplayIndex
        /// matching that index.
        /// </summary>
        private void InitGridLevels()
        {
            for(int col = 0; col < MaxCoefSpacing; col++)
            {
                DataGridTemplateColumn column = new DataGridTemplateColumn();

                StackPanel header = new StackPanel();
                header.Orientation = Orientation.Vertical;

                TextBlock coef = new TextBlock();
                // The header shows the 1-based multiple, for example "3 x a" for column 2, with
                // that column's selected-level count below it.
                coef.Text = (col + 1).ToString() + " x a";
                TextBlock nbLevel = new TextBlock();
                // The header sits outside the row data context, so the binding climbs to the
                // DataGrid and reads this page's NbLevel through its DataContext.
                nbLevel.SetBinding(TextBlock.TextProperty, new Binding("DataContext.NbLevel[" + col.ToString() + "]")
                {
                    RelativeSource = new RelativeSource()
                    {
                        Mode = RelativeSourceMode.FindAncestor,
                        AncestorType = typeof(DataGrid),
                    },
                    TargetNullValue = "",
                    FallbackValue = ""
                });

                header.Children.Add(coef);
                header.Children.Add(new Separator());
                header.Children.Add(nbLevel);

                column.Header = header;


                // Rows with RowType 0 get the tooltip computed for that cell.
                DataTrigger dataTriggerTooltipLevel = new DataTrigger()
                {
                    Binding = new Binding("RowType"),
                    Value = 0
                };

                dataTriggerTooltipLevel.Setters.Add(new Setter(
                    ToolTipProperty,
                    new Binding("Tooltip[" + col.ToString() + "]")));

                // Template of a selected cell: a 16-pixel circle at (2, 2) on a canvas whose
                // background binds to ColorBackground. Unselected cells keep the default template.
                FrameworkElementFactory canvasFactory = new FrameworkElementFactory(typeof(Canvas));
                canvasFactory.SetValue(Panel.BackgroundProperty, new Binding("ColorBackground[" + col.ToString() + "]"));

                FrameworkElementFactory ellipseFactory = new FrameworkElementFactory(typeof(System.Windows.Shapes.Ellipse));
                ellipseFactory.SetValue(System.Windows.Shapes.Ellipse.HeightProperty, (double)16);
                ellipseFactory.SetValue(System.Windows.Shapes.Ellipse.WidthProperty, (double)16);
                ellipseFactory.SetBinding(System.Windows.Shapes.Ellipse.FillProperty, new Binding("ColorCircle[" + col.ToString() + "]"));
                ellipseFactory.SetValue(Canvas.LeftProperty, (double)2);
                ellipseFactory.SetValue(Canvas.TopProperty, (double)2);
                canvasFactory.AppendChild(ellipseFactory);

                // The circle template applies only when the row is RowType 0 and A[col] is true.
                // Changing A therefore switches the cell's look through bindings alone.
                MultiDataTrigger dataTriggerSelectedLevel = new MultiDataTrigger();
                dataTriggerSelectedLevel.Conditions.Add(new Condition(new Binding("RowType"), 0));
                dataTriggerSelectedLevel.Conditions.Add(new Condition(new Binding("A[" + col.ToString() + "]"), true));
                dataTriggerSelectedLevel.Setters.Add(new Setter(
                    Control.TemplateProperty,
                    new ControlTemplate()
                    {
                        VisualTree = canvasFactory
                    }));

                Style itemContainerStyle = new Style();
                itemContainerStyle.TargetType = typeof(DataGridCell);
                itemContainerStyle.Triggers.Add(dataTriggerTooltipLevel);
                itemContainerStyle.Triggers.Add(dataTriggerSelectedLevel);

                column.CellStyle = itemContainerStyle;

                DataGridLevels.Columns.Add(column);
            }
        }

        /// <summary>
        /// Fills every control from the device, or from defaults when there is none. Several steps
        /// must run in this order because setters depend on each other.
        /// </summary>
        public void Init()
        {
            bool hasDevice = PageParent is not null && PageParent.m_device is not null;

            IsVisiblePanelAcquisitionOption = Visibility.Collapsed;
            IsVisiblePanelStartAcqConfig = Visibility.Collapsed;
            OnPropertyChanged("IsVisiblePanelAcquisitionOption");
            OnPropertyChanged("IsVisiblePanelStartAcqConfig");
            OnPropertyChanged("StrOpeningAcqParams");
            OnPropertyChanged("StrOpeningAcqOption");

            // Allowed injection time range, in milliseconds.
            MinInjectionTime = 50;
            MaxInjectionTime = 64000;

            m_noise_rejection.Clear();
            m_noise_rejection.Add(Properties.Resources.StandardLowpass10Hz);
            m_noise_rejection.Add(Properties.Resources.Lowpass40Hz);
            m_noise_rejection.Add(Properties.Resources.Lowpass256Hz);
            m_noise_rejection.Add(Properties.Resources.OffLowpass512Hz);
            ComboboxNoiseRejection.ItemsSource = m_noise_rejection;

            // NECESSARY_DATA is never offered, so it cannot be selected through FullWaveData.
            m_fullwave_data.Clear();
            foreach(EFullWaveDataCLI e in Enum.GetValues(typeof(EFullWaveDataCLI)))
            {
                if(e == EFullWaveDataCLI.NECESSARY_DATA)
                {
                    continue;
                }
                m_fullwave_data.Add(ExtensionFullWaveData.ToString(e));
            }
            ComboboxFullwaveData.ItemsSource = m_fullwave_data;
            
            // The list must be filled before ElArray is set, because the setter ignores arrays
            // that are not listed.
            FillElArrayCombobox();
            ComboboxElArray.ItemsSource = m_el_array;
            ComboboxElArray.DisplayMemberPath = "Value";
            ComboboxElArray.SelectedValuePath = "Key";
            // Selecting the array runs ComboboxElArray_SelectionChanged. That handler may
            // auto-fill the grid, consumes PageParent.OpeningFile and starts the tooltip worker.
            ElArray = GetDefaultElArray();

            // Binds rows to Levels. They are filled right below.
            DataGridLevels.ItemsSource = Levels;

            // UpdateLevelGridUI before because of preset mode
            UpdateLevelGridUI();

            // Without a device these fall back to a resistivity-style setup: average regulation,
            // no Vab control, standard filter, 50 Hz notch, 2000 ms.
            TxParaControl.InputSignalLevel = hasDevice ? PageParent.m_device.InputSignalLevel : EInputSignalLevel.RhoLevel;
            TxParaControl.VabV = hasDevice ? PageParent.m_device.VabRequest : EVabV.NO_CONTROL;
            NoiseRejection = hasDevice ? PageParent.m_device.NoiseRejection : ENoiseRejectionCLI.Standard;
            Notch = hasDevice ? PageParent.m_device.Notch : ENotch.Reject50Hz;
            // The fallback reads PageParent.IsSyscal, so a parent page is required even when it
            // has no device.
            TypeOfFullwaveStart = hasDevice ? PageParent.m_device.TypeOfFullwaveStart : (PageParent.IsSyscal ? ETypeOfFullwaveStart.QRHO_INLIMIT:ETypeOfFullwaveStart.GMAX_POINT);
            TxParaControl.TypeReg = hasDevice ? PageParent.m_device.TypeReg : ETypeReg.AVG;
            // TimeMs is set before IpTiming. The IP branch below then replaces the window and
            // delays computed by both setters with the device's stored values.
            TimeMs = hasDevice ? PageParent.m_device.TimeMs : 2000;
            FullWaveData = hasDevice ? PageParent.m_device.FullwaveData : EFullWaveDataCLI.NotRecorded;
            // Device IP settings are copied last so they override what the TimeMs and IpTiming
            // setters computed.
            if(hasDevice && PageParent.m_device.IpTiming is not null)
            {
                IpTiming = PageParent.m_device.IpTiming.IpMode;
                MDelay = PageParent.m_device.IpTiming.MDelay;
                VDelay = PageParent.m_device.IpTiming.VDelay;
                IpWindowTm = PageParent.m_device.IpTiming.IpWindows;
            }else
            {
                IpTiming = EIpTiming.NONE;
                MDelay = 0;
                VDelay = 0;
            }
            // Device values at or below TxParaControl.MinVabMax are replaced by 800.
            if (hasDevice && PageParent.m_device.VabMax > TxParaControl.MinVabMax)
            {
                TxParaControl.VabMax = PageParent.m_device.VabMax;
            }
            else
            {
                TxParaControl.VabMax = 800;
            }
            TxParaControl.Iab = hasDevice ? PageParent.m_device.Iab : 1000;
            // With no device both stack counts default to 1.
            NbStackMax = hasDevice ? PageParent.m_device.StackMax : 1;
            NbStackMin = hasDevice ? PageParent.m_device.StackMin : 1;
            IsGps = hasDevice ? PageParent.m_device.GpsStamped : false;
            IsAllowMultiChannelOptimization = hasDevice ? PageParent.m_device.AllowOptimization : true;
            IsAllowGapfiller = hasDevice ? PageParent.m_device.AllowGapfiller : true;
            IsDelPolarEffect = hasDevice ? PageParent.m_device.DeletePolarizationEffect : false;
            IsReverseQuadripole = hasDevice ? PageParent.m_device.SwapABMN : false;
            // Set after FullWaveData and ElArray, so the clamp in the NbChannels setter uses the
            // final values.
            NbChannels = hasDevice ? PageParent.m_device.NbChannelOpti : 20;

            Xa = hasDevice ? PageParent.m_device.InfA.X : 0;
            Ya = hasDevice ? PageParent.m_device.InfA.Y : 0;
            Xb = hasDevice ? PageParent.m_device.InfB.X : 0;
            Yb = hasDevice ? PageParent.m_device.InfB.Y : 0;
            Xn = hasDevice ? PageParent.m_device.InfN.X : 0;
            Yn = hasDevice ? PageParent.m_device.InfN.Y : 0;

            // Restores the device's error limit, which the TypeOfFullwaveStart setter overwrote,
            // choosing QRho or QMpp by start type.
            if (hasDevice)
            {
                switch (TypeOfFullwaveStart)
                {
                    case ETypeOfFullwaveStart.GMAX_POINT:
                    case ETypeOfFullwaveStart.QRHO_INLIMIT:
                        MaxErrorRequested = PageParent.m_device.QRho;
                        break;
                    case ETypeOfFullwaveStart.QMAX_POINT:
                    case ETypeOfFullwaveStart.MPP:
                        MaxErrorRequested = PageParent.m_device.QMpp;
                        break;
                }
            }

            OnPropertyChanged("IsVisibleWarningMessageConfigNotLoadedBecauseTxt");

            // Restores the flag from the previous build and shows or hides the warning to match.
            MaxQuadripoleReached = hasDevice ? PageParent.m_device.MaxQuadReached : false;
            OnPropertyChanged("VisibilityMaxQuadReached");
        }

        /// <summary>
        /// Rebuilds the array list for the grid type. Borehole grids get only
        /// SCHLUMBERGER_RECIPROCAL and WENNER, in that order. Surface grids get every array except
        /// NONE and WENNER. Any other type, or no device, gets every array except NONE. Returns
        /// true when the list changed.
        /// </summary>
        public bool FillElArrayCombobox()
        {
            List<KeyValuePair<EElArray, string>> temp = new List<KeyValuePair<EElArray, string>>();
            bool hasDevice = PageParent is not null && PageParent.m_device is not null;

            if (hasDevice && PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole)
            {
                temp.Add(new KeyValuePair<EElArray, string>(EElArray.SCHLUMBERGER_RECIPROCAL, ExtensionElArray.ToString(EElArray.SCHLUMBERGER_RECIPROCAL)));
                temp.Add(new KeyValuePair<EElArray, string>(EElArray.WENNER, ExtensionElArray.ToString(EElArray.WENNER)));
            }
            else
            {
                foreach (EElArray e in Enum.GetValues(typeof(EElArray)))
                {
                    if (e == EElArray.NONE)
                    {
                        continue;
                    }

                    if (hasDevice && PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Surface && e == EElArray.WENNER)
                    {
                        continue;
                    }

                    temp.Add(new KeyValuePair<EElArray, string>(e, ExtensionElArray.ToString(e)));
                }
            }

            // Compares key and label in order. An identical list is left untouched, so the
            // combobox keeps its current selection.
            bool isDifferent = true;
            if (temp.Count == m_el_array.Count)
            {
                isDifferent = false;
                for (int i = 0; i < m_el_array.Count; i++)
                {
                    if (m_el_array[i].Key != temp[i].Key || m_el_array[i].Value != temp[i].Value)
                    {
                        isDifferent = true;
                        break;
                    }
                }
            }
            // Clearing the collection drops the current selection. The caller has to reselect, for
            // example through GetDefaultElArray.
            if (isDifferent)
            {
                m_el_array.Clear();
                foreach (var t in temp)
                {
                    m_el_array.Add(t);
                }
            }

            return isDifferent;
        }

        /// <summary>
        /// Prefers the device's stored array when it is listed, then WENNER_ALPHA, then the first
        /// listed array, then NONE.
        /// </summary>
        public EElArray GetDefaultElArray()
        {
            if (PageParent is not null && PageParent.m_device is not null && m_el_array.Any(x => x.Key == PageParent.m_device.ElArray))
            {
                return PageParent.m_device.ElArray;
            }
            else if (m_el_array.Any(x => x.Key == EElArray.WENNER_ALPHA))
            {
                return EElArray.WENNER_ALPHA;
            }
            else if(m_el_array.Count > 0)
            {
                return m_el_array.First().Key;
            }
            return EElArray.NONE;
        }

        /// <summary>
        /// Rebuilds every row from the device's level grid. Each Levels.Clear or Add passes through
        /// Levels_CollectionChanged and may restart the tooltip worker.
        /// </summary>
        private void UpdateLevelGridUI()
        {
            bool hasDevice = PageParent is not null && PageParent.m_device is not null;

            Levels.Clear();

            Dictionary<int, List<int>> dictLevel;
            if(hasDevice)
            {
                dictLevel = PageParent.m_device.LevelGrid.Grid;
            }
            else
            {
                dictLevel = new Dictionary<int, List<int>>();
            }

            // Row l is stored with Level l + 1. ContainLevel(l) decides whether the row's
            // selection comes from the device dictionary or starts empty.
            for (int l = 0; l < MaxLevelBySpacing; l++)
            {
                if (dictLevel != null && hasDevice && PageParent.m_device.LevelGrid.ContainLevel(l))
                {
                    Levels.Add(new ItemLevelGrid(MaxCoefSpacing, dictLevel, l + 1) { RowType = 0 });
                }
                else
                {
                    Levels.Add(new ItemLevelGrid(MaxCoefSpacing, l + 1) { RowType = 0 });
                }
            }

            // Refreshes the NbLevel counts and the create button after the rebuild.
            UpdateNbLevel();

        }

        /// <summary>
        /// Locks or unlocks navigation to the other tabs and the main menus around a sequence
        /// build. True restores access.
        /// </summary>
        private void UpdateEnabledCreateSequence(bool enabled)
        {
            EnabledButtonsCreateStandardSeq = enabled;

            if (PageParent is not null)
            {
                PageParent.CanAccessCreation = enabled;
                PageParent.CanAccessViewGraph = enabled;
                PageParent.CanAccessViewRollAlong = enabled;
                PageParent.CanAccessViewSheet = enabled;
                PageParent.CanAccessExplorer = enabled;
            }

            ((MainWindow)Application.Current.MainWindow).EnabledMenuFile = enabled;
            ((MainWindow)Application.Current.MainWindow).EnabledMenuNavigation = enabled;
        }

        /// <summary>
        /// When no shutdown is pending, it hides the progress ring and then performs the deferred
        /// work in this order: auto-fill, tooltip restart, sequence build.
        /// </summary>
        private void fillTooltipWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A pending page action takes priority. The deferred flags are not consumed in that
            // case.
            if (CancelThreadAction != null && CancelThreadAction != Page2D.ECancelThreadAction.None)
            {
                try
                {
                    EndThreadAction();
                }
                catch (Exception ex)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Error end thread action : " + ex.Message, SeverityLogger.Error);
                }
                return;
            }

            VisibilityProgressFillLevelGrid = Visibility.Hidden;
            IsActiveProgressRing = false;

            // Auto-fill requested while the worker was busy. It uses the same axis rule as
            // AutoFillGrid: Z size and spacing for boreholes, X otherwise. The rebuild then
            // triggers a restart through the collection events.
            if (m_autoFillGrid)
            {
                m_autoFillGrid = false;

                if (PageParent.m_device is not null)
                {
                    int sizeGrid = PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? PageParent.m_device.Grid.SizeZ : PageParent.m_device.Grid.SizeX;
                    float spacing = PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? PageParent.m_device.Grid.SpacingZ : PageParent.m_device.Grid.SpacingX;

                    PageParent.m_device.FillGridLevels(ElArray, sizeGrid, (double)spacing, PageParent.m_device.Grid.TypeOfMeasurement, PageParent.m_device.TypeOfFullwaveStart, (double)DepthMaxExpected, (double)EstimatedRho);
                    UpdateLevelGridUI();
                }
            }

            // Restart after Levels changed or the array changed mid-run. The array is passed as an
            // int and cast back in DoWork.
            if(m_restartFillTooltipWorker)
            {
                m_restartFillTooltipWorker = false;
                m_fillTooltipWorker.RunWorkerAsync((int)ElArray);
            }

            // Deferred sequence build. The tooltip worker is started again only if the restart
            // above has not already started it.
            if(m_createStdSequence)
            {
                m_createStdSequence = false;
                CreateStdSequence();
                if (!m_fillTooltipWorker.IsBusy)
                {
                    m_fillTooltipWorker.RunWorkerAsync((int)ElArray);
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread. For each row and column it asks the device for the maximum
        /// investigation depth and reports a tooltip string with its row and column.
        /// </summary>
        private void fillTooltipWorker_DoWork(object? sender, DoWorkEventArgs e)
        {
            // With no argument the worker finishes without producing any tooltips.
            if(e.Argument is null)
            {
                return;
            }

            EElArray elArray = (EElArray)e.Argument;

            // Cancellation is checked per row, per cell and after each tooltip, so that a pending
            // restart takes effect quickly.
            for (int l = 0; l < Levels.Count; l++)
            {
                if (m_fillTooltipWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // Failures are swallowed at cell and row level, so one failing lookup leaves only
                // that tooltip empty.
                try
                {

                    for (int col = 0; col < Levels[l].A.Count(); col++)
                    {
                        if (m_fillTooltipWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        try
                        {
                            string tooltip = "";

                            double electrodePoint = 0;

                            // Levels can be cleared on the UI thread while this runs, so the row
                            // count is re-checked before each use of Levels[l]. A shrunken
                            // collection ends the run.
                            if (l >= Levels.Count)
                            {
                                return;
                            }

                            // Level - 1 is the 0-based level index, which equals the row index.
                            // MaxIndexX of 0 or less means the position is not available.
                            int MaxIndexX = PageParent.m_device.LevelGrid.GetMaxIndex(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeX, PageParent.m_device.Grid.TypeOfMeasurement, true);

                            if (l >= Levels.Count)
                            {
                                return;
                            }

                            if (MaxIndexX > 0)
                            {
                                electrodePoint = PageParent.m_device.LevelGrid.ReportPointX(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeX, (double)PageParent.m_device.Grid.SpacingX, PageParent.m_device.Grid.TypeOfMeasurement);
                            }


                            // The X depth is always listed. The Z depth is added for Borehole
                            // grids and the Y depth for E2DPLUS grids.
                            tooltip = Properties.Resources.MaxInvestigationDepth + " :\n";
                            tooltip += Properties.Resources.OnX + " : ";
                            if (MaxIndexX > 0)
                            {
                                tooltip += electrodePoint.ToString("F2");
                            }
                            else
                            {
                                tooltip += Properties.Resources.NotAvailable;
                            }

                            if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole)
                            {

                                if (l >= Levels.Count)
                                {
                                    return;
                                }
                                int MaxIndexZ = PageParent.m_device.LevelGrid.GetMaxIndex(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeZ, PageParent.m_device.Grid.TypeOfMeasurement, false);

                                double ElectrodePointZ = 0;
                                if (l >= Levels.Count)
                                {
                                    return;
                                }
                                if (MaxIndexZ > 0)
                                {
                                    ElectrodePointZ = PageParent.m_device.LevelGrid.ReportPointYZ(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeZ, (double)PageParent.m_device.Grid.SpacingZ, PageParent.m_device.Grid.TypeOfMeasurement);
                                }

                                tooltip += "\n" + Properties.Resources.MaxInvestigationDepth + " :\n";
                                tooltip += Properties.Resources.OnZ + " : ";
                                if (MaxIndexZ > 0)
                                {
                                    tooltip += ElectrodePointZ.ToString("F2");
                                }
                                else
                                {
                                    tooltip += Properties.Resources.NotAvailable;
                                }
                            }


                            if (PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.E2DPLUS)
                            {
                                if (l >= Levels.Count)
                                {
                                    return;
                                }
                                int MaxIndexY = PageParent.m_device.LevelGrid.GetMaxIndex(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeY, PageParent.m_device.Grid.TypeOfMeasurement, false);

                                double ElectrodePointY = 0;
                                if (l >= Levels.Count)
                                {
                                    return;
                                }
                                if (MaxIndexY > 0)
                                {
                                    ElectrodePointY = PageParent.m_device.LevelGrid.ReportPointYZ(col, Levels[l].Level - 1, elArray, PageParent.m_device.Grid.SizeY, (double)PageParent.m_device.Grid.SpacingY, PageParent.m_device.Grid.TypeOfMeasurement);
                                }

                                tooltip += "\n" + Properties.Resources.MaxInvestigationDepth + " :\n";
                                tooltip += Properties.Resources.OnY + " : ";
                                if (MaxIndexY > 0)
                                {
                                    tooltip += ElectrodePointY.ToString("F2");
                                }
                                else
                                {
                                    tooltip += Properties.Resources.NotAvailable;
                                }
                            }

                            if (m_fillTooltipWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Percentage of rows processed. For example, row 3 of 10 gives 30. The
                            // tuple (tooltip, row, column) is applied on the UI thread by
                            // ProgressChanged.
                            int avancement = 0;
                            if (Levels.Count > 0)
                            {
                                avancement = Convert.ToInt32((((double)l) / Levels.Count) * 100);
                            }
                            (sender as BackgroundWorker).ReportProgress(avancement, Tuple.Create(tooltip, l, col));
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It stores one tooltip and notifies "Tooltip" so the bound cell
        /// tooltip refreshes.
        /// </summary>
        private void fillTooltipWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is not null)
            {
                var userState = e.UserState as Tuple<string, int, int>;
                if (userState != null)
                {
                    // Writing an element does not raise change events on its own, hence the
                    // explicit notification on the next line.
                    Levels[userState.Item2].Tooltip[userState.Item3] = userState.Item1;
                    Levels[userState.Item2].OnPropertyChanged("Tooltip");
                }
            }
        }

        /// <summary>
        /// Worker thread: computes the sequence on the device, then fills the shared graph points.
        /// Cancellation is read from the progress object after each step.
        /// </summary>
        private void createStandardSeqWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool MaxQuadReached = false;
            if (PageParent is not null)
            {
                PageParent.m_device.ComputeArray(ref MaxQuadReached, m_createStandardSeqWorker.m_progress, HighResolution);
            }
            
            // The quadripole-limit flag is stored here. The completion handler copies it back to
            // the device.
            MaxQuadripoleReached = MaxQuadReached;
            e.Cancel = m_createStandardSeqWorker.m_progress.Cancel;

            // A cancelled or parent-less run skips the graph fill, so the graph keeps its previous
            // data until the next draw.
            if(PageParent is null || e.Cancel)
            {
                return;
            }

            // Recalculate full graph
            m_graphNeedUpdate = false;
            
            // Fills GraphData from the newly computed quadripoles and electrodes. The subsequent
            // DrawGraph redraws from this data.
            GraphData.Instance.FillPoints(PageParent.m_device.Quadripoles, PageParent.m_device.Grid.ListElectrodes, PageParent.m_device.Grid.TypeOfMeasurement, m_createStandardSeqWorker);

            e.Cancel = m_createStandardSeqWorker.m_progress.Cancel;
        }
        private bool m_restartCreateStdSequence = false;
        /// <summary>
        /// Ends a build on the UI thread. It handles a pending page action, cancellation or error,
        /// then a restart request, and otherwise publishes the results and shows the summary
        /// dialog.
        /// </summary>
        private void createStandardSeqWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the page is shutting down, only EndThreadAction runs, and the UI stays locked.
            if (CancelThreadAction != Page2D.ECancelThreadAction.None)
            {
                EndThreadAction();
                return;
            }

            if (e.Error != null)
            {
                LoggerUI.Instance.Add(ESystemLog.TabConfiguration2D, "Error compute sequence : " + e.Error.Message, SeverityLogger.Error);
            }
            // An error counts as a cancellation: every view is flagged for an update and the
            // result dialog is skipped.
            bool cancelled = e.Cancelled || e.Error != null;

            if (cancelled)
            {
                m_restartCreateStdSequence = false;
                m_graphNeedUpdate = true;

                if (PageParent is not null)
                {
                    PageParent.NeedUpdateGraph = true;
                    PageParent.NeedUpdateGraphRollAlong = true;
                    PageParent.NeedUpdateViewSheet = true;
                }
            }

            // A build requested while this one ran starts now. The UI stays locked and the
            // progress bar stays up.
            if (m_restartCreateStdSequence)
            {
                m_restartCreateStdSequence = false;
                CreateStdSequence();
                return;
            }

            VisibilityProgressBarCreateStandardSeq = Visibility.Collapsed;

            UpdateEnabledCreateSequence(true);

            PageParent.m_device.MaxQuadReached = MaxQuadripoleReached;
            OnPropertyChanged("VisibilityMaxQuadReached");

            PageParent.UpdateGUI();

            // Adopts the channel count that the device ended up with. It still passes through the
            // NbChannels setter's limit.
            NbChannels = PageParent.m_device.MaxNbChannel;
            OnPropertyChanged("NbChannels");

            // The sheet, graph and roll-along views stay reachable only after a successful build.
            PageParent.CanAccessViewSheet = !cancelled;
            PageParent.CanAccessViewGraph = !cancelled;
            PageParent.CanAccessViewRollAlong = !cancelled;
            PageParent.OnPropertyChanged("CanAccessViewSheet");
            PageParent.OnPropertyChanged("CanAccessViewGraph");
            PageParent.OnPropertyChanged("CanAccessViewRollAlong");

            // Once the sequence has been recomputed, the TXT-origin warning no longer applies.
            PageParent.m_device.OriginFile = EOriginFile.UNKNOWN;
            OnPropertyChanged("IsVisibleWarningMessageConfigNotLoadedBecauseTxt");

            if (!cancelled)
            {
                DrawGraph();
            }

            ((MainWindow)Application.Current.MainWindow).IsFileSaved = false;
            // The dialog compares the counts and estimated times before and after optimisation. A
            // time that cannot be converted to a TimeSpan is shown as zero and logged.
            if (!cancelled)
            {
                ComputedResultWindow computedResultWindow = new ComputedResultWindow();

                computedResultWindow.NbQuadripoleOriginal = PageParent.m_device.NbQuadripoleWithoutOpti;
                computedResultWindow.NbInjectionOriginal = PageParent.m_device.NbInjectionWithoutOpti;
                computedResultWindow.NbChannelUsedOriginal = PageParent.m_device.NbChannelUsedWithoutOpti;
                
                try
                {
                    computedResultWindow.NbEstimatedAcqTimeOriginal = (TimeSpan)Convert.ChangeType(PageParent.m_device.EstimatedAcqTimeWithoutOpti, typeof(TimeSpan));
                }
                catch (Exception ex)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabConfiguration2D, ex.Message + " (Estimated Acquisition Time original)", SeverityLogger.Error);
                    computedResultWindow.NbEstimatedAcqTimeOriginal = new TimeSpan();
                }

                computedResultWindow.NbQuadripoleOpti = PageParent.m_device.NbQuadripole;
                computedResultWindow.NbInjectionOpti = PageParent.m_device.NbInjection;
                computedResultWindow.NbChannelUsedOpti = PageParent.m_device.NbChannelUsed;
                
                try
                {
                    computedResultWindow.NbEstimatedAcqTimeOpti = (TimeSpan)Convert.ChangeType(PageParent.m_device.EstimatedAcquisitionTime, typeof(TimeSpan));
                }
                catch (Exception ex)
                {
                    LoggerUI.Instance.Add(ESystemLog.TabConfiguration2D, ex.Message + " (Estimated Acquisition Time optimized)", SeverityLogger.Error);
                    computedResultWindow.NbEstimatedAcqTimeOpti = new TimeSpan();
                }

                computedResultWindow.Owner = Application.Current.MainWindow;
                computedResultWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                computedResultWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Re-evaluates the visibility properties that depend on the device type after the parent
        /// switches it.
        /// </summary>
        public void ChangeSyscalElrec()
        {
            OnPropertyChanged("IsVisibleIab");
            OnPropertyChanged("IsVisibleVabV");
            OnPropertyChanged("IsVisibleTypeReg");
            OnPropertyChanged("IsVisibleVabMaxV");
            OnPropertyChanged("IsVisibleInputSignalLvl");
            OnPropertyChanged("IsVisiblePanelDefaultConfig");
        }

        /// <summary>
        /// Pushes the whole tab state into the device: the configuration, the selected levels, the
        /// array, the options, the remote electrodes and the channel count.
        /// </summary>
        public void UpdateSequence()
        {
            if (PageParent is null || PageParent.m_device is null)
            {
                return;
            }

            UpdateConfig();
            UpdateLevelGrid();
            PageParent.m_device.ElArray = ElArray;
            
            PageParent.m_device.AllowOptimization = IsAllowMultiChannelOptimization;
            PageParent.m_device.AllowGapfiller = IsAllowGapfiller;
            PageParent.m_device.DeletePolarizationEffect = IsDelPolarEffect;
            PageParent.m_device.SwapABMN = IsReverseQuadripole;
            // Remote A uses the A coordinates when the A panel is visible, otherwise the B
            // coordinates. Remote B uses the B coordinates when its panel is visible, otherwise
            // the A coordinates. With only the B panel visible, A and B therefore both receive
            // (Xb, Yb).
            if (IsVisibleCaPanel == Visibility.Visible)
            {
                PageParent.m_device.InfA = new ElectrodeCLI(0, Xa, Ya, 0);
            }
            else if (IsVisibleCbPanel == Visibility.Visible)
            {
                PageParent.m_device.InfA = new ElectrodeCLI(0, Xb, Yb, 0);
            }

            if (IsVisibleCbPanel == Visibility.Visible)
            {
                PageParent.m_device.InfB = new ElectrodeCLI(0, Xb, Yb, 0);
            }
            else if (IsVisibleCaPanel == Visibility.Visible)
            {
                PageParent.m_device.InfB = new ElectrodeCLI(0, Xa, Ya, 0);
            }

            // Remote M and N share the N coordinates, or both get
            // GridCLI.ElectrodeInfiniDefaultValue when the N panel is hidden.
            if (IsVisiblePnPanel == Visibility.Visible)
            {
                PageParent.m_device.InfN = new ElectrodeCLI(0, Xn, Yn, 0);
                PageParent.m_device.InfM = new ElectrodeCLI(0, Xn, Yn, 0);
            }
            else
            {
                PageParent.m_device.InfN = new ElectrodeCLI(0, GridCLI.ElectrodeInfiniDefaultValue, GridCLI.ElectrodeInfiniDefaultValue, 0);
                PageParent.m_device.InfM = new ElectrodeCLI(0, GridCLI.ElectrodeInfiniDefaultValue, GridCLI.ElectrodeInfiniDefaultValue, 0);
            }

            // With neither current-electrode panel visible, both A and B are reset to the default
            // remote value, overriding the branches above.
            if(IsVisibleCaPanel != Visibility.Visible && IsVisibleCbPanel != Visibility.Visible)
            {
                PageParent.m_device.InfA = new ElectrodeCLI(0, GridCLI.ElectrodeInfiniDefaultValue, GridCLI.ElectrodeInfiniDefaultValue, 0);
                PageParent.m_device.InfB = new ElectrodeCLI(0, GridCLI.ElectrodeInfiniDefaultValue, GridCLI.ElectrodeInfiniDefaultValue, 0);
            }

            // Written last. NbChannels has already been limited by its setter.
            PageParent.m_device.MaxNbChannel = NbChannels;
        }

        /// <summary>
        /// Copies acquisition parameters into the device, including a freshly built IpTimingCLI
        /// from the current window and delays.
        /// </summary>
        public void UpdateConfig()
        {
            if (PageParent is null || PageParent.m_device is null)
            {
                return;
            }

            PageParent.m_device.StackMin = NbStackMin;
            PageParent.m_device.StackMax = NbStackMax;
            // A null time is stored as 0.
            PageParent.m_device.TimeMs = TimeMs.GetValueOrDefault();

            IpTimingCLI ipTiming = new IpTimingCLI();
            ipTiming.IpMode = IpTiming;
            ipTiming.MDelay = MDelay;
            ipTiming.VDelay = VDelay;
            ipTiming.IpWindows = IpWindowTm;
            PageParent.m_device.IpTiming = ipTiming;

            PageParent.m_device.TypeOfFullwaveStart = TypeOfFullwaveStart;

            PageParent.m_device.Iab = TxParaControl.Iab;
            PageParent.m_device.TypeReg = TxParaControl.TypeReg;
            PageParent.m_device.VabRequest = TxParaControl.VabV;
            PageParent.m_device.InputSignalLevel = TxParaControl.InputSignalLevel;
            PageParent.m_device.VabMax = TxParaControl.VabMax;

            PageParent.m_device.NoiseRejection = NoiseRejection;
            PageParent.m_device.Notch = Notch;
            PageParent.m_device.FullwaveData = FullWaveData;
            PageParent.m_device.GpsStamped = IsGps;
            // Only one of QRho and QMpp carries MaxErrorRequested; the other is zeroed. Which one
            // depends on the start type, as in Init.
            switch (TypeOfFullwaveStart)
            {
                case ETypeOfFullwaveStart.GMAX_POINT:
                case ETypeOfFullwaveStart.QRHO_INLIMIT:
                    PageParent.m_device.QRho = MaxErrorRequested;
                    PageParent.m_device.QMpp = 0;
                    break;
                case ETypeOfFullwaveStart.QMAX_POINT:
                case ETypeOfFullwaveStart.MPP:
                    PageParent.m_device.QRho = 0;
                    PageParent.m_device.QMpp = MaxErrorRequested;
                    break;
            }
        }

        /// <summary>
        /// Replaces the device's level set with the grid: every true A[col] in row r becomes
        /// AddLevel(col, r), with r being 0-based.
        /// </summary>
        public void UpdateLevelGrid()
        {
            if (PageParent is null || PageParent.m_device is null)
            {
                return;
            }

            PageParent.m_device.RemoveAllLevels();

            for (int level = 0; level < Levels.Count; level++)
            {
                for (int col = 0; col < Levels[level].A.Count(); col++)
                {
                    if (Levels[level].A[col])
                    {
                        PageParent.m_device.AddLevel(col, level);
                    }
                }
            }
        }

        /// <summary>
        /// Text-input filter. It returns true, meaning block the input, when the typed text is not
        /// a float, or when the resulting text fails to parse or exceeds maxValue.
        /// </summary>
        private bool previewTextInput(TextBox textBox, double maxValue, String text)
        {
            bool disallow = false;

            if (!String.IsNullOrWhiteSpace(text) && !String.IsNullOrWhiteSpace(textBox.Text))
            {
                // Rebuilds the text as it would look after the keystroke: the selection is removed
                // and the new text inserted at the caret. With an empty box only the IsFloat check
                // on the typed text applies.
                string textUpdate = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.CaretIndex, text);
                if(Double.TryParse(textUpdate, out double res))
                {
                    if (res > maxValue)
                    {
                        disallow = true;
                    }
                    else
                    {
                        disallow = false;
                    }
                }
                else
                {
                    disallow = true;
                }
            }

            return (!Utils.Utils.IsFloat(text, true)) || disallow;
        }

        /// <summary>
        /// Overload with a lower bound, used by the channel-count box. It builds the prospective
        /// text the same way, and blocks input that does not parse or that IsFloat rejects.
        /// </summary>
        private bool previewTextInput(TextBox textBox, double minValue, double maxValue, String text)
        {
            bool disallow = false;

            if (!String.IsNullOrWhiteSpace(text) && !String.IsNullOrWhiteSpace(textBox.Text))
            {
                string textUpdate = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.CaretIndex, text);

                if (Double.TryParse(textUpdate, out double res))
                {
                    if (res <= maxValue)
                    {
                        disallow = false;
                    }
                    else if (res >= minValue)
                    {
                        disallow = false;
                    }
                    else
                    {
                        disallow = true;
                    }
                }
                else
                {
                    disallow = true;
                }
            }

            return (!Utils.Utils.IsFloat(text, true)) || disallow;
        }

        // Set Electre Terra configuration to measurement under resistivity.
        private void SetResistivityParameter()
        {
            // m_preset_mode suppresses UncheckedPresetButton in every setter below. It is reset at
            // the end.
            m_preset_mode = true;
            // The start type is set first because its setter resets MaxErrorRequested.
            // MaxErrorRequested = 2 must come after it, or IsPresetResistivityParameter would no
            // longer match.
            TypeOfFullwaveStart = CLI.ETypeOfFullwaveStart.QRHO_INLIMIT;
            NbStackMin = 3;
            NbStackMax = 6;
            MaxErrorRequested = 2;
            TxParaControl.TypeReg = ETypeReg.AVG;
            TxParaControl.InputSignalLevel = EInputSignalLevel.RhoLevel;
            TxParaControl.VabMax = 800;
            TimeMs = 250;
            IpTiming = EIpTiming.NONE;
            // If a setter above throws, this line is skipped and m_preset_mode stays true. The
            // caller catches the exception and shows it.
            m_preset_mode = false;
        }

        // Set Electre Terra configuration to measurement under standard Ip (Syscal).
        private void SetStandardIpParameter()
        {
            // Same order and guard as the resistivity preset, using MPP, 4–16 stacks and 2000 ms
            // with average regulation.
            m_preset_mode = true;
            TypeOfFullwaveStart = CLI.ETypeOfFullwaveStart.MPP;
            NbStackMin = 4;
            NbStackMax = 16;
            MaxErrorRequested = 2;
            TxParaControl.TypeReg = ETypeReg.AVG;
            TxParaControl.InputSignalLevel = EInputSignalLevel.IpLevel;
            TxParaControl.VabMax = 800;
            TimeMs = 2000;
            IpTiming = EIpTiming.NONE;
            m_preset_mode = false;
        }

        // Set Electre Terra configuration to measurement under time Ip (Elrec).
        private void SetOnTimeIpParameter()
        {
            // Same as the standard IP preset, except for QRHO_INLIMIT start and ON_TIME
            // regulation.
            m_preset_mode = true;
            TypeOfFullwaveStart = CLI.ETypeOfFullwaveStart.QRHO_INLIMIT;
            NbStackMin = 4;
            NbStackMax = 16;
            MaxErrorRequested = 2;
            TxParaControl.TypeReg = ETypeReg.ON_TIME;
            TxParaControl.InputSignalLevel = EInputSignalLevel.IpLevel;
            TxParaControl.VabMax = 800;
            TimeMs = 2000;
            IpTiming = EIpTiming.NONE;
            m_preset_mode = false;
        }

        // Set Electre Terra configuration to measurement under fast time Ip (Elrec).
        private void SetFastIpParameter()
        {
            m_preset_mode = true;
            TypeOfFullwaveStart = CLI.ETypeOfFullwaveStart.QRHO_INLIMIT;
            NbStackMin = 4;
            NbStackMax = 16;
            MaxErrorRequested = 2;
            TxParaControl.TypeReg = ETypeReg.ON_TIME;
            TxParaControl.InputSignalLevel = EInputSignalLevel.IpLevel;
            TxParaControl.VabMax = 800;
            // 500 ms is the only difference from the on-time IP preset.
            TimeMs = 500;
            IpTiming = EIpTiming.NONE;
            m_preset_mode = false;
        }

        /// <summary>
        /// NbLevel is computed, so the headers and the create button are refreshed by hand after
        /// any grid edit.
        /// </summary>
        private void UpdateNbLevel()
        {
            OnPropertyChanged("NbLevel");
            OnPropertyChanged("EnabledButtonsCreateStandardSeq");
            OnPropertyChanged("EnabledButtonCreateStandardSeq");
        }

        /// <summary>
        /// Lets the device choose levels for the current array and profile, then rebuilds the rows.
        /// While tooltips are being computed, the fill is deferred to the worker's completion
        /// handler.
        /// </summary>
        public void AutoFillGrid()
        {
            if(PageParent is null)
            {
                return;
            }

            if (m_fillTooltipWorker.IsBusy)
            {
                m_autoFillGrid = true;
                m_fillTooltipWorker.CancelAsync();
                return;
            }

            // Borehole grids use the Z size and spacing, all other grids the X ones. The start
            // type passed is the device's, not this page's.
            int sizeGrid = PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? PageParent.m_device.Grid.SizeZ : PageParent.m_device.Grid.SizeX;
            float spacing = PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? PageParent.m_device.Grid.SpacingZ : PageParent.m_device.Grid.SpacingX;

            PageParent.m_device.FillGridLevels(ElArray, sizeGrid, (double)spacing, PageParent.m_device.Grid.TypeOfMeasurement, PageParent.m_device.TypeOfFullwaveStart, (double)DepthMaxExpected, (double)EstimatedRho);
            UpdateLevelGridUI();
        }

        /// <summary>
        /// Clears every selection in the grid by selecting all cells and unselecting each one. Rows
        /// are rebuilt only by UpdateLevelGridUI.
        /// </summary>
        private void ClearGrid()
        {
            DataGrid dg = DataGridLevels;
            dg.SelectAllCells();
            var cells = dg.SelectedCells;
            if (cells.Count == 0)
            {
                return;
            }

            foreach (DataGridCellInfo c in cells)
            {
                if (!c.IsValid)
                {
                    continue;
                }

                int indexRow = dg.Items.IndexOf(c.Item);
                int indexCol = c.Column.DisplayIndex;

                // DisplayIndex is 0-based and UnselectA expects 1-based, hence the + 1. For
                // example, column 0 clears A[0].
                Levels[indexRow].UnselectA(indexCol + 1);
            }

            UpdateNbLevel();
        }

        /// <summary>
        /// Chooses the starting preset from the device family: resistivity for Syscal, standard IP
        /// otherwise.
        /// </summary>
        public void ResetPreset()
        {
            if (PageParent is null)
            {
                return;
            }

            if(PageParent.IsSyscal)
            {
                PresetResistivityChecked = true;
            }
            else
            {
                PresetStandardIpChecked = true;
            }
        }

        /// <summary>
        /// Setting each flag to false only notifies the bindings and never applies parameters.
        /// </summary>
        private void UncheckedPresetButton()
        {
            PresetFastIpChecked = false;
            PresetStandardIpChecked = false;
            PresetResistivityChecked = false;
            PresetOnTimeIpChecked = false;
        }

        /// <summary>
        /// Applies the fast IP preset. Any exception is logged and shown in a message box, and the
        /// preset flag stays checked.
        /// </summary>
        private void FastIp()
        {
            try
            {
                SetFastIpParameter();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.TabConfiguration2D), ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            OnPropertyChanged("PresetSelectedTxt");
        }

        private void Resistivity()
        {
            try
            {
                SetResistivityParameter();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.TabConfiguration2D), ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            OnPropertyChanged("PresetSelectedTxt");
        }

        private void StandardIp()
        {
            try
            {
                SetStandardIpParameter();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.TabConfiguration2D), ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            OnPropertyChanged("PresetSelectedTxt");
        }

        private void OnTimeIp()
        {
            try
            {
                SetOnTimeIpParameter();
            }
            catch (Exception ex)
            {
                LoggerUI.Instance.Add(ExtensionSystemLog.ToString(ESystemLog.TabConfiguration2D), ex.Message, ExtensionSeverityLogger.ToString(SeverityLogger.Error));
                MessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            OnPropertyChanged("PresetSelectedTxt");
        }

        /// <summary>
        /// Toggles the start-acquisition panel. The property does not notify by itself, so the
        /// panel and its glyph are refreshed here.
        /// </summary>
        private void ButtonStartAcqConfigCollapse_Click(object sender, RoutedEventArgs e)
        {
            if(IsVisiblePanelStartAcqConfig == Visibility.Visible)
            {
                IsVisiblePanelStartAcqConfig = Visibility.Collapsed;
            }
            else
            {
                IsVisiblePanelStartAcqConfig = Visibility.Visible;
            }

            OnPropertyChanged("IsVisiblePanelStartAcqConfig");
            OnPropertyChanged("StrOpeningAcqParams"); 
        }

        private void ButtonAcquisitionOptionCollapse_Click(object sender, RoutedEventArgs e)
        {
            if (IsVisiblePanelAcquisitionOption == Visibility.Visible)
            {
                IsVisiblePanelAcquisitionOption = Visibility.Collapsed;
            }
            else
            {
                IsVisiblePanelAcquisitionOption = Visibility.Visible;
            }

            OnPropertyChanged("IsVisiblePanelAcquisitionOption");
            OnPropertyChanged("StrOpeningAcqOption");
        }

        /// <summary>
        /// Limits typed channel counts to 1 through the same maximum that NbChannels enforces.
        /// </summary>
        private void TextBox_NbChannels_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            double nb_max_channels = PageParent.m_device.NbMaxChannel;

            if (FullWaveData != CLI.EFullWaveDataCLI.NotRecorded)
            {
                nb_max_channels -= 1;

                if (ElArray == CLI.EElArray.TIP_BACK || ElArray == CLI.EElArray.DOUBLEDIPOLE)
                {
                    nb_max_channels -= 2;
                }
            }

            if (sender is not TextBox tb)
            {
                return;
            }

            e.Handled = previewTextInput(tb, 1, nb_max_channels, e.Text);
        }

        private void ComboboxNoiseRejection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnPropertyChanged("IsVisiblePowerLineReject");
        }

        /// <summary>
        /// A change of recording mode changes the GPS visibility and the channel limit.
        /// </summary>
        private void ComboboxFullwaveData_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnPropertyChanged("IsVisibleGps");

            UpdateMaxOptimizationChannel();
        }

        /// <summary>
        /// Seeds the remote A and B coordinates shown in the panels whenever the array changes.
        /// </summary>
        private void UpdateInfElectrodes()
        {
            if(PageParent is null || PageParent.Device is null)
            {
                return;
            }

            if(ElArray == EElArray.EDITED)
            {
                // For EDITED arrays A and B are placed around the profile. Example: SizeX 11 and
                // SpacingX 2 give distanceAB 20; with OffsetX 0, A sits at −20 and B at 40.
                double distanceAB = (PageParent.Device.Grid.SizeX - 1) * PageParent.Device.Grid.SpacingX;
                Xa = PageParent.Device.Grid.OffsetX - distanceAB;
                Ya = 0;
                Xb = PageParent.Device.Grid.OffsetX + distanceAB * 2;
                Yb = 0;
            }
            else
            {
                // For other arrays the device's stored remote electrodes are shown.
                Xa = PageParent.Device.InfA.X;
                Ya = PageParent.Device.InfA.Y;
                Xb = PageParent.Device.InfB.X;
                Yb = PageParent.Device.InfB.Y;
            }
        }

        /// <summary>
        /// Same limit as in the NbChannels setter. It only lowers the current value.
        /// </summary>
        private void UpdateMaxOptimizationChannel()
        {
            int nb_max_channels = PageParent.m_device.NbMaxChannel;

            if (FullWaveData != CLI.EFullWaveDataCLI.NotRecorded)
            {
                nb_max_channels -= 1;

                if (ElArray == CLI.EElArray.TIP_BACK || ElArray == CLI.EElArray.DOUBLEDIPOLE)
                {
                    nb_max_channels -= 2;
                }
            }

            if (NbChannels > nb_max_channels)
            {
                NbChannels = nb_max_channels;
                OnPropertyChanged("NbChannels");
            }
        }

        /// <summary>
        /// Integer text boxes: the text as it would be after the keystroke must pass IsFloat
        /// without decimals and parse as Int32. An overflowing number is blocked.
        /// </summary>
        private void TextBox_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            if (sender is not TextBox tb)
            {
                return;
            }
            string textUpdate = tb.Text.Remove(tb.SelectionStart, tb.SelectionLength).Insert(tb.CaretIndex, e.Text);
            bool isFloat = Utils.Utils.IsFloat(textUpdate, false);
            bool isInt = Int32.TryParse(textUpdate, out _);
            e.Handled = !(isFloat && isInt);
        }

        /// <summary>
        /// Decimal text boxes: the prospective text must be a float that parses as double. A lone
        /// "-" is allowed so a negative number can be typed.
        /// </summary>
        private void TextBox_PreviewTextInputDouble(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = sender as TextBox;
            string textUpdate = tb.Text;
            textUpdate = textUpdate.Remove(tb.SelectionStart, tb.SelectionLength);
            textUpdate = textUpdate.Insert(tb.CaretIndex, e.Text);
            bool isFloat = Utils.Utils.IsFloat(textUpdate, true) || (textUpdate == "-");
            bool isDouble = Double.TryParse(textUpdate, out _) || (textUpdate == "-");
            e.Handled = !(isFloat && isDouble);
        }

        /// <summary>
        /// Applies the integer rule to dropped text, at the character position under the drop
        /// point.
        /// </summary>
        private void TextBox_PreviewDrop(object sender, DragEventArgs e)
        {
            var textBox = (TextBox)sender;
            var dropPosition = e.GetPosition(textBox);
            var dropCaretIndex = textBox.GetCharacterIndexFromPoint(dropPosition, snapToText: true);
            string textUpdate = Utils.Utils.TextAfterDrop(textBox, e, dropCaretIndex);
            bool isFloat = Utils.Utils.IsFloat(textUpdate, false);
            bool isInt = Int32.TryParse(textUpdate, out _);
            e.Handled = !(isFloat && isInt);
        }

        /// <summary>
        /// Recomputes the expected depth from the array and the profile length and spacing, using
        /// the Z axis for boreholes and X otherwise.
        /// </summary>
        public void UpdateDepthMax()
        {
            if(PageParent is null)
            {
                return;
            }

            var grid = PageParent.m_device.Grid;
            int LengthProfil = grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? grid.SizeZ : grid.SizeX;
            float spacing = grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Borehole ? grid.SpacingZ : grid.SpacingX;

            DepthMaxExpected = CLI.LevelGridCLI.GetDepthMax(ElArray, LengthProfil, spacing, grid.TypeOfMeasurement);
            OnPropertyChanged("DepthMaxExpected");
        }

        /// <summary>
        /// Runs on every array change, including the one made in Init. It refreshes the dependent
        /// panels and limits, fills the grid and restarts the tooltips.
        /// </summary>
        private void ComboboxElArray_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnPropertyChanged("ElArray");
            OnPropertyChanged("IsEnabledHighResolution");
            OnPropertyChanged("HighResolution");
            OnPropertyChanged("IsVisibleCaPanel");
            OnPropertyChanged("IsVisibleCbPanel");
            OnPropertyChanged("IsVisiblePnPanel");
            OnPropertyChanged("IsVisibleStrap");

            OnPropertyChanged("IsEnabledSwitchManualAuto");
            OnPropertyChanged("VisibilityGridLevel");

            UpdateInfElectrodes();
            UpdateMaxOptimizationChannel();
            UpdateDepthMax();

            // PageParent.OpeningFile is consumed once: the first selection made while a file is
            // opening keeps the loaded grid instead of auto-filling it.
            if (!PageParent.OpeningFile)
            {
                AutoFillGrid();
            }
            else
            {
                PageParent.OpeningFile = false;
            }

            // Shows the fill progress. The tooltip worker's completion handler hides it.
            VisibilityProgressFillLevelGrid = Visibility.Visible;
            IsActiveProgressRing = true;

            if (m_fillTooltipWorker.IsBusy)
            {
                m_restartFillTooltipWorker = true;
                m_fillTooltipWorker.CancelAsync();
            }
            else
            {
                m_fillTooltipWorker.RunWorkerAsync((int)ElArray);
            }
        }

        /// <summary>
        /// Opens the IP timing dialog with the current delays and window. READER mode is passed to
        /// the window. Values are copied back only when the dialog returns true.
        /// </summary>
        private void ButtonEditIpTiming_Click(object sender, RoutedEventArgs e)
        {
            IpTimingWindow elrecWindow = new IpTimingWindow(IpTiming == EIpTiming.READER)
            {
                MDly = MDelay,
                VDly = VDelay,
                Tm = IpWindowTm,
            };
            elrecWindow.Owner = Application.Current.MainWindow;
            elrecWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var dialogResult = elrecWindow.ShowDialog();

            if (dialogResult != null && dialogResult == true)
            {
                MDelay = elrecWindow.MDly;
                VDelay = elrecWindow.VDly;
                IpWindowTm = elrecWindow.Tm;
            }
        }

        /// <summary>
        /// The flag is read on the next mouse-up and turns the click into a whole-column selection.
        /// </summary>
        private void DataGridLevels_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            m_doubleClickLevelGrid = true;
        }

        /// <summary>
        /// Shared by mouse-up handling. It resets every cell's highlight, highlights a single
        /// selected cell, and on multi-cell or double-click selection inside one column selects
        /// every valid level in that column.
        /// </summary>
        private void DataGridLevels_PreviewMouse(object sender)
        {
            if (sender is not DataGrid dg)
            {
                return;
            }

            var cells = dg.SelectedCells;

            // Reset BackgroundColor
            foreach (var level in Levels)
            {
                for (int i = 0; i < level.ColorCircle.Count(); i++)
                {
                    if (level.ColorCircle[i] != new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2")))
                    {
                        level.ColorCircle[i] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2"));
                        level.OnPropertyChanged("ColorCircle");

                        level.ColorBackground[i] = Brushes.Transparent;
                        level.OnPropertyChanged("ColorBackground");
                    }
                }
            }

            // Display Color background
            if (cells.Count == 1 && !m_doubleClickLevelGrid)
            {
                // One selected cell that is not a double-click is highlighted only when it is
                // already selected.
                foreach (DataGridCellInfo c in dg.SelectedCells)
                {
                    int col = c.Column.DisplayIndex;
                    int level = dg.Items.IndexOf(c.Item);

                    if (col < 0 || level < 0)
                    {
                        continue;
                    }

                    if (Levels[level].Selected(col + 1))
                    {
                        Levels[level].ColorCircle[col] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Complementary6"));
                        Levels[level].OnPropertyChanged("ColorCircle");

                        Levels[level].ColorBackground[col] = new SolidColorBrush(SystemColors.HighlightColor);
                        Levels[level].OnPropertyChanged("ColorBackground");
                    }
                }
            }

            // A single plain click ends here. Multi-cell selections and double-clicks continue,
            // and the double-click flag is consumed.
            if (cells == null || cells.Count == 0 || (cells.Count == 1 && m_doubleClickLevelGrid == false))
            {
                return;
            }

            m_doubleClickLevelGrid = false;

            // If the selection contains only one interset, all other possible interset are selected.
            HashSet<int> uniqueCol = new HashSet<int>();
            foreach (DataGridCellInfo c in cells)
            {
                uniqueCol.Add(c.Column.DisplayIndex);
            }

            // All selected cells lie in one column. Each of them becomes selected when the device
            // reports a positive maximum index in X or in Z for that level and column.
            if (uniqueCol.Count <= 1)
            {
                foreach (DataGridCellInfo c in cells)
                {
                    int col = c.Column.DisplayIndex;
                    int level = dg.Items.IndexOf(c.Item);

                    if (col < 0 || level < 0)
                    {
                        continue;
                    }

                    // The row index is passed here, matching the tooltip worker, which passes
                    // Level - 1, which equals the row index.
                    int MaxIndexX = PageParent.m_device.LevelGrid.GetMaxIndex(col, level, ElArray, PageParent.m_device.Grid.SizeX, PageParent.m_device.Grid.TypeOfMeasurement, true);
                    int MaxIndexZ = PageParent.m_device.LevelGrid.GetMaxIndex(col, level, ElArray, PageParent.m_device.Grid.SizeZ, PageParent.m_device.Grid.TypeOfMeasurement, false);

                    if (MaxIndexX > 0 || MaxIndexZ > 0)
                    {
                        Levels[level].SelectA(col+1);
                    }
                }
            }

            // Highlights every selected cell that is set in A, including the ones just selected
            // above.
            foreach (DataGridCellInfo c in dg.SelectedCells)
            {
                int col = c.Column.DisplayIndex;
                int level = dg.Items.IndexOf(c.Item);

                if (col < 0 || level < 0)
                {
                    continue;
                }

                if (Levels[level].Selected(col+1))
                {
                    Levels[level].ColorCircle[col] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Complementary6"));
                    Levels[level].OnPropertyChanged("ColorCircle");

                    Levels[level].ColorBackground[col] = new SolidColorBrush(SystemColors.HighlightColor);
                    Levels[level].OnPropertyChanged("ColorBackground");
                }
            }

            // Counts change only when the column-wide selection ran, so only then are the headers
            // refreshed.
            if (uniqueCol.Count <= 1)
            {
                UpdateNbLevel();
            }
        }

        private void DataGridLevels_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Handles only left-button releases.
            if (e.LeftButton != MouseButtonState.Released)
            {
                return;
            }

            DataGridLevels_PreviewMouse(sender);
        }

        /// <summary>
        /// While dragging with the left button, it refreshes the highlights without changing any
        /// selection.
        /// </summary>
        private void DataGridLevels_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            DataGrid dg = sender as DataGrid;
            if (dg == null)
            {
                return;
            }

            var cells = dg.SelectedCells;

            // Reset BackgroundColor
            foreach (var level in Levels)
            {
                for (int i = 0; i < level.ColorCircle.Count(); i++)
                {
                    if (level.ColorCircle[i] != new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2")))
                    {
                        level.ColorCircle[i] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Main2"));
                        level.OnPropertyChanged("ColorCircle");

                        level.ColorBackground[i] = Brushes.Transparent;
                        level.OnPropertyChanged("ColorBackground");
                    }
                }
            }

            // Display Color background
            if (cells.Count == 1 && !m_doubleClickLevelGrid)
            {
                foreach (DataGridCellInfo c in dg.SelectedCells)
                {
                    int col = c.Column.DisplayIndex;
                    int level = dg.Items.IndexOf(c.Item);

                    if (col < 0 || level < 0)
                    {
                        continue;
                    }

                    if (Levels[level].Selected(col + 1))
                    {
                        Levels[level].ColorCircle[col] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Complementary6"));
                        Levels[level].OnPropertyChanged("ColorCircle");

                        Levels[level].ColorBackground[col] = new SolidColorBrush(SystemColors.HighlightColor);
                        Levels[level].OnPropertyChanged("ColorBackground");
                    }
                }
            }

            // Display Color background
            foreach (DataGridCellInfo c in dg.SelectedCells)
            {
                int col = c.Column.DisplayIndex;
                int level = dg.Items.IndexOf(c.Item);

                if (col < 0 || level < 0)
                {
                    continue;
                }

                if (Levels[level].Selected(col+1))
                {
                    Levels[level].ColorCircle[col] = new SolidColorBrush((Color)App.Current.FindResource("Iris.Colors.Complementary6"));
                    Levels[level].OnPropertyChanged("ColorCircle");

                    Levels[level].ColorBackground[col] = new SolidColorBrush(SystemColors.HighlightColor);
                    Levels[level].OnPropertyChanged("ColorBackground");
                }
            }
        }

        /// <summary>
        /// Delete unselects every selected cell. The column index is converted to 1-based as in
        /// ClearGrid.
        /// </summary>
        private void DataGridLevels_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Delete)
            {
                return;
            }

            DataGrid dg = sender as DataGrid;
            if (dg == null)
            {
                return;
            }

            var cells = dg.SelectedCells;
            if (cells.Count == 0)
            {
                return;
            }

            foreach (DataGridCellInfo c in cells)
            {
                if (!c.IsValid)
                {
                    continue;
                }

                int indexRow = dg.Items.IndexOf(c.Item);
                int indexCol = c.Column.DisplayIndex;

                Levels[indexRow].UnselectA(indexCol+1);
            }

            UpdateNbLevel();
        }

        /// <summary>
        /// Starts a sequence build. A build already running is not interrupted; the request is
        /// queued through m_restartCreateStdSequence instead.
        /// </summary>
        private void CreateStdSequence()
        {
            if (m_createStandardSeqWorker.IsBusy)
            {
                m_restartCreateStdSequence = true;
                return;
            }

            // Roll-along points are cleared and the roll-along tab is flagged for a reset, because
            // the new sequence invalidates them.
            GraphData.Instance.ClearPointsRollAlong();
            if (PageParent is not null)
            {
                PageParent.ResetTabRollAlong = true;
            }
            m_restartCreateStdSequence = false;

            UpdateEnabledCreateSequence(false);

            // With the manual grid hidden, the levels are filled automatically before the device
            // is updated.
            if (VisibilityGridLevel != Visibility.Visible)
            {
                AutoFillGrid();
            }

            // Must run before the worker starts, so ComputeArray sees the current parameters and
            // levels.
            UpdateSequence();

            VisibilityProgressBarCreateStandardSeq = Visibility.Visible;

            m_createStandardSeqWorker.RunWorkerAsync();

            // The other views are flagged as stale before the build completes. The completion
            // handler keeps or re-sets these flags.
            if(PageParent is not null)
            {
                PageParent.NeedUpdateGraph = true;
                PageParent.NeedUpdateGraphRollAlong = true;
                PageParent.NeedUpdateViewSheet = true;
            }
        }

        private void ButtonCreateStandardSequence_Click(object sender, RoutedEventArgs e)
        {
            if(PageParent is null || PageParent.m_device is null)
            {
                return;
            }

            // Only Syscal devices can compute a sequence here. Others get a message.
            if (!PageParent.IsSyscal)
            {
                MessageBox.Show(Properties.Resources.MessageCannotComputeElrecSequence);
                return;
            }
            
            if(m_createStandardSeqWorker.IsBusy)
            {
                return;
            }

            // A running tooltip worker is cancelled first, and the build starts from its
            // completion handler.
            if (m_fillTooltipWorker.IsBusy)
            {
                m_createStdSequence = true;
                m_fillTooltipWorker.CancelAsync();
                return;
            }

            // The tooltip worker is started right after the build, since it is known to be idle at
            // this point.
            CreateStdSequence();
            m_fillTooltipWorker.RunWorkerAsync((int)ElArray);

        }

        /// <summary>
        /// Runs each time the tab is shown. It creates the render window once, re-checks the preset
        /// that matches the parameters, restarts the tooltips and redraws when the graph is stale.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if(m_renderWindow is null)
            {
                m_renderWindow = new VtkHelper.RenderWindow(GraphRenderControl.RenderWindow);
            }

            VisibilityProgressFillLevelGrid = Visibility.Visible;
            IsActiveProgressRing = true;

            // At most one preset can match, because they differ in start type, regulation or time.
            // Setting the matching flag re-applies the same values.
            if (IsPresetParameters)
            {
                if (IsPresetFastIpParameter)
                {
                    PresetFastIpChecked = true;
                }
                else if (IsPresetOnTimeIpParameter)
                {
                    PresetOnTimeIpChecked = true;
                }
                else if (IsPresetResistivityParameter)
                {
                    PresetResistivityChecked = true;
                }
                else if (IsPresetStandardIpParameter)
                {
                    PresetStandardIpChecked = true;
                }
            }
            else
            {
                // Parameters that match no preset leave all four buttons unchecked.
                PresetFastIpChecked = false;
                PresetOnTimeIpChecked = false;
                PresetResistivityChecked = false;
                PresetStandardIpChecked = false;
            }

            OnPropertyChanged("PresetSelectedTxt");

            // Flushes the UI before the tooltip worker starts.
            this.Refresh();

            if (m_fillTooltipWorker.IsBusy)
            {
                m_restartFillTooltipWorker = true;
                m_fillTooltipWorker.CancelAsync();
            }
            else
            {
                m_fillTooltipWorker.RunWorkerAsync((int)ElArray);
            }

            // Redraws when a draw was deferred, when colours changed on another page, or when
            // GraphData has never been filled. A colour change re-reads the registry first.
            if (m_graphNeedUpdate || (PageParent is not null && PageParent.NeedUpdateGraphColorPageConfig) || GraphData.Instance.NotFilled)
            {
                if (PageParent is not null && PageParent.NeedUpdateGraphColorPageConfig)
                {
                    ReadRegistry();
                }

                DrawGraph();

                if (PageParent is not null)
                {
                    PageParent.NeedUpdateGraphColorPageConfig = false;
                }
            }

            // Advances the guided tour when it is waiting on this tab.
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.TabConfiguration).GoNext();
        }

        private void AutoGridFilling_Click(object sender, RoutedEventArgs e)
        {
            AutoFillGrid();
        }

        private void ClearGridBtn_Click(object sender, RoutedEventArgs e)
        {
            ClearGrid();
        }

        /// <summary>
        /// Recomputes the IP window for the newly chosen time, in the same way as the TimeMs
        /// setter.
        /// </summary>
        private void ComboboxTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnPropertyChanged("TimeMs");
            IpTimingCLI.GetIpWindow(IpTiming, TimeMs != null ? (Int32)TimeMs : 0, out Int32[] ipWindow, out Int32 m_delay, out Int32 v_delay);
            IpWindowTm = ipWindow;
            MDelay = m_delay;
            VDelay = v_delay;
        }

        /// <summary>
        /// Cancellation is picked up through the worker's progress object. The completion handler
        /// treats it as a cancelled build.
        /// </summary>
        private void ButtonCancelCreateSequence_Click(object sender, RoutedEventArgs e)
        {
            if(m_createStandardSeqWorker.IsBusy)
            {
                m_createStandardSeqWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Replaces the template of the DataGrid's select-all corner button and removes its
        /// command, so a click there no longer selects every cell.
        /// </summary>
        private void DataGridLevels_Loaded(object sender, RoutedEventArgs e)
        {
            DependencyObject obj = sender as DataGrid;

            // Walks down the first child at each level until it reaches a Button, which must exist
            // in the grid's template.
            while (!(obj is Button))
            {
                obj = VisualTreeHelper.GetChild(obj, 0);
            }

            Button btn = obj as Button;
            if (btn != null)
            {
                ControlTemplate myControlTemplate = this.FindResource("SelectAllButtonTemplate") as ControlTemplate;
                btn.Template = myControlTemplate;

                btn.Command = null;
            }
        }

        /// <summary>
        /// Draws a graph that was deferred while hidden, once the graph is visible again.
        /// </summary>
        private void ToggleSwitch_Toggled(object sender, RoutedEventArgs e)
        {
            if(m_graphNeedUpdate && m_visibilityGraph == Visibility.Visible)
            {
                m_graphNeedUpdate = false;
                DrawGraph();
            }
        }

        /// <summary>
        /// Resizing changes the aspect ratio, so the model scale is recomputed and the camera
        /// refitted with the same 1.5 zoom as DrawGraph.
        /// </summary>
        private void WindowsFormsHostGraph_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if(m_visibilityGraph != Visibility.Visible || m_renderWindow is null)
            {
                return;
            }

            vtkCamera cam = m_renderWindow.Renderer.GetActiveCamera();

            ChangeRatio(cam);

            m_renderWindow.Renderer.ResetCamera();
            cam.Zoom(1.5);
            GraphRenderControl.RenderWindow.Render();

        }

        private void ButtonResistivity_Click(object sender, RoutedEventArgs e)
        {
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.ResistivityPreset).GoNext();
        }

        private void ButtonFullScreen_Click(object sender, RoutedEventArgs e)
        {
            LevelGridFullWindow = !LevelGridFullWindow;
        }

        /// <summary>
        /// Picks the graph background from the application theme: (112, 128, 144) for Dark, (220,
        /// 220, 220) for Light or any other scheme. A theme that cannot be detected counts as
        /// Light.
        /// </summary>
        public void UpdateBackgroundGraphColor(bool render = true)
        {
            var theme = ControlzEx.Theming.ThemeManager.Current.DetectTheme(System.Windows.Application.Current);
            string baseColor = "Light";
            if (theme is not null)
            {
                baseColor = theme.BaseColorScheme;
            }

            BackgroundColor = Color.FromRgb(112, 128, 144);

            switch (baseColor)
            {
                case "Dark":
                    BackgroundColor = Color.FromRgb(112, 128, 144);
                    break;
                case "Light":
                default:
                    BackgroundColor = Color.FromRgb(220, 220, 220);
                    break;
            }

            if(m_renderWindow is not null)
            {
                m_renderWindow.SetBackground(BackgroundColor.R, BackgroundColor.G, BackgroundColor.B);
            }
            // Callers can pass false to skip the immediate render when another render will follow.
            if (render) { GraphRenderControl.RenderWindow.Render(); }
        }
    }
}
