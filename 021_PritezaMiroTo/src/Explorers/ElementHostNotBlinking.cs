/*
 * Hosts WPF content in a Windows Forms control that asks to be as large as its form's client area
 * and repaints after every resize. Each resize turns window redrawing off and straight back on,
 * then re-shows the window without moving, sizing, reordering or activating it, so the WPF content
 * is drawn again. Outside a form, sizing falls back to the base host.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Priteza.MiroTo.Explorers
{
  /// <summary>
  /// Koriscena klasa da ne treptivni header kad zadamo da je Elementhost tag portal pane-a
  /// </summary>
  public class ElementHostNotBlinking : ElementHost
  {
    public ElementHostNotBlinking()
    {
      this.AutoSize = true;
    }
    /// <summary>
    /// Size is taken from the form, not from proposedSize; a host on an 800x600 client area asks
    /// for 800x600 whatever it is offered.
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize)
    {
      Form form = this.FindForm();
      if (form == null)
        return base.GetPreferredSize(proposedSize);
      Size formClientSize = form.ClientSize;
      return formClientSize;
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);

      // Redraw is switched off and at once back on; the SetWindowPos call that follows is what
      // makes the window show again.
      SendMessage(Handle, WM_SETREDRAW, 0, 0);

      SendMessage(Handle, WM_SETREDRAW, 1, 0);

      // This is needed to make sure that WPF can actually redraw.
      SetWindowPos(Handle, IntPtr.Zero, 0, 0, 0, 0,
         SWP_NOSIZE | SWP_NOMOVE |
         SWP_NOZORDER | SWP_NOACTIVATE | SWP_SHOWWINDOW);
    }

    [DllImport("user32.dll")]
    static extern int SendMessage(IntPtr hWnd, uint wMsg, int wParam, int lParam);

    [DllImport("user32.dll")]
    static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X,
       int Y, int cx, int cy, uint uFlags);

    /// <summary>
    /// Win32 message and SetWindowPos flag values, combined with bitwise OR in OnResize.
    /// </summary>
    private const uint WM_SETREDRAW = 0x000B;
    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_NOZORDER = 0x0004;
    private const uint SWP_NOACTIVATE = 0x0010;
    private const uint SWP_SHOWWINDOW = 0x0040;
  }
}
