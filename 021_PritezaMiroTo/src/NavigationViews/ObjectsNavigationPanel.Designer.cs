namespace Priteza.MiroTo.NavigationViews
{
	internal partial class ObjectsNavigationPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonPrev;
		private System.Windows.Forms.TableLayoutPanel m_layoutPanel;
		private Priteza.Framework.Skin.Controls.AdvancedButton m_buttonNext;
		private Priteza.Framework.Skin.Controls.AdvancedLabel m_label;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonPrev = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.m_buttonNext = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_label = new Priteza.Framework.Skin.Controls.AdvancedLabel();
			this.m_layoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPrev
			// 
			this.m_buttonPrev.ActiveTextColor = false;
			this.m_buttonPrev.AdvancedMode = false;
			this.m_buttonPrev.AutoCheck = false;
			this.m_buttonPrev.AutoScaleIcon = false;
			this.m_buttonPrev.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonPrev.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonPrev.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonPrev.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonPrev.Checked = false;
			this.m_buttonPrev.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonPrev.Description = "";
			this.m_buttonPrev.DisabledIcon = null;
			this.m_buttonPrev.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_buttonPrev.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonPrev.Icon = null;
			this.m_buttonPrev.IconMouseDown = null;
			this.m_buttonPrev.IconMouseOver = null;
			this.m_buttonPrev.Id = null;
			this.m_buttonPrev.IgnoreSkin = false;
			this.m_buttonPrev.Location = new System.Drawing.Point(48, 0);
			this.m_buttonPrev.Margin = new System.Windows.Forms.Padding(0);
			this.m_buttonPrev.Name = "m_buttonPrev";
			this.m_buttonPrev.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonPrev.ShowDialogIndicator = false;
			this.m_buttonPrev.ShowSettingsIndicator = false;
			this.m_buttonPrev.Size = new System.Drawing.Size(32, 32);
			this.m_buttonPrev.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
			this.m_buttonPrev.TabIndex = 0;
			this.m_buttonPrev.Text = "p";
			this.m_buttonPrev.TextAntiAlias = false;
			this.m_buttonPrev.TextOffset = 0;
			this.m_buttonPrev.UseOverline = false;
			this.m_buttonPrev.UseRightLine = false;
			this.m_buttonPrev.UseVisualStyleBackColor = true;
			this.m_buttonPrev.Click += new System.EventHandler(this.OnPrevButtonClicked);
			// 
			// m_layoutPanel
			// 
			this.m_layoutPanel.ColumnCount = 5;
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.m_layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.m_layoutPanel.Controls.Add(this.m_buttonPrev, 1, 0);
			this.m_layoutPanel.Controls.Add(this.m_buttonNext, 3, 0);
			this.m_layoutPanel.Controls.Add(this.m_label, 2, 0);
			this.m_layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_layoutPanel.Location = new System.Drawing.Point(0, 0);
			this.m_layoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.m_layoutPanel.Name = "m_layoutPanel";
			this.m_layoutPanel.RowCount = 1;
			this.m_layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.m_layoutPanel.Size = new System.Drawing.Size(260, 32);
			this.m_layoutPanel.TabIndex = 1;
			// 
			// m_buttonNext
			// 
			this.m_buttonNext.ActiveTextColor = false;
			this.m_buttonNext.AdvancedMode = false;
			this.m_buttonNext.AutoCheck = false;
			this.m_buttonNext.AutoScaleIcon = false;
			this.m_buttonNext.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.m_buttonNext.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNext.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonNext.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonNext.Checked = false;
			this.m_buttonNext.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonNext.Description = "";
			this.m_buttonNext.DisabledIcon = null;
			this.m_buttonNext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_buttonNext.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
			this.m_buttonNext.Icon = null;
			this.m_buttonNext.IconMouseDown = null;
			this.m_buttonNext.IconMouseOver = null;
			this.m_buttonNext.Id = null;
			this.m_buttonNext.IgnoreSkin = false;
			this.m_buttonNext.Location = new System.Drawing.Point(180, 0);
			this.m_buttonNext.Margin = new System.Windows.Forms.Padding(0);
			this.m_buttonNext.Name = "m_buttonNext";
			this.m_buttonNext.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonNext.ShowDialogIndicator = false;
			this.m_buttonNext.ShowSettingsIndicator = false;
			this.m_buttonNext.Size = new System.Drawing.Size(32, 32);
			this.m_buttonNext.Style = Priteza.Framework.Skin.Controls.ButtonStyles.None;
			this.m_buttonNext.TabIndex = 1;
			this.m_buttonNext.Text = "N";
			this.m_buttonNext.TextAntiAlias = false;
			this.m_buttonNext.TextOffset = 0;
			this.m_buttonNext.UseOverline = false;
			this.m_buttonNext.UseRightLine = false;
			this.m_buttonNext.UseVisualStyleBackColor = true;
			this.m_buttonNext.Click += new System.EventHandler(this.OnNextButtonClicked);
			// 
			// m_label
			// 
			this.m_label.AutoSize = true;
			this.m_label.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_label.Location = new System.Drawing.Point(83, 0);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(94, 32);
			this.m_label.TabIndex = 2;
			this.m_label.Text = "Name";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ObjectsNavigationPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_layoutPanel);
			this.Name = "ObjectsNavigationPanel";
			this.Size = new System.Drawing.Size(260, 32);
			this.m_layoutPanel.ResumeLayout(false);
			this.m_layoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
