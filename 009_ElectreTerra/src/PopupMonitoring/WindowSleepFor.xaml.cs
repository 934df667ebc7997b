/*
 * Dialog that picks a sleep duration in days, hours and minutes. It exposes the duration as a
 * count of seconds in ScheduleDate and as readable text in Arg1. The constructor fills the hour
 * and minute lists, then parses a previous Arg1 text back into Day, Hour and Minute. The text box
 * handlers reject typed or dropped input that would not leave an integer in the box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowSleepFor.xaml
    /// </summary>
    public partial class WindowSleepFor : MahApps.Metro.Controls.MetroWindow, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? name = null)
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

        /// <summary>
        /// Unlike Hour and Minute, Day raises no change event and has no upper bound.
        /// </summary>
        public uint Day { get; set; }
        
        public ObservableCollection<uint> HoursList { get; set; } = new ObservableCollection<uint>();
        public ObservableCollection<uint> MinutesList { get; set; } = new ObservableCollection<uint>();

        /// <summary>
        /// Total seconds; for example Day 1, Hour 8 and Minute 30 give 86400 + 28800 + 1800 =
        /// 117000.
        /// </summary>
        public uint ScheduleDate
        {
            get
            {
                return Hour * 3600 + Minute * 60 + Day * 86400;
            }
        }

        /// <summary>
        /// Six space-separated tokens, each number followed by its unit word. The plural resource
        /// is used only above 1, so 0 and 1 take the singular form. init reads the numbers back
        /// from tokens 0, 2 and 4.
        /// </summary>
        public string Arg1
        {
            get
            {
                return String.Format("{0} {1} {2} {3} {4} {5}", Day, (Day > 1 ? Properties.Resources.Days : Properties.Resources.Day),
                                Hour, (Hour > 1 ? Properties.Resources.Hours : Properties.Resources.Hour),
                                Minute, (Minute > 1 ? Properties.Resources.Minutes : Properties.Resources.Minute));
            }
        }

        public WindowSleepFor(string arg = "")
        {
            InitializeComponent();                        
            DataContext = this;
            // The lists hold 0 to 23 and 0 to 59, the same ranges that init accepts.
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
            // An empty argument, or one that does not split into exactly six tokens, leaves the
            // defaults of 0 days, 8 hours and 0 minutes.
            if(arg == "") { return; }
            //5 jours 1 heures 1 minutes
            string[] v = arg.Split(" ");
            if(v.Length != 6) { return; }
            // A token that does not parse keeps the current value. An hour of 24 or more, or a
            // minute of 60 or more, is also ignored, while the day has no bound.
            if(uint.TryParse(v[0],out uint day))
            {
                Day = day;
            }
            if(uint.TryParse(v[2],out uint hour))
            {
                if(hour < 24)
                {
                    Hour = hour;
                }
            }
            if (uint.TryParse(v[4], out uint minute))
            {
                if (minute < 60)
                {
                    Minute = minute;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Reports whether the text contains a decimal number; with acceptNeg, the number may carry
        /// a leading minus sign.
        /// </summary>
        bool isFloat(string text, bool acceptNeg)
        {
            if (acceptNeg)
                return Regex.IsMatch(text, @"-?\d+(?:\.\d+)?");
            else
                return Regex.IsMatch(text, @"\d+(?:\.\d+)?");
        }

        /// <summary>
        /// Builds the text as it would be once the typed characters replace the selection at the
        /// caret. The input is cancelled through Handled when that text is not a number or does not
        /// fit an Int32. For example, "12" with "3" typed becomes "123" and is accepted, while "-"
        /// typed into an empty box becomes "-" and is rejected.
        /// </summary>
        private void TextBox_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            TextBox thisTextBox = (TextBox)sender;

            string actualText = thisTextBox.Text;

            actualText = actualText.Remove(thisTextBox.SelectionStart, thisTextBox.SelectionLength);
            actualText = actualText.Insert(thisTextBox.CaretIndex, e.Text);

            bool isAcceptedFloat = isFloat(actualText, false); //as a string
            bool isAcceptiInt = Int32.TryParse(actualText, out int val); //as an int

            e.Handled = (isAcceptedFloat == false || isAcceptiInt == false);
        }

        /// <summary>
        /// Checks the text as it would be after dropping the dragged text at the drop point,
        /// rejecting the drop if it would not parse as an int.
        /// </summary>
        private void TextBox_PreviewDropInputInt(object sender, DragEventArgs e)
        {
            TextBox thisTextBox = (TextBox)sender; //The TextBox 

            Point point = e.GetPosition(thisTextBox);
            int charIndex = thisTextBox.GetCharacterIndexFromPoint(point, true);

            // When the drop point lies after the selection, the index is moved back by the
            // selection length, but not below the selection start, so it counts positions without
            // the selected characters. For example, start 1, length 2 and index 5 give 3.
            if (charIndex > thisTextBox.SelectionStart)
                charIndex = Math.Max(thisTextBox.SelectionStart, charIndex - thisTextBox.SelectionLength);
            string actualText = Utils.Utils.TextAfterDrop(thisTextBox, e, charIndex);

            bool isAcceptedFloat = isFloat(actualText, false); //as a string
            bool isAcceptiInt = Int32.TryParse(actualText, out int val); //as an int

            e.Handled = (isAcceptedFloat == false || isAcceptiInt == false);
        }
    }
}
