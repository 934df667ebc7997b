/*
 * Keeps the main window's Location and Size as user-scoped settings through one shared instance
 * that Synchronized wraps. A user with no saved values reads the "0, 0" defaults, an origin point
 * and an empty size.
 */
using System.Configuration;
using System.Drawing;

namespace BoardViewer.Properties
{
  /// <summary>The main window's placement, kept between runs.</summary>
  internal sealed class Settings : ApplicationSettingsBase
  {
    private static readonly Settings _default = (Settings)Synchronized(new Settings());

    public static Settings Default
    {
      get { return _default; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("0, 0")]
    public Point Location
    {
      get { return (Point)this["Location"]; }
      set { this["Location"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("0, 0")]
    public Size Size
    {
      get { return (Size)this["Size"]; }
      set { this["Size"] = value; }
    }
  }
}
