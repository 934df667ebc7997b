/*
 * A user control for transmitter parameters that binds to its own properties. Each parameter
 * setter goes through Set, which raises PropertyChanged and then UncheckedPresetButton, but only
 * when the value really changes. TypeOfFullwaveStart works differently: it always notifies, also
 * refreshes the derived visibility properties, and never raises UncheckedPresetButton. The
 * visibility properties hide the transmitter fields for the two receiver-only starts.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CLI;

namespace Electre_Terra.User_Controls
{
    /// <summary>
    /// The transmitter parameters of an acquisition: regulation, input signal level, maximum Vab,
    /// Vab and Iab. The transmitter fields are shown only for a start that uses the transmitter.
    /// Any change made here raises UncheckedPresetButton, as the values no longer match a preset.
    /// </summary>
    public partial class UserControlTxPara : UserControl, INotifyPropertyChanged
    {
        private ETypeReg m_typeReg;
        private EInputSignalLevel m_inputSignalLevel;
        private EVabV m_vabV;
        /// <summary>
        /// These defaults hold until a value is set through Set, so assigning 800 or 1000 again
        /// raises no event.
        /// </summary>
        private int m_vabMax = 800;
        private int m_iab = 1000;
        private ETypeOfFullwaveStart m_typeOfFullwaveStart;

        public UserControlTxPara()
        {
            InitializeComponent();
            // Points the bindings under root at this control's own properties, so PropertyChanged
            // from this class is what refreshes them.
            root.DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event Action UncheckedPresetButton;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Each read builds a new array holding every value of the enum, in declaration order.
        /// </summary>
        public Array TypeRegValues => Enum.GetValues(typeof(ETypeReg));
        public Array InputSignalLevelValues => Enum.GetValues(typeof(EInputSignalLevel));
        public Array VabVValues => Enum.GetValues(typeof(EVabV));

        /// <summary>The smallest maximum Vab the transmitter takes, in volts.</summary>
        public int MinVabMax => 12;

        public ETypeReg TypeReg { get => m_typeReg; set => Set(ref m_typeReg, value); }
        public EInputSignalLevel InputSignalLevel { get => m_inputSignalLevel; set => Set(ref m_inputSignalLevel, value); }
        public EVabV VabV { get => m_vabV; set => Set(ref m_vabV, value); }
        public int VabMax { get => m_vabMax; set => Set(ref m_vabMax, value); }
        public int Iab { get => m_iab; set => Set(ref m_iab, value); }

        public ETypeOfFullwaveStart TypeOfFullwaveStart
        {
            get => m_typeOfFullwaveStart;
            // This setter skips Set, so it notifies even when the value is unchanged and never
            // raises UncheckedPresetButton. The five visibility properties are re-announced
            // because they are computed from this field.
            set
            {
                m_typeOfFullwaveStart = value;
                OnPropertyChanged(nameof(TypeOfFullwaveStart));
                OnPropertyChanged(nameof(IsVisibleTypeReg));
                OnPropertyChanged(nameof(IsVisibleInputSignalLvl));
                OnPropertyChanged(nameof(IsVisibleVabMaxV));
                OnPropertyChanged(nameof(IsVisibleVabV));
                OnPropertyChanged(nameof(IsVisibleIab));
            }
        }

        /// <summary>A receiver-only start does not drive the transmitter.</summary>
        private Visibility TxVisibility =>
            m_typeOfFullwaveStart == ETypeOfFullwaveStart.Rx100 || m_typeOfFullwaveStart == ETypeOfFullwaveStart.Rx50 ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// For example, Rx50 collapses the TypeReg, VabMax, VabV and Iab fields, while the input
        /// signal level field stays visible for every start type.
        /// </summary>
        public Visibility IsVisibleTypeReg => TxVisibility;
        public Visibility IsVisibleInputSignalLvl => Visibility.Visible;
        public Visibility IsVisibleVabMaxV => TxVisibility;
        public Visibility IsVisibleVabV => TxVisibility;
        public Visibility IsVisibleIab => TxVisibility;

        /// <summary>
        /// The compiler fills name with the calling property's name. For example, VabMax going from
        /// 800 to 400 raises PropertyChanged("VabMax") and then UncheckedPresetButton, while
        /// setting 400 again raises neither. Equals is the static object comparison, so enums and
        /// ints are compared by value.
        /// </summary>
        private void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            OnPropertyChanged(name);
            UncheckedPresetButton?.Invoke();
        }
    }
}
