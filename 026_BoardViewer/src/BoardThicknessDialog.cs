/*
 * Modal dialog that edits a board thickness, starting from the value passed in. Thickness changes
 * only when OK is pressed with text that parses as a double, so a caller that reads it after
 * Cancel gets back the value it passed.
 */
using System;
using System.Windows.Forms;

namespace BoardViewer
{
  /// <summary>Asks for the board thickness, in the units of the board data.</summary>
  public class BoardThicknessDialog : Form
  {
    private readonly TextBox _thicknessBox = new TextBox();

    public double Thickness { get; private set; }

    public BoardThicknessDialog(double thickness, Units units)
    {
      Thickness = thickness;
      var label = new Label();
      label.Text = "Thickness (" + units + "):";
      label.SetBounds(12, 15, 100, 20);
      _thicknessBox.Text = thickness.ToString();
      _thicknessBox.SetBounds(115, 12, 100, 20);
      var ok = new Button();
      ok.Text = "OK";
      ok.SetBounds(59, 45, 75, 23);
      // OK has no DialogResult of its own, so the handler can reject bad text and leave the dialog
      // open.
      ok.Click += ok_Click;
      var cancel = new Button();
      cancel.Text = "Cancel";
      cancel.DialogResult = DialogResult.Cancel;
      cancel.SetBounds(140, 45, 75, 23);
      Controls.Add(label);
      Controls.Add(_thicknessBox);
      Controls.Add(ok);
      Controls.Add(cancel);
      AcceptButton = ok;
      CancelButton = cancel;
      Text = "Board Thickness";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(227, 80);
    }

    private void ok_Click(object sender, EventArgs e)
    {
      double thickness;
      // TryParse and the ToString call above both use the thread's current culture, so the decimal
      // separator matches as long as the culture is unchanged.
      if (!Double.TryParse(_thicknessBox.Text, out thickness))
      {
        Program.ShowError("The thickness must be a number");
        return;
      }
      Thickness = thickness;
      // Assigning DialogResult here closes the modal dialog with OK.
      DialogResult = DialogResult.OK;
    }
  }
}
