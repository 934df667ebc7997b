/*
 * Lets the user pick a time of day: an hour from 0 to 23 and a minute from 0 to 59, each chosen
 * from a list bound to the window itself. The window can be pre-filled from an "H:M" string. The
 * OK button closes it with DialogResult true. The caller then reads the choice either as seconds
 * since midnight (ScheduleDate) or as "HH:mm" text (Arg1).
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowExploreFromPcByWifi.xaml
    /// </summary>
    public partial class WindowExploreFromPcByWifi : MetroWindow, INotifyPropertyChanged
    {
        

        /// <summary>
        /// Raised by OnPropertyChanged so that bindings on DataContext = this refresh when Hour or
        /// Minute change.
        /// </summary>
        new public event PropertyChangedEventHandler PropertyChanged;

        protected new void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        ///
        /// heure séléctionné
        /// 
        private uint m_hour = 1;
        /// <summary>
        /// Has no range check of its own; only initView limits parsed values to below 24, and the
        /// bound list offers 0 to 23.
        /// </summary>
        public uint Hour
        {
            get { return m_hour; }
            set
            {
                m_hour = value;
                OnPropertyChanged("Hour");
            }
        }


        ///
        /// minute séléctionné
        /// 
        private uint m_minute = 0;
        public uint Minute
        {
            get { return m_minute; }
            set
            {
                m_minute = value;
                OnPropertyChanged("Minute");
            }
        }

        ///
        /// total en seconde pour lancer l'explore from pc 
        /// 
        public uint ScheduleDate
        {
            // Seconds since midnight, e.g. 14:30 gives 14 * 3600 + 30 * 60 = 52200.
            get { return (Hour * 3600) + (Minute * 60); }
        }

        public string Arg1
        {
            get
            {
                // The date part only carries the time for formatting, e.g. Hour 9 and Minute 5
                // give "09:05". Hour must stay below 24 and Minute below 60, or the DateTime
                // constructor throws.
                return new DateTime(1, 1, 1, (int)Hour, (int)Minute, 0).ToString("HH:mm");
            }
        }

        ///
        /// liste des heures
        /// 
        public ObservableCollection<uint> HoursList { get; set; } = new ObservableCollection<uint>();

        ///
        /// list des minutes
        /// 
        public ObservableCollection<uint> MinutesList { get; set; } = new ObservableCollection<uint>();


        public WindowExploreFromPcByWifi(string arg = "")
        {
            InitializeComponent();
            // DataContext is set before the lists are filled; ObservableCollection notifies the
            // bound lists as each item is added.
            DataContext = this;

            HoursList.Clear();
            for( uint i = 0; i < 24; i++ )
            {
                HoursList.Add( i );
            }

            MinutesList.Clear();
            for( uint i = 0; i < 60; i++ )
            {
                MinutesList.Add( i );
            }

            initView( arg );
        }

        /// <summary>
        /// An empty arg keeps the defaults of 1:00. Otherwise each part is applied only if it
        /// parses as unsigned and is in range, e.g. "25:30" leaves Hour at 1 and sets Minute to 30.
        /// </summary>
        void initView( string arg )
        {
            if( arg != "" )
            {
                uint ret;
                string[] get_arg = arg.Split( ':' );

                if( uint.TryParse( get_arg[0], out ret ) && ret < 24 )
                {
                    Hour = ret;
                }

                if( uint.TryParse( get_arg[1], out ret ) && ret < 60 )
                {
                    Minute = ret;
                }

            }

        }

        /// <summary>
        /// The caller checks DialogResult to know the time was confirmed.
        /// </summary>
        private void Button_Click( object sender, RoutedEventArgs e )
        {
            DialogResult = true;
            Close();
        }
    }
}
