/*
 * A user control with a top row of update basket and reset connection buttons, a download
 * databases row, and a Live activation panel. Its height is set in code to show or hide the lower
 * rows. It listens to UpdateQrTileDbManager's static download list event from construction, and to
 * skin and edition events from OnLoad. Dispose removes all three handlers. Clicks either act
 * directly or raise ResetConnection, UpdateBasket or ActivatePriteZaLive for the owner. Below
 * m_breakWidth, the top buttons move their text into Description.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.AddOn;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;

using S = Priteza.MiroTo.ControlsStrings;
namespace Priteza.MiroTo.QrBasket
{
    public class QRBasketTopButtonsPanel : UserControl
    {
        #region Fields

        int m_border = DpiCompensateHelper.CompensateDpi(5);
        private AdvancedButton m_updateBasketButton;
        private AdvancedButton m_resetConnectionButton;

        private AdvancedPanel m_topPanel;
        private AdvancedButton m_downloadDatabasesButton;
        private AdvancedPanel m_activateLivePanel;
        private AdvancedLabel m_label;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Panel width, in pixels, at which OnResize switches the top buttons between showing text
        /// and carrying it only in Description.
        /// </summary>
        int m_breakWidth = 230;
        #endregion

        public QRBasketTopButtonsPanel()
        {
            InitializeComponent();
            // This static event is unsubscribed in Dispose; until then the event keeps a
            // reference to this panel.
            UpdateQrTileDbManager.DownloadListChanged += OnDownloadListChanged;
        }

        #region UI events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetText();
            ApplySkin();

            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Get.EditionManager.EditionLoadedEvent += EditionManager_EditionLoadedEvent;
        }

        private void EditionManager_EditionLoadedEvent()
        {
            SetText();
        }

        /// <summary>
        /// Receives the number of available database updates: zero collapses the download row, and
        /// any other count shows it labelled with that count.
        /// </summary>
        private void OnDownloadListChanged(int updatesCount)
        {
            if (updatesCount == 0)
            {
                HideBottomPanel();
                return;
            }

            ShowBottomPanel(updatesCount);
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkin();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Testing the reset button's text makes each branch run once per crossing of
            // m_breakWidth, not on every resize. Both buttons are switched together, so that one
            // text stands for both. At exactly m_breakWidth neither branch runs and the current
            // state is kept.
            if (Width < m_breakWidth && !string.IsNullOrEmpty(m_resetConnectionButton.Text))
            {
                m_resetConnectionButton.Text = string.Empty;
                m_resetConnectionButton.Description = S.RESET_CONNECTION;
                m_resetConnectionButton.Invalidate();

                m_updateBasketButton.Text = string.Empty;
                m_updateBasketButton.Description = S.UPDATE_BASKET;
                m_updateBasketButton.Invalidate();
            }

            if (Width > m_breakWidth && string.IsNullOrEmpty(m_resetConnectionButton.Text))
            {
                m_resetConnectionButton.Text = S.RESET_CONNECTION;
                m_resetConnectionButton.Description = string.Empty;
                m_resetConnectionButton.Invalidate();

                m_updateBasketButton.Text = S.UPDATE_BASKET;
                m_updateBasketButton.Description = string.Empty;
                m_updateBasketButton.Invalidate();
            }

            // Keeps the activation label inset by m_border on the left, top and right of the panel
            // width.
            m_label.Location = new Point(m_border, m_border);
            m_label.Width = Width - m_border * 2;
        }

        private void ApplySkin()
        {
            m_resetConnectionButton.Icon = Get.SkinManager.GetIconById(@"Main\ResetConnection_16.ico", 16);
            m_updateBasketButton.Icon = Get.SkinManager.GetIconById(@"Main\Update_16.ico", 16);

            m_downloadDatabasesButton.Icon = Get.SkinManager.GetIconById(@"Menu\Updates_manager_2D.ico", 16);

            // Alpha 80 is the resting tint of the activation label; mouse enter raises it to 100
            // and mouse leave returns it to 80.
            m_label.BackColor = System.Drawing.Color.FromArgb(80, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ActiveColor);
        }

        private void SetText()
        {
            m_updateBasketButton.Text = S.UPDATE_BASKET;
            m_resetConnectionButton.Text = S.RESET_CONNECTION;
            m_label.Text = string.Format("{0}\r\n{1}", S.PRITEZA_LIVE_MODULE_IS_REQUIRED, S.CLICK_TO_ACTIVATE);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Integer halving: a 263-pixel panel gives each top button 131, leaving one pixel
            // over.
            int width = Width / 2;
            m_resetConnectionButton.Width = width;
            m_updateBasketButton.Width = width;
        }

        #endregion

        /// <summary>
        /// Heights stack fixed rows: 32 for the top buttons, 32 for the download row, 46 for the
        /// activation panel. This gives 32, 64, 78 or 110, each DPI-scaled; here the download row
        /// is always removed.
        /// </summary>
        public void HideBottomPanel()
        {
            m_downloadDatabasesButton.Visible = false;
            if (AddOnsManager.IsLiveActivated())
            {
                m_activateLivePanel.Visible = false;
                Height = DpiCompensateHelper.CompensateDpi(32);
            }
            else
            {
                Height = DpiCompensateHelper.CompensateDpi(78);
                m_activateLivePanel.Visible = true;
                SendToBack();
            }
        }

        public void ShowBottomPanel(int countDb)
        {
            m_downloadDatabasesButton.Visible = true;
            // For 3 updates the text is the localized label followed directly by (3), with no
            // space.
            m_downloadDatabasesButton.Text = S.DOWNLOAD_DATABASES + "(" + countDb + ")";
            if (AddOnsManager.IsLiveActivated())
            {
                m_activateLivePanel.Visible = false;
                Height = DpiCompensateHelper.CompensateDpi(64);
            }
            else
            {
                Height = DpiCompensateHelper.CompensateDpi(110);
                m_activateLivePanel.Visible = true;
            }
            SendToBack();
        }

        #region Reset Connection

        public event EventHandler ResetConnection;
        private void OnResetConnectionClick(object sender, EventArgs e)
        {
            // The whole panel is hidden and the download row collapsed before subscribers run.
            // Copying the delegate first keeps the null check and the call on the same handler
            // list.
            Visible = false;
            HideBottomPanel();
            var eh = ResetConnection;
            if (eh != null)
            {
                eh(sender, e);
            }
        }

        #endregion

        #region Update Basket

        public event EventHandler UpdateBasket;
        private void OnDownloadDatabasesButtonClick(object sender, EventArgs e)
        {
            // Starts the download itself through the singleton and raises no event; UpdateBasket
            // is raised only by the update basket button.
            UpdateQrTileDbManager.Instance.StartDownload();
            HideBottomPanel();
        }

        private void OnUpdateBasketButtonClick(object sender, EventArgs e)
        {
            HideBottomPanel();
            var eh = UpdateBasket;
            if (eh != null)
            {
                eh(sender, e);
            }
        }

        #endregion

        #region ActivatePriteZaLive
        public event EventHandler ActivatePriteZaLive;
        /// <summary>
        /// Subscribers to ActivatePriteZaLive are notified only when activation succeeds or the
        /// add-on is already active.
        /// </summary>
        private void OnLabelClick(object sender, MouseEventArgs e)
        {
            bool result = false;
            if (AddOnsManager.IsLiveActivated())
            {
                result = true;
            }
            else
            {
                // Asks the operation manager to activate the add-on with this id and casts the
                // returned object straight to bool.
                result = (bool)Get.OperationManager.Execute("void MiroTo::ActivateAddOn(uint addOnID)", 10000012u);
            }

            
            if (result)
            {
                m_activateLivePanel.Visible = false;
                // With the activation row gone, the height falls back to 64 if the download row is
                // showing, or 32 otherwise.
                if (m_downloadDatabasesButton.Visible)
                {
                    Height = DpiCompensateHelper.CompensateDpi(64);
                }
                else
                {
                    Height = DpiCompensateHelper.CompensateDpi(32);
                }
                var eh = ActivatePriteZaLive;
                if (eh != null)
                {
                    eh(this, EventArgs.Empty);
                }
            }
            
        }

        private void OnLabelMouseEnter(object sender, EventArgs e)
        {
            m_label.BackColor = System.Drawing.Color.FromArgb(100, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ActiveColor);
        }

        private void OnLabelMouseLeave(object sender, EventArgs e)
        {
            m_label.BackColor = System.Drawing.Color.FromArgb(80, Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ActiveColor);
        }
        #endregion
        #region ComponentFormer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handlers added in the constructor and OnLoad so the static and
                // manager events no longer reference this panel.
                UpdateQrTileDbManager.DownloadListChanged -= OnDownloadListChanged;
                Get.SkinManager.SkinThemeChanged -= SkinManager_SkinThemeChanged;
                Get.EditionManager.EditionLoadedEvent -= EditionManager_EditionLoadedEvent;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_updateBasketButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_resetConnectionButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_topPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_downloadDatabasesButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_activateLivePanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_label = new Priteza.Framework.Skin.Controls.AdvancedLabel();
            this.m_topPanel.SuspendLayout();
            this.m_activateLivePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_updateBasketButton
            // 
            this.m_updateBasketButton.ActiveTextColor = false;
            this.m_updateBasketButton.AdvancedMode = false;
            this.m_updateBasketButton.AutoCheck = false;
            this.m_updateBasketButton.AutoScaleIcon = false;
            this.m_updateBasketButton.BackColor = System.Drawing.Color.Transparent;
            this.m_updateBasketButton.BackColorGradient = System.Drawing.Color.White;
            this.m_updateBasketButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_updateBasketButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_updateBasketButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_updateBasketButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_updateBasketButton.Checked = false;
            this.m_updateBasketButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_updateBasketButton.Description = "";
            this.m_updateBasketButton.DisabledIcon = null;
            this.m_updateBasketButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_updateBasketButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_updateBasketButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_updateBasketButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_updateBasketButton.Icon = null;
            this.m_updateBasketButton.IconMouseDown = null;
            this.m_updateBasketButton.IconMouseOver = null;
            this.m_updateBasketButton.Id = null;
            this.m_updateBasketButton.IgnoreSkin = false;
            this.m_updateBasketButton.Location = new System.Drawing.Point(0, 0);
            this.m_updateBasketButton.Name = "m_updateBasketButton";
            this.m_updateBasketButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_updateBasketButton.ShowDialogIndicator = false;
            this.m_updateBasketButton.ShowSettingsIndicator = false;
            this.m_updateBasketButton.Size = new System.Drawing.Size(132, 32);
            this.m_updateBasketButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.CommandButton;
            this.m_updateBasketButton.TabIndex = 0;
            this.m_updateBasketButton.TabStop = false;
            this.m_updateBasketButton.Text = "Update basket";
            this.m_updateBasketButton.TextAntiAlias = false;
            this.m_updateBasketButton.TextOffset = 0;
            this.m_updateBasketButton.UseOverline = true;
            this.m_updateBasketButton.UseRightLine = false;
            this.m_updateBasketButton.UseVisualStyleBackColor = false;
            this.m_updateBasketButton.Click += new System.EventHandler(this.OnUpdateBasketButtonClick);
            // 
            // m_resetConnectionButton
            // 
            this.m_resetConnectionButton.ActiveTextColor = false;
            this.m_resetConnectionButton.AdvancedMode = true;
            this.m_resetConnectionButton.AutoCheck = false;
            this.m_resetConnectionButton.AutoScaleIcon = false;
            this.m_resetConnectionButton.BackColor = System.Drawing.Color.Transparent;
            this.m_resetConnectionButton.BackColorGradient = System.Drawing.Color.White;
            this.m_resetConnectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_resetConnectionButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_resetConnectionButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_resetConnectionButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_resetConnectionButton.Checked = false;
            this.m_resetConnectionButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_resetConnectionButton.Description = "";
            this.m_resetConnectionButton.DisabledIcon = null;
            this.m_resetConnectionButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_resetConnectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_resetConnectionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_resetConnectionButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_resetConnectionButton.Icon = null;
            this.m_resetConnectionButton.IconMouseDown = null;
            this.m_resetConnectionButton.IconMouseOver = null;
            this.m_resetConnectionButton.Id = null;
            this.m_resetConnectionButton.IgnoreSkin = false;
            this.m_resetConnectionButton.Location = new System.Drawing.Point(133, 0);
            this.m_resetConnectionButton.Name = "m_resetConnectionButton";
            this.m_resetConnectionButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_resetConnectionButton.ShowDialogIndicator = false;
            this.m_resetConnectionButton.ShowSettingsIndicator = false;
            this.m_resetConnectionButton.Size = new System.Drawing.Size(130, 32);
            this.m_resetConnectionButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.CommandButton;
            this.m_resetConnectionButton.TabIndex = 1;
            this.m_resetConnectionButton.TabStop = false;
            this.m_resetConnectionButton.Text = "Reset connection";
            this.m_resetConnectionButton.TextAntiAlias = false;
            this.m_resetConnectionButton.TextOffset = 0;
            this.m_resetConnectionButton.UseOverline = true;
            this.m_resetConnectionButton.UseRightLine = false;
            this.m_resetConnectionButton.UseVisualStyleBackColor = false;
            this.m_resetConnectionButton.Click += new System.EventHandler(this.OnResetConnectionClick);
            // 
            // m_topPanel
            // 
            this.m_topPanel.Advanced3DBorder = false;
            this.m_topPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_topPanel.BottomBorder = false;
            this.m_topPanel.Controls.Add(this.m_resetConnectionButton);
            this.m_topPanel.Controls.Add(this.m_updateBasketButton);
            this.m_topPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_topPanel.IgnoreSkin = false;
            this.m_topPanel.IsCurrent = false;
            this.m_topPanel.Location = new System.Drawing.Point(0, 0);
            this.m_topPanel.Name = "m_topPanel";
            this.m_topPanel.NeedPaintDeepness = false;
            this.m_topPanel.Size = new System.Drawing.Size(263, 32);
            this.m_topPanel.TabIndex = 2;
            this.m_topPanel.TopBorder = false;
            this.m_topPanel.UseGradient = false;
            // 
            // m_downloadDatabasesButton
            // 
            this.m_downloadDatabasesButton.ActiveTextColor = false;
            this.m_downloadDatabasesButton.AdvancedMode = true;
            this.m_downloadDatabasesButton.AutoCheck = false;
            this.m_downloadDatabasesButton.AutoScaleIcon = false;
            this.m_downloadDatabasesButton.BackColor = System.Drawing.Color.Transparent;
            this.m_downloadDatabasesButton.BackColorGradient = System.Drawing.Color.White;
            this.m_downloadDatabasesButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_downloadDatabasesButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_downloadDatabasesButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_downloadDatabasesButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_downloadDatabasesButton.Checked = false;
            this.m_downloadDatabasesButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_downloadDatabasesButton.Description = "";
            this.m_downloadDatabasesButton.DisabledIcon = null;
            this.m_downloadDatabasesButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_downloadDatabasesButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_downloadDatabasesButton.Icon = null;
            this.m_downloadDatabasesButton.IconMouseDown = null;
            this.m_downloadDatabasesButton.IconMouseOver = null;
            this.m_downloadDatabasesButton.Id = null;
            this.m_downloadDatabasesButton.IgnoreSkin = false;
            this.m_downloadDatabasesButton.Location = new System.Drawing.Point(0, 32);
            this.m_downloadDatabasesButton.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.m_downloadDatabasesButton.Name = "m_downloadDatabasesButton";
            this.m_downloadDatabasesButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_downloadDatabasesButton.ShowDialogIndicator = false;
            this.m_downloadDatabasesButton.ShowSettingsIndicator = false;
            this.m_downloadDatabasesButton.Size = new System.Drawing.Size(263, 32);
            this.m_downloadDatabasesButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.CommandButton;
            this.m_downloadDatabasesButton.TabIndex = 4;
            this.m_downloadDatabasesButton.Text = "Download databases";
            this.m_downloadDatabasesButton.TextAntiAlias = false;
            this.m_downloadDatabasesButton.TextOffset = 0;
            this.m_downloadDatabasesButton.UseOverline = false;
            this.m_downloadDatabasesButton.UseRightLine = false;
            this.m_downloadDatabasesButton.UseVisualStyleBackColor = false;
            this.m_downloadDatabasesButton.Visible = false;
            this.m_downloadDatabasesButton.Click += new System.EventHandler(this.OnDownloadDatabasesButtonClick);
            // 
            // m_activateLivePanel
            // 
            this.m_activateLivePanel.Advanced3DBorder = false;
            this.m_activateLivePanel.BackColorGradient = System.Drawing.Color.White;
            this.m_activateLivePanel.BottomBorder = false;
            this.m_activateLivePanel.Controls.Add(this.m_label);
            this.m_activateLivePanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_activateLivePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_activateLivePanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_activateLivePanel.IgnoreSkin = false;
            this.m_activateLivePanel.IsCurrent = false;
            this.m_activateLivePanel.Location = new System.Drawing.Point(0, 64);
            this.m_activateLivePanel.Name = "m_activateLivePanel";
            this.m_activateLivePanel.NeedPaintDeepness = false;
            this.m_activateLivePanel.Size = new System.Drawing.Size(263, 46);
            this.m_activateLivePanel.TabIndex = 5;
            this.m_activateLivePanel.TopBorder = false;
            this.m_activateLivePanel.UseGradient = false;
            // 
            // m_label
            // 
            this.m_label.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_label.Location = new System.Drawing.Point(5, 5);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(250, 36);
            this.m_label.TabIndex = 0;
            this.m_label.Text = "PriteZa Live Module is required\r\nClick to activate";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_label.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelClick);
            this.m_label.MouseEnter += new System.EventHandler(this.OnLabelMouseEnter);
            this.m_label.MouseLeave += new System.EventHandler(this.OnLabelMouseLeave);
            // 
            // QRBasketTopButtonsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_activateLivePanel);
            this.Controls.Add(this.m_downloadDatabasesButton);
            this.Controls.Add(this.m_topPanel);
            this.Name = "QRBasketTopButtonsPanel";
            this.Size = new System.Drawing.Size(263, 110);
            this.m_topPanel.ResumeLayout(false);
            this.m_activateLivePanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
