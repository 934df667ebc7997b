/*
 * Hosts a graph control in a WPF page tab and accepts drag-and-drop of .SQT files, passing the
 * first dropped file to the main window's OpenSqt. The graph reads and writes its cancel action
 * through delegates bound to this tab's CancelThreadAction, so that value is kept on the tab. Busy
 * checks and thread shutdown are passed on to the graph.
 */
using CLI;
using Electre_Terra.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using static Electre_Terra.Page2D;

namespace Electre_Terra
{
    /// <summary>
    /// Interaction logic for PageTabGraph2D.xaml
    /// </summary>
    public partial class PageTabGraph2D : PageTab, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public PageTabGraph2D(Page2D parent)
        {
            PageParent = parent;

            InitializeComponent();
            // Binding paths in the XAML resolve against this tab instance.
            DataContext = this;

            // The graph stores and reads its cancel action through these delegates, so the value
            // lives on the tab; a null value is reported to the graph as None.
            Graph.SetCancelThreadAction = val => CancelThreadAction = val;
            Graph.GetCancelThreadAction = () => CancelThreadAction ?? ECancelThreadAction.None;
            Graph.EndThreadAction += EndThreadAction;
        }



        /// <summary>
        /// The drop is refused unless every dropped path has an .SQT extension, compared
        /// case-insensitively. For example, "a.sqt" is accepted, but "a.sqt" together with "b.txt"
        /// is refused, and so is a file with no extension, because its empty extension does not
        /// match.
        /// </summary>
        private void Page_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            bool dataIsValid = true;
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, true))
            {
                var filenames = e.Data.GetData(System.Windows.DataFormats.FileDrop, true) as string[];
                if (filenames != null)
                {
                    foreach (string filename in filenames)
                    {
                        string? ext = Path.GetExtension(filename);
                        if (ext == null || ext.ToUpperInvariant() != ".SQT")
                        {
                            dataIsValid = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                dataIsValid = false;
            }

            if (!dataIsValid)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
        }

        private void Page_Drop(object sender, System.Windows.DragEventArgs e)
        {
            LoggerWpf.LoggerUI.Instance.Add(ESystemLog.TabGraph2D, "Drop file");
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
            {
                // Only the first file is opened, and any further dropped files are ignored.
                string[] files = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);
                if (files.Length > 0)
                {
                    if (Application.Current.MainWindow is MainWindow mainWindow)
                    {
                        mainWindow.OpenSqt(files[0]);
                    }
                }
            }
        }


        public override bool ThreadIsBusy()
        {
            return Graph.ThreadIsBusy();
        }

        public override void FinishAllThread(ECancelThreadAction action)
        {
            // The action is stored before the graph is told, so the graph sees the new value when
            // it reads it back through GetCancelThreadAction.
            CancelThreadAction = action;
            Graph.FinishAllThread(action);
        }

        private void PageTab_Loaded(object sender, RoutedEventArgs e)
        {
            Graph.StepByStepActive = false;
            Graph.InitControl();
        }
    }

}
