/*
 * Opens view-model-driven modal windows and lets a view model close the window or set its dialog
 * result without a direct reference to it. ShowDialog creates the window by type name from the
 * entry assembly and stores it in _activeWindow while it runs. Close and SetDialogResult act on
 * that stored window, or on the application's currently active window when none is stored.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using Electre_Terra.Services.Interfaces;

namespace Electre_Terra.Services
{
    public class WindowService : IWindowService
    {
        private Window _activeWindow; 

        public void Close()
        {
            // The fallback lets Close work on windows that ShowDialog did not open, such as the
            // main window.
            Window windowToClose = _activeWindow ?? Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);

            if (windowToClose != null)
            {
                windowToClose.Close();
                // Clearing here stops later calls from targeting a window that is already closed.
                _activeWindow = null;
            }
            else
            {
                throw new InvalidOperationException("No active window found to close.");
            }
        }

        public bool? ShowDialog<TViewModel>(TViewModel viewModel, string fullWindowTypeName, Action<TViewModel> initialize = null)
            where TViewModel : class
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly == null)
            {
                throw new InvalidOperationException($"Entry assembly not found.");
            }

            // The name must be namespace-qualified, since the lookup covers only the entry
            // assembly.
            Type windowType = entryAssembly.GetType(fullWindowTypeName);
            if (windowType == null)
            {
                throw new InvalidOperationException($"Window '{fullWindowTypeName}' not found in assembly '{entryAssembly.FullName}'");
            }

            var window = (Window)Activator.CreateInstance(windowType);

            // The callback runs before the view model becomes the DataContext, so bindings see the
            // initialized state.
            initialize?.Invoke(viewModel);

            window.DataContext = viewModel;
            window.Owner = Application.Current.MainWindow;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // ShowDialog blocks below, so calls to Close or SetDialogResult made during the modal
            // session reach this window.
            _activeWindow = window; 

            var result = window.ShowDialog();

            _activeWindow = null; 

            return result;
        }

        public void SetDialogResult(bool? result)
        {
            Window windowToSet = _activeWindow ?? Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.IsActive);

            if (windowToSet != null)
            {
                // In WPF, setting DialogResult on a window shown with ShowDialog closes it, and
                // that value is what ShowDialog returns.
                windowToSet.DialogResult = result;
            }
            else
            {
                throw new InvalidOperationException("No active window found to set DialogResult.");
            }
        }
    }
}
