using System;
using System.Windows.Forms;

namespace BoardViewer
{
  public static class Program
  {
    private const string Title = "TeldeVan PCB Viewer";

    /// <summary>
    /// Shows the splash screen, then the viewer with the board data named by the first argument
    /// (a folder or a .zip), if any. The viewer hides the splash screen once it is loaded.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      var splash = new SplashScreen();
      splash.Show();
      splash.Update();
      Application.Run(new Form1(args.Length > 0 ? args[0] : null, splash));
    }

    public static void ShowError(string message)
    {
      MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    public static void ShowInfo(string message)
    {
      MessageBox.Show(message, Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
  }
}
