/*
 * Dialog that asks for an acquisition file name and returns it with the .rpp extension in Arg1.
 */
using System.IO;
using System.Windows;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowStartAcq.xaml
    /// </summary>
    public partial class WindowStartAcq : MahApps.Metro.Controls.MetroWindow
    {
        public string AcquisitionFilename { get; set; }
        public string Arg1 
        { 
            get
            {
                return AcquisitionFilename + ".rpp";
            }
        }
       
        public WindowStartAcq()
        {
            AcquisitionFilename = "VES_profiling";
            InitializeComponent();
            DataContext = this;

            // The limit leaves room for the ".rpp" suffix within
            // CLI.Script.MaxLenghtSequenceFileName minus one characters.
            textbox_acquisition_filename.MaxLength = (CLI.Script.MaxLenghtSequenceFileName - 1) - ".rpp".Length;
        }

        public WindowStartAcq(string arg)
        {            
            InitializeComponent();
            //.rpp
            AcquisitionFilename = Path.GetFileNameWithoutExtension(arg);
            DataContext = this;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
