/*
 * Asks for a line number and keeps it in NumberLine, bound through DataContext. The value is
 * pre-filled from arg only when arg parses and does not exceed MaxLine. OK refuses values above
 * MaxLine and otherwise closes with DialogResult true.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowRepeatFrom.xaml
    /// </summary>
    public partial class WindowRepeatFrom : MetroWindow
    {

        ///
        /// line number
        /// 
        public int NumberLine { get; set; }

        ///
        /// max line
        /// 
        public int MaxLine{ get; set; }

        public WindowRepeatFrom( int max_line, string arg = "" )
        {
            InitializeComponent();

            MaxLine = max_line;

            NumberLine = 0;

            int tmp;
            // Any other arg leaves NumberLine at 0.
            if( arg != "" && int.TryParse( arg, out tmp ) && tmp <= MaxLine )
            {
                NumberLine = tmp;
            }
            // Set last: NumberLine has no change notification, so the box reads it here.
            DataContext = this;
        }


        private void Button_Click( object sender, RoutedEventArgs e )
        {
            // NumberLine holds whatever the binding pushed from the box. The message quotes
            // MaxLine + 1.
            if( NumberLine > MaxLine )
            {
                MessageBox.Show( Properties.Resources.MessageNumberLineTooBig + " (" + (MaxLine + 1).ToString() + ")" );

                return;
            }

            DialogResult = true;
            Close();

        }
    }
}
