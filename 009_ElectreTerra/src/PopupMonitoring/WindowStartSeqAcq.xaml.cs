/*
 * Dialog that lists the .sqt files of a workspace folder as checkable items held by
 * ModelViewStartSeqAcq and passes the model's Arg1 to the caller. The constructor builds the
 * model, makes it the DataContext and fills the list. It preselects the file named by the given
 * path, or else the first file. If the workspace is empty or missing, a folder picker is shown
 * first. OK closes the dialog only when at least one sequence is checked.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowStartSeqAcq.xaml
    /// </summary>
    public partial class WindowStartSeqAcq : MahApps.Metro.Controls.MetroWindow
    {
        public ModelViewStartSeqAcq modelViewStartSeqAcq;

        public List<string> Arg1
        {
            get
            {
                return modelViewStartSeqAcq.Arg1;
            }
        }

        public string Workspace
        {
            get
            {
                return modelViewStartSeqAcq.Workspace;
            }
            set
            {
                modelViewStartSeqAcq.Workspace = value;
            }
        }

        public WindowStartSeqAcq(string workspace = "", string path_sequence_filename = "")
        {
            InitializeComponent();                        
            modelViewStartSeqAcq = new ModelViewStartSeqAcq(workspace);
            DataContext = modelViewStartSeqAcq;
            FillListbox(path_sequence_filename);            
        }

        /// <summary>
        /// Rebuilds the model's list from the files in Workspace. It keeps only names whose
        /// extension is .sqt in any letter case and stores each file name without its folder.
        /// </summary>
        private void UpdateSequenceList()
        {
            modelViewStartSeqAcq.m_sequence_filename.Clear();
            if(Workspace == "" || Directory.Exists(Workspace) == false)
            {
                // When the folder is unusable, the user picks one: OK or Yes takes the chosen
                // path, and Cancel leaves the list empty and Workspace unchanged. The Forms
                // DialogResult is written out in full because the window's own DialogResult
                // property has the same name.
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.Description = Properties.Resources.SelectSqtDirectory;
                System.Windows.Forms.DialogResult result = dlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                {
                    Workspace = dlg.SelectedPath;
                }
                else if(result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }
            // Any other dialog outcome, or a folder that still does not exist, clears Workspace
            // and leaves the list empty.
            if (Workspace == "" || Directory.Exists(Workspace) == false)
            {
                Workspace = "";
                return; 
            }
            foreach(string item in Directory.GetFiles(Workspace))
            {
                if(Path.GetExtension(item).ToLower() != ".sqt")
                {
                    continue;
                }
                modelViewStartSeqAcq.m_sequence_filename.Add(new ModelViewStartSeqAcq.CheckedSequenceItem() { Filename = Path.GetFileName(item), Checked = false });
            }
            ListBoxSequenceFilename.ItemsSource = modelViewStartSeqAcq.m_sequence_filename;
        }

        /// <summary>
        /// Names longer than MaxLenghtSequenceFileName minus one are disabled and given a tooltip
        /// stating the limit. The item whose name equals the file name of the given path is
        /// checked; if none matches, the first item is checked instead. Change events are raised
        /// explicitly after each assignment so the bound items refresh.
        /// </summary>
        private void FillListbox(string path_file_selected)
        {
            UpdateSequenceList();            
            bool bSelected = false;
            foreach(var myitem in  modelViewStartSeqAcq.m_sequence_filename)
            {
                if (myitem.Filename.Count() > (CLI.Script.MaxLenghtSequenceFileName - 1))
                {
                    myitem.Enabled = false;
                    myitem.Tooltip = Electre_Terra.Properties.Resources.FilenameIsTooLong + ". " + Electre_Terra.Properties.Resources.MaxLenghtIs +  " " + ((CLI.Script.MaxLenghtSequenceFileName - 1).ToString());
                    myitem.OnPropertyChanged("Enabled");
                    myitem.OnPropertyChanged("Tooltip");
                }

                if (myitem.Filename == Path.GetFileName(path_file_selected))
                {
                    myitem.Checked = true;
                    myitem.OnPropertyChanged("Checked");
                    bSelected = true;
                }                
            }
            if(bSelected == false && modelViewStartSeqAcq.m_sequence_filename.Count > 0)
            {
                modelViewStartSeqAcq.m_sequence_filename.First().Checked = true;
                modelViewStartSeqAcq.m_sequence_filename.First().OnPropertyChanged("Checked");
            }

            ListBoxSequenceFilename.UpdateLayout();
        }

    private void Button_Click(object sender, RoutedEventArgs e)
        {

            // With nothing checked, a warning is shown and the window stays open.
            if(modelViewStartSeqAcq.GetNbSelectedSequence <= 0)
            {
                System.Windows.MessageBox.Show(Electre_Terra.Properties.Resources.MessageWarningNeedSelectSequence);
                return;
            }
            DialogResult = true;
            Close();
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            modelViewStartSeqAcq.CheckAll();
        }

        private void UnselectAllButton_Click(object sender, RoutedEventArgs e)
        {
            modelViewStartSeqAcq.UnCheckAll();
        }
    }
}
