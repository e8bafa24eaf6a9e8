/*
 * A borderless popup form with no taskbar entry hosts one BasketBrandSeriesList docked to fill it.
 * Callers pass items through Fill and receive the list's selection through the form's own
 * SelectionChanged event. UpdateForm scrolls the list back to the top and repaints it, and the
 * form hides itself whenever it loses focus.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework.Util;

namespace Priteza.MiroTo.BasketBrowser
{
  public class BasketBrowserBrandSeriesForm : Form
  {
    private System.ComponentModel.IContainer components;

    private BasketBrandSeriesList m_basketBrandSeriesList;

    public BasketBrowserBrandSeriesForm()
    {
      InitializeComponent();

      // The designer's 285 by 958 layout is scaled only on displays that are not at 96 DPI. The
      // list gets both dimensions compensated, but the client area scales only its width and keeps
      // a height of 958.
      if (DeviceDpi != 96)
      {
        m_basketBrandSeriesList.Size = DpiCompensateHelper.CompensateDpi(new Size(285,958));

        ClientSize = new System.Drawing.Size(DpiCompensateHelper.CompensateDpi(285), 958);
      }
    }

    public event BasketBrandSeriesList.SelectionChangedDelegate SelectionChanged;

    protected override void OnLostFocus(System.EventArgs e)
    {
      base.OnLostFocus(e);
      // Hide leaves the form and its filled list in place, so a later Show reuses them.
      Hide();
    }

    public void Fill(DatabaseTypes type, System.Collections.Generic.List<IDBCommonProperties> listItems, IDBCommonProperties selectedItem = null)
    {
      m_basketBrandSeriesList.Fill(type, listItems, selectedItem);
    }

    /// <summary>
    /// Relays the inner list's selection to the form's subscribers, or does nothing if there are
    /// none.
    /// </summary>
    private void m_basketBrandSeriesList_SelectionChanged(IDBCommonProperties selectedItem)
    {
      if (SelectionChanged != null)
        SelectionChanged(selectedItem);
    }

    /// <summary>
    /// Called after Fill and Show: the list starts at the top and is drawn anew.
    /// </summary>
    public void UpdateForm()
    {
      ResetScrollBar();
      Refresh();
    }

    internal void ResetScrollBar()
    {
      m_basketBrandSeriesList.ResetScrollBar();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      m_basketBrandSeriesList = new BasketBrandSeriesList();
      SuspendLayout();
      // 
      // m_basketBrandSeriesList
      // 
      m_basketBrandSeriesList.BackColor = System.Drawing.SystemColors.ControlLightLight;
      m_basketBrandSeriesList.BorderStyle = BorderStyle.FixedSingle;
      m_basketBrandSeriesList.Dock = DockStyle.Fill;
      m_basketBrandSeriesList.Location = new System.Drawing.Point(0, 0);
      m_basketBrandSeriesList.Name = "m_basketBrandSeriesList";
      m_basketBrandSeriesList.Padding = new Padding(5);
      m_basketBrandSeriesList.Size = new System.Drawing.Size(285, 958);
      m_basketBrandSeriesList.TabIndex = 0;
      m_basketBrandSeriesList.SelectionChanged += new BasketBrandSeriesList.SelectionChangedDelegate(m_basketBrandSeriesList_SelectionChanged);
      // 
      // BasketBrowserBrandSeriesForm
      // 
      BackColor = System.Drawing.SystemColors.ControlLightLight;
      ClientSize = new System.Drawing.Size(285, 958);
      ControlBox = false;
      Controls.Add(m_basketBrandSeriesList);
      FormBorderStyle = FormBorderStyle.None;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "Basket Browser Brand Series";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
      Text = "Basket Browser Brand Series";
      ResumeLayout(false);
    }
  }
}
