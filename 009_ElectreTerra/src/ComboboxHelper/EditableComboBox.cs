/*
 * Adds a MaxLength attached property for combo boxes. Once the box loads, the value is copied onto
 * the TextBox named PART_EditableTextBox inside its template, which is located with FindChild.
 */
using System.Windows;
using System.Windows.Controls;

namespace ComboboxHelper
{
    public class EditableComboBox
    {
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.RegisterAttached("MaxLength", typeof(int), typeof(EditableComboBox), new UIPropertyMetadata(OnMaxLenghtChanged));

        public static int GetMaxLength(DependencyObject obj)
        {
            return (int) obj.GetValue(MaxLengthProperty);
        }

        public static void SetMaxLength(DependencyObject obj, int value)
        {
            obj.SetValue(MaxLengthProperty,value);
        }

        private static void OnMaxLenghtChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as ComboBox;
            if(comboBox == null)
                return;

            // The template's parts exist only after loading. Each change adds another handler
            // holding the value from that change, and handlers run in the order they were added,
            // so the latest value is applied last.
            comboBox.Loaded += (s, e) =>
                {
                    var textBox = comboBox.FindChild(typeof(TextBox), "PART_EditableTextBox");
                    if(textBox == null)
                        return;

                    textBox.SetValue(TextBox.MaxLengthProperty, args.NewValue);
                };
        }
    }
}
