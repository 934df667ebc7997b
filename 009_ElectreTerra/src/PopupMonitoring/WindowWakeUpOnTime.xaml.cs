/*
 * Lets the user pick a time of day and returns it as an hour and minute, defaulting to 08:00. The
 * constructor binds the window to itself, fills the hour list with 0–23 and the minute list with
 * 0–59, then applies any "hour:minute" preset. Callers can read the choice as seconds since
 * midnight or as "HH:mm" text. Button_Click closes the window with a true dialog result.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Electre_Terra.PopupMonitoring
{
    public partial class WindowWakeUpOnTime : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
	{
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public uint Hour
        {
            get
            {
                return m_hour;
            }
            set
            {
                m_hour = value;
                OnPropertyChanged();
            }
        }
        public uint Minute
        {
            get
            {
                return m_minute;
            }
            set
            {
                m_minute = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Seconds since midnight, e.g. 8:30 gives 8*3600 + 30*60 = 30600.
        /// </summary>
        public uint ScheduleDate { get => Hour * 3600 + Minute * 60; }

        public string Arg1
        {
            get
            {
                // Day one of year one only carries the time, so hour 8 and minute 5 format as
                // "08:05".
                DateTime d = new(1, 1, 1, (int)Hour, (int)Minute, 0);
                return d.ToString("HH:mm");

            }
        }
        public ObservableCollection<uint> HoursList { get; set; } = new ObservableCollection<uint>();
        public ObservableCollection<uint> MinutesList { get; set; } = new ObservableCollection<uint>();
        private uint m_hour = 8;
        private uint m_minute = 0;
        public WindowWakeUpOnTime(string arg="")
        {
            InitializeComponent();
            // Bindings in the view resolve against this window's own properties.
            DataContext = this;

            HoursList.Clear();
            for (uint i = 0; i < 24; i++)
            {
                HoursList.Add(i);
            }
            MinutesList.Clear();
            for (uint i = 0; i < 60; i++)
            {
                MinutesList.Add(i);
            }
            // The preset is applied after both lists are filled.
            initView(arg);
        }

        private void initView(string arg)
        {
            if (arg != "")
            {
                string[] p=arg.Split(':');
                // Each part is checked on its own: "25:30" keeps hour 8 but sets minute 30, and
                // text without exactly one colon keeps both defaults.
                if (p.Length==2)
                {
                    uint t;
                    if (uint.TryParse(p[0], out t) && t<24)
                    {
                        this.Hour=t;
                    }
                    uint minute;
                    if (uint.TryParse(p[1], out minute) && minute<60)
                    {
                        this.Minute=minute;
                    }
                }
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

    }
}
