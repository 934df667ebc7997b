/*
 * Borderless, screen-centred white window, kept out of the taskbar, that shows the logo and a
 * larger loading message. It has no close button, so whoever shows it must hide or close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BoardViewer
{
  /// <summary>Shown by Program while the viewer loads; Form1 hides it once it is loaded.</summary>
  public class SplashScreen : Form
  {
    public SplashScreen()
    {
      var logo = new PictureBox();
      logo.Image = Properties.Resources.TeldeVanLogo;
      logo.SizeMode = PictureBoxSizeMode.Zoom;
      logo.SetBounds(20, 20, 320, 48);
      var label = new Label();
      label.Text = "TeldeVan PCB Viewer" + "\n" + "Loading...";
      // Only the size changes; the font family comes from the form's own Font.
      label.Font = new Font(Font.FontFamily, 12F);
      label.SetBounds(20, 80, 320, 60);
      Controls.Add(logo);
      Controls.Add(label);
      FormBorderStyle = FormBorderStyle.None;
      StartPosition = FormStartPosition.CenterScreen;
      ShowInTaskbar = false;
      BackColor = Color.White;
      ClientSize = new Size(360, 160);
    }
  }
}
