/*
 * Builds a fixed-size About dialog with no maximise or minimise box. It shows the logo resource
 * scaled to fit, the program name with Application.ProductVersion on a second line, and an OK
 * button.
 */
using System.Windows.Forms;

namespace BoardViewer
{
  public class AboutBox : Form
  {
    public AboutBox()
    {
      var logo = new PictureBox();
      logo.Image = Properties.Resources.TeldeVanLogo;
      logo.SizeMode = PictureBoxSizeMode.Zoom;
      logo.SetBounds(12, 12, 316, 48);
      var label = new Label();
      label.Text = "TeldeVan PCB Viewer" + "\n" + "Version " + Application.ProductVersion;
      label.SetBounds(12, 70, 316, 40);
      var ok = new Button();
      ok.Text = "OK";
      // Giving the button a DialogResult lets a click, or Enter through AcceptButton, close the
      // form when it is shown with ShowDialog.
      ok.DialogResult = DialogResult.OK;
      ok.SetBounds(253, 118, 75, 23);
      Controls.Add(logo);
      Controls.Add(label);
      Controls.Add(ok);
      AcceptButton = ok;
      Text = "About";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(340, 153);
    }
  }
}
