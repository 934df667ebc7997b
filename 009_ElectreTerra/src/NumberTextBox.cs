using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

/// <summary>
/// A text box that takes digits only, typed or pasted (WindowRepeatFrom maps it from the global
/// namespace).
/// </summary>
public class NumberTextBox : TextBox
{
    public NumberTextBox()
    {
        DataObject.AddPastingHandler(this, OnPasting);
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        e.Handled = !e.Text.All(char.IsDigit);
        base.OnPreviewTextInput(e);
    }

    private static void OnPasting(object sender, DataObjectPastingEventArgs e)
    {
        if (!(e.DataObject.GetData(typeof(string)) is string text) || !text.All(char.IsDigit))
            e.CancelCommand();
    }
}
