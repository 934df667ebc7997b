// Stand-in for MahApps.Metro (the real library is not served here): MetroWindow and the controls
// that ElectreTerraSequencer's XAML names, built on the plain WPF controls they extend.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsPrefix("http://metro.mahapps.com/winfx/xaml/controls", "mah")]

namespace MahApps.Metro.Theming
{
    public class MahAppsLibraryThemeProvider : ControlzEx.Theming.LibraryThemeProvider
    {
        public static MahAppsLibraryThemeProvider DefaultInstance { get; } = new MahAppsLibraryThemeProvider();
    }
}

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        static MetroWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroWindow), new FrameworkPropertyMetadata(typeof(Window)));
        }
    }

    public class MetroTabControl : TabControl
    {
        static MetroTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroTabControl), new FrameworkPropertyMetadata(typeof(TabControl)));
        }
    }

    public class MetroTabItem : TabItem
    {
        static MetroTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroTabItem), new FrameworkPropertyMetadata(typeof(TabItem)));
        }
    }

    /// <summary>A progress bar that runs while IsActive is true.</summary>
    public class ProgressRing : ProgressBar
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(ProgressRing),
            new FrameworkPropertyMetadata(true, (d, e) => ((ProgressRing)d).IsIndeterminate = (bool)e.NewValue));

        static ProgressRing()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(typeof(ProgressBar)));
        }

        /// <summary>
        /// MahApps draws a spinning ring; this stub shows an indeterminate bar 8 pixels high
        /// instead.
        /// </summary>
        public ProgressRing() { IsIndeterminate = true; Height = 8; }

        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
    }

    /// <summary>A toggle button showing OnContent or OffContent; Toggled is raised when IsOn changes.</summary>
    public class ToggleSwitch : ToggleButton
    {
        public static readonly DependencyProperty IsOnProperty = DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(ToggleSwitch),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ToggleSwitch)d).OnIsOnChanged()));
        public static readonly DependencyProperty OnContentProperty = DependencyProperty.Register(nameof(OnContent), typeof(object), typeof(ToggleSwitch),
            new FrameworkPropertyMetadata("On", (d, e) => ((ToggleSwitch)d).UpdateContent()));
        public static readonly DependencyProperty OffContentProperty = DependencyProperty.Register(nameof(OffContent), typeof(object), typeof(ToggleSwitch),
            new FrameworkPropertyMetadata("Off", (d, e) => ((ToggleSwitch)d).UpdateContent()));
        public static readonly RoutedEvent ToggledEvent = EventManager.RegisterRoutedEvent(nameof(Toggled), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ToggleSwitch));

        static ToggleSwitch()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToggleSwitch), new FrameworkPropertyMetadata(typeof(ToggleButton)));
        }

        public ToggleSwitch() { UpdateContent(); }

        public bool IsOn { get => (bool)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public object OnContent { get => GetValue(OnContentProperty); set => SetValue(OnContentProperty, value); }
        public object OffContent { get => GetValue(OffContentProperty); set => SetValue(OffContentProperty, value); }

        public event RoutedEventHandler Toggled { add => AddHandler(ToggledEvent, value); remove => RemoveHandler(ToggledEvent, value); }

        protected override void OnToggle() { IsOn = !IsOn; }

        private void OnIsOnChanged()
        {
            IsChecked = IsOn;
            UpdateContent();
            RaiseEvent(new RoutedEventArgs(ToggledEvent, this));
        }

        private void UpdateContent() { Content = IsOn ? OnContent : OffContent; }
    }

    /// <summary>A text box holding a number in Value; typed text that parses sets Value.</summary>
    public class NumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double?), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((NumericUpDown)d).ShowValue()));

        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(TextBox)));
        }

        /// <summary>
        /// This stub has no Minimum or Maximum, so any parsed number is kept. MahApps clamps Value
        /// to that range.
        /// </summary>
        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        private void ShowValue()
        {
            string text = Value?.ToString(CultureInfo.CurrentCulture) ?? "";
            if (Text != text)
                Text = text;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out double value))
            {
                if (Value != value)
                    Value = value;
            }
            else if (Text.Length == 0)
                Value = null;
        }
    }
}
