/*
 * Dialog that fills a combo box with the names of installed printers and preselects the first one.
 * OK and Cancel set DialogResult to true or false. When no printer is found, the dialog shows a
 * message on load and closes itself with a false result.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MahApps.Metro.Controls;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour SelectPrinterDialog.xaml
    /// </summary>
    public partial class SelectPrinterDialog : MetroWindow
    {
        private ObservableCollection<string> m_printers = new ObservableCollection<string>();

        public SelectPrinterDialog()
        {
            InitializeComponent();
            fillComboPrinter();

        }

        /// <summary>
        /// Returns null when nothing is selected or the selected item is not a string.
        /// </summary>
        public string Printer
        {
            get
            {
                return ComboboxPrinters.SelectedItem as string;
            }
        }

        private void fillComboPrinter()
        {
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                m_printers.Add(printer);
            }
            this.ComboboxPrinters.ItemsSource = m_printers;
            // Preselecting index 0 means Printer already has a value if the user clicks OK without
            // touching the list.
            if (this.ComboboxPrinters.Items.Count > 0)
                this.ComboboxPrinters.SelectedIndex = 0;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The check runs on Loaded rather than in the constructor because DialogResult can only be
        /// set once the window is shown as a dialog.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_printers.Count == 0)
            {
                MessageBox.Show(Electre_Terra.Properties.Resources.NoPrinterFound);
                this.DialogResult = false;
                this.Close();
            }
        }
    }
}
