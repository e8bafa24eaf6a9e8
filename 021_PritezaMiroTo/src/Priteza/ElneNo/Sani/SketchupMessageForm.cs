/*
 * WinForms dialog with three skinned buttons that close it with fixed results: add to custom
 * database gives No, place to room gives OK, and cancel gives Cancel. Icons are loaded in InitForm
 * and reloaded on each skin theme change. Dispose removes that event subscription.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;




namespace Priteza.ElneNo.Sani
{
    public class SketchUpMessageForm : PritezaDialog
    {

        #region Private variables

        IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SketchUpMessageForm()
        {
            InitializeComponent();
            // Through this handler the skin manager holds a reference to the form until Dispose
            // removes it.
            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        protected override void InitForm()
        {
            base.InitForm();
            RefreshIcons();
        }

        void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            RefreshIcons();
        }

        private void RefreshIcons()
        {
            this.m_buttonAddToCustomDatabase.Icon = Get.SkinManager.GetIconById(@"\Main\AddItem.ico", 32);
            this.m_buttonPlaceToRoom.Icon = Get.SkinManager.GetIconById(@"\Main\placeToRoom32.ico", 32);
            this.m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Stops listening for skin theme changes and disposes what the components container holds,
        /// then lets the base dialog release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate works for removal because delegates compare equal by target and
                // method.
                Get.SkinManager.SkinThemeChanged -= new EventHandler(SkinManager_SkinThemeChanged);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonAddToCustomDatabase = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonPlaceToRoom = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.bottomPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonAddToCustomDatabase
            // 
            this.m_buttonAddToCustomDatabase.ActiveTextColor = false;
            this.m_buttonAddToCustomDatabase.AdvancedMode = false;
            this.m_buttonAddToCustomDatabase.AutoCheck = false;
            this.m_buttonAddToCustomDatabase.AutoScaleIcon = false;
            this.m_buttonAddToCustomDatabase.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAddToCustomDatabase.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAddToCustomDatabase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAddToCustomDatabase.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToCustomDatabase.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAddToCustomDatabase.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAddToCustomDatabase.Checked = false;
            this.m_buttonAddToCustomDatabase.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddToCustomDatabase.Description = "";
            this.m_buttonAddToCustomDatabase.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_buttonAddToCustomDatabase.DisabledIcon = null;
            this.m_buttonAddToCustomDatabase.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAddToCustomDatabase.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAddToCustomDatabase.Icon = null;
            this.m_buttonAddToCustomDatabase.IconID = null;
            this.m_buttonAddToCustomDatabase.IconMouseDown = null;
            this.m_buttonAddToCustomDatabase.IconMouseOver = null;
            this.m_buttonAddToCustomDatabase.Id = null;
            this.m_buttonAddToCustomDatabase.IgnoreSkin = false;
            this.m_buttonAddToCustomDatabase.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonAddToCustomDatabase.Location = new System.Drawing.Point(0, 0);
            this.m_buttonAddToCustomDatabase.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonAddToCustomDatabase.Name = "m_buttonAddToCustomDatabase";
            this.m_buttonAddToCustomDatabase.OneLine = false;
            this.m_buttonAddToCustomDatabase.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAddToCustomDatabase.ShowDialogIndicator = false;
            this.m_buttonAddToCustomDatabase.ShowMenuIndicator = false;
            this.m_buttonAddToCustomDatabase.ShowSettingsIndicator = false;
            this.m_buttonAddToCustomDatabase.Size = new System.Drawing.Size(229, 167);
            this.m_buttonAddToCustomDatabase.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonAddToCustomDatabase.TabIndex = 1;
            this.m_buttonAddToCustomDatabase.Text = "Add to custom database";
            this.m_buttonAddToCustomDatabase.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAddToCustomDatabase.TextAntiAlias = false;
            this.m_buttonAddToCustomDatabase.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonAddToCustomDatabase.TextOffset = 0;
            this.m_buttonAddToCustomDatabase.UseOverline = false;
            this.m_buttonAddToCustomDatabase.UseRightLine = false;
            this.m_buttonAddToCustomDatabase.UseVisualStyleBackColor = false;
            this.m_buttonAddToCustomDatabase.PriteZaControlUniqueID = null;
            // 
            // m_buttonPlaceToRoom
            // 
            this.m_buttonPlaceToRoom.ActiveTextColor = false;
            this.m_buttonPlaceToRoom.AdvancedMode = false;
            this.m_buttonPlaceToRoom.AutoCheck = false;
            this.m_buttonPlaceToRoom.AutoScaleIcon = false;
            this.m_buttonPlaceToRoom.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonPlaceToRoom.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonPlaceToRoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonPlaceToRoom.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPlaceToRoom.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonPlaceToRoom.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonPlaceToRoom.Checked = false;
            this.m_buttonPlaceToRoom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPlaceToRoom.Description = "";
            this.m_buttonPlaceToRoom.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonPlaceToRoom.DisabledIcon = null;
            this.m_buttonPlaceToRoom.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonPlaceToRoom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonPlaceToRoom.Icon = null;
            this.m_buttonPlaceToRoom.IconID = null;
            this.m_buttonPlaceToRoom.IconMouseDown = null;
            this.m_buttonPlaceToRoom.IconMouseOver = null;
            this.m_buttonPlaceToRoom.Id = null;
            this.m_buttonPlaceToRoom.IgnoreSkin = false;
            this.m_buttonPlaceToRoom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonPlaceToRoom.Location = new System.Drawing.Point(602, 0);
            this.m_buttonPlaceToRoom.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonPlaceToRoom.Name = "m_buttonPlaceToRoom";
            this.m_buttonPlaceToRoom.OneLine = false;
            this.m_buttonPlaceToRoom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonPlaceToRoom.ShowDialogIndicator = false;
            this.m_buttonPlaceToRoom.ShowMenuIndicator = false;
            this.m_buttonPlaceToRoom.ShowSettingsIndicator = false;
            this.m_buttonPlaceToRoom.Size = new System.Drawing.Size(189, 167);
            this.m_buttonPlaceToRoom.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonPlaceToRoom.TabIndex = 2;
            this.m_buttonPlaceToRoom.Text = "Place to room";
            this.m_buttonPlaceToRoom.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonPlaceToRoom.TextAntiAlias = false;
            this.m_buttonPlaceToRoom.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonPlaceToRoom.TextOffset = 0;
            this.m_buttonPlaceToRoom.UseOverline = false;
            this.m_buttonPlaceToRoom.UseRightLine = false;
            this.m_buttonPlaceToRoom.UseVisualStyleBackColor = false;
            this.m_buttonPlaceToRoom.PriteZaControlUniqueID = null;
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
            this.m_buttonCancel.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconID = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(424, 0);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.OneLine = false;
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowMenuIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(178, 167);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 3;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextLineAlignment = System.Drawing.StringAlignment.Center;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = false;
            this.m_buttonCancel.PriteZaControlUniqueID = null;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Advanced3DBorder = false;
            this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
            this.bottomPanel.BackColorGradient = System.Drawing.Color.White;
            this.bottomPanel.BottomBorder = false;
            this.bottomPanel.Controls.Add(this.m_buttonAddToCustomDatabase);
            this.bottomPanel.Controls.Add(this.m_buttonCancel);
            this.bottomPanel.Controls.Add(this.m_buttonPlaceToRoom);
            this.bottomPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.bottomPanel.IgnoreSkin = false;
            this.bottomPanel.IsCurrent = false;
            this.bottomPanel.Location = new System.Drawing.Point(0, 0);
            this.bottomPanel.Margin = new System.Windows.Forms.Padding(6);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.NeedPaintDeepness = false;
            this.bottomPanel.Size = new System.Drawing.Size(791, 167);
            this.bottomPanel.TabIndex = 14;
            this.bottomPanel.TopBorder = false;
            this.bottomPanel.UseGradient = false;
            // 
            // SketchUpMessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(791, 167);
            this.Controls.Add(this.bottomPanel);
            this.Margin = new System.Windows.Forms.Padding(12);
            this.MinimumSize = new System.Drawing.Size(674, 88);
            this.Name = "SketchUpMessageForm";
            this.Text = "SketchUp";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Docking starts from the last added control: place to room takes the right edge at x 602
        /// (791 − 189), and cancel sits left of it at 424 (602 − 178).
        /// </summary>
        private AdvancedButton m_buttonAddToCustomDatabase;
        private AdvancedButton m_buttonPlaceToRoom;
        private AdvancedButton m_buttonCancel;
        private AdvancedPanel bottomPanel;
    }

}
