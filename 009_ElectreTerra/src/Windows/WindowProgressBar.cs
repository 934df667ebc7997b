/*
 * Progress window that, once loaded, removes its system menu and starts the background work of a
 * ProgressViewModel DataContext. Clearing WS_SYSMENU from the window style removes the title-bar
 * system menu and its close button, so the user can only leave through the view model's own
 * commands.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Electre_Terra.ViewModel;
using MahApps.Metro.Controls;

namespace Electre_Terra.Windows
{
    /// <summary>
    /// WindowProgressBar
    /// </summary>
    public partial class WindowProgressBar : MetroWindow
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 524288;

        public WindowProgressBar()
        {
            InitializeComponent();
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The native handle only exists once the window has been created, which is why this
            // runs in Loaded rather than in the constructor.
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            var value = GetWindowLong(hWnd, GWL_STYLE);
            // The current style is read first so only the system-menu bit is cleared and every
            // other style bit is kept.
            SetWindowLong(hWnd, GWL_STYLE, value & ~WS_SYSMENU);

            ProgressViewModel m = this.DataContext as ProgressViewModel;
            // If the DataContext is not a ProgressViewModel, no work is started and the window
            // stays open.
            if (m != null)
            {
                m.RunWorker();
            }
        }
    }
}
