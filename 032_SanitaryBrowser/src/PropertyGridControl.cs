/*
 * A property grid with Home, Back and Forward buttons lets the user drill into the value of the
 * selected grid item and step back out again. Forward pushes the shown object onto m_history and
 * shows the selected item's value. Back pops the most recently pushed object. Home jumps to the
 * root and leaves m_history untouched. SetRootObject must run before navigation has anything to
 * show. LoadNavigationIcons is called separately because the designer code sets no icons.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
  public class PropertyGridControl : UserControl
  {

    #region Members

    object m_rootObject;
    object m_currentObject;
    /// <summary>
    /// Used as a stack: the last element is the object shown just before the most recent Forward.
    /// </summary>
    List<object> m_history = new List<object>();

    private System.ComponentModel.IContainer components;
    private PropertyGrid propertyGrid1;
    private AdvancedPanel advancedPanel1;
    private AdvancedButton m_buttonForward;
    private AdvancedButton m_buttonBack;
    private AdvancedButton m_buttonHome;
    #endregion

    public PropertyGridControl()
    {
      InitializeComponent();
    }

    public void LoadNavigationIcons()
    {
      m_buttonBack.Icon = SkinManager.GetIconById("\\Menu" + "\\b_back.ico", 16);
      m_buttonForward.Icon = SkinManager.GetIconById("\\Menu" + "\\b_forward.ico", 16);
      m_buttonHome.Icon = SkinManager.GetIconById("\\Menu" + "\\b_home.ico", 16);
    }

    #region Event Handlers

    private void m_buttonHome_Click(object sender, EventArgs e)
    {
      // History is kept, so Back after Home returns to the object pushed by the last Forward
      // rather than staying at the root.
      m_currentObject = m_rootObject;
      propertyGrid1.SelectedObject = m_currentObject;
    }

    private void m_buttonBack_Click(object sender, EventArgs e)
    {
      if (m_history.Count > 0)
      {
        // Example: root R, Forward to A gives [R], Forward to B gives [R, A]; Back then shows A
        // and leaves [R].
        m_currentObject = m_history[m_history.Count - 1];
        propertyGrid1.SelectedObject = m_currentObject;
        m_history.RemoveAt(m_history.Count - 1);
      }
    }

    private void m_buttonForward_Click(object sender, EventArgs e)
    {
      // No selected item, or an item whose value is null, means nothing to drill into, so history
      // stays unchanged.
      object value = propertyGrid1.SelectedGridItem?.Value;
      if (value != null)
      {
        m_history.Add(m_currentObject);
        m_currentObject = value;
        propertyGrid1.SelectedObject = m_currentObject;
      }
    }

    #endregion

    /// <summary>
    /// Starts browsing a new root and clears m_history from earlier browsing.
    /// </summary>
    internal void SetRootObject(object rootObject)
    {
      m_history.Clear();
      m_rootObject = rootObject;
      m_currentObject = rootObject;
      propertyGrid1.SelectedObject = rootObject;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      propertyGrid1 = new PropertyGrid();
      advancedPanel1 = new AdvancedPanel();
      m_buttonForward = new AdvancedButton();
      m_buttonBack = new AdvancedButton();
      m_buttonHome = new AdvancedButton();
      advancedPanel1.SuspendLayout();
      SuspendLayout();
      //
      // propertyGrid1
      //
      propertyGrid1.Dock = DockStyle.Fill;
      propertyGrid1.Location = new Point(0, 28);
      propertyGrid1.Name = "propertyGrid1";
      propertyGrid1.Size = new Size(457, 422);
      propertyGrid1.TabIndex = 0;
      //
      // advancedPanel1
      //
      advancedPanel1.Advanced3DBorder = false;
      advancedPanel1.BackColorGradient = Color.White;
      advancedPanel1.BottomBorder = false;
      advancedPanel1.Controls.Add(m_buttonForward);
      advancedPanel1.Controls.Add(m_buttonBack);
      advancedPanel1.Controls.Add(m_buttonHome);
      advancedPanel1.DarkShadeColor = Color.FromArgb(168, 155, 140);
      advancedPanel1.Dock = DockStyle.Top;
      advancedPanel1.ForeColorGradient = Color.FromArgb(233, 229, 224);
      advancedPanel1.IgnoreSkin = false;
      advancedPanel1.IsCurrent = false;
      advancedPanel1.Location = new Point(0, 0);
      advancedPanel1.Name = "advancedPanel1";
      advancedPanel1.NeedPaintDeepness = false;
      advancedPanel1.Size = new Size(457, 28);
      advancedPanel1.TabIndex = 1;
      advancedPanel1.TopBorder = false;
      advancedPanel1.UseGradient = false;
      //
      // m_buttonForward
      //
      m_buttonForward.ActiveTextColor = false;
      m_buttonForward.AdvancedMode = false;
      m_buttonForward.AutoCheck = false;
      m_buttonForward.AutoScaleIcon = false;
      m_buttonForward.BackColor = Color.Transparent;
      m_buttonForward.BackColorGradient = Color.White;
      m_buttonForward.BackgroundImageLayout = ImageLayout.Stretch;
      m_buttonForward.BorderStyleLeft = BorderStyles.None;
      m_buttonForward.BorderStyleRight = BorderStyles.None;
      m_buttonForward.BottomColorGradient = Color.Empty;
      m_buttonForward.Checked = false;
      m_buttonForward.DarkShadeColor = Color.FromArgb(168, 155, 140);
      m_buttonForward.Description = "Forward";
      m_buttonForward.DisabledIcon = null;
      m_buttonForward.Dock = DockStyle.Left;
      m_buttonForward.Font = new Font("Microsoft Sans Serif", 8.25F);
      m_buttonForward.ForeColorGradient = Color.FromArgb(233, 229, 224);
      m_buttonForward.Icon = null;
      m_buttonForward.IconMouseDown = null;
      m_buttonForward.IconMouseOver = null;
      m_buttonForward.Id = null;
      m_buttonForward.IgnoreSkin = false;
      m_buttonForward.Location = new Point(64, 0);
      m_buttonForward.Name = "m_buttonForward";
      m_buttonForward.OneLine = false;
      m_buttonForward.Orientation = Orientation.Horizontal;
      m_buttonForward.ShowDialogIndicator = false;
      m_buttonForward.ShowMenuIndicator = false;
      m_buttonForward.ShowSettingsIndicator = false;
      m_buttonForward.Size = new Size(32, 28);
      m_buttonForward.Style = ButtonStyles.Normal;
      m_buttonForward.TabIndex = 5;
      m_buttonForward.TextAntiAlias = false;
      m_buttonForward.TextOffset = 0;
      m_buttonForward.UseOverline = false;
      m_buttonForward.UseRightLine = false;
      m_buttonForward.UseVisualStyleBackColor = false;
      m_buttonForward.Click += new EventHandler(m_buttonForward_Click);
      //
      // m_buttonBack
      //
      m_buttonBack.ActiveTextColor = false;
      m_buttonBack.AdvancedMode = false;
      m_buttonBack.AutoCheck = false;
      m_buttonBack.AutoScaleIcon = false;
      m_buttonBack.BackColor = Color.Transparent;
      m_buttonBack.BackColorGradient = Color.White;
      m_buttonBack.BackgroundImageLayout = ImageLayout.Stretch;
      m_buttonBack.BorderStyleLeft = BorderStyles.None;
      m_buttonBack.BorderStyleRight = BorderStyles.None;
      m_buttonBack.BottomColorGradient = Color.Empty;
      m_buttonBack.Checked = false;
      m_buttonBack.DarkShadeColor = Color.FromArgb(168, 155, 140);
      m_buttonBack.Description = "Back";
      m_buttonBack.DisabledIcon = null;
      m_buttonBack.Dock = DockStyle.Left;
      m_buttonBack.Font = new Font("Microsoft Sans Serif", 8.25F);
      m_buttonBack.ForeColorGradient = Color.FromArgb(233, 229, 224);
      m_buttonBack.Icon = null;
      m_buttonBack.IconMouseDown = null;
      m_buttonBack.IconMouseOver = null;
      m_buttonBack.Id = null;
      m_buttonBack.IgnoreSkin = false;
      m_buttonBack.Location = new Point(32, 0);
      m_buttonBack.Name = "m_buttonBack";
      m_buttonBack.OneLine = false;
      m_buttonBack.Orientation = Orientation.Horizontal;
      m_buttonBack.ShowDialogIndicator = false;
      m_buttonBack.ShowMenuIndicator = false;
      m_buttonBack.ShowSettingsIndicator = false;
      m_buttonBack.Size = new Size(32, 28);
      m_buttonBack.Style = ButtonStyles.Normal;
      m_buttonBack.TabIndex = 4;
      m_buttonBack.TextAntiAlias = false;
      m_buttonBack.TextOffset = 0;
      m_buttonBack.UseOverline = false;
      m_buttonBack.UseRightLine = false;
      m_buttonBack.UseVisualStyleBackColor = false;
      m_buttonBack.Click += new EventHandler(m_buttonBack_Click);
      //
      // m_buttonHome
      //
      m_buttonHome.ActiveTextColor = false;
      m_buttonHome.AdvancedMode = false;
      m_buttonHome.AutoCheck = false;
      m_buttonHome.AutoScaleIcon = false;
      m_buttonHome.BackColor = Color.Transparent;
      m_buttonHome.BackColorGradient = Color.White;
      m_buttonHome.BackgroundImageLayout = ImageLayout.Stretch;
      m_buttonHome.BorderStyleLeft = BorderStyles.None;
      m_buttonHome.BorderStyleRight = BorderStyles.None;
      m_buttonHome.BottomColorGradient = Color.Empty;
      m_buttonHome.Checked = false;
      m_buttonHome.DarkShadeColor = Color.FromArgb(168, 155, 140);
      m_buttonHome.Description = "Home";
      m_buttonHome.DisabledIcon = null;
      m_buttonHome.Dock = DockStyle.Left;
      m_buttonHome.Font = new Font("Microsoft Sans Serif", 8.25F);
      m_buttonHome.ForeColorGradient = Color.FromArgb(233, 229, 224);
      m_buttonHome.Icon = null;
      m_buttonHome.IconMouseDown = null;
      m_buttonHome.IconMouseOver = null;
      m_buttonHome.Id = null;
      m_buttonHome.IgnoreSkin = false;
      m_buttonHome.Location = new Point(0, 0);
      m_buttonHome.Name = "m_buttonHome";
      m_buttonHome.OneLine = false;
      m_buttonHome.Orientation = Orientation.Horizontal;
      m_buttonHome.ShowDialogIndicator = false;
      m_buttonHome.ShowMenuIndicator = false;
      m_buttonHome.ShowSettingsIndicator = false;
      m_buttonHome.Size = new Size(32, 28);
      m_buttonHome.Style = ButtonStyles.Normal;
      m_buttonHome.TabIndex = 3;
      m_buttonHome.TextAntiAlias = false;
      m_buttonHome.TextOffset = 0;
      m_buttonHome.UseOverline = false;
      m_buttonHome.UseRightLine = false;
      m_buttonHome.UseVisualStyleBackColor = false;
      m_buttonHome.Click += new EventHandler(m_buttonHome_Click);
      //
      // PropertyGridControl
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(propertyGrid1);
      Controls.Add(advancedPanel1);
      Name = "PropertyGridControl";
      Size = new Size(457, 450);
      advancedPanel1.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion
  }
}
