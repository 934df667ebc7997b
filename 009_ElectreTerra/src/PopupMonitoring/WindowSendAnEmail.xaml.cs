/*
 * Asks for an email address, kept in Email through DataContext. A given address is pre-filled only
 * when it is valid and shorter than Script.MaxLenghtEmail. OK checks the box's text again, first
 * for format and then for length, and closes with DialogResult true only if both checks pass.
 */
using CLI;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>
    /// Logique d'interaction pour WindowSendAnEmail.xaml
    /// </summary>
    public partial class WindowSendAnEmail : MetroWindow
    {
        

        ///
        /// email de l'ustilisateur dans le menu de la liste des script
        /// 
        public string Email { get; set; }


        public WindowSendAnEmail( string email = "" )
        {
            InitializeComponent();

            // One below the limit, so typed text stays strictly shorter, which matches the < and
            // >= checks.
            this.text_email.MaxLength = Script.MaxLenghtEmail - 1;

            if( email != "" && email.Length < Script.MaxLenghtEmail && email.IsValidEmailAddress() )
            {
                this.Email = email;
            }
            // Set last: Email has no change notification, so the box reads it here.
            DataContext = this;
        }

        /// <summary>
        /// Validates the text box content directly rather than the Email property.
        /// </summary>
        private void Button_Click( object sender, RoutedEventArgs e )
        {
            if( !this.text_email.Text.IsValidEmailAddress() )
            {
                MessageBox.Show( Electre_Terra.Properties.Resources.NotValidEmail, Electre_Terra.Properties.Resources.NotValidEmail, MessageBoxButton.OK, MessageBoxImage.Warning );
                return;
            }

            if( this.text_email.Text.Length >= Script.MaxLenghtEmail )
            {
                MessageBox.Show( Properties.Resources.MessageEmailToLongSizeMaxIs + " " + Script.MaxLenghtEmail.ToString(), Electre_Terra.Properties.Resources.CaptionEmailToLong, MessageBoxButton.OK, MessageBoxImage.Warning );
                return;
            }

            this.DialogResult = true;
            Close();
        }

        private void text_email_TextChanged( object sender, TextChangedEventArgs e )
        {
            // Marks the event handled while the text is not a valid address; the typed text stays
            // in the box.
            e.Handled = !this.text_email.Text.IsValidEmailAddress();
        }
    }
}
