using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.MiroTo;

using WPFControls.Explorers;

using Priteza.Datamodel;

namespace Priteza.MiroTo.Explorers
{
  public partial class ExplorerControlHolder<T> : System.Windows.Forms.UserControl where T: ExplorerBase, new()
  {
    #region Constructor
    public ExplorerControlHolder()
    {
    }
    #endregion Constructor

    #region Member Variables
    protected T m_tWPFControl;
    private ElementHostNotBlinking m_tControlHost;
    #endregion Member Variables

    public event System.Windows.DragEventHandler WpfDragEnter;

    /// <summary>
    /// Forwards drag-enter from the WPF side to subscribers of WpfDragEnter; with no subscribers
    /// the event is dropped.
    /// </summary>
    private void m_tControlHost_WpfDragEnter(object sender, System.Windows.DragEventArgs e)
    {
      if (WpfDragEnter != null)
      {
        WpfDragEnter(sender, e);
      }
    }

    /// <summary>
    /// Expects m_tWPFControl to be set already; calling this before that throws.
    /// </summary>
    public void SetExplorerInForm(bool value)
    {
      m_tWPFControl.SetExplorerInForm(value);
    }
  }
}
