/*
 * Sequence selection dialog that delegates the file list, workspace and selection to the
 * UCSelectSqt control and passes the control's Arg1 through.
 */
using System.Collections.Generic;
using System.Windows;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowStartSeqAcqEdit.xaml
    /// </summary>
    public partial class WindowStartSeqAcqEdit : MahApps.Metro.Controls.MetroWindow
    {               

        public List<string> Arg1
        {
            get
            {
                return UCSelectSqt.Arg1;
            }
        }

        public string Workspace
        {
            get
            {
                return UCSelectSqt.Workspace;
            }
            set
            {
                UCSelectSqt.Workspace = value;
            }
        }

        public WindowStartSeqAcqEdit(string workspace = "", string path_sequence_filename = "")
        {
            InitializeComponent();            
            DataContext = UCSelectSqt.modelViewStartSeqAcq;
            // Workspace is set before FillListbox so the list is read from the given folder, and
            // the given file name is then handed to the control for selection.
            Workspace = workspace;

            UCSelectSqt.FillListbox(path_sequence_filename);
        }        

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
