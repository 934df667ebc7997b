/*
 * Swaps a control's cursor for the wait cursor for the span of a using block, then puts back
 * whichever cursor was there before.
 */
using System;
using System.Windows.Forms;

namespace BoardViewer
{
  /// <summary>Shows the wait cursor over a control until disposed.</summary>
  public sealed class WaitCursor : IDisposable
  {
    private readonly Control _control;
    private readonly Cursor _previous;

    public WaitCursor(Control control)
    {
      _control = control;
      // Saved before the swap, so Dispose restores this cursor rather than the default; nested
      // uses disposed in reverse order end on the original.
      _previous = control.Cursor;
      control.Cursor = Cursors.WaitCursor;
    }

    public void Dispose()
    {
      _control.Cursor = _previous;
    }
  }
}
