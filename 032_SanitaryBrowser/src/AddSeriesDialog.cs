/*
 * Edits the name, description and folder name of a series in a dialog. LoadSeries stores the given
 * series and fills the three text boxes from it. FormResult later writes the box contents back
 * into that same object, so LoadSeries must run first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Sani;
using Priteza.Framework.Skin.Controls;

namespace SanitaryBrowser
{
	public class AddSeriesDialog : Priteza.Framework.UI.StandardDialog
	{
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelFolderName;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox textBoxDescription;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox textBoxFolderName;
		private Priteza.Framework.Skin.Controls.AdvancedTextBox textBoxName;
		private System.Windows.Forms.Label labelName;
		private Priteza.Framework.Skin.Controls.AdvancedPanel advancedPanelMain;
		private System.ComponentModel.Container components = null;
		private Priteza.Datamodel.Sani.SaniSeries series;
		
		public AddSeriesDialog()
		{ 
			InitializeComponent();
		}

        /// <summary>
        /// Changes the loaded series in place rather than creating a new one.
        /// </summary>
        protected override void FormResult()
        {
            Series.Name = textBoxName.Text;
            Series.Description = textBoxDescription.Text;
            Series.FolderName = textBoxFolderName.Text;
        }

		public Priteza.Datamodel.Sani.SaniSeries Series
		{
			get
			{
				return this.series;
			}
		}

		public void LoadSeries(Priteza.Datamodel.Sani.SaniSeries series)
		{
			// A null argument is ignored, so any earlier series and the box contents stay as they
			// were.
			if (series != null)
			{
				this.series = series;
				this.textBoxName.Text = series.Name;
				// Selecting the whole name lets typing replace it at once.
				this.textBoxName.SelectAll();
				this.textBoxDescription.Text = series.Description;
				this.textBoxFolderName.Text = series.FolderName;
			}
		}


    private void InitializeComponent()
    {
      this.labelDescription = new Label();
      this.textBoxDescription = new AdvancedTextBox();
      this.labelFolderName = new Label();
      this.textBoxFolderName = new AdvancedTextBox();
      this.textBoxName = new AdvancedTextBox();
      this.labelName = new Label();
      this.advancedPanelMain = new AdvancedPanel();
      this.advancedPanelMain.SuspendLayout();
      this.SuspendLayout();
      this.labelDescription.Location = new Point(16, 106);
      this.labelDescription.Name = "m_labelDescription";
      this.labelDescription.Size = new Size(144, 16);
      this.labelDescription.TabIndex = 5;
      this.labelDescription.Text = "Description";
      this.textBoxDescription.Location = new Point(16, 124);
      this.textBoxDescription.Name = "m_textBoxDescription";
      this.textBoxDescription.Size = new Size(192, 20);
      this.textBoxDescription.TabIndex = 1;
      this.labelFolderName.Location = new Point(16, 58);
      this.labelFolderName.Name = "m_labelFolderName";
      this.labelFolderName.Size = new Size(144, 16);
      this.labelFolderName.TabIndex = 5;
      this.labelFolderName.Text = "Folder name";
      this.textBoxFolderName.Location = new Point(16, 76);
      this.textBoxFolderName.Name = "m_textBoxFolderName";
      this.textBoxFolderName.Size = new Size(192, 20);
      this.textBoxFolderName.TabIndex = 1;
      this.textBoxName.AcceptsReturn = true;
      this.textBoxName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.textBoxName.Location = new Point(16, 28);
      this.textBoxName.Name = "m_textBoxName";
      this.textBoxName.Size = new Size(192, 20);
      this.textBoxName.TabIndex = 0;
      this.labelName.Location = new Point(16, 10);
      this.labelName.Name = "m_labelName";
      this.labelName.Size = new Size(88, 16);
      this.labelName.TabIndex = 4;
      this.labelName.Text = "Name";
      this.advancedPanelMain.Advanced3DBorder = false;
      this.advancedPanelMain.BackColor = Color.FromArgb(233, 229, 224);
      this.advancedPanelMain.BackColorGradient = Color.White;
      this.advancedPanelMain.Controls.Add(this.labelName);
      this.advancedPanelMain.Controls.Add(this.labelFolderName);
      this.advancedPanelMain.Controls.Add(this.textBoxFolderName);
      this.advancedPanelMain.Controls.Add(this.labelDescription);
      this.advancedPanelMain.Controls.Add(this.textBoxDescription);
      this.advancedPanelMain.Controls.Add(this.textBoxName);
      this.advancedPanelMain.DarkShadeColor = Color.FromArgb(168, 155, 140);
      this.advancedPanelMain.Dock = DockStyle.Fill;
      this.advancedPanelMain.ForeColorGradient = Color.FromArgb(233, 229, 224);
      this.advancedPanelMain.IsCurrent = false;
      this.advancedPanelMain.Location = new Point(0, 0);
      this.advancedPanelMain.Name = "m_advancedPanelMain";
      this.advancedPanelMain.NeedPaintDeepness = false;
      this.advancedPanelMain.Size = new Size(228, 233);
      this.advancedPanelMain.TabIndex = 0;
      this.advancedPanelMain.UseGradient = false;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Control;
      this.ClientSize = new Size(228, 233);
      this.Controls.Add(this.advancedPanelMain);
      this.Name = "AddSeriesForm";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Add Series";
      this.advancedPanelMain.ResumeLayout(false);
      this.advancedPanelMain.PerformLayout();
      this.ResumeLayout(false);
  }

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
			this.Icon = Priteza.Framework.Get.SkinManager.GetIconById("MainApp.ico", 32);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose (disposing);
		}


		protected override void InitForm()
		{
		    base.InitForm();
            // Resource strings replace the designer text for these two labels only; the
            // folder-name label keeps its fixed text.
            labelName.Text = Priteza.ElneNo.DrametroResourceStrings.NAME;
            labelDescription.Text = Priteza.ElneNo.DrametroResourceStrings.DESCRIPTION;
		}
	}
}
