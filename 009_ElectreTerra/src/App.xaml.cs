/*
 * Registers the light and dark variants of a custom accent with the MahApps theme manager, lets
 * WPF continue startup, then switches the application to the light variant.
 */
using ControlzEx.Theming;
using MahApps.Metro.Theming;
using System;
using System.Windows;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            ThemeManager.Current.AddLibraryTheme(new LibraryTheme(
                                                               new Uri("pack://application:,,,/ElectreTerraSequencer;component/CustomAccents/Light.AccentIris.xaml"),
                                                               MahAppsLibraryThemeProvider.DefaultInstance));

            ThemeManager.Current.AddLibraryTheme(new LibraryTheme(
                                                               new Uri("pack://application:,,,/ElectreTerraSequencer;component/CustomAccents/Dark.AccentIris.xaml"),
                                                               MahAppsLibraryThemeProvider.DefaultInstance));

            base.OnStartup(e);

            // This must follow the AddLibraryTheme calls, because ChangeTheme looks the name up
            // among themes already known to ThemeManager.
            ThemeManager.Current.ChangeTheme(this, "Light.AccentIris");
        }
    }
}
