/*
 * A dialog form that places a variation groups list control above a bottom strip holding OK and
 * Cancel buttons. The caller hands it a sanitary database through SetSanitaryDatabase, shows it,
 * and then reads the choice back through GetSelectedVariation or GetVariations, which both just
 * forward to the list control. The buttons are given DialogResult.OK and DialogResult.Cancel.
 * InitializeComponents builds every child control in the constructor, and the button icons are
 * filled in later by UpdateAppearance once the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro.Var;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Skin.Controls;
using static Priteza.Framework.Get;

namespace SanitaryBrowser
{
    public class SeriesVariationPicker : Form
    {
        private IContainer components = null;

        private Panel m_panelBottom;
        private AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonOk;
        /// <summary>
        /// The hosted list control does all the display and selection work; the form's public
        /// methods only pass calls through to it.
        /// </summary>
        private DrametroVariationGroupsListControl m_drametroVariationGroupsControl;

        //-----------------------------------------------------------------------
        public SeriesVariationPicker()
        {
            // Every control field stays null until this runs, so no other member may touch the
            // controls before construction finishes.
            InitializeComponents();
        }

        //-----------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, so handlers on the Load event run before the window icon and
            // button icons are set.
            LoadWindowIcon();
            UpdateAppearance();
        }

        //-----------------------------------------------------------------------
        private void OnSkinSelectorSkinChanged(object sender, EventArgs e)
        {
            // Fetches the button icons again so they match the current skin after a skin change.
            UpdateAppearance();
        }

        //-----------------------------------------------------------------------
        private void UpdateAppearance()
        {
            // The icons are set here and not in InitializeComponents, which leaves Icon as null on
            // both buttons.
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
        }

        //-----------------------------------------------------------------------
        protected virtual void LoadWindowIcon()
        {
            // Any exception while fetching the icon is swallowed and the form keeps whatever icon
            // it already had; subclasses can override this method to pick a different icon.
            try
            {
                Icon = SkinManager.GetIconById("MainApp.ico", 32);
            }
            catch (Exception) { }
        }

        //-----------------------------------------------------------------------
        public void SetSanitaryDatabase(ISanitaryDatabase sanitaryDatabase)
        {
            // Passes the database straight to the list control with null as its second argument;
            // the form keeps no copy of its own.
            m_drametroVariationGroupsControl.ShowSanitaryDatabase(sanitaryDatabase, null);
        }

        //-----------------------------------------------------------------------
        public VariationProperty GetSelectedVariation()
        {
            // Returns whatever the list control reports as its single selected entry; the result
            // when nothing is selected depends on that control.
            return m_drametroVariationGroupsControl.GetSelectedVariationGroup();
        }

        //-----------------------------------------------------------------------
        public List<VariationProperty> GetVariations()
        {
            // Like GetSelectedVariation, but returns the list control's full list of selected
            // entries.
            return m_drametroVariationGroupsControl.GetSelectedVariationGroups();
        }

        //-----------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose (disposing true), and only
            // when the container was created.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        //-----------------------------------------------------------------------
        private void InitializeComponents()
        {
            m_panelBottom = new Panel();
            m_buttonCancel = new AdvancedButton();
            m_buttonOk = new AdvancedButton();

            m_drametroVariationGroupsControl = new DrametroVariationGroupsListControl();

            // Both the panel and the form suspend layout so the many property changes below do not
            // each start a layout pass; they resume together at the end.
            m_panelBottom.SuspendLayout();
            SuspendLayout();

            // Both buttons dock Right, and WinForms docks the control added last first, so OK
            // takes the far right edge and Cancel sits to its left. That matches the design
            // positions: OK at 1933 + 144 = 2077, and Cancel at 1789 + 144 = 1933.
            m_panelBottom.Controls.Add(this.m_buttonCancel);
            m_panelBottom.Controls.Add(this.m_buttonOk);
            m_panelBottom.Dock = DockStyle.Bottom;
            // Dock overrides this location; the height of 138 plus the list's 1176 equals the
            // client height of 1314.
            m_panelBottom.Location = new System.Drawing.Point(0, 1176);
            m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            m_panelBottom.Name = "m_panelBottom";
            m_panelBottom.Size = new System.Drawing.Size(2077, 138);
            m_panelBottom.TabIndex = 6;

            m_buttonCancel.ActiveTextColor = false;
            m_buttonCancel.AdvancedMode = false;
            m_buttonCancel.AutoCheck = false;
            m_buttonCancel.AutoScaleIcon = false;
            m_buttonCancel.BackColor = Color.Transparent;
            m_buttonCancel.BackColorGradient = Color.White;
            m_buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonCancel.BorderStyleLeft = BorderStyles.None;
            m_buttonCancel.BorderStyleRight = BorderStyles.None;
            m_buttonCancel.BottomColorGradient = Color.Empty;
            m_buttonCancel.Checked = false;
            m_buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Description = "";
            // Cancel reports DialogResult.Cancel; the OK button further down reports
            // DialogResult.OK.
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.DisabledIcon = null;
            m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonCancel.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonCancel.Icon = null;
            m_buttonCancel.IconMouseDown = null;
            m_buttonCancel.IconMouseOver = null;
            m_buttonCancel.Id = null;
            m_buttonCancel.IgnoreSkin = false;
            m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonCancel.Location = new System.Drawing.Point(1789, 0);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.OneLine = false;
            m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonCancel.ShowDialogIndicator = false;
            m_buttonCancel.ShowMenuIndicator = false;
            m_buttonCancel.ShowSettingsIndicator = false;
            m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            m_buttonCancel.Style = ButtonStyles.Normal;
            // TabIndex 6 against OK's 5 puts OK before Cancel in the tab order.
            m_buttonCancel.TabIndex = 6;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonCancel.TextAntiAlias = false;
            m_buttonCancel.TextOffset = 0;
            m_buttonCancel.UseOverline = false;
            m_buttonCancel.UseRightLine = false;
            m_buttonCancel.UseVisualStyleBackColor = false;

            m_buttonOk.ActiveTextColor = false;
            m_buttonOk.AdvancedMode = false;
            m_buttonOk.AutoCheck = false;
            m_buttonOk.AutoScaleIcon = false;
            m_buttonOk.BackColor = Color.Transparent;
            m_buttonOk.BackColorGradient = Color.White;
            m_buttonOk.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonOk.BorderStyleLeft = BorderStyles.None;
            m_buttonOk.BorderStyleRight = BorderStyles.None;
            m_buttonOk.BottomColorGradient = Color.Empty;
            m_buttonOk.Checked = false;
            m_buttonOk.DarkShadeColor = Color.FromArgb(168, 155, 140);
            m_buttonOk.Description = "";
            m_buttonOk.DialogResult = DialogResult.OK;
            m_buttonOk.DisabledIcon = null;
            m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            m_buttonOk.ForeColorGradient = Color.FromArgb(168, 155, 140);
            m_buttonOk.Icon = null;
            m_buttonOk.IconMouseDown = null;
            m_buttonOk.IconMouseOver = null;
            m_buttonOk.Id = null;
            m_buttonOk.IgnoreSkin = false;
            m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_buttonOk.Location = new System.Drawing.Point(1933, 0);
            m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            m_buttonOk.Name = "m_buttonOk";
            m_buttonOk.OneLine = false;
            m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            m_buttonOk.ShowDialogIndicator = false;
            m_buttonOk.ShowMenuIndicator = false;
            m_buttonOk.ShowSettingsIndicator = false;
            m_buttonOk.Size = new System.Drawing.Size(144, 138);
            m_buttonOk.Style = ButtonStyles.Normal;
            m_buttonOk.TabIndex = 5;
            m_buttonOk.Text = "OK";
            m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            m_buttonOk.TextAntiAlias = false;
            m_buttonOk.TextOffset = 0;
            m_buttonOk.UseOverline = false;
            m_buttonOk.UseRightLine = false;
            m_buttonOk.UseVisualStyleBackColor = false;

            // Fill takes whatever the bottom panel leaves: 1314 − 138 = 1176 pixels tall and the
            // full 2077 wide.
            m_drametroVariationGroupsControl.Dock = DockStyle.Fill;
            m_drametroVariationGroupsControl.Location = new System.Drawing.Point(0, 0);
            m_drametroVariationGroupsControl.Name = "m_drametroVariationGroupsControl";
            m_drametroVariationGroupsControl.Size = new System.Drawing.Size(2077, 1176);
            m_drametroVariationGroupsControl.TabIndex = 7;

            // Font autoscaling: 12 by 25 are the font metrics the layout was designed at, and at
            // run time every size here is scaled by the ratio of the actual font's metrics to
            // these.
            AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(2077, 1314);
            // The fill control is added before the panel, so the panel, added last, docks first
            // and claims the bottom strip, and the list fills the rest. Reversing these two adds
            // would let the list cover the buttons.
            Controls.Add(this.m_drametroVariationGroupsControl);
            Controls.Add(m_panelBottom);
            Name = "DrametroVariationGroupsBrowserForm";
            // Centres the dialog over its owner when it is shown with an owner.
            StartPosition = FormStartPosition.CenterParent;
            Text = "Variation Groups";

            // ResumeLayout(false) does not force an immediate layout; the pending layout is
            // applied when the form is shown.
            m_panelBottom.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
