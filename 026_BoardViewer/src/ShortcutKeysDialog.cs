/*
 * Fixed dialog that only shows a static list of navigation keys and mouse gestures in a single
 * label. An OK button, which is also the accept button, closes it.
 */
using System.Windows.Forms;

namespace BoardViewer
{
  /// <summary>Lists the keys of the Navigate menu, which the 3D view also takes.</summary>
  public class ShortcutKeysDialog : Form
  {
    public ShortcutKeysDialog()
    {
      var label = new Label();
      label.Text = "Home: front home view\nEnd: back home view\no: switch to the other side\n" +
        "PgUp: zoom in\nPgDn: zoom out\n\nDrag: 3D rotate\nShift+Drag: pan\nCtrl+Drag: planar rotate\n" +
        "Wheel: zoom\nf: center at cursor";
      // The 170-pixel-high label holds ten key lines and one blank line. Adding keys means
      // enlarging the label, moving the button and growing ClientSize together.
      label.SetBounds(12, 12, 236, 170);
      var ok = new Button();
      ok.Text = "OK";
      ok.DialogResult = DialogResult.OK;
      ok.SetBounds(173, 190, 75, 23);
      Controls.Add(label);
      Controls.Add(ok);
      AcceptButton = ok;
      Text = "Shortcut Keys";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(260, 225);
    }
  }
}
