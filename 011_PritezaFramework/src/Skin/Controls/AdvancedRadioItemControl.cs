/*
 * Radio-style row made of a radio button, an icon panel and a caption label. Clicking the label,
 * the icon or the row checks the row, and checking one row clears every other checked sibling in
 * the same parent. Hovering tints the row and the icon, and leaving restores the color saved in
 * m_lastColor, which RestyleControl resets on each theme change.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
  public partial class AdvancedRadioItemControl : UserControl
  {
    private Color? m_lastColor;

    public AdvancedRadioItemControl()
    {
      InitializeComponent();

      RestyleControl();

      // The handler is attached to a shared skin manager, so that manager keeps this control
      // reachable until the control is disposed.
      Get.SkinManager.SkinThemeChanged += new System.EventHandler(this.DesignChanged);
      // A new delegate with the same target and method matches the one added above, so this
      // removes it.
      this.Disposed += (s, e) => Get.SkinManager.SkinThemeChanged -= new System.EventHandler(this.DesignChanged);
    }

    void DesignChanged(object sender, System.EventArgs e)
    {
      RestyleControl();
    }

    /// <summary>
    /// Restyles control.
    /// </summary>
    void RestyleControl()
    {
      BackColor = ColorSchema.PanelBackgroundColor;
      // Saved as the color that mouse-leave restores, so hover falls back to the current theme
      // color.
      m_lastColor = BackColor;

      m_panelIcon.BackColor = BackColor;
    }

    private Icon m_icon;
    public Icon Icon
    {
      set { m_icon = value; }
      get { return m_icon; }
    }

    [Bindable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
      // The caption lives only in the inner label.
      get { return m_label.Text; }
      set { m_label.Text = value; }
    }



    public bool Checked
    {
      get { return m_checkBox.Checked; }
      set { m_checkBox.Checked = value; }
    }

    public event System.EventHandler CheckedChanged;

    public void InvokeCheckedChanged(System.EventArgs e)
    {
      if (this.CheckedChanged != null) {
        CheckedChanged(this, e);
      }
    }

    #region Events

    void panelIcon_Paint(object sender, PaintEventArgs e)
    {
      if (m_icon == null) {
        return;
      }
      e.Graphics.DrawIcon(m_icon, 0, 0);
    }

    private void m_checkBox_CheckedChanged(object sender, System.EventArgs e)
    {
      this.InvokeCheckedChanged(System.EventArgs.Empty);
      if (Checked) {
        // Every control in Parent.Controls is cast to AdvancedRadioItemControl, so the parent must
        // hold only these rows. Unchecking a sibling raises its own CheckedChanged, but since it
        // is then unchecked it does not loop back here.
        foreach (AdvancedRadioItemControl control in this.Parent.Controls) {
          if (!control.Equals(this) && control.m_checkBox.Checked) {
            control.m_checkBox.Checked = false;
          }
        }
      }
    }

    private void m_label_Click(object sender, System.EventArgs e)
    {
      if (!Checked) {
        Checked = true;
      }
    }

    private void MouseEnteredHandler(object sender, System.EventArgs e)
    {
      if (m_lastColor == null) {
        m_lastColor = BackColor;
      }

      this.BackColor = m_panelIcon.BackColor = ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f);
    }

    private void MouseLeavedHandler(object sender, System.EventArgs e)
    {
      // Puts both the row and the icon panel back to the saved color, undoing the tint applied on
      // mouse enter.
      if (m_lastColor != null) {
        BackColor = (Color) m_lastColor;
        m_panelIcon.BackColor = (Color)m_lastColor;
      }
    }

    #endregion Events
  }
}
