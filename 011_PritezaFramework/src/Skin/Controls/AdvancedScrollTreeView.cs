/*
 * Double-buffered tree view that raises Scroll after the base has handled a horizontal, vertical
 * or mouse-wheel scroll message. It also exposes FillNodes as a public delegate that OnFillNodes
 * invokes.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
  public class AdvancedScrollTreeView : System.Windows.Forms.TreeView
  {
    #region Constants

    private const int WM_HSCROLL = 0x0114;
    private const int WM_VSCROLL = 0x0115;
    private const uint WM_MOUSEWHEEL = 0x020A;

    #endregion Constants

    public AdvancedScrollTreeView() : base() 
    {
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }
    
    public event EventHandler Scroll;    
    protected void OnScroll()
    {
      if (this.Scroll != null)
        Scroll(this, EventArgs.Empty);
    }

    /// <summary>
    /// Because this is a field and not an event, code outside the class can both assign it and
    /// invoke it.
    /// </summary>
    public EventHandler FillNodes;
    public void OnFillNodes()
    {
      if (FillNodes != null)
      {
        FillNodes(this, EventArgs.Empty);
      }    
    }

    /// <summary>
    /// The exception from base.WndProc and from Scroll subscribers is passed on, so a failing
    /// handler does not end the message silently.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
      try
      {
        // The base handles the message first, so Scroll subscribers run after the tree has
        // processed the scroll.
        base.WndProc(ref m);
        if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL)
        {
          OnScroll();
        }
        if (m.Msg == WM_MOUSEWHEEL)
        {
          OnScroll();
        }
      }
      catch { throw; }
    }
  }
}
