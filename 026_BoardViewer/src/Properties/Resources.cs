/*
 * Exposes the embedded logo bitmap through one ResourceManager, created on first access and then
 * reused. The base name must match the embedded resource name, and the object found is cast to
 * Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace BoardViewer.Properties
{
  /// <summary>The images in Resources.resx.</summary>
  internal class Resources
  {
    private static ResourceManager _resourceManager;

    internal static ResourceManager ResourceManager
    {
      get
      {
        if (_resourceManager == null)
        {
          _resourceManager = new ResourceManager("BoardViewer.Properties.Resources", typeof(Resources).Assembly);
        }
        return _resourceManager;
      }
    }

    internal static Bitmap TeldeVanLogo
    {
      get { return (Bitmap)ResourceManager.GetObject("TeldeVanLogo"); }
    }
  }
}
