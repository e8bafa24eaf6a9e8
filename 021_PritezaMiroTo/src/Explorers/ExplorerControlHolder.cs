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
    /// Creates the WPF list and hosts it filling this control; drag-enter on the list is passed
    /// on through WpfDragEnter. Derived explorers add their sort bar after calling this.
    /// </summary>
    public virtual void InitColtrol()
    {
      m_tWPFControl = new T();
      m_tWPFControl.DragEnter += m_tControlHost_WpfDragEnter;
      m_tControlHost = new ElementHostNotBlinking();
      m_tControlHost.Dock = DockStyle.Fill;
      m_tControlHost.Child = m_tWPFControl;
      Controls.Add(m_tControlHost);
      m_tControlHost.BringToFront();
    }

    /// <summary>
    /// The list is created on first show; from then on it follows the room while shown.
    /// </summary>
    public void ShowExplorer()
    {
      if (m_tWPFControl == null)
        InitColtrol();
      Visible = true;
      m_tWPFControl.SubscribeEvents();
      m_tWPFControl.RefreshExplorer();
      BringToFront();
      Update();
    }

    public void HideExplorer()
    {
      if (m_tWPFControl != null)
        m_tWPFControl.UnsubscribeEvents();
      Visible = false;
    }

    public void SkinChange()
    {
      BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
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
