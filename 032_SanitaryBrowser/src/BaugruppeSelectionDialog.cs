/*
 * Modal dialog that lets the user pick a Baugruppe from a BaugruppeTreeControl, with OK and Cancel
 * buttons in a bottom panel. Callers pass in a database through SetDatabase and read the choice
 * back with GetSelectedBaugruppe. OnLoad applies skin icons and loads the tree control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Datamodel.Architect.SanitaryObjects;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
    public class BaugruppeSelectionDialog : Form
    {
        /// <summary>
        /// Set after the first OnLoad so that a later load does not reload the tree or reapply
        /// icons.
        /// </summary>
        private bool m_bFirstPaint;

        private IContainer components;

        private Panel m_panelBottom;

        private AdvancedButton m_buttonCancel;

        private AdvancedButton m_buttonOk;

        private BaugruppeTreeControl m_drametroBaugruppeTreeListViewControl;

        public BaugruppeSelectionDialog()
        {
            InitializeComponent();
        }

        private void DrametroBaugruppesListViewForm_Load(object sender, EventArgs e)
        {
            LoadSkinElements();
        }

        private void LoadSkinElements()
        {
            m_buttonOk.Icon = SkinManager.GetOkIcon();
            m_buttonCancel.Icon = SkinManager.GetCancelIcon();
            Icon = SkinManager.GetIconById("MainApp.ico", 32);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!m_bFirstPaint)
            {
                LoadSkinElements();
                m_drametroBaugruppeTreeListViewControl.LoadControl();
                m_bFirstPaint = true;
            }
        }

        /// <summary>
        /// Each call wraps the database in a new DrametroDatabase handed to the tree control.
        /// </summary>
        public void SetDatabase(IDrametroDB drametroDb)
        {
            m_drametroBaugruppeTreeListViewControl.SetDatabase(new DrametroDatabase(drametroDb));
        }

        /// <summary>
        /// Delegates to the tree control; whether anything is selected depends on that control.
        /// </summary>
        public Baugruppe GetSelectedBaugruppe()
        {
            return m_drametroBaugruppeTreeListViewControl.GetSelectedBaugruppe();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree fills the form above the bottom panel. OK and Cancel dock right and carry
        /// DialogResult values, so pressing either closes the modal dialog with that result.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelBottom = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_drametroBaugruppeTreeListViewControl = new SanitaryBrowser.BaugruppeTreeControl();
            this.m_panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 1459);
            this.m_panelBottom.Margin = new System.Windows.Forms.Padding(6);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.Size = new System.Drawing.Size(2513, 138);
            this.m_panelBottom.TabIndex = 11;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(2225, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(144, 138);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Classic;
            this.m_buttonCancel.TabIndex = 6;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonOk.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(2369, 0);
            this.m_buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.OneLine = false;
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowMenuIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(144, 138);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Classic;
            this.m_buttonOk.TabIndex = 5;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = false;
            // 
            // m_drametroBaugruppeTreeListViewControl
            // 
            this.m_drametroBaugruppeTreeListViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_drametroBaugruppeTreeListViewControl.Location = new System.Drawing.Point(0, 0);
            this.m_drametroBaugruppeTreeListViewControl.Name = "m_drametroBaugruppeTreeListViewControl";
            this.m_drametroBaugruppeTreeListViewControl.Size = new System.Drawing.Size(2513, 1459);
            this.m_drametroBaugruppeTreeListViewControl.TabIndex = 12;
            // 
            // DrametroBaugruppesListViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2513, 1597);
            this.Controls.Add(this.m_drametroBaugruppeTreeListViewControl);
            this.Controls.Add(this.m_panelBottom);
            this.Name = "DrametroBaugruppesListViewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Baugruppes List";
            this.m_panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
