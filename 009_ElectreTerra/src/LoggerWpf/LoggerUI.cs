/*
 * Provides the log's data types, a stopwatch helper and a singleton log window. Initialize must be
 * called before Instance is used, including by LogTimer.Stop. Add posts each entry to the window's
 * dispatcher, so the bound collection changes only on the window's thread. The two combo boxes
 * feed a filter on a collection view; changing either one refreshes the list. ConfigureLevels
 * supplies the colours used by entries added after it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace LoggerWpf
{
    /// <summary>A log level: its name and the colour its entries are shown in ("#rrggbb").</summary>
    public class Level
    {
        public string Name { get; set; } = "";
        public string Color { get; set; } = "#000000";
    }

    /// <summary>One line of the log.</summary>
    public class LogEntry
    {
        public DateTime Date { get; set; }
        public string System { get; set; } = "";
        public string Level { get; set; } = "";
        public string Message { get; set; } = "";
        public Brush Brush { get; set; } = Brushes.Black;
        /// <summary>
        /// The timestamp to milliseconds, then the level in brackets, the system and the message.
        /// </summary>
        public string Text => $"{Date:yyyy-MM-dd HH:mm:ss.fff}  [{Level}]  {System} : {Message}";
    }

    /// <summary>Measures a duration from its creation; Stop logs it with a message.</summary>
    public class LogTimer
    {
        /// <summary>
        /// Starts timing at construction. Calling Stop again reports the same frozen elapsed time.
        /// </summary>
        private readonly Stopwatch m_watch = Stopwatch.StartNew();

        public void Stop(string system, string level, string message)
        {
            m_watch.Stop();
            // Milliseconds are whole, truncated from the stopwatch.
            LoggerUI.Instance.Add(system, $"{message} ({m_watch.ElapsedMilliseconds} ms)", level);
        }
    }

    /// <summary>
    /// The application log: a window listing the entries, filtered by system and level. Entries
    /// may be added from any thread.
    /// </summary>
    public class LoggerUI
    {
        /// <summary>
        /// First item of both filter lists; selecting it lets every system or every level through.
        /// </summary>
        private const string All = "*";
        private readonly ObservableCollection<LogEntry> m_entries = new ObservableCollection<LogEntry>();
        private readonly Dictionary<string, Level> m_levels = new Dictionary<string, Level>();
        private readonly ComboBox m_systems = new ComboBox { Width = 180, Margin = new Thickness(2) };
        private readonly ComboBox m_levelBox = new ComboBox { Width = 120, Margin = new Thickness(2) };
        /// <summary>
        /// The default view of m_entries, which the ListBox shows; the filter is set on this view,
        /// not on the collection.
        /// </summary>
        private readonly ICollectionView m_view;

        /// <summary>
        /// Null until Initialize runs. A second Initialize replaces it with a new window and an
        /// empty log.
        /// </summary>
        public static LoggerUI Instance { get; private set; }

        public Window window { get; }

        public static void Initialize(string programName)
        {
            Instance = new LoggerUI(programName);
        }

        private LoggerUI(string programName)
        {
            m_view = CollectionViewSource.GetDefaultView(m_entries);
            // A null selection counts as "*", so an entry is shown only when both the system and
            // the level match or are set to "*".
            m_view.Filter = o => o is LogEntry e
                && (m_systems.SelectedItem as string ?? All) is string s && (s == All || s == e.System)
                && (m_levelBox.SelectedItem as string ?? All) is string l && (l == All || l == e.Level);
            // The filter reads the combos only when the view is refreshed, so each selection
            // change must trigger a Refresh.
            m_systems.SelectionChanged += (s, e) => m_view.Refresh();
            m_levelBox.SelectionChanged += (s, e) => m_view.Refresh();

            // Binding to the view rather than to m_entries is what makes the filter apply.
            var list = new ListBox { ItemsSource = m_view };
            // The template, built in code, shows each entry as one TextBlock with its Text and its
            // Brush as the foreground.
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding(nameof(LogEntry.Text)));
            text.SetBinding(TextBlock.ForegroundProperty, new Binding(nameof(LogEntry.Brush)));
            list.ItemTemplate = new DataTemplate { VisualTree = text };

            var filters = new StackPanel { Orientation = Orientation.Horizontal };
            filters.Children.Add(m_systems);
            filters.Children.Add(m_levelBox);
            var panel = new DockPanel();
            // The filters take the top; the list, added last, fills the rest of the panel.
            DockPanel.SetDock(filters, Dock.Top);
            panel.Children.Add(filters);
            panel.Children.Add(list);

            window = new Window { Title = programName + " - Log", Width = 800, Height = 400, Content = panel };
            // Both filters start with "*" only, so no level colours exist until ConfigureLevels is
            // called.
            ConfigureSytems(new List<string>());
            ConfigureLevels(new List<Level>());
        }

        /// <summary>The levels offered by the filter, with their colours.</summary>
        public void ConfigureLevels(List<Level> levels)
        {
            // Levels are keyed by name, so a later level with the same name replaces the earlier
            // one's colour, though both names stay in the combo.
            m_levels.Clear();
            foreach (Level level in levels)
                m_levels[level.Name] = level;
            // Resets the selection to "*", which clears any level filter in use.
            m_levelBox.ItemsSource = new[] { All }.Concat(levels.Select(l => l.Name)).ToList();
            m_levelBox.SelectedIndex = 0;
        }

        /// <summary>The systems offered by the filter.</summary>
        public void ConfigureSytems(List<string> systems)
        {
            m_systems.ItemsSource = new[] { All }.Concat(systems).ToList();
            m_systems.SelectedIndex = 0;
        }

        public void Add(string system, string message, string level) => Add(DateTime.Now, system, message, level);

        public void Add(DateTime date, string system, string message, string level)
        {
            // BeginInvoke returns at once, so the entry appears later, in the order the calls were
            // queued on the window's thread.
            window.Dispatcher.BeginInvoke(new Action(() =>
            {
                Brush brush = Brushes.Black;
                // An unconfigured level is drawn black. A configured one gets a new brush per
                // entry, parsed from its colour string.
                if (m_levels.TryGetValue(level, out Level l))
                    brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(l.Color));
                m_entries.Add(new LogEntry { Date = date, System = system, Level = level, Message = message, Brush = brush });
            }));
        }

        public void Show() => window.Show();

        /// <summary>
        /// Hiding keeps the window and its entries, so a later Show displays the same log.
        /// </summary>
        public void Hide() => window.Hide();
    }
}
