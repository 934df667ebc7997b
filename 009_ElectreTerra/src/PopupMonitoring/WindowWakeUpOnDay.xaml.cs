/*
 * Dialog that picks a weekly wake-up time as a weekday, hour and minute. It exposes that time as
 * seconds counted from Monday 00:00 in ScheduleDate and as a day name followed by HH:mm in Arg1.
 * The constructor fills the 0–23 and 0–59 lists and can parse a previous Arg1 text back into the
 * fields.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowWakeUpOnDay.xaml
    /// </summary>
    public partial class WindowWakeUpOnDay : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
        {            
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        public DayOfWeek Day
        {
            get
            {
                return m_day_of_week;
            }
            set
            {
                m_day_of_week = value;
                OnPropertyChanged("Day");
            }
        }
        private DayOfWeek m_day_of_week = DayOfWeek.Monday;
        public uint Hour
        {
            get
            {
                return m_hour;
            }
            set
            {
                m_hour = value;
                OnPropertyChanged("Hour");
            }
        }
        private uint m_hour = 8;
        public uint Minute
        {
            get
            {
                return m_minute;
            }
            set
            {
                m_minute = value;
                OnPropertyChanged("Minute");
            }
        }
        private uint m_minute;
        public ObservableCollection<uint> HoursList { get; set; } = new ObservableCollection<uint>();
        public ObservableCollection<uint> MinutesList { get; set; } = new ObservableCollection<uint>();

        /// <summary>
        /// DayOfWeek counts Sunday as 0, so the index is shifted to make Monday 0 and Sunday 6. For
        /// example, Wednesday (3) becomes 2 and gives 172800 seconds, while Sunday gives 518400.
        /// </summary>
        public uint DaySecond
        {
            get
            {
                uint dayIndex = (uint)Day;
                if (Day == DayOfWeek.Sunday)
                {
                    dayIndex = 6;
                }
                else
                {
                    dayIndex--;
                }
                return dayIndex * 86400;
            }
        }

        /// <summary>
        /// For example, Wednesday 21:00 gives 75600 + 172800 = 248400 seconds; the largest value,
        /// Sunday 23:59, is 604740.
        /// </summary>
        public uint ScheduleDate
        {
            get
            {
                return Hour * 3600 + Minute * 60 + DaySecond;
            }
        }

        /// <summary>
        /// The DateTime on 1 January of year 1 serves only to format the time as two-digit HH:mm.
        /// It throws if Hour is above 23 or Minute is above 59.
        /// </summary>
        public string Arg1
        {
            get
            {
                DateTime date = new DateTime(1,1,1,(int)Hour, (int)Minute,0);

                return ExtensionDayOfWeek.ToString(Day) + " " + date.ToString("HH:mm");
            }
        }

        public WindowWakeUpOnDay(string arg = "")
        {
            InitializeComponent();                        
            DataContext = this;
            HoursList.Clear();
            for(uint itemHour = 0; itemHour < 24; itemHour++)
            {
                HoursList.Add(itemHour);
            }
            MinutesList.Clear();
            for (uint itemMin= 0; itemMin < 60; itemMin++)
            {
                MinutesList.Add(itemMin);
            }
            init(arg);
        }

        private void init(string arg)
        {
            // Expects "<day> <HH>:<mm>"; any other shape leaves the defaults of Monday 08:00. The
            // day is applied before the time is parsed, and an hour or minute that does not parse
            // or is out of range keeps its previous value.
            if(arg != "")
            {
                //Sunday 21:00
                string[] v = arg.Split(" ");
                if(v.Length != 2) { return; }
                string[] vhoursMin = v[1].Split(":");
                if(vhoursMin.Length != 2) { return; }

                Day = ExtensionDayOfWeek.GetDayOfWeek(v[0]);
                if(uint.TryParse(vhoursMin[0],out uint hour))
                {
                    if(hour < 24)
                    {
                        Hour = hour;
                    }
                }
                if (uint.TryParse(vhoursMin[1], out uint minute))
                {
                    if (minute < 60)
                    {
                        Minute = minute;
                    }
                }                
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
