using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace Electre_Terra.User_Controls
{
    /// <summary>
    /// The checked list of the workspace's .sqt files, as in WindowStartSeqAcq, shared by the
    /// popups that pick sequences.
    /// </summary>
    public partial class UserControlSelectSqt : System.Windows.Controls.UserControl
    {
        public ModelViewStartSeqAcq modelViewStartSeqAcq = new ModelViewStartSeqAcq();

        public UserControlSelectSqt()
        {
            InitializeComponent();
            ListBoxSequenceFilename.ItemsSource = modelViewStartSeqAcq.m_sequence_filename;
        }

        public List<string> Arg1 => modelViewStartSeqAcq.Arg1;

        public string Workspace
        {
            get { return modelViewStartSeqAcq.Workspace; }
            set { modelViewStartSeqAcq.Workspace = value; }
        }

        /// <summary>
        /// Lists the workspace's .sqt files (asking for the folder when it is missing), disables the
        /// names that are too long for the device, and checks the given file, or the first one.
        /// </summary>
        public void FillListbox(string path_file_selected)
        {
            modelViewStartSeqAcq.m_sequence_filename.Clear();
            if (Workspace == "" || !Directory.Exists(Workspace))
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog { Description = Properties.Resources.SelectSqtDirectory };
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                Workspace = dlg.SelectedPath;
            }
            foreach (string item in Directory.GetFiles(Workspace).Where(f => Path.GetExtension(f).ToLower() == ".sqt"))
            {
                var entry = new ModelViewStartSeqAcq.CheckedSequenceItem { Filename = Path.GetFileName(item) };
                if (entry.Filename.Length > CLI.Script.MaxLenghtSequenceFileName - 1)
                {
                    entry.Enabled = false;
                    entry.Tooltip = Properties.Resources.FilenameIsTooLong + ". " + Properties.Resources.MaxLenghtIs + " " + (CLI.Script.MaxLenghtSequenceFileName - 1);
                }
                modelViewStartSeqAcq.m_sequence_filename.Add(entry);
            }
            if (!CheckFile(path_file_selected) && modelViewStartSeqAcq.m_sequence_filename.Count > 0)
            {
                modelViewStartSeqAcq.m_sequence_filename.First().Checked = true;
                modelViewStartSeqAcq.m_sequence_filename.First().OnPropertyChanged("Checked");
            }
        }

        /// <summary>Checks the entry of a file (by its name only); false when it is not listed.</summary>
        public bool CheckFile(string path_file)
        {
            string name = Path.GetFileName(path_file ?? "");
            var item = modelViewStartSeqAcq.m_sequence_filename.FirstOrDefault(i => i.Filename == name);
            if (item == null)
                return false;
            item.Checked = true;
            item.OnPropertyChanged("Checked");
            return true;
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs e) => modelViewStartSeqAcq.CheckAll();

        private void UnselectAllButton_Click(object sender, RoutedEventArgs e) => modelViewStartSeqAcq.UnCheckAll();
    }
}
