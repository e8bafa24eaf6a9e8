/*
 * Lets the user switch the visibility of an underlay DXF's layers and see the result in a zoomable
 * preview. The constructor records each layer's starting visibility, then fills a checked list and
 * the preview from the same layer collection, so list index i always refers to Dxf.Layers[i].
 * Checking or unchecking an item writes straight to that layer's Visible flag and hands the layers
 * to the preview again. The All and None buttons work only by setting check marks, so every change
 * goes through the same ItemCheck handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Additional;
using System.ComponentModel;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;

namespace Priteza.Framework.Forms
{
    public class DxfLayerEditForm : StandardDialog
	{
        private System.ComponentModel.IContainer components;
        private SplitContainer m_splitContainer;
        private CheckedListBox m_checkedListBox;
        private AdvancedButton m_noneButton;
        private AdvancedButton m_allButton;
        private ViewEditLayer m_view;
        private AdvancedButton m_buttonZoomIn;
        private AdvancedButton m_buttonZoomOut;
        private AdvancedButton m_buttonFitToAll;
        /// <summary>
        /// One entry per layer, in Dxf.Layers order, holding its Visible value at the time the form
        /// was built.
        /// </summary>
        private List<bool> originalElementsVisible = new List<bool>();

        public DxfLayerEditForm(UnderlayDxf dxf)
        {
            InitializeComponent();

            Dxf = dxf;
            // Must run before the list is filled so the snapshot holds the visibility values from
            // before any user edit.
            StoreStartState();
            FillLayersList();
            FillLayersView();
            // Fits the preview once the layers are assigned, so the whole drawing shows on first
            // display.
            m_view.FitToAll();
        }

        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            m_buttonZoomIn.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_in.ico", 16);
            m_buttonZoomOut.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_out.ico", 16);
            m_buttonFitToAll.Icon = Get.SkinManager.GetIconById("Common\\small_zoom_reset.ico", 16);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Sizes the form against the screen before base.OnLoad runs the rest of the load
            // handling.
            UIManager.ResizeFormToScreen(this, 20, null);
            base.OnLoad(e);
        }

        private void StoreStartState()
        {
            foreach (UnderlayDxfLayer layer in Dxf.Layers)
            {
                OriginalElementsVisible.Add(layer.Visible);
            }
        }

        /// <summary>
        /// The setter replaces the snapshot; the constructor only appends to whatever list is
        /// present at that time.
        /// </summary>
        public List<bool> OriginalElementsVisible
        {
            get { return originalElementsVisible; }
            set { originalElementsVisible = value; }
        }

        private void FillLayersList()
        {
            foreach (UnderlayDxfLayer layer in Dxf.Layers)
            {
                // Items are added in layer order with their current visibility as the check state,
                // keeping list indices and layer indices in step.
                m_checkedListBox.Items.Add(layer.Name, layer.Visible);
            }
        }

        private void FillLayersView()
        {
            m_view.Layers = Dxf.Layers;
        }

        public UnderlayDxf Dxf
        {
            get;
            set;
        }

        private void m_checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so the new state comes from
            // e.NewValue rather than from the list itself.
            Dxf.Layers[e.Index].Visible = (e.NewValue == CheckState.Checked);
            // Reassigns the layer collection so the preview picks up the changed visibility.
            FillLayersView();            
        }

        private void m_allButton_Click(object sender, EventArgs e)
        {
            for (Int32 i = 0; i <m_checkedListBox.Items.Count; i++)
            {
                // SetItemChecked raises ItemCheck, so each layer is made visible through the
                // handler above.
                m_checkedListBox.SetItemChecked(i, true);
            }
        }

        private void m_noneButton_Click(object sender, EventArgs e)
        {
            for (Int32 i = 0; i < m_checkedListBox.Items.Count; i++)
            {
                // Each call raises ItemCheck, which hides the matching layer.
                m_checkedListBox.SetItemChecked(i, false);
            }
        }

        private void m_buttonZoomIn_Click(object sender, EventArgs e)
        {
            m_view.ZoomIn();
        }

        private void m_buttonZoomOut_Click(object sender, EventArgs e)
        {
            m_view.ZoomOut();
        }

        private void m_buttonFitToAll_Click(object sender, EventArgs e)
        {
            // Calls ZoomToSelectedObject on the view.
            m_view.ZoomToSelectedObject();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DxfLayerEditForm));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_buttonZoomIn = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonFitToAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonZoomOut = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_view = new Priteza.Framework.UI.ViewEditLayer();
            this.m_checkedListBox = new System.Windows.Forms.CheckedListBox();
            this.m_noneButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_allButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // DxfLayerEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 469);
            this.Controls.Add(this.m_splitContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "DxfLayerEditForm";
            this.Text = "Edit Layer";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.m_splitContainer, 0);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "splitContainer1";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_buttonZoomIn);
            this.m_splitContainer.Panel1.Controls.Add(this.m_buttonFitToAll);
            this.m_splitContainer.Panel1.Controls.Add(this.m_buttonZoomOut);
            this.m_splitContainer.Panel1.Controls.Add(this.m_view);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_checkedListBox);
            this.m_splitContainer.Panel2.Controls.Add(this.m_noneButton);
            this.m_splitContainer.Panel2.Controls.Add(this.m_allButton);
            this.m_splitContainer.Size = new System.Drawing.Size(654, 385);
            this.m_splitContainer.SplitterDistance = 511;
            this.m_splitContainer.TabIndex = 6;
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.AdvancedMode = false;
            this.m_buttonZoomIn.AutoCheck = false;
            this.m_buttonZoomIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomIn.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomIn.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomIn.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomIn.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomIn.Checked = false;
            this.m_buttonZoomIn.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomIn.Description = "";
            this.m_buttonZoomIn.DisabledIcon = null;
            this.m_buttonZoomIn.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomIn.Icon = null;
            this.m_buttonZoomIn.IconMouseDown = null;
            this.m_buttonZoomIn.IconMouseOver = null;
            this.m_buttonZoomIn.Location = new System.Drawing.Point(12, 12);
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomIn.ShowDialogIndicator = false;
            this.m_buttonZoomIn.ShowSettingsIndicator = false;
            this.m_buttonZoomIn.Size = new System.Drawing.Size(32, 32);
            this.m_buttonZoomIn.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonZoomIn.TabIndex = 1;
            this.m_buttonZoomIn.TextOffset = 0;
            this.m_buttonZoomIn.UseVisualStyleBackColor = false;
            this.m_buttonZoomIn.Click += new System.EventHandler(this.m_buttonZoomIn_Click);
            // 
            // m_buttonFitToAll
            // 
            this.m_buttonFitToAll.AdvancedMode = false;
            this.m_buttonFitToAll.AutoCheck = false;
            this.m_buttonFitToAll.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitToAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonFitToAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFitToAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonFitToAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonFitToAll.Checked = false;
            this.m_buttonFitToAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonFitToAll.Description = "";
            this.m_buttonFitToAll.DisabledIcon = null;
            this.m_buttonFitToAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonFitToAll.Icon = null;
            this.m_buttonFitToAll.IconMouseDown = null;
            this.m_buttonFitToAll.IconMouseOver = null;
            this.m_buttonFitToAll.Location = new System.Drawing.Point(12, 88);
            this.m_buttonFitToAll.Name = "m_buttonFitToAll";
            this.m_buttonFitToAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonFitToAll.ShowDialogIndicator = false;
            this.m_buttonFitToAll.ShowSettingsIndicator = false;
            this.m_buttonFitToAll.Size = new System.Drawing.Size(32, 32);
            this.m_buttonFitToAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonFitToAll.TabIndex = 3;
            this.m_buttonFitToAll.TextOffset = 0;
            this.m_buttonFitToAll.UseVisualStyleBackColor = false;
            this.m_buttonFitToAll.Click += new System.EventHandler(this.m_buttonFitToAll_Click);
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.AdvancedMode = false;
            this.m_buttonZoomOut.AutoCheck = false;
            this.m_buttonZoomOut.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomOut.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonZoomOut.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomOut.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Border;
            this.m_buttonZoomOut.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonZoomOut.Checked = false;
            this.m_buttonZoomOut.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonZoomOut.Description = "";
            this.m_buttonZoomOut.DisabledIcon = null;
            this.m_buttonZoomOut.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonZoomOut.Icon = null;
            this.m_buttonZoomOut.IconMouseDown = null;
            this.m_buttonZoomOut.IconMouseOver = null;
            this.m_buttonZoomOut.Location = new System.Drawing.Point(12, 50);
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonZoomOut.ShowDialogIndicator = false;
            this.m_buttonZoomOut.ShowSettingsIndicator = false;
            this.m_buttonZoomOut.Size = new System.Drawing.Size(32, 32);
            this.m_buttonZoomOut.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_buttonZoomOut.TabIndex = 2;
            this.m_buttonZoomOut.TextOffset = 0;
            this.m_buttonZoomOut.UseVisualStyleBackColor = false;
            this.m_buttonZoomOut.Click += new System.EventHandler(this.m_buttonZoomOut_Click);
            // 
            // m_view
            // 
            this.m_view.AutoScale = false;
            this.m_view.AutoScroll = true;
            this.m_view.BackColor = System.Drawing.Color.White;
            this.m_view.CenteringView = true;
            this.m_view.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_view.EnableDrawGrid = true;
            this.m_view.GraphicQuality = Priteza.Framework.UI.Graphics.GraphicQuality.Default;
            this.m_view.GridColor = System.Drawing.Color.LightGray;
            this.m_view.GridDensity = 100;
            this.m_view.InnerGraphicsScale = 1;
            this.m_view.IsInvertedCoordSystem = false;
            this.m_view.Layers = null;
            this.m_view.Location = new System.Drawing.Point(0, 0);
            this.m_view.Name = "m_view";
            this.m_view.RotateViewAngle = 0;
            this.m_view.Size = new System.Drawing.Size(511, 385);
            this.m_view.TabIndex = 0;
            this.m_view.Text = "viewEditLayer1";
            this.m_view.ToolSnapDistance = ((uint)(20u));
            // 
            // m_checkedListBox
            // 
            this.m_checkedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_checkedListBox.CheckOnClick = true;
            this.m_checkedListBox.FormattingEnabled = true;
            this.m_checkedListBox.Location = new System.Drawing.Point(2, 0);
            this.m_checkedListBox.Name = "m_checkedListBox";
            this.m_checkedListBox.Size = new System.Drawing.Size(136, 334);
            this.m_checkedListBox.TabIndex = 0;
            this.m_checkedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_checkedListBox_ItemCheck);
            // 
            // m_noneButton
            // 
            this.m_noneButton.AdvancedMode = false;
            this.m_noneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_noneButton.AutoCheck = false;
            this.m_noneButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_noneButton.BackColorGradient = System.Drawing.Color.White;
            this.m_noneButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_noneButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_noneButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_noneButton.Checked = false;
            this.m_noneButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_noneButton.Description = "";
            this.m_noneButton.DisabledIcon = null;
            this.m_noneButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_noneButton.Icon = null;
            this.m_noneButton.IconMouseDown = null;
            this.m_noneButton.IconMouseOver = null;
            this.m_noneButton.Location = new System.Drawing.Point(74, 343);
            this.m_noneButton.Name = "m_noneButton";
            this.m_noneButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_noneButton.ShowDialogIndicator = false;
            this.m_noneButton.ShowSettingsIndicator = false;
            this.m_noneButton.Size = new System.Drawing.Size(62, 39);
            this.m_noneButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_noneButton.TabIndex = 1;
            this.m_noneButton.Text = "None";
            this.m_noneButton.TextOffset = 0;
            this.m_noneButton.UseVisualStyleBackColor = false;
            this.m_noneButton.Click += new System.EventHandler(this.m_noneButton_Click);
            // 
            // m_allButton
            // 
            this.m_allButton.AdvancedMode = false;
            this.m_allButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_allButton.AutoCheck = false;
            this.m_allButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_allButton.BackColorGradient = System.Drawing.Color.White;
            this.m_allButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_allButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_allButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_allButton.Checked = false;
            this.m_allButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_allButton.Description = "";
            this.m_allButton.DisabledIcon = null;
            this.m_allButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_allButton.Icon = null;
            this.m_allButton.IconMouseDown = null;
            this.m_allButton.IconMouseOver = null;
            this.m_allButton.Location = new System.Drawing.Point(3, 343);
            this.m_allButton.Name = "m_allButton";
            this.m_allButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_allButton.ShowDialogIndicator = false;
            this.m_allButton.ShowSettingsIndicator = false;
            this.m_allButton.Size = new System.Drawing.Size(65, 39);
            this.m_allButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Gradient;
            this.m_allButton.TabIndex = 0;
            this.m_allButton.Text = "All";
            this.m_allButton.TextOffset = 0;
            this.m_allButton.UseVisualStyleBackColor = false;
            this.m_allButton.Click += new System.EventHandler(this.m_allButton_Click);

        }

        #endregion
    }
}
