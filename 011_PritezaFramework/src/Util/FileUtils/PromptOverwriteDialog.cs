/*
 * Windows Forms dialog that asks what to do when a destination file exists, is read-only or is
 * hidden. Callers set OverwriteConfirmCallbackReason, NewFilename and ExistingFilename, and each
 * setter refreshes its labels at once. The caller then shows the form and reads
 * OverwriteConfirmationResult after it closes. Each button stores one result and closes the form,
 * and closing by any other means keeps the constructor's Skip. On Load the icon is set, and the
 * English designer texts on the buttons and file captions are replaced with strings from the
 * framework resource loader.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Edition;
using Priteza.Framework.Util.FileUtils.OverwritingFileBehaviors;

namespace Priteza.Framework.Util.FileUtils
{
	public class PromptOverwriteDialog : Form
	{
		private OverwriteConfirmCallbackReason m_overwriteConfirmCallbackReason;
		private string m_newFilename = "";
		private string m_existingFilename = "";

		private System.ComponentModel.IContainer components = null;
		private Button m_buttonOverwrite;
		private Button m_buttonRetry;
		private Button m_buttonCancel;
		private Button m_buttonOverwriteAll;
		private Button m_buttonOverwriteOlder;
		private Button m_buttonSkip;
		private Button m_buttonSkipAll;
		private Label m_labelQuestion;
		private Label m_labelOldFile;
		private Label m_labelNewFile;
		private Label m_labelNewFileName;
		private Label m_labelOldFileName;
		private Label m_labelNewFileInfo;
		private Label m_labelOldFileInfo;
		private TableLayoutPanel m_tableLayoutPanelButtons;
		private PictureBox m_pictureBoxIcon;
		private TableLayoutPanel tableLayoutPanel1;
		
		public PromptOverwriteDialog()
		{
			InitializeComponent();

			// Gives Skip when the window is closed without pressing a button.
			OverwriteConfirmationResult = OverwriteConfirmationResult.Skip;
		}

		/// <summary>
		/// Runs from Load, after the designer texts are set, so these strings replace them; the
		/// title and question come from ApplyReasonText instead.
		/// </summary>
		private void InitFrenchResources()
		{
			m_labelNewFile.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_NEW_FILE") + ":";
			m_labelOldFile.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_OLD_FILE") + ":";
			m_buttonCancel.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_CANCEL");
			m_buttonRetry.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_RETRY");
			m_buttonOverwrite.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_OVERWRITE");
			m_buttonOverwriteAll.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_OVERWRITEALL");
			m_buttonSkip.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_SKIP");
			m_buttonSkipAll.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_SKIPALL");
			m_buttonOverwriteOlder.Text = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_OVERWRITEOLDER");
		}

		public OverwriteConfirmCallbackReason OverwriteConfirmCallbackReason
		{
			get { return m_overwriteConfirmCallbackReason; }
			set
			{
				m_overwriteConfirmCallbackReason = value;
				// Sets the window title and the question label together.
				ApplyReasonText();
			}
		}

		private void ApplyReasonText()
		{
			string s = "";
			// Any other reason value leaves s empty, which blanks both the title and the question.
			switch (m_overwriteConfirmCallbackReason)
			{
				case OverwriteConfirmCallbackReason.FileExists:
					s = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_ERROR_FILE_EXISTS");
					break;
				case OverwriteConfirmCallbackReason.FileReadonly:
					s = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_ERROR_FILE_READONLY");
					break;
				case OverwriteConfirmCallbackReason.FileHidden:
					s = FastEditionResourceLoader.GetCachedFrameworkStringById("BT_ERROR_FILE_HIDDEN");
					break;
			}
			Text = s;
			m_labelQuestion.Text = s;
		}

		public string NewFilename
		{
			get { return m_newFilename; }
			set
			{
				m_newFilename = value;
				ApplyNewFilenameInfo();
			}
		}

		private void ApplyNewFilenameInfo()
		{
			// formatFileInfoString reads fi.Length, which throws for a missing file, and an empty
			// path throws in the constructor. The assigned path must therefore name an existing
			// file.
			System.IO.FileInfo fi = new System.IO.FileInfo(m_newFilename);

			m_labelNewFileName.Text = m_newFilename;
			m_labelNewFileInfo.Text = formatFileInfoString(fi);
		}

		public string ExistingFilename
		{
			get { return m_existingFilename; }
			set
			{
				m_existingFilename = value;
				ApplyExistingFilenameInfo();
			}
		}

		private void ApplyExistingFilenameInfo()
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(m_existingFilename);

			m_labelOldFileName.Text = m_existingFilename;
			m_labelOldFileInfo.Text = formatFileInfoString(fi);
		}

		private string formatFileInfoString(System.IO.FileInfo fi)
		{
			// Placeholders pair captions with values: {0} size caption with {2} byte length, and
			// {1} modified caption with {3} write time, e.g. "Size: 2048, Modified: <time>".
			return string.Format("{0}: {2}, {1}: {3}",
			    FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_SIZE"), 
			    FastEditionResourceLoader.GetCachedFrameworkStringById("BT_GUI_MODIFIED"),
			    fi.Length, fi.LastWriteTime);
		}

		/// <summary>
		/// The caller reads this after the form closes.
		/// </summary>
		public OverwriteConfirmationResult OverwriteConfirmationResult
		{
			get; set;
		}

		/// <summary>
		/// Each click handler stores one result and closes the form; the Overwrite older button
		/// maps to OverwriteAllOlder.
		/// </summary>
		private void m_buttonOverwrite_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.Overwrite;
			Close();
		}

		private void m_buttonOverwriteAll_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.OverwriteAll;
			Close();
		}

		private void m_buttonOverwriteOlder_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.OverwriteAllOlder;
			Close();
		}

		private void m_buttonSkip_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.Skip;
			Close();
		}
		
		private void m_buttonSkipAll_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.SkipAll;
			Close();
		}

		private void m_buttonRetry_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.Retry;
			Close();
		}

		private void m_buttonCancel_Click(object sender, EventArgs e)
		{
			OverwriteConfirmationResult = OverwriteConfirmationResult.CancelOperation;
			Close();
		}

		private void PromptOverwriteDialog_Load(object sender, EventArgs e)
		{
			// Builds the picture from a GDI bitmap handle of the system question icon.
			m_pictureBoxIcon.Image = Image.FromHbitmap(SystemIcons.Question.ToBitmap().GetHbitmap());
			
			InitFrenchResources();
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
		/// The buttons sit in a three-column grid, with overwrite options left, skip options
		/// middle, and retry and cancel right. The file labels fill a four-row table beside the
		/// icon. The angle-bracket texts stay until the filename properties are set.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonOverwrite = new Button();
			this.m_buttonRetry = new Button();
			this.m_buttonCancel = new Button();
			this.m_buttonOverwriteAll = new Button();
			this.m_buttonOverwriteOlder = new Button();
			this.m_buttonSkip = new Button();
			this.m_buttonSkipAll = new Button();
			this.m_labelQuestion = new Label();
			this.m_labelOldFile = new Label();
			this.m_labelNewFile = new Label();
			this.m_labelNewFileName = new Label();
			this.m_labelOldFileName = new Label();
			this.m_labelNewFileInfo = new Label();
			this.m_labelOldFileInfo = new Label();
			this.m_tableLayoutPanelButtons = new TableLayoutPanel();
			this.m_pictureBoxIcon = new PictureBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.m_tableLayoutPanelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIcon)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonOverwrite
			// 
			this.m_buttonOverwrite.Anchor = AnchorStyles.None;
			this.m_buttonOverwrite.AutoSize = true;
			this.m_buttonOverwrite.Location = new Point(24, 3);
			this.m_buttonOverwrite.Name = "m_buttonOverwrite";
			this.m_buttonOverwrite.Size = new Size(95, 21);
			this.m_buttonOverwrite.TabIndex = 0;
			this.m_buttonOverwrite.Text = "Overwrite";
			this.m_buttonOverwrite.UseVisualStyleBackColor = true;
			this.m_buttonOverwrite.Click += new EventHandler(this.m_buttonOverwrite_Click);
			// 
			// m_buttonRetry
			// 
			this.m_buttonRetry.Anchor = AnchorStyles.None;
			this.m_buttonRetry.AutoSize = true;
			this.m_buttonRetry.Location = new Point(310, 3);
			this.m_buttonRetry.Name = "m_buttonRetry";
			this.m_buttonRetry.Size = new Size(95, 21);
			this.m_buttonRetry.TabIndex = 5;
			this.m_buttonRetry.Text = "Retry";
			this.m_buttonRetry.UseVisualStyleBackColor = true;
			this.m_buttonRetry.Click += new EventHandler(this.m_buttonRetry_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = AnchorStyles.None;
			this.m_buttonCancel.AutoSize = true;
			this.m_buttonCancel.Location = new Point(310, 57);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new Size(95, 22);
			this.m_buttonCancel.TabIndex = 6;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
			// 
			// m_buttonOverwriteAll
			// 
			this.m_buttonOverwriteAll.Anchor = AnchorStyles.None;
			this.m_buttonOverwriteAll.AutoSize = true;
			this.m_buttonOverwriteAll.Location = new Point(24, 30);
			this.m_buttonOverwriteAll.Name = "m_buttonOverwriteAll";
			this.m_buttonOverwriteAll.Size = new Size(95, 21);
			this.m_buttonOverwriteAll.TabIndex = 1;
			this.m_buttonOverwriteAll.Text = "Overwrite all";
			this.m_buttonOverwriteAll.UseVisualStyleBackColor = true;
			this.m_buttonOverwriteAll.Click += new EventHandler(this.m_buttonOverwriteAll_Click);
			// 
			// m_buttonOverwriteOlder
			// 
			this.m_buttonOverwriteOlder.Anchor = AnchorStyles.None;
			this.m_buttonOverwriteOlder.AutoSize = true;
			this.m_buttonOverwriteOlder.Location = new Point(24, 57);
			this.m_buttonOverwriteOlder.Name = "m_buttonOverwriteOlder";
			this.m_buttonOverwriteOlder.Size = new Size(95, 22);
			this.m_buttonOverwriteOlder.TabIndex = 2;
			this.m_buttonOverwriteOlder.Text = "Overwrite older";
			this.m_buttonOverwriteOlder.UseVisualStyleBackColor = true;
			this.m_buttonOverwriteOlder.Click += new EventHandler(this.m_buttonOverwriteOlder_Click);
			// 
			// m_buttonSkip
			// 
			this.m_buttonSkip.Anchor = AnchorStyles.None;
			this.m_buttonSkip.AutoSize = true;
			this.m_buttonSkip.Location = new Point(167, 3);
			this.m_buttonSkip.Name = "m_buttonSkip";
			this.m_buttonSkip.Size = new Size(95, 21);
			this.m_buttonSkip.TabIndex = 3;
			this.m_buttonSkip.Text = "Skip";
			this.m_buttonSkip.UseVisualStyleBackColor = true;
			this.m_buttonSkip.Click += new EventHandler(this.m_buttonSkip_Click);
			// 
			// m_buttonSkipAll
			// 
			this.m_buttonSkipAll.Anchor = AnchorStyles.None;
			this.m_buttonSkipAll.AutoSize = true;
			this.m_buttonSkipAll.Location = new Point(167, 30);
			this.m_buttonSkipAll.Name = "m_buttonSkipAll";
			this.m_buttonSkipAll.Size = new Size(95, 21);
			this.m_buttonSkipAll.TabIndex = 4;
			this.m_buttonSkipAll.Text = "Skip all";
			this.m_buttonSkipAll.UseVisualStyleBackColor = true;
			this.m_buttonSkipAll.Click += new EventHandler(this.m_buttonSkipAll_Click);
			// 
			// m_labelQuestion
			// 
			this.m_labelQuestion.AutoSize = true;
			this.m_labelQuestion.Location = new Point(12, 9);
			this.m_labelQuestion.Name = "m_labelQuestion";
			this.m_labelQuestion.Size = new Size(199, 13);
			this.m_labelQuestion.TabIndex = 0;
			this.m_labelQuestion.Text = "Destination file already exists. Overwrite?";
			// 
			// m_labelOldFile
			// 
			this.m_labelOldFile.Anchor = AnchorStyles.None;
			this.m_labelOldFile.AutoSize = true;
			this.m_labelOldFile.Location = new Point(60, 13);
			this.m_labelOldFile.Name = "m_labelOldFile";
			this.tableLayoutPanel1.SetRowSpan(this.m_labelOldFile, 2);
			this.m_labelOldFile.Size = new Size(42, 13);
			this.m_labelOldFile.TabIndex = 0;
			this.m_labelOldFile.Text = "Old file:";
			// 
			// m_labelNewFile
			// 
			this.m_labelNewFile.Anchor = AnchorStyles.None;
			this.m_labelNewFile.AutoSize = true;
			this.m_labelNewFile.Location = new Point(57, 54);
			this.m_labelNewFile.Name = "m_labelNewFile";
			this.tableLayoutPanel1.SetRowSpan(this.m_labelNewFile, 2);
			this.m_labelNewFile.Size = new Size(48, 13);
			this.m_labelNewFile.TabIndex = 1;
			this.m_labelNewFile.Text = "New file:";
			// 
			// m_labelNewFileName
			// 
			this.m_labelNewFileName.Anchor = AnchorStyles.None;
			this.m_labelNewFileName.AutoSize = true;
			this.m_labelNewFileName.Location = new Point(227, 47);
			this.m_labelNewFileName.Name = "m_labelNewFileName";
			this.m_labelNewFileName.Size = new Size(84, 13);
			this.m_labelNewFileName.TabIndex = 4;
			this.m_labelNewFileName.Text = "<new file name>";
			// 
			// m_labelOldFileName
			// 
			this.m_labelOldFileName.Anchor = AnchorStyles.None;
			this.m_labelOldFileName.AutoSize = true;
			this.m_labelOldFileName.Location = new Point(230, 7);
			this.m_labelOldFileName.Name = "m_labelOldFileName";
			this.m_labelOldFileName.Size = new Size(78, 13);
			this.m_labelOldFileName.TabIndex = 2;
			this.m_labelOldFileName.Text = "<old file name>";
			// 
			// m_labelNewFileInfo
			// 
			this.m_labelNewFileInfo.Anchor = AnchorStyles.None;
			this.m_labelNewFileInfo.AutoSize = true;
			this.m_labelNewFileInfo.Location = new Point(231, 67);
			this.m_labelNewFileInfo.Name = "m_labelNewFileInfo";
			this.m_labelNewFileInfo.Size = new Size(75, 13);
			this.m_labelNewFileInfo.TabIndex = 5;
			this.m_labelNewFileInfo.Text = "<new file info>";
			// 
			// m_labelOldFileInfo
			// 
			this.m_labelOldFileInfo.Anchor = AnchorStyles.None;
			this.m_labelOldFileInfo.AutoSize = true;
			this.m_labelOldFileInfo.Location = new Point(234, 27);
			this.m_labelOldFileInfo.Name = "m_labelOldFileInfo";
			this.m_labelOldFileInfo.Size = new Size(69, 13);
			this.m_labelOldFileInfo.TabIndex = 3;
			this.m_labelOldFileInfo.Text = "<old file info>";
			// 
			// m_tableLayoutPanelButtons
			// 
			this.m_tableLayoutPanelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_tableLayoutPanelButtons.ColumnCount = 3;
			this.m_tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.m_tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonOverwrite, 0, 0);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonOverwriteAll, 0, 1);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonOverwriteOlder, 0, 2);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonSkip, 1, 0);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonSkipAll, 1, 1);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonRetry, 2, 0);
			this.m_tableLayoutPanelButtons.Controls.Add(this.m_buttonCancel, 2, 2);
			this.m_tableLayoutPanelButtons.Location = new Point(12, 140);
			this.m_tableLayoutPanelButtons.Name = "m_tableLayoutPanelButtons";
			this.m_tableLayoutPanelButtons.RowCount = 3;
			this.m_tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
			this.m_tableLayoutPanelButtons.Size = new Size(430, 82);
			this.m_tableLayoutPanelButtons.TabIndex = 2;
			// 
			// m_pictureBoxIcon
			// 
			this.m_pictureBoxIcon.Anchor = AnchorStyles.None;
			this.m_pictureBoxIcon.Location = new Point(5, 19);
			this.m_pictureBoxIcon.Name = "m_pictureBoxIcon";
			this.tableLayoutPanel1.SetRowSpan(this.m_pictureBoxIcon, 4);
			this.m_pictureBoxIcon.Size = new Size(44, 42);
			this.m_pictureBoxIcon.TabIndex = 15;
			this.m_pictureBoxIcon.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 54F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.m_labelOldFileInfo, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_labelOldFileName, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_labelNewFileInfo, 2, 3);
			this.tableLayoutPanel1.Controls.Add(this.m_pictureBoxIcon, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_labelOldFile, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_labelNewFileName, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_labelNewFile, 1, 2);
			this.tableLayoutPanel1.Location = new Point(12, 41);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(430, 81);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// PromptOverwriteDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(454, 234);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.m_tableLayoutPanelButtons);
			this.Controls.Add(this.m_labelQuestion);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(361, 243);
			this.Name = "PromptOverwriteDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "File already exists";
			this.Load += new EventHandler(this.PromptOverwriteDialog_Load);
			this.m_tableLayoutPanelButtons.ResumeLayout(false);
			this.m_tableLayoutPanelButtons.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIcon)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
