/*
 * Edits the settings for a fullwave recording: start type, noise rejection filter, notch
 * frequency, sampling rate, injection time and stack count, plus transmitter settings held by the
 * TxParaControl child. Most properties read and write the combo boxes and radio buttons directly,
 * so they only work after InitializeComponent. Setting InjectionTimeMs, StackNbr or
 * TypeOfFullwaveStart recomputes the displayed recording duration through the RecordingTime
 * setter. That setter can lower StackNbr to keep the duration within 64000 seconds. The preview
 * handlers filter typed or dropped text in the numeric boxes. OK closes the window with
 * DialogResult true.
 */
using CLI;
using LoggerWpf;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowFullwaveConfig.xaml
    /// </summary>
    public partial class WindowFullwaveConfig : MetroWindow, INotifyPropertyChanged
    {
        ///
        /// list type of fullwave
        /// 
        private List<string> m_type_of_fullwave_start = new List<string>();

        ///
        /// list de la vitesse du wave
        /// 
        private List<string> m_type_reg = new List<string>();

        ///
        /// list du tx signal level
        /// 
        private List<string> m_input_signal_level = new List<string>();

        ///
        /// list de la puissance max
        /// 
        private List<string> m_vab_v = new List<string>();

        ///
        /// list du noise rejection
        /// 
        private List<string> m_noise_rejection = new List<string>();

        ///
        /// list du sampling rate
        /// 
        private List<int> m_sampling_rate = new List<int>() { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000 };


        ///
        /// minimun des injections temps
        /// 
        public int MinInjectionTime { get; set; }


        ///
        /// maximum des injections temps
        /// 
        public int MaxInjectionTime { get; set; }



        ///
        /// injection time
        /// 
        private int m_inj_time_ms = 2000;
        /// <summary>
        /// Clamped to MinInjectionTime..MaxInjectionTime, e.g. 20 becomes 50 once init has set the
        /// bounds; each set then recomputes the duration.
        /// </summary>
        public int InjectionTimeMs
        {
            get { return m_inj_time_ms; }
            set
            {
                if( value < MinInjectionTime )
                    m_inj_time_ms = MinInjectionTime;
                else if( value > MaxInjectionTime )
                    m_inj_time_ms = MaxInjectionTime;
                else
                    m_inj_time_ms = value;

                RecordingTime = "";
            }
        }



        /// <summary>
        /// Holds the whole seconds from the last duration computed in the RecordingTime setter.
        /// </summary>
        public double RecordingTimeS
        {
            get;
            set;
        }


        ///
        /// temps d'enregistrement 
        /// 
        private string m_recording_time_str = "";
        /// <summary>
        /// The assigned value is not used; any assignment rebuilds the text from StackNbr,
        /// InjectionTimeMs and TypeOfFullwaveStart.
        /// </summary>
        public string RecordingTime
        {
            get { return m_recording_time_str; }
            set
            {
                try
                {
                    m_recording_time_str = "";
                    // Total seconds: two extra stacks plus StackNbr, each one
                    // injection long, e.g. (1 + 2) * 2000 / 1000 = 6 s.
                    double recordingSeconds = (this.StackNbr + 2) * (this.InjectionTimeMs / 1000.0);

                    // The 50 % duty-cycle types double the time, e.g. Rx50 with 1 stack at 2000 ms
                    // gives 12 s.
                    if( this.TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50 ||
                        this.TypeOfFullwaveStart == ETypeOfFullwaveStart.Rx50 )
                    {
                        recordingSeconds *= 2;
                    }

                    // Above 64000 s no text is built; instead StackNbr drops to the largest count
                    // that fits. Its setter re-enters this one. Example: Rx100 at 2000 ms with
                    // 40000 stacks gives 80004 s, so max = 64000 / 2 - 2 = 31998, and the
                    // recomputed (31998 + 2) * 2 = 64000 is accepted.
                    if( recordingSeconds > 64000 )
                    {
                        double max = 64000.0;
                        if( TypeOfFullwaveStart == ETypeOfFullwaveStart.Rx50 ||
                            TypeOfFullwaveStart == ETypeOfFullwaveStart.TxRx50 )
                        {
                            max /= 2.0;
                        }

                        max /= (this.InjectionTimeMs / 1000.0);
                        max -= 2;
                        StackNbr = (int)max;

                    }
                    else
                    {
                        // Split into h/min/s from the truncated total, e.g. 3725 s gives 1 h 2 min
                        // 5 s. The plural resource is used only for counts above 1, so 0 and 1
                        // read singular.
                        RecordingTimeS = (int)recordingSeconds;
                        int hour = (int)(recordingSeconds / 3600.0);
                        int minute = (int)((recordingSeconds % 3600.0) / 60.0);
                        double second = (int)(recordingSeconds % 60.0);


                        m_recording_time_str = hour.ToString() + " " + (hour > 1 ? Properties.Resources.Hours : Properties.Resources.Hour) + " " + minute.ToString() + " " + (minute > 1 ? Properties.Resources.Minutes : Properties.Resources.Minute) + " " + second.ToString("0.##") + " " + (second > 1 ? Properties.Resources.Seconds : Properties.Resources.Second);
                        // Notification is raised only on this branch; in the clamping branch it
                        // comes from the nested call made through StackNbr.
                        OnPropertyChanged("RecordingTime");
                    }

                }
                catch( Exception e )
                {
                    // The error is logged and not rethrown; the text stays empty because it was
                    // reset at the start.
                    LoggerUI.Instance.Add( ExtensionSystemLog.ToString( ESystemLog.FullwaveConfig ), "Error when update recording time : " + e, ExtensionSeverityLogger.ToString( SeverityLogger.Error ) );
                }

            }
        }


        ///
        /// stack number
        /// 
        private int m_nb_stack = 1;
        /// <summary>
        /// Values below 1 become 1. The recompute that follows can lower the count again to respect
        /// the 64000 s limit.
        /// </summary>
        public int StackNbr
        {
            get { return m_nb_stack; }
            set
            {
                if( value < 1 )
                    value = 1;

                m_nb_stack = value;
                RecordingTime = "";
            }
        }


        ///
        /// numbus du file .hrw 
        /// 
        public int FileNumber
        {
            get;
            set;
        }

        ///
        /// type starting fullwave
        /// 
        public ETypeOfFullwaveStart TypeOfFullwaveStart
        {
            // Maps indexes 0 to 3 to Rx100, Rx50, TxRx100 and TxRx50; no selection or any other
            // index reads as Rx100.
            get
            {
                if( combobox_type_of_fullwave_start.SelectedIndex != -1 )
                {
                    if( combobox_type_of_fullwave_start.SelectedIndex == 0 )
                        return ETypeOfFullwaveStart.Rx100;
                    else if( combobox_type_of_fullwave_start.SelectedIndex == 1 )
                        return ETypeOfFullwaveStart.Rx50;
                    else if( combobox_type_of_fullwave_start.SelectedIndex == 2 )
                        return ETypeOfFullwaveStart.TxRx100;
                    else if( combobox_type_of_fullwave_start.SelectedIndex == 3 )
                        return ETypeOfFullwaveStart.TxRx50;
                }

                return ETypeOfFullwaveStart.Rx100;
            }
            set
            {
                // The setter uses the enum's integer value as the index, so it must agree with the
                // getter's mapping. Changing the index fires the SelectionChanged handler, which
                // assigns the same value again; the selection no longer changes, so it goes no
                // deeper.
                combobox_type_of_fullwave_start.SelectedIndex = (int)value;
                // Passes the resolved type to the transmitter control, then raises its
                // notifications so its current and visibility bindings follow the new type.
                TxParaControl.TypeOfFullwaveStart = TypeOfFullwaveStart;

                TxParaControl.OnPropertyChanged( "Iab" );
                TxParaControl.OnPropertyChanged( "IsVisibleInputSignalLvl" );
                TxParaControl.OnPropertyChanged( "IsVisibleVabMaxV" );
                TxParaControl.OnPropertyChanged( "IsVisibleIab" );
                TxParaControl.OnPropertyChanged( "IsVisibleTypeReg" );
                TxParaControl.OnPropertyChanged( "IsVisibleVabV" );

                RecordingTime = "";
            }
        }


        ///
        /// noise rejection ( à utilser pour le save dans le .eps )
        /// 
        public ENoiseRejectionCLI NoiseRejection
        {
            // The index is cast straight to ENoiseRejectionCLI, so the item order added in init
            // must follow the enum order.
            get
            {
                if( combobox_noise_rejection.SelectedIndex != -1 )
                    return (ENoiseRejectionCLI)combobox_noise_rejection.SelectedIndex;

                return ENoiseRejectionCLI.Standard;
            }
            set
            {
                combobox_noise_rejection.SelectedIndex = (int)value;
                // The notch choice is shown only for Standard and Lowpass40; hiding it leaves the
                // radio buttons' state unchanged.
                switch( value )
                {
                    case ENoiseRejectionCLI.Standard:
                    case ENoiseRejectionCLI.Lowpass40:
                        group_notch.Visibility = Visibility.Visible;
                        break;
                    case ENoiseRejectionCLI.Lowpass256:
                    case ENoiseRejectionCLI.Off:
                        group_notch.Visibility = Visibility.Collapsed;
                        break;
                }
            }
        }


        ///
        /// notch 50 / 60 ( à utiliser pour le save dans le .eps )
        /// 
        public ENotch Notch
        {
            get
            {
                // IsChecked is a nullable bool; null or false reads as 50 Hz.
                if( radio_reject_60_hz.IsChecked != null && (bool)radio_reject_60_hz.IsChecked )
                    return ENotch.Reject60Hz;

                return ENotch.Reject50Hz;
            }
            set
            {
                // The other button is cleared first; checking a button fires its Checked handler,
                // which sets this property again to the same value.
                switch( value )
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
            }
        }


        ///
        /// sampling rate
        /// 
        public int SamplingRate
        {
            get
            {

                // SelectedItem holds a boxed int taken from m_sampling_rate.
                return (int)combobox_sampling_rate.SelectedItem;

            }
            set
            {
                combobox_sampling_rate.SelectedItem = value;
            }
        }


        ///
        /// argument à envoyer en data
        /// 
        public string Arg1
        {
            get
            {
                // Built from FileNumber and the selected sampling rate.
                return "VP(usn)-" + FileNumber.ToString() + "@x_x.hrw , Sampling rate " + SamplingRate.ToString() + "ms";
            }
        }

        ///
        /// un paramètre à changé
        /// 
        new public event PropertyChangedEventHandler PropertyChanged;
        protected new void OnPropertyChanged( [CallerMemberName] string name = null )
        {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( name ) );
        }


        public WindowFullwaveConfig()
        {
            InitializeComponent();
            DataContext = this;

            init();
        }

        /// <summary>
        /// Order matters. The injection bounds are set before InjectionTimeMs, so 2000 is not
        /// clamped to the initial 0. Each ItemsSource is set before its selection is set. StackNbr
        /// is set last, and its recompute overwrites RecordingTimeS: 3600 becomes (1 + 2) * 2 = 6.
        /// </summary>
        void init()
        {
            MinInjectionTime = 50;
            MaxInjectionTime = 64000;

            TxParaControl.InputSignalLevel = EInputSignalLevel.ET_0_25;
            TxParaControl.VabV = EVabV.ET_0_32;

            m_noise_rejection.Clear();
            m_noise_rejection.Add( Properties.Resources.StandardLowpass10Hz );
            m_noise_rejection.Add( Properties.Resources.Lowpass40Hz );
            m_noise_rejection.Add( Properties.Resources.Lowpass256Hz );
            m_noise_rejection.Add( Properties.Resources.OffLowpass512Hz );
            combobox_noise_rejection.ItemsSource = m_noise_rejection;
            this.NoiseRejection = ENoiseRejectionCLI.Standard;

            this.Notch = ENotch.Reject50Hz;


            m_type_of_fullwave_start.Clear();
            m_type_of_fullwave_start.Add( Properties.Resources.Receiver100Only );
            m_type_of_fullwave_start.Add( Properties.Resources.Receiver50Only );
            m_type_of_fullwave_start.Add( Properties.Resources.TxRx100DutyCycle );
            m_type_of_fullwave_start.Add( Properties.Resources.TxRx50DutyCycle );
            combobox_type_of_fullwave_start.ItemsSource = m_type_of_fullwave_start;
            this.TypeOfFullwaveStart = ETypeOfFullwaveStart.Rx100;

            combobox_sampling_rate.ItemsSource = m_sampling_rate;
            this.SamplingRate = 1;

            this.InjectionTimeMs = 2000;
            this.RecordingTimeS = 3600;

            this.FileNumber = 0;


            TxParaControl.VabMax = 800;
            TxParaControl.Iab = 1000;
            this.StackNbr = 1;
        }

        private void Button_Click( object sender, RoutedEventArgs e )
        {
            this.DialogResult = true;
            Close();
        }


        /// <summary>
        /// Receiver-only types keep the transmitter's TypeReg; the TxRx types reset it to
        /// undefined.
        /// </summary>
        private void combobox_type_of_fullwave_start_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            this.TypeOfFullwaveStart = (ETypeOfFullwaveStart)combobox_type_of_fullwave_start.SelectedIndex;

            if( this.TypeOfFullwaveStart != ETypeOfFullwaveStart.Rx50
                && this.TypeOfFullwaveStart != ETypeOfFullwaveStart.Rx100 )
                this.TxParaControl.TypeReg = ETypeReg.ET_undefined;
        }

        private void radio_reject_50_hz_Checked( object sender, RoutedEventArgs e )
        {

            this.Notch = ENotch.Reject50Hz;

        }

        private void radio_reject_60_hz_Checked( object sender, RoutedEventArgs e )
        {

            this.Notch = ENotch.Reject60Hz;

        }

        private void combobox_noise_rejection_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            this.NoiseRejection = (ENoiseRejectionCLI)combobox_noise_rejection.SelectedIndex;

        }


        /// <summary>
        /// Returns true to reject the input. The new chunk must contain a number. If the box
        /// already has text, the text as it would be after the edit must also parse and not exceed
        /// maxValue, e.g. "6400" plus "1" gives 64001, which is rejected when maxValue is 64000.
        /// </summary>
        private bool previewTextInput( TextBox textBox, double maxValue, string text )
        {
            bool invalid = false;
            if( !string.IsNullOrWhiteSpace( text ) && !string.IsNullOrWhiteSpace( textBox.Text ) )
            {
                double res = 0;
                if( double.TryParse( textBox.Text.Remove( textBox.SelectionStart, textBox.SelectionLength ).Insert( textBox.CaretIndex, text ), out res ) )
                {
                    if( res <= maxValue )
                    {
                        invalid = false;
                    }
                    else
                        invalid = true;
                }
                else
                    invalid = true;
            }

            return !isFloat( text, true ) | invalid;
        }


        /// <summary>
        /// True when a run of digits, with an optional decimal part, appears anywhere in text.
        /// </summary>
        private bool isFloat( string text, bool acceptNeg )
        {
            if( acceptNeg )
            {
                return Regex.IsMatch( text, @"-?\d+(?:\.\d+)?" );
            }
            return Regex.IsMatch( text, @"\d+(?:\.\d+)?" );
        }

        /// <summary>
        /// Builds the text as it would look after the keystroke; setting Handled to true blocks the
        /// keystroke.
        /// </summary>
        private void TextBox_PreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            TextBox textBox = sender as TextBox;
            string text = textBox.Text;
            text = text.Remove( textBox.SelectionStart, textBox.SelectionLength );
            text = text.Insert( textBox.CaretIndex, e.Text );

            e.Handled = isFloat( text, false ) == false;
        }

        /// <summary>
        /// The whole resulting text must also parse as int, e.g. "12" passes and "1.5" is blocked.
        /// </summary>
        private void TextBox_PreviewTextInputInt( object sender, TextCompositionEventArgs e )
        {
            TextBox textBox = sender as TextBox;
            string text = textBox.Text;
            text = text.Remove( textBox.SelectionStart, textBox.SelectionLength );
            text = text.Insert( textBox.CaretIndex, e.Text );


            bool isFloatText = isFloat( text, false );

            int ret;
            bool isInt = int.TryParse( text, out ret );

            
            e.Handled = (isFloatText & isInt) == false;
        }

        /// <summary>
        /// The injection time box uses the range-checked variant with MaxInjectionTime as the
        /// limit.
        /// </summary>
        private void textbox_injection_time_PreviewTextInput( object sender, TextCompositionEventArgs e )
        {
            TextBox textBox = sender as TextBox;

            e.Handled = this.previewTextInput( textBox, this.MaxInjectionTime, e.Text );
        }
        /// <summary>
        /// Applies the same integer rule to the text that TextAfterDrop returns for a drop at the
        /// pointer's character index.
        /// </summary>
        private void TextBox_PreviewDrop( object sender, DragEventArgs e )
        {
            TextBox textBox = (TextBox)sender;
            Point p = e.GetPosition( textBox );
            int pos = textBox.GetCharacterIndexFromPoint( p, true );
            string text = Utils.Utils.TextAfterDrop( textBox, e, pos );

            bool isFloatText = isFloat( text, false );


            int ret;
            bool isInt = int.TryParse( text, out ret );


            e.Handled = (isFloatText & isInt) == false;
        }





    }
}
