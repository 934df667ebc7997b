/*
 * Holds a list of sequence files the user can tick and turns the ticked ones into an argument
 * list. The item properties are plain auto-properties, so the bulk check helpers raise the Checked
 * notification themselves after each change. Arg1 and the selected count both walk the collection
 * in its current order.
 */
using System.Collections.Generic;
using System.Windows;

using Utils;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;

namespace Electre_Terra
{    
    public class ModelViewStartSeqAcq : INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by Arg1, GetNbSelectedSequence, CheckAll and UnCheckAll; its order is the order
        /// of the paths Arg1 returns.
        /// </summary>
        public ObservableCollection<CheckedSequenceItem> m_sequence_filename = new ObservableCollection<CheckedSequenceItem>();

        /// <summary>
        /// Setting Checked, Filename, Tooltip or Enabled raises no event by itself, so code that
        /// changes them must call OnPropertyChanged with the property name.
        /// </summary>
        public class CheckedSequenceItem : INotifyPropertyChanged
        {
            public bool Checked { get; set; }
            public string Filename { get; set; } = "";
            public string Tooltip { get; set; } = "";
            public bool Enabled { get; set; } = true;

            public CheckedSequenceItem()
            {
                Checked = false;
                Enabled = true;
            }

            public event PropertyChangedEventHandler PropertyChanged;
            internal void OnPropertyChanged([CallerMemberName] string propName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
            }
        }

        public ModelViewStartSeqAcq()
        {
            Workspace = "";
        }
        public ModelViewStartSeqAcq(string workspace)
        {
            Workspace = workspace;
        }
        /// <summary>
        /// Builds a new list on every read. Example: a.seq (checked), b.seq (unchecked) and c.seq
        /// (checked) give SEQ/a.seq and SEQ/c.seq. An empty or all-unchecked collection gives an
        /// empty list.
        /// </summary>
        public List<string> Arg1
        {
            get
            {
                List<string> seq = new List<string>();
                foreach (var a_seq in m_sequence_filename)
                {
                    if (a_seq.Checked)
                        seq.Add("SEQ/" + a_seq.Filename);
                }
                return seq;
            }
        }

        public string Workspace { get; set; }

        /// <summary>
        /// Counts the same items that Arg1 includes, so it equals Arg1.Count.
        /// </summary>
        public int GetNbSelectedSequence
        {
            get
            {
                int nb = 0;
                foreach (var a_seq in m_sequence_filename)
                {
                    if (a_seq.Checked)
                        nb++;
                }
                return nb;
            }
        }

        public void CheckAll()
        {            
            foreach (CheckedSequenceItem a_seq in m_sequence_filename)
            {
                // Disabled items end up unchecked, even if they were checked before.
                a_seq.Checked = a_seq.Enabled;
                // Needed because the Checked setter raises nothing; without it, bound checkboxes
                // would not refresh.
                a_seq.OnPropertyChanged("Checked");
            }                
        }

        public void UnCheckAll()
        {            
            foreach (CheckedSequenceItem a_seq in m_sequence_filename)
            {
                a_seq.Checked = false;
                a_seq.OnPropertyChanged("Checked");
            }                
        }
                
        public event PropertyChangedEventHandler PropertyChanged;
        internal void OnPropertyChanged([CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

    }

}
