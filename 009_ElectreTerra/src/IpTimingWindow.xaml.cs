/*
 * Shows and edits a grid of five rows, each holding four optional whole-number timing values, and
 * converts that grid to and from a flat 20-element array through the Tm property. The window is
 * its own DataContext, so XAML bindings read ListTm, EditMode, ViewMode, VDly and MDly directly
 * from it. Text typing and drag-drop into text boxes are filtered by two preview handlers. These
 * reject any edit whose resulting text is not a valid integer. The confirm button closes the
 * dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utils;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour IpTimingWindow.xaml
    /// </summary>
    public partial class IpTimingWindow : MahApps.Metro.Controls.MetroWindow, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// One grid row; a null field is an empty cell, which Tm later reads as 0.
        /// </summary>
        public class ItemTm
        {
            public int? tm0 { get; set; }
            public int? tm1 { get; set; }
            public int? tm2 { get; set; }
            public int? tm3 { get; set; }
            public ItemTm()
            {
                tm0 = null;
                tm1 = null;
                tm2 = null;
                tm3 = null;
            }
        }

        public ObservableCollection<ItemTm> ListTm { get; set; }

        public Int32 VDly { get; set; }
        public Int32 MDly { get; set; }


        public bool EditMode { get; set; }
        /// <summary>
        /// Always the opposite of EditMode, and it raises no change notification of its own, so
        /// bindings see it only as it is when they first read it.
        /// </summary>
        public bool ViewMode
        {
            get
            {
                return !EditMode;
            }
        }

        /// <summary>
        /// Column-major layout: indices 0–4 are tm0 of rows 0–4, 5–9 are tm1, 10–14 are tm2 and
        /// 15–19 are tm3, so value[7] is row 2's tm1. The getter needs at least five rows, and the
        /// setter needs at least 20 elements.
        /// </summary>
        public int[] Tm
        {
            get
            {
                return new int[] { ListTm[0].tm0.GetValueOrDefault(), ListTm[1].tm0.GetValueOrDefault(), ListTm[2].tm0.GetValueOrDefault(), ListTm[3].tm0.GetValueOrDefault(), ListTm[4].tm0.GetValueOrDefault(),
                    ListTm[0].tm1.GetValueOrDefault(), ListTm[1].tm1.GetValueOrDefault(), ListTm[2].tm1.GetValueOrDefault(), ListTm[3].tm1.GetValueOrDefault(), ListTm[4].tm1.GetValueOrDefault(),
                    ListTm[0].tm2.GetValueOrDefault(), ListTm[1].tm2.GetValueOrDefault(), ListTm[2].tm2.GetValueOrDefault(), ListTm[3].tm2.GetValueOrDefault(), ListTm[4].tm2.GetValueOrDefault(),
                    ListTm[0].tm3.GetValueOrDefault(), ListTm[1].tm3.GetValueOrDefault(), ListTm[2].tm3.GetValueOrDefault(), ListTm[3].tm3.GetValueOrDefault(), ListTm[4].tm3.GetValueOrDefault()};
            }
            set
            {
                // The existing row objects are replaced rather than updated, and the collection's
                // own Clear/Add notifications refresh the grid.
                ListTm.Clear();
                ListTm.Add(new ItemTm() { tm0 = value[0], tm1 = value[5], tm2 = value[10], tm3 = value[15] });
                ListTm.Add(new ItemTm() { tm0 = value[1], tm1 = value[6], tm2 = value[11], tm3 = value[16] });
                ListTm.Add(new ItemTm() { tm0 = value[2], tm1 = value[7], tm2 = value[12], tm3 = value[17] });
                ListTm.Add(new ItemTm() { tm0 = value[3], tm1 = value[8], tm2 = value[13], tm3 = value[18] });
                ListTm.Add(new ItemTm() { tm0 = value[4], tm1 = value[9], tm2 = value[14], tm3 = value[19] });
            }
        }
            
        public IpTimingWindow(bool editMode)
        {
            // Set before InitializeComponent so the first binding pass already sees the right
            // mode.
            EditMode = editMode;

            InitializeComponent();

            DataContext = this;

            // Runs after DataContext is assigned, so the new ListTm must be announced through
            // PropertyChanged for bindings to pick it up.
            init();
        }

        private void init()
        {
            initListTm();
            VDly = 0;
            MDly = 0;
        }

        private void initListTm()
        {
            if (ListTm == null)
            {
                ListTm = new ObservableCollection<ItemTm>();
            }
            else
            {
                ListTm.Clear();
            }
            // Always five empty rows, matching the five rows that Tm reads and writes.
            for (int i = 0; i < 5; i++)
            {
                ListTm.Add(new ItemTm());
            }
            OnPropertyChanged("ListTm");
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Gives a caller of ShowDialog a true result. Closing the window by other means does
            // not set this.
            DialogResult = true;
            this.Close();
        }

        private void TextBox_PreviewTextInputInt(object sender, TextCompositionEventArgs e)
        {
            TextBox tbx = sender as TextBox;
            // Builds the text as it would look after the keystroke, with any selected text
            // replaced by the typed text.
            String value = tbx.Text.Remove(tbx.SelectionStart, tbx.SelectionLength).Insert(tbx.CaretIndex, e.Text);
            bool isFloat = Utils.Utils.IsFloat(value);
            bool isInt = Int32.TryParse(value, out _);
            // The input is kept only if the text passes both IsFloat and Int32.TryParse, so "1.5"
            // and out-of-range numbers are rejected.
            e.Handled = !isFloat || !isInt;
        }

        private void TextBox_PreviewDrop(object sender, DragEventArgs e)
        {            
            TextBox tbx = (TextBox)sender;
            Point position = e.GetPosition(tbx);
            // With snapping on, a drop outside the text goes to the nearest character position, so
            // the preview matches where the text will land.
            int index = tbx.GetCharacterIndexFromPoint(position, true);
            String value = Utils.Utils.TextAfterDrop(tbx, e, index);
            bool isDouble = Utils.Utils.IsFloat(value);
            bool isInt = Int32.TryParse(value, out _);
            e.Handled = !isDouble || !isInt;
        }
    }
}
