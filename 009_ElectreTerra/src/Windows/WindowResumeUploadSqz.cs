/*
 * Code-behind that only loads its XAML layout; all content and commands come from the XAML and its
 * DataContext.
 */
using System.Windows;
using Electre_Terra.ViewModel;
using MahApps.Metro.Controls;

namespace Electre_Terra.Windows
{
    /// <summary>
    /// Logique d'interaction pour WindowResumeUploadSqz.xaml
    /// </summary>
    public partial class WindowResumeUploadSqz : MetroWindow
    {
        public WindowResumeUploadSqz()
        {
            InitializeComponent();
        }
    }
}
