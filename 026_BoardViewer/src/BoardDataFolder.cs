using System;
using System.IO;
using System.IO.Compression;

namespace BoardViewer
{
  /// <summary>
  /// The folder that holds one board's image data (Parameters.txt and the outline and layer
  /// files). The input is a folder, used in place, or a .zip, unzipped into a temporary folder
  /// that Dispose removes. A null input gives an empty folder, for when there is nothing to show.
  /// </summary>
  public class BoardDataFolder : IDisposable
  {
    private readonly string _folder;
    private readonly string _temporaryFolder;

    public BoardDataFolder(string input, bool allowEmpty)
    {
      if (String.IsNullOrEmpty(input))
      {
        if (!allowEmpty)
        {
          throw new ArgumentException("No board data was given");
        }
        return;
      }
      if (_IsZip(input) && File.Exists(input))
      {
        _temporaryFolder = Utilities.GetTemporaryDirectory();
        _folder = _temporaryFolder;
        ZipFile.ExtractToDirectory(input, _folder);
      }
      else
      {
        _folder = input;
      }
    }

    public bool IsEmpty
    {
      get { return _folder == null; }
    }

    /// <summary>An existing folder or an existing .zip file.</summary>
    public static bool IsAcceptableInput(string input)
    {
      return Directory.Exists(input) || (File.Exists(input) && _IsZip(input));
    }

    public bool FileExists(string name)
    {
      return !IsEmpty && File.Exists(FilePath(name));
    }

    public string FilePath(string name)
    {
      return Path.Combine(_folder, name);
    }

    public override string ToString()
    {
      return _folder;
    }

    public void Dispose()
    {
      if (_temporaryFolder != null && Directory.Exists(_temporaryFolder))
      {
        Directory.Delete(_temporaryFolder, true);
      }
    }

    private static bool _IsZip(string path)
    {
      return String.Equals(Path.GetExtension(path), ".zip", StringComparison.OrdinalIgnoreCase);
    }
  }
}
