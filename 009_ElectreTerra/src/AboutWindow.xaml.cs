using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Reflection;
using System.Resources;
using MahApps.Metro.Controls;
using System.Windows.Threading;
using ControlzEx.Theming;
using ThinkSharp.FeatureTouring.Navigation;

namespace Electre_Terra
{
    /// <summary>
    /// Logique d'interaction pour AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : System.Windows.Window
    {
        

        public AboutWindow()
        {
            InitializeComponent();

            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetEntryAssembly().Location);
            this.ApplicationVersion.Text = fileVersionInfo.FileMajorPart.ToString() + "." + fileVersionInfo.FileMinorPart.ToString() + "." + fileVersionInfo.FileBuildPart.ToString();
            this.ApplicationCopyright.Text = fileVersionInfo.LegalCopyright;
            this.ApplicationCompagny.Text = fileVersionInfo.CompanyName;
            this.Email.Text = "support@vendor.example";
            this.Web.Text = "http://www.vendor.example";
            this.AddressLine1.Text = "12 rue Exemple";
            this.AddressLine2.Text = "00000 Villeneuve, France";
            this.Phone.Text = Electre_Terra.Properties.Resources.Phone + " : +00 (0)0 00 00 00 00";


            string key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";
            // Registry.GetValue returns null when the key is missing and the given "" when the
            // value is missing; the as-cast also yields null for non-string data, and null parts
            // concatenate as empty text.
            string prodName = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "productName", "") as string;
            string prodRelease = Microsoft.Win32.Registry.GetValue(key, "ReleaseId", "") as string;
            string version = System.Environment.OSVersion.Version.ToString();
            string architecture = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            string buildNumber = Microsoft.Win32.Registry.GetValue(key, "CurrentBuildNumber", "") as string;

            this.OsName.Text = prodName + " Release " + prodRelease + " - Build " + buildNumber + " (" + version + ") " + architecture;

        }

        

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }



    }
}
