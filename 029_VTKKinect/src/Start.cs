/*
 * Starts a WinForms application whose message loop runs until the FormVTK window closes.
 */
using System;
using System.Windows.Forms;

namespace VTK_Kinect
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormVTK());
        }
    }
}
