/*
 * Window that binds to itself so the user can edit a serial key, then stores it. An empty entry is
 * turned into "DEMO", and "DEMO" is stored without a pro-key check. Any other value must pass
 * SoftwareKey.CheckProKey. An invalid key shows a warning and keeps the window open. After any
 * store attempt the window closes, whether or not the store succeeded.
 */
using LoggerWpf;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CLI;
using Electre_Terra.Windows;

namespace Electre_Terra
{
    public partial class SetKeyWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The initial value is read from the stored serial when the window is constructed.
        /// </summary>
        public string SerialCode { get; set; } = SoftwareKey.GetSerial(SoftwareKey.KeyRegDataElectreTerra, SoftwareKey.KeySerial);

        public SetKeyWindow()
        {
            InitializeComponent();
            this.DataContext = this;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Treating an empty entry as "DEMO" means a cleared field still stores something.
            if (SerialCode == "")
                SerialCode = "DEMO";

            // Only non-demo keys are validated; the demo key skips CheckProKey.
            if (SerialCode != "DEMO" && !SoftwareKey.CheckProKey(SerialCode))
            {
                MessageBox.Show(Properties.Resources.MessageBadSerialCode, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                // The return code is read as follows, going by the log text: -1 means failure, 0
                // means the key was stored under HKEY_LOCAL_MACHINE, and 1 means it was stored
                // under HKEY_CURRENT_USER. Any other value is neither logged nor reported.
                int ret = SoftwareKey.SetSerial(SerialCode, SoftwareKey.KeyRegDataElectreTerra, SoftwareKey.KeySerial);
                if (ret == -1)
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, "Fail register key", SeverityLogger.Error);
                    MessageBox.Show(Properties.Resources.MessageFailRegisterKey, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else if (ret == 0)
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, "Key register at HKEY_LOCAL_MACHINE", SeverityLogger.Success);
                }
                else if (ret == 1)
                {
                    LoggerUI.Instance.Add(ESystemLog.MainWindow, "Key register at HKEY_CURRENT_USER", SeverityLogger.Success);
                }
                Close();
            }
        }
    }
}
