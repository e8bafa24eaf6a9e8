/*
 * Provides the create, delete, refresh and animate buttons above the viewpoint list and forwards
 * each click to the DatabaseObjectListView passed in through SetDataGridView. Clicks that come
 * before SetDataGridView do nothing. InitControl sets labels and icons and subscribes to skin and
 * language changes so both are reapplied later. UpdateButtons derives the enabled and checked
 * states from the current room, the list selection and the module setting.
 */
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.MiroTo.BasketBrowser
{
    public class ViewpointButtonsPanel : UserControl
    {
        private DatabaseObjectListView m_listView;
        private IContainer components;
        private AdvancedButton m_buttonAnimate;
        private AdvancedButton m_buttonRefresh;
        private AdvancedButton m_buttonDelete;
        private AdvancedButton m_buttonCreateNew;
        public ViewpointButtonsPanel()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            InitLabels();
            InitSkinResources();
            // Each call to InitControl adds these handlers again, so it is meant to run once.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
            Get.UIManager.ChangeLanguageEvent += UIManager_ChangeLanguageEvent;
        }

        private void InitLabels()
        {
            // Only these three buttons are relabeled, so the animate button keeps its designer
            // description.
            m_buttonDelete.Description = FrameworkStrings.DELETE;
            m_buttonCreateNew.Description = FrameworkStrings.CREATE;
            m_buttonRefresh.Description = FrameworkStrings.REFRESH;
        }

        private void UIManager_ChangeLanguageEvent()
        {
            InitLabels();
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            InitSkinResources();
        }

        private void InitSkinResources()
        {
            m_buttonRefresh.Icon = Get.SkinManager.GetIconById("Explorer\\Refresh.ico", 24);
            m_buttonCreateNew.Icon = Get.SkinManager.GetIconById("Explorer\\Add.ico", 24);
            m_buttonDelete.Icon = Get.SkinManager.GetIconById("Explorer\\Delete.ico", 24);
            m_buttonAnimate.Icon = Get.SkinManager.GetIconById("Explorer\\AnimationPlay.ico", 24);
        }

        /// <summary>
        /// The width fits four 40-pixel buttons plus twice the left padding, and the height fits
        /// one button plus vertical padding. With the designer padding of 2 that is 164 by 44
        /// before DPI compensation.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(2 * Padding.Left + 160, Padding.Top + 40 + Padding.Bottom));
        }

        internal void SetDataGridView(DatabaseObjectListView listView)
        {
            m_listView = listView;
        }
        private void m_buttonCreateNew_Click(object sender, EventArgs e)
        {
            m_listView?.CreateNewViewpoint();
        }

        private void m_buttonDelete_Click(object sender, EventArgs e)
        {
            m_listView?.DeleteViewpoints();
        }

        private void m_buttonRefresh_Click(object sender, EventArgs e)
        {
            m_listView?.UpdateListViewItems();
        }
      
        private void m_buttonAnimate_Click(object sender, EventArgs e)
        {
            // AutoCheck is off in the designer, so the checked state is toggled here before it is
            // passed to the list.
            m_buttonAnimate.Checked = !m_buttonAnimate.Checked;
            m_listView?.SetAnimateViewpoints(m_buttonAnimate.Checked); 
        }

        
        /// <summary>
        /// When a room is current, the list view must already be set, since its selection is read
        /// directly.
        /// </summary>
        public void UpdateButtons()
        {
            this.m_buttonAnimate.Checked = ModuleProperties.Instance.AnimateViewpointsInSidebrowser;

            if (Get.CurRoom == null)
            {
                // Without a current room nothing can be created or deleted; the animate state was
                // still refreshed above.
                this.m_buttonCreateNew.Enabled = false;
                this.m_buttonDelete.Enabled = false;
                return;
            }
            else
            {
                this.m_buttonCreateNew.Enabled = true;

                // Here found means deletion is blocked. An empty selection, or any selected
                // AutoViewpoint or AutoViewpointEx, disables Delete. For example, one user
                // viewpoint selected together with one AutoViewpoint leaves Delete disabled.
                bool found = false;
                if (this.m_listView.SelectedItems == null || this.m_listView.SelectedItems.Count == 0)
                {
                    found = true;
                }
                else
                {
                    foreach (IDatabaseObject dbObj in this.m_listView.SelectedItems)
                    {
                        ViewpointDatabaseObject dbObj2 = dbObj as ViewpointDatabaseObject;
                        if (dbObj2 != null)
                        {
                            if ((dbObj2.Viewpoint is AutoViewpoint) || (dbObj2.Viewpoint is AutoViewpointEx))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }

                this.m_buttonDelete.Enabled = !found;
            }
        }
        
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Docks the four 40-pixel buttons to the left. The last one added is docked first, so from
        /// left to right they read Create, Delete, Refresh, Animate, as their locations also show.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonAnimate = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonRefresh = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonDelete = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCreateNew = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.SuspendLayout();
            // 
            // m_buttonAnimate
            // 
            this.m_buttonAnimate.ActiveTextColor = false;
            this.m_buttonAnimate.AdvancedMode = false;
            this.m_buttonAnimate.AutoCheck = false;
            this.m_buttonAnimate.AutoScaleIcon = false;
            this.m_buttonAnimate.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAnimate.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAnimate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAnimate.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAnimate.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAnimate.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAnimate.Checked = true;
            this.m_buttonAnimate.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAnimate.Description = "";
            this.m_buttonAnimate.DisabledIcon = null;
            this.m_buttonAnimate.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAnimate.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonAnimate.Icon = null;
            this.m_buttonAnimate.IconMouseDown = null;
            this.m_buttonAnimate.IconMouseOver = null;
            this.m_buttonAnimate.Id = null;
            this.m_buttonAnimate.IgnoreSkin = false;
            this.m_buttonAnimate.Location = new System.Drawing.Point(122, 2);
            this.m_buttonAnimate.Name = "m_buttonAnimate";
            this.m_buttonAnimate.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAnimate.ShowDialogIndicator = false;
            this.m_buttonAnimate.ShowSettingsIndicator = false;
            this.m_buttonAnimate.Size = new System.Drawing.Size(40, 40);
            this.m_buttonAnimate.Style = Priteza.Framework.Skin.Controls.ButtonStyles.BlackWhiteNormal;
            this.m_buttonAnimate.TabIndex = 2;
            this.m_buttonAnimate.Description = "Animate";
            this.m_buttonAnimate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonAnimate.TextAntiAlias = false;
            this.m_buttonAnimate.TextOffset = 0;
            this.m_buttonAnimate.UseOverline = false;
            this.m_buttonAnimate.UseRightLine = false;
            this.m_buttonAnimate.UseVisualStyleBackColor = true;
            this.m_buttonAnimate.Click += new System.EventHandler(this.m_buttonAnimate_Click);
            // 
            // m_buttonRefresh
            // 
            this.m_buttonRefresh.ActiveTextColor = false;
            this.m_buttonRefresh.AdvancedMode = false;
            this.m_buttonRefresh.AutoCheck = false;
            this.m_buttonRefresh.AutoScaleIcon = false;
            this.m_buttonRefresh.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonRefresh.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonRefresh.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonRefresh.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonRefresh.Checked = false;
            this.m_buttonRefresh.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonRefresh.Description = "";
            this.m_buttonRefresh.DisabledIcon = null;
            this.m_buttonRefresh.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonRefresh.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonRefresh.Icon = null;
            this.m_buttonRefresh.IconMouseDown = null;
            this.m_buttonRefresh.IconMouseOver = null;
            this.m_buttonRefresh.Id = null;
            this.m_buttonRefresh.IgnoreSkin = false;
            this.m_buttonRefresh.Location = new System.Drawing.Point(82, 2);
            this.m_buttonRefresh.Name = "m_buttonRefresh";
            this.m_buttonRefresh.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonRefresh.ShowDialogIndicator = false;
            this.m_buttonRefresh.ShowSettingsIndicator = false;
            this.m_buttonRefresh.Size = new System.Drawing.Size(40, 40);
            this.m_buttonRefresh.Style = Priteza.Framework.Skin.Controls.ButtonStyles.BlackWhiteNormal;
            this.m_buttonRefresh.TabIndex = 2;
            this.m_buttonRefresh.Description = "Refresh";
            this.m_buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonRefresh.TextAntiAlias = false;
            this.m_buttonRefresh.TextOffset = 0;
            this.m_buttonRefresh.UseOverline = false;
            this.m_buttonRefresh.UseRightLine = false;
            this.m_buttonRefresh.UseVisualStyleBackColor = true;
            this.m_buttonRefresh.Click += new System.EventHandler(this.m_buttonRefresh_Click);
            // 
            // m_buttonDelete
            // 
            this.m_buttonDelete.ActiveTextColor = false;
            this.m_buttonDelete.AdvancedMode = false;
            this.m_buttonDelete.AutoCheck = false;
            this.m_buttonDelete.AutoScaleIcon = false;
            this.m_buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonDelete.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonDelete.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonDelete.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonDelete.Checked = false;
            this.m_buttonDelete.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonDelete.Description = "";
            this.m_buttonDelete.DisabledIcon = null;
            this.m_buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonDelete.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonDelete.Icon = null;
            this.m_buttonDelete.IconMouseDown = null;
            this.m_buttonDelete.IconMouseOver = null;
            this.m_buttonDelete.Id = null;
            this.m_buttonDelete.IgnoreSkin = false;
            this.m_buttonDelete.Location = new System.Drawing.Point(42, 2);
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonDelete.ShowDialogIndicator = false;
            this.m_buttonDelete.ShowSettingsIndicator = false;
            this.m_buttonDelete.Size = new System.Drawing.Size(40, 40);
            this.m_buttonDelete.Style = Priteza.Framework.Skin.Controls.ButtonStyles.BlackWhiteNormal;
            this.m_buttonDelete.TabIndex = 1;
            this.m_buttonDelete.Description = "Delete";
            this.m_buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonDelete.TextAntiAlias = false;
            this.m_buttonDelete.TextOffset = 0;
            this.m_buttonDelete.UseOverline = false;
            this.m_buttonDelete.UseRightLine = false;
            this.m_buttonDelete.UseVisualStyleBackColor = true;
            this.m_buttonDelete.Click += new System.EventHandler(this.m_buttonDelete_Click);
            // 
            // m_buttonCreateNew
            // 
            this.m_buttonCreateNew.ActiveTextColor = false;
            this.m_buttonCreateNew.AdvancedMode = false;
            this.m_buttonCreateNew.AutoCheck = false;
            this.m_buttonCreateNew.AutoScaleIcon = false;
            this.m_buttonCreateNew.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCreateNew.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCreateNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCreateNew.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateNew.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCreateNew.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCreateNew.Checked = false;
            this.m_buttonCreateNew.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCreateNew.Description = "";
            this.m_buttonCreateNew.DisabledIcon = null;
            this.m_buttonCreateNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCreateNew.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCreateNew.Icon = null;
            this.m_buttonCreateNew.IconMouseDown = null;
            this.m_buttonCreateNew.IconMouseOver = null;
            this.m_buttonCreateNew.Id = null;
            this.m_buttonCreateNew.IgnoreSkin = false;
            this.m_buttonCreateNew.Location = new System.Drawing.Point(2, 2);
            this.m_buttonCreateNew.Name = "m_buttonCreateNew";
            this.m_buttonCreateNew.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCreateNew.ShowDialogIndicator = false;
            this.m_buttonCreateNew.ShowSettingsIndicator = false;
            this.m_buttonCreateNew.Size = new System.Drawing.Size(40, 40);
            this.m_buttonCreateNew.Style = Priteza.Framework.Skin.Controls.ButtonStyles.BlackWhiteNormal;
            this.m_buttonCreateNew.TabIndex = 0;
            this.m_buttonCreateNew.Description = "Create";
            this.m_buttonCreateNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_buttonCreateNew.TextAntiAlias = false;
            this.m_buttonCreateNew.TextOffset = 0;
            this.m_buttonCreateNew.UseOverline = false;
            this.m_buttonCreateNew.UseRightLine = false;
            this.m_buttonCreateNew.UseVisualStyleBackColor = true;
            this.m_buttonCreateNew.Click += new System.EventHandler(this.m_buttonCreateNew_Click);
            // 
            // ViewpointButtonsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_buttonAnimate);
            this.Controls.Add(this.m_buttonRefresh);
            this.Controls.Add(this.m_buttonDelete);
            this.Controls.Add(this.m_buttonCreateNew);
            this.Name = "ViewpointButtonsPanel";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(292, 60);
            this.ResumeLayout(false);

        }


    }
}
