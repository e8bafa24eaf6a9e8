namespace SanitaryBrowser
{
	partial class ElectricalApplianceControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WPFControls.IDM.IDMListViewControl m_itemsInDatabaseListView;
		private WPFControls.IDM.IDMListViewControl m_electricalSetListView;
		private System.Windows.Forms.Integration.ElementHost m_elementHostListProjectItem;
		private System.Windows.Forms.Integration.ElementHost m_elementHostListKitchenSet;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_leftPanel;
		private Priteza.Framework.Skin.Controls.AdvancedPanel m_projectPanel;
		private System.Windows.Forms.Splitter m_splitter;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_electricalGroupBox;
		private Priteza.Framework.Skin.Controls.SeparatedGroupBox m_projectItemsGroupBox;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonOpenSanitaryBrowser;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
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
			this.components = new System.ComponentModel.Container();
			this.m_elementHostListProjectItem = new System.Windows.Forms.Integration.ElementHost();
			this.m_elementHostListKitchenSet = new System.Windows.Forms.Integration.ElementHost();
			this.m_itemsInDatabaseListView = new WPFControls.IDM.IDMListViewControl();
			this.m_electricalSetListView = new WPFControls.IDM.IDMListViewControl();
			this.m_leftPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_electricalGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_buttonOpenSanitaryBrowser = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_projectPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_projectItemsGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_leftPanel.SuspendLayout();
			this.m_electricalGroupBox.SuspendLayout();
			this.m_projectPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_elementHostListProjectItem
			// 
			this.m_elementHostListProjectItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_elementHostListProjectItem.Location = new System.Drawing.Point(0, 67);
			this.m_elementHostListProjectItem.Margin = new System.Windows.Forms.Padding(4);
			this.m_elementHostListProjectItem.Name = "m_elementHostListProjectItem";
			this.m_elementHostListProjectItem.Size = new System.Drawing.Size(1782, 1279);
			this.m_elementHostListProjectItem.TabIndex = 0;
			this.m_elementHostListProjectItem.Text = "elementHost1";
			this.m_elementHostListProjectItem.Child = this.m_itemsInDatabaseListView;
			// 
			// m_elementHostListKitchenSet
			// 
			this.m_elementHostListKitchenSet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_elementHostListKitchenSet.Location = new System.Drawing.Point(0, 67);
			this.m_elementHostListKitchenSet.Margin = new System.Windows.Forms.Padding(4);
			this.m_elementHostListKitchenSet.Name = "m_elementHostListSet";
			this.m_elementHostListKitchenSet.Size = new System.Drawing.Size(1782, 1279);
			this.m_elementHostListKitchenSet.TabIndex = 0;
			this.m_elementHostListKitchenSet.Text = "elementHost2";
			this.m_elementHostListKitchenSet.Child = this.m_electricalSetListView;
			// 
			// m_leftPanel
			// 
			this.m_leftPanel.Advanced3DBorder = false;
			this.m_leftPanel.BackColorGradient = System.Drawing.Color.White;
			this.m_leftPanel.BottomBorder = false;
			this.m_leftPanel.Controls.Add(this.m_elementHostListKitchenSet);
			this.m_leftPanel.Controls.Add(this.m_electricalGroupBox);
			this.m_leftPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_leftPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_leftPanel.IgnoreSkin = false;
			this.m_leftPanel.IsCurrent = false;
			this.m_leftPanel.Location = new System.Drawing.Point(1788, 0);
			this.m_leftPanel.Margin = new System.Windows.Forms.Padding(6);
			this.m_leftPanel.Name = "advancedPanel1";
			this.m_leftPanel.NeedPaintDeepness = false;
			this.m_leftPanel.Size = new System.Drawing.Size(412, 1346);
			this.m_leftPanel.TabIndex = 8;
			this.m_leftPanel.TopBorder = false;
			this.m_leftPanel.UseGradient = false;
			this.m_leftPanel.SizeChanged += new System.EventHandler(SetHostItemSize);
			// 
			// m_electricalGroupBox
			// 
			this.m_electricalGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_electricalGroupBox.BoldHeader = true;
			this.m_electricalGroupBox.BottomBorderImage = null;
			this.m_electricalGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_electricalGroupBox.Checked = false;
			this.m_electricalGroupBox.Controls.Add(this.m_buttonOpenSanitaryBrowser);
			this.m_electricalGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_electricalGroupBox.DrawLeftLine = false;
			this.m_electricalGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_electricalGroupBox.Margin = new System.Windows.Forms.Padding(6);
			this.m_electricalGroupBox.Name = "m_electricalGroupBox";
			this.m_electricalGroupBox.Padding = new System.Windows.Forms.Padding(6);
			this.m_electricalGroupBox.Size = new System.Drawing.Size(412, 67);
			this.m_electricalGroupBox.TabIndex = 3;
			this.m_electricalGroupBox.TabStop = false;
			this.m_electricalGroupBox.Text = "Electrical appliance sets";
			this.m_electricalGroupBox.TextLocationX = 32;
			this.m_electricalGroupBox.TextLocationY = 10;
			this.m_electricalGroupBox.TopBorderImage = null;
			this.m_electricalGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_electricalGroupBox.VisibleCheckbox = false;
			this.m_electricalGroupBox.SizeChanged += new System.EventHandler(m_groupBoxKitchenSet_SizeChanged);
			// 
			// m_buttonOpenSanitaryBrowser
			// 
			this.m_buttonOpenSanitaryBrowser.ActiveTextColor = false;
			this.m_buttonOpenSanitaryBrowser.AdvancedMode = false;
			this.m_buttonOpenSanitaryBrowser.AutoCheck = false;
			this.m_buttonOpenSanitaryBrowser.AutoScaleIcon = false;
			this.m_buttonOpenSanitaryBrowser.BackColor = System.Drawing.Color.Transparent;
			this.m_buttonOpenSanitaryBrowser.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonOpenSanitaryBrowser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonOpenSanitaryBrowser.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
			this.m_buttonOpenSanitaryBrowser.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
			this.m_buttonOpenSanitaryBrowser.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonOpenSanitaryBrowser.Checked = false;
			this.m_buttonOpenSanitaryBrowser.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonOpenSanitaryBrowser.Description = "";
			this.m_buttonOpenSanitaryBrowser.DisabledIcon = null;
			this.m_buttonOpenSanitaryBrowser.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonOpenSanitaryBrowser.Icon = null;
			this.m_buttonOpenSanitaryBrowser.IconMouseDown = null;
			this.m_buttonOpenSanitaryBrowser.IconMouseOver = null;
			this.m_buttonOpenSanitaryBrowser.Id = null;
			this.m_buttonOpenSanitaryBrowser.IgnoreSkin = false;
			this.m_buttonOpenSanitaryBrowser.Location = new System.Drawing.Point(666, 4);
			this.m_buttonOpenSanitaryBrowser.Margin = new System.Windows.Forms.Padding(6);
			this.m_buttonOpenSanitaryBrowser.Name = "m_buttonOpenSanitaryBrowser";
			this.m_buttonOpenSanitaryBrowser.OneLine = false;
			this.m_buttonOpenSanitaryBrowser.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonOpenSanitaryBrowser.ShowDialogIndicator = false;
			this.m_buttonOpenSanitaryBrowser.ShowMenuIndicator = false;
			this.m_buttonOpenSanitaryBrowser.ShowSettingsIndicator = false;
			this.m_buttonOpenSanitaryBrowser.Size = new System.Drawing.Size(308, 62);
			this.m_buttonOpenSanitaryBrowser.Style = Priteza.Framework.Skin.Controls.ButtonStyles.PropertyButton;
			this.m_buttonOpenSanitaryBrowser.TabIndex = 15;
			this.m_buttonOpenSanitaryBrowser.Text = "Open set browser";
			this.m_buttonOpenSanitaryBrowser.TextAntiAlias = false;
			this.m_buttonOpenSanitaryBrowser.TextOffset = 0;
			this.m_buttonOpenSanitaryBrowser.UseOverline = false;
			this.m_buttonOpenSanitaryBrowser.UseRightLine = false;
			this.m_buttonOpenSanitaryBrowser.UseVisualStyleBackColor = false;
			this.m_buttonOpenSanitaryBrowser.Click += new System.EventHandler(m_buttonOpenSanitaryBrowser_Click);
			// 
			// m_projectPanel
			// 
			this.m_projectPanel.Advanced3DBorder = false;
			this.m_projectPanel.BackColorGradient = System.Drawing.Color.White;
			this.m_projectPanel.BottomBorder = false;
			this.m_projectPanel.Controls.Add(this.m_elementHostListProjectItem);
			this.m_projectPanel.Controls.Add(this.m_projectItemsGroupBox);
			this.m_projectPanel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_projectPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_projectPanel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_projectPanel.IgnoreSkin = false;
			this.m_projectPanel.IsCurrent = false;
			this.m_projectPanel.Location = new System.Drawing.Point(0, 0);
			this.m_projectPanel.Margin = new System.Windows.Forms.Padding(6);
			this.m_projectPanel.Name = "m_projectPanel";
			this.m_projectPanel.NeedPaintDeepness = false;
			this.m_projectPanel.Size = new System.Drawing.Size(1782, 1346);
			this.m_projectPanel.TabIndex = 9;
			this.m_projectPanel.TopBorder = false;
			this.m_projectPanel.UseGradient = false;
			this.m_projectPanel.SizeChanged += new System.EventHandler(SetHostItemSize);
			// 
			// m_projectItemsGroupBox
			// 
			this.m_projectItemsGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
			this.m_projectItemsGroupBox.BoldHeader = true;
			this.m_projectItemsGroupBox.BottomBorderImage = null;
			this.m_projectItemsGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_projectItemsGroupBox.Checked = false;
			this.m_projectItemsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_projectItemsGroupBox.DrawLeftLine = false;
			this.m_projectItemsGroupBox.Location = new System.Drawing.Point(0, 0);
			this.m_projectItemsGroupBox.Margin = new System.Windows.Forms.Padding(6);
			this.m_projectItemsGroupBox.Name = "m_projectItemsGroupBox";
			this.m_projectItemsGroupBox.Padding = new System.Windows.Forms.Padding(6);
			this.m_projectItemsGroupBox.Size = new System.Drawing.Size(1782, 67);
			this.m_projectItemsGroupBox.TabIndex = 4;
			this.m_projectItemsGroupBox.TabStop = false;
			this.m_projectItemsGroupBox.Text = "Items in the project";
			this.m_projectItemsGroupBox.TextLocationX = 32;
			this.m_projectItemsGroupBox.TextLocationY = 20;
			this.m_projectItemsGroupBox.TopBorderImage = null;
			this.m_projectItemsGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
			this.m_projectItemsGroupBox.VisibleCheckbox = false;
			// 
			// m_splitter
			// 
			this.m_splitter.Location = new System.Drawing.Point(1782, 0);
			this.m_splitter.Margin = new System.Windows.Forms.Padding(6);
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.Size = new System.Drawing.Size(6, 1346);
			this.m_splitter.TabIndex = 10;
			this.m_splitter.TabStop = false;
			// 
			// IDMElectricalApplianceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.m_leftPanel);
			this.Controls.Add(this.m_splitter);
			this.Controls.Add(this.m_projectPanel);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "IDMElectricalApplianceControl";
			this.Size = new System.Drawing.Size(2200, 1346);
			this.m_leftPanel.ResumeLayout(false);
			this.m_electricalGroupBox.ResumeLayout(false);
			this.m_projectPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
