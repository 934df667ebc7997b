using System.IO;

namespace BoardViewer
{
  public static class Utilities
  {
    /// <summary>Creates a new, empty folder under the system's temporary folder.</summary>
    public static string GetTemporaryDirectory()
    {
      string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(path);
      return path;
    }
  }
}
