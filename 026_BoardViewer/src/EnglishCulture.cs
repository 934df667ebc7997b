using System;
using System.Globalization;
using System.Threading;

namespace BoardViewer
{
  /// <summary>Sets the thread's culture to English (a '.' decimal separator) until disposed.</summary>
  public sealed class EnglishCulture : IDisposable
  {
    private readonly CultureInfo _previous = Thread.CurrentThread.CurrentCulture;

    public EnglishCulture()
    {
      Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
    }

    public void Dispose()
    {
      Thread.CurrentThread.CurrentCulture = _previous;
    }
  }
}
