/*
 * Advanced preferences page that exposes three check boxes as bool properties the host reads and
 * writes, plus two properties that show or hide two of those boxes. The path button opens the
 * shared advanced path configuration dialog modally, unless it is already visible, and then raises
 * EditPathes. The control keeps no settings of its own: the check box states are the only storage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Skin.Controls;


namespace Priteza.MiroTo.Preferences
{
	public class PreferencesAdvancedControl : UserControl
	{
		private System.ComponentModel.IContainer components;
        private AdvancedButton m_printEditButton;
        private AdvancedCheckBox m_addGaebToProjectArchiveCheckBox;
        private AdvancedCheckBox m_allowCollectStatisticsCheckBox;
        private AdvancedCheckBox m_enabledPriteZaLiteCheckBox;
        private SeparatedGroupBox m_printGroupBox;
        private SeparatedGroupBox m_exprotOptionGroupBox;

		public PreferencesAdvancedControl()
		{			
			InitializeComponent();
		}

        /// <summary>
        /// Raised after every click of the path button, whether or not the dialog was shown by that
        /// click.
        /// </summary>
        public event EventHandler EditPathes;

        private void m_printEditButton_Click(object sender, System.EventArgs e)
        {
            // Calling ShowDialog on a form that is already visible throws
            // InvalidOperationException, so the call is skipped in that case.
            if (!SystemDialogController.Instance.AdvancedPathConfigurationsDialog.Visible)
            {
                // ShowDialog blocks until the dialog closes, so EditPathes fires only after the
                // user has finished there.
                SystemDialogController.Instance.AdvancedPathConfigurationsDialog.ShowDialog();
            }

            if(EditPathes!=null)
                EditPathes(this, new EventArgs());
        }

		/// <summary>
		/// Reads and writes the check box directly. A value set before display becomes the initial
		/// state, and reading returns the user's current choice, not a saved value.
		/// </summary>
		public bool AddGaebToProjectArchive
		{
			get
			{
				return m_addGaebToProjectArchiveCheckBox.Checked;
			}
			set
			{
				m_addGaebToProjectArchiveCheckBox.Checked = value;
			}
		}

        public bool AllowCollectStatistics
        {
            get
            {
                return m_allowCollectStatisticsCheckBox.Checked;
            }
            set
            {
                m_allowCollectStatisticsCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Hiding the box changes only its visibility. AllowCollectStatistics still reads and
        /// writes its checked state, so a hidden box keeps whatever value was set.
        /// </summary>
        public bool VisibleCollectStatisticsCheckBox
        {
            get
            {
                return m_allowCollectStatisticsCheckBox.Visible;
            }
            set
            {
                m_allowCollectStatisticsCheckBox.Visible = value;
            }
        }

        public bool EnabledPriteZaLite
        {
            get
            {
                return m_enabledPriteZaLiteCheckBox.Checked;
            }
            set
            {
                m_enabledPriteZaLiteCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// As with the statistics box, hiding this box leaves EnabledPriteZaLite readable and
        /// settable.
        /// </summary>
        public bool VisibleEnabledPriteZaLiteCheckBox
        {
            get
            {
                return m_enabledPriteZaLiteCheckBox.Visible;
            }
            set
            {
                m_enabledPriteZaLiteCheckBox.Visible = value;
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_printEditButton = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_addGaebToProjectArchiveCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_allowCollectStatisticsCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_enabledPriteZaLiteCheckBox = new Priteza.Framework.Skin.Controls.AdvancedCheckBox();
            this.m_printGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_exprotOptionGroupBox = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_printGroupBox.SuspendLayout();
            this.m_exprotOptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_printEditButton
            // 
            this.m_printEditButton.ActiveTextColor = false;
            this.m_printEditButton.AdvancedMode = false;
            this.m_printEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_printEditButton.AutoCheck = false;
            this.m_printEditButton.AutoScaleIcon = false;
            this.m_printEditButton.BackColor = System.Drawing.Color.Transparent;
            this.m_printEditButton.BackColorGradient = System.Drawing.Color.White;
            this.m_printEditButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_printEditButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_printEditButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Bright;
            this.m_printEditButton.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_printEditButton.Checked = false;
            this.m_printEditButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_printEditButton.Description = "";
            this.m_printEditButton.DisabledIcon = null;
            this.m_printEditButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_printEditButton.Icon = null;
            this.m_printEditButton.IconMouseDown = null;
            this.m_printEditButton.IconMouseOver = null;
            this.m_printEditButton.Id = null;
            this.m_printEditButton.IgnoreSkin = false;
            this.m_printEditButton.Location = new System.Drawing.Point(182, 39);
            this.m_printEditButton.Name = "m_printEditButton";
            this.m_printEditButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_printEditButton.ShowDialogIndicator = false;
            this.m_printEditButton.ShowMenuIndicator = false;
            this.m_printEditButton.ShowSettingsIndicator = false;
            this.m_printEditButton.Size = new System.Drawing.Size(200, 32);
            this.m_printEditButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.NoImageButolFlat;
            this.m_printEditButton.TabIndex = 0;
            this.m_printEditButton.Text = "Advanced path configuration";
            this.m_printEditButton.TextAntiAlias = false;
            this.m_printEditButton.TextOffset = 0;
            this.m_printEditButton.UseOverline = false;
            this.m_printEditButton.UseRightLine = false;
            this.m_printEditButton.UseVisualStyleBackColor = false;
            this.m_printEditButton.Click += new System.EventHandler(this.m_printEditButton_Click);
            // 
            // m_addGaebToProjectArchiveCheckBox
            // 
            this.m_addGaebToProjectArchiveCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_addGaebToProjectArchiveCheckBox.Location = new System.Drawing.Point(165, 39);
            this.m_addGaebToProjectArchiveCheckBox.Name = "m_addGaebToProjectArchiveCheckBox";
            this.m_addGaebToProjectArchiveCheckBox.Size = new System.Drawing.Size(336, 32);
            this.m_addGaebToProjectArchiveCheckBox.TabIndex = 4;
            this.m_addGaebToProjectArchiveCheckBox.Text = "Add GAEB file to project archive";
            this.m_addGaebToProjectArchiveCheckBox.UseVisualStyleBackColor = false;
            // 
            // m_allowCollectStatisticsCheckBox
            // 
            this.m_allowCollectStatisticsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_allowCollectStatisticsCheckBox.Location = new System.Drawing.Point(165, 71);
            this.m_allowCollectStatisticsCheckBox.Name = "m_allowCollectStatisticsCheckBox";
            this.m_allowCollectStatisticsCheckBox.Size = new System.Drawing.Size(336, 32);
            this.m_allowCollectStatisticsCheckBox.TabIndex = 4;
            this.m_allowCollectStatisticsCheckBox.Text = "Allow collect statistics";
            this.m_allowCollectStatisticsCheckBox.UseVisualStyleBackColor = false;
            // 
            // m_enabledPriteZaLiteCheckBox
            // 
            this.m_enabledPriteZaLiteCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.m_enabledPriteZaLiteCheckBox.Location = new System.Drawing.Point(165, 103);
            this.m_enabledPriteZaLiteCheckBox.Name = "m_enabledPriteZaLiteCheckBox";
            this.m_enabledPriteZaLiteCheckBox.Size = new System.Drawing.Size(336, 32);
            this.m_enabledPriteZaLiteCheckBox.TabIndex = 4;
            this.m_enabledPriteZaLiteCheckBox.Text = "Enable PriteZa Lite";
            this.m_enabledPriteZaLiteCheckBox.UseVisualStyleBackColor = false;
            // 
            // m_printGroupBox
            // 
            this.m_printGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_printGroupBox.BoldHeader = true;
            this.m_printGroupBox.BottomBorderImage = null;
            this.m_printGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_printGroupBox.Checked = false;
            this.m_printGroupBox.Controls.Add(this.m_printEditButton);
            this.m_printGroupBox.DrawLeftLine = false;
            this.m_printGroupBox.Location = new System.Drawing.Point(0, 20);
            this.m_printGroupBox.Name = "m_printGroupBox";
            this.m_printGroupBox.Size = new System.Drawing.Size(565, 120);
            this.m_printGroupBox.TabIndex = 2;
            this.m_printGroupBox.TabStop = false;
            this.m_printGroupBox.Text = "Database and custom data";
            this.m_printGroupBox.TextLocationX = 16;
            this.m_printGroupBox.TextLocationY = 10;
            this.m_printGroupBox.TopBorderImage = null;
            this.m_printGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_printGroupBox.VisibleCheckbox = false;
            // 
            // m_exprotOptionGroupBox
            // 
            this.m_exprotOptionGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_exprotOptionGroupBox.BoldHeader = true;
            this.m_exprotOptionGroupBox.BottomBorderImage = null;
            this.m_exprotOptionGroupBox.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_exprotOptionGroupBox.Checked = false;
            this.m_exprotOptionGroupBox.Controls.Add(this.m_addGaebToProjectArchiveCheckBox);
            this.m_exprotOptionGroupBox.Controls.Add(this.m_allowCollectStatisticsCheckBox);
            this.m_exprotOptionGroupBox.Controls.Add(this.m_enabledPriteZaLiteCheckBox);
            this.m_exprotOptionGroupBox.DrawLeftLine = false;
            this.m_exprotOptionGroupBox.Location = new System.Drawing.Point(0, 140);
            this.m_exprotOptionGroupBox.Name = "m_exprotOptionGroupBox";
            this.m_exprotOptionGroupBox.Size = new System.Drawing.Size(565, 150);
            this.m_exprotOptionGroupBox.TabIndex = 2;
            this.m_exprotOptionGroupBox.TabStop = false;
            this.m_exprotOptionGroupBox.Text = "Export options";
            this.m_exprotOptionGroupBox.TextLocationX = 16;
            this.m_exprotOptionGroupBox.TextLocationY = 10;
            this.m_exprotOptionGroupBox.TopBorderImage = null;
            this.m_exprotOptionGroupBox.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.None;
            this.m_exprotOptionGroupBox.VisibleCheckbox = false;
            // 
            // PreferencesOutputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_printGroupBox);
            this.Controls.Add(this.m_exprotOptionGroupBox);
            this.Name = "PreferencesOutputControl";
            this.Size = new System.Drawing.Size(565, 772);
            this.m_printGroupBox.ResumeLayout(false);
            this.m_exprotOptionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
