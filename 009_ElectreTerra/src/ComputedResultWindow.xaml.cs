/*
 * Shows a summary comparing counts and estimated acquisition times suffixed Original and Opti. The
 * window itself is the DataContext for binding, and the caller fills the properties. The two
 * string properties turn the time spans into text. A ThinkSharp feature tour is stepped along as
 * the user opens, saves from or closes the window.
 */
using System;
using System.Windows;
using MahApps.Metro.Controls;
using ThinkSharp.FeatureTouring.Navigation;

namespace Electre_Terra 
{
    public partial class ComputedResultWindow : MetroWindow
    {
        public int NbQuadripoleOriginal { get; set; }

        public int NbInjectionOriginal { get; set; }

        public int NbChannelUsedOriginal { get; set; }

        public TimeSpan NbEstimatedAcqTimeOriginal { get; set; }

        public string NbEstimatedAcqTimeOriginalStr
        {
            get
            {
                var timeSpan = NbEstimatedAcqTimeOriginal;
                // Formats by whole days. With 0 days the result is 05:04:03. With 1 day it uses
                // the singular resource, as in 1 Day 02:00:00, and more days use the plural
                // resource. A negative Days count gives an empty string. The hh field holds only
                // the hours left over after whole days.
                if (timeSpan.Days == 1)
                {
                    return timeSpan.Days.ToString() + " " + Electre_Terra.Properties.Resources.Day + " " + timeSpan.ToString(@"hh\:mm\:ss");
                }
                else if (timeSpan.Days == 0)
                {
                    return timeSpan.ToString(@"hh\:mm\:ss");
                }
                else if (timeSpan.Days > 1)
                {
                    return timeSpan.Days.ToString() + " " + Electre_Terra.Properties.Resources.Days + " " + timeSpan.ToString(@"hh\:mm\:ss");
                }
                else
                {
                    return "";
                }
            } 
        }

        public int NbQuadripoleOpti { get; set; }

        public int NbInjectionOpti { get; set; }

        public int NbChannelUsedOpti { get; set; }

        public TimeSpan NbEstimatedAcqTimeOpti { get; set; }

        public string NbEstimatedAcqTimeOptiStr
        {
            get
            {
                var timeSpan = NbEstimatedAcqTimeOpti;
                // Same rules as NbEstimatedAcqTimeOriginalStr, applied to the Opti time span.
                if (timeSpan.Days == 1)
                {
                    return timeSpan.Days.ToString() + " " + Electre_Terra.Properties.Resources.Day + " " + timeSpan.ToString(@"hh\:mm\:ss");
                }
                else if (timeSpan.Days == 0)
                {
                    return timeSpan.ToString(@"hh\:mm\:ss");
                }
                else if (timeSpan.Days > 1)
                {
                    return timeSpan.Days.ToString() + " " + Electre_Terra.Properties.Resources.Days + " " + timeSpan.ToString(@"hh\:mm\:ss");
                }
                else
                {
                    return "";
                }
            }
        }

        public ComputedResultWindow()
        {
            InitializeComponent();
            DataContext = this;

            // Whenever the tour enters its save step, focus moves to the Save as button.
            FeatureTour.GetNavigator().OnStepEntering(TutoElementID.SaveSequenceResumePopup).Execute(enteringStep =>
            {
                this.SaveAsButton.Focus();
            }); // Sets focus on Save as ... button       
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The tour is closed only when it is on its closing step; the window closes either
            // way.
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.CloseResumePopup).Close();
            Close();
        }

        private void SaveAsButton_Click(object sender, RoutedEventArgs e)
        {
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.SaveSequenceResumePopup).GoNext();
            // Saving goes through the application's main window, which must be a MainWindow or the
            // cast throws. The tour advances before the save starts.
            var mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
            mainWindow.SaveSqt(true);
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // On load, the tour moves past its create-sequence step, but only if it is currently
            // on that step.
            FeatureTour.GetNavigator().IfCurrentStepEquals(TutoElementID.CreateSequence).GoNext();
        }
    }
}
