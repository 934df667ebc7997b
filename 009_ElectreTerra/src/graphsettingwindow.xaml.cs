using MahApps.Metro.Controls;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Electre_Terra
{
    /// <summary>
    /// Interaction logic for GraphSettingWindow.xaml
    /// </summary>
    public partial class GraphSettingWindow : MetroWindow, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Action to apply the color
        /// </summary>
        public System.Action<EColorSchemes, System.Nullable<System.Windows.Media.Color>, System.Windows.Media.Color> m_applyAction;

        /// <summary>
        /// Initial color schemes for report point
        /// </summary>
        public EColorSchemes m_initialColorSchemesReportPoint;

        /// <summary>
        /// Initial color for electrode
        /// </summary>
        public System.Nullable<System.Windows.Media.Color> m_initialColorElectrode;

        /// <summary>
        /// Initial color for background
        /// </summary>
        public System.Windows.Media.Color m_initialColorBackground;

        /// <summary>
        /// Bind property
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            // CallerMemberName fills in the property name when this is called from a setter;
            // ResetColorButton_Click passes names explicitly.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Event for property in binding
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /******************************** Properties ********************************/
        /// <summary>
        /// Color schemes for report point
        /// </summary>
        public EColorSchemes ColorSchemesReportPoint { get; set; }

        /// <summary>
        /// Get initial color schemes for report point
        /// </summary>
        public EColorSchemes InitialColorSchemesReportPoint
        { get { return m_initialColorSchemesReportPoint; } }

        /// <summary>
        /// Get initial color for electrode
        /// </summary>
        public System.Nullable<System.Windows.Media.Color> InitialElectrodeColor
        { get { return m_initialColorElectrode; } }

        /// <summary>
        /// Get initial color for background
        /// </summary>
        public System.Windows.Media.Color InitialBackgroundColor
        { get { return m_initialColorBackground; } }

        /// <summary>
        /// Color for electrode
        /// </summary>
        public System.Nullable<System.Windows.Media.Color> ElectrodeColor { get; set; }

        /// <summary>
        /// Color for background
        /// </summary>
        public System.Windows.Media.Color ColorBackground { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="applyAction"></param>
        /// <param name="colorSchemesReportPoint"></param>
        /// <param name="colorElectrode"></param>
        /// <param name="backgroundColor"></param>
        public GraphSettingWindow(System.Action<EColorSchemes, System.Nullable<System.Windows.Media.Color>, System.Windows.Media.Color> applyAction, EColorSchemes colorSchemesReportPoint, System.Nullable<System.Windows.Media.Color> colorElectrode, System.Windows.Media.Color backgroundColor)
        {
            // The initial values are kept apart from the editable properties, so bindings can show
            // or restore what the dialog opened with.
            m_applyAction = applyAction;
            m_initialColorSchemesReportPoint = colorSchemesReportPoint;
            m_initialColorElectrode = colorElectrode;
            m_initialColorBackground = backgroundColor;

            ElectrodeColor = colorElectrode;
            ColorSchemesReportPoint = colorSchemesReportPoint;
            ColorBackground = backgroundColor;

            // The properties are set before InitializeComponent so the first bindings read the
            // passed-in values; the auto-properties raise no change events.
            this.InitializeComponent();
            this.DataContext = this;
        }

        /// <summary>
        /// Writes the settings to the registry.
        /// </summary>
        private void WriteRegistry()
        {
            Microsoft.Win32.RegistryKey registry = null;

            try
            {
                // Writable access is requested so the keys below can be created; a failure is
                // logged and nothing is saved.
                registry = Registry.CurrentUser.OpenSubKey("Software", true);
            }
            catch (System.Exception e)
            {
                MyExtensionMethods.Add(LoggerWpf.LoggerUI.Instance, ESystemLog.MainWindow, "Registry open sub key 'Software' : " + e.Message, CLI.SeverityLogger.Error);
                return;
            }

            if (registry == null)
                return;

            // CreateSubKey opens the key if it already exists, so repeated saves overwrite the
            // same values.
            registry = registry.CreateSubKey("EvveVo");
            registry = registry.CreateSubKey("ElectreTerra");
            registry = registry.CreateSubKey("Preferences");
            registry = registry.CreateSubKey("Graph");

            // The scheme is stored as its integer value, so renumbering EColorSchemes changes how
            // saved values are read.
            registry.SetValue("ReportPointColor", (int)this.ColorSchemesReportPoint);

            Microsoft.Win32.RegistryKey backgroundRegistry = registry.CreateSubKey("BackgroundColor");
            backgroundRegistry.SetValue("BackgroundColorR", (int)this.ColorBackground.R);
            backgroundRegistry.SetValue("BackgroundColorG", (int)this.ColorBackground.G);
            backgroundRegistry.SetValue("BackgroundColorB", (int)this.ColorBackground.B);

            // A null electrode colour writes nothing, so any previously saved electrode colour
            // stays in the registry.
            if (this.ElectrodeColor.HasValue)
            {
                Microsoft.Win32.RegistryKey electrodeRegistry = registry.CreateSubKey("ElectrodeColor");
                electrodeRegistry.SetValue("ElectrodeColorR", (int)this.ElectrodeColor.Value.R);
                electrodeRegistry.SetValue("ElectrodeColorG", (int)this.ElectrodeColor.Value.G);
                electrodeRegistry.SetValue("ElectrodeColorB", (int)this.ElectrodeColor.Value.B);
            }
        }

        /// <summary>
        /// button ok, close windows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a modal dialog; the registry write still runs before
            // control returns to the caller.
            this.DialogResult = true;

            WriteRegistry();

            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the ApplyButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ApplyButton_Click(object sender, RoutedEventArgs e)
        {
            // Applies the current choices without saving or closing; only OK writes them to the
            // registry.
            m_applyAction(this.ColorSchemesReportPoint, this.ElectrodeColor, this.ColorBackground);
        }

        /// <summary>
        /// Handles the Click event of the ResetColorButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ResetColorButton_Click(object sender, RoutedEventArgs e)
        {
            this.ColorSchemesReportPoint = EColorSchemes.BREWER_QUALITATIVE_PAIRED;
            this.ElectrodeColor = System.Windows.Media.Color.FromRgb(75, 89, 112);

            // The reset background follows the current theme; when no theme is detected, Light is
            // assumed.
            ControlzEx.Theming.Theme theme = ControlzEx.Theming.ThemeManager.Current.DetectTheme(System.Windows.Application.Current);

            string baseColorScheme = "Light"; //Dark or Light
            if (theme != null)
            {
                baseColorScheme = theme.BaseColorScheme;
            }
            // The switch always overwrites this value, whatever the theme.
            this.ColorBackground = System.Windows.Media.Color.FromRgb(112, 128, 144);

            switch (baseColorScheme)
            {
                case "Dark":
                    this.ColorBackground = System.Windows.Media.Color.FromRgb(112, 128, 144);
                    break;
                case "Light":
                default:
                    this.ColorBackground = System.Windows.Media.Color.FromRgb(220, 220, 220);
                    break;
            }

            // Raised by hand because the auto-properties do not raise change events, so without
            // these calls the bindings would keep showing the old colours.
            OnPropertyChanged(nameof(ColorSchemesReportPoint));
            OnPropertyChanged(nameof(ElectrodeColor));
            OnPropertyChanged(nameof(ColorBackground));

        }
    }
}
