/*
 * Shows modal WPF message boxes with localized captions and reports the user's answer as a bool;
 * Confirm returns true only when the user picks Yes, while Info and ShowError compare against OK.
 */
using Electre_Terra.Properties;
using Electre_Terra.Services.Interfaces;
using System.Windows;


namespace Electre_Terra.Services
{
    internal class UserDialogService : IUserDialogService
    {
        public bool Confirm(string message)
        {
            return MessageBox.Show(message, Resources.Confirm, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public bool Info(string message)
        {
            return MessageBox.Show(message, Resources.Information, MessageBoxButton.OK, MessageBoxImage.Information) == MessageBoxResult.OK;
        }

        public bool ShowError(string message)
        {
            return MessageBox.Show(message, Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error) == MessageBoxResult.OK;
        }
    }
}
