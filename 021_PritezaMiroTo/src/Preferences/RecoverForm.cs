/*
 * Lists recovery files for the user and loads the chosen one into the main form's current view.
 * Each time the dialog becomes visible it blocks the recover timer and rebuilds the grid from the
 * user recover folder and its LastProjects subfolder, newest first, with each row's Tag holding
 * the recovery file path that the OK handler reads. Skin colours are applied when the dialog is
 * built and again on each skin theme change, and rows are tinted while the mouse is over them.
 * Loading asks to save the open project first and leaves the result unnamed and marked modified.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using Priteza.Datamodel;
using Priteza.Framework.Document;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Util;
using Priteza.Framework.Skin;
using System.ComponentModel;
using Priteza.Framework.UI;

namespace Priteza.MiroTo.Preferences
{
	/// <summary>
	/// Represents the form that lists recovered projects and loads the selected one.
	/// </summary>
	public class RecoverForm : Priteza.Framework.UI.StandardDialog
	{
		/// <summary>
		/// Orders paths by last write time with the newest first, because y is compared to x; a
		/// file written at 10:05 sorts before one written at 09:40.
		/// </summary>
		private class FilesDateTimeComparer : IComparer
		{
			public int Compare(Object x, Object y)
			{

				DateTime dt1 = System.IO.Directory.GetLastWriteTime((string)x);
				DateTime dt2 = System.IO.Directory.GetLastWriteTime((string)y);
				return dt2.CompareTo(dt1);
			}
		}
		private System.Windows.Forms.Panel m_panelBottom;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.ComponentModel.Container components = null;
		private MainPritezaForm m_mainForm;

		public RecoverForm(MainPritezaForm mainForm)
		{

			m_mainForm = mainForm;
			InitializeComponent();
            // At any DPI other than 96, the row header width of 10 set in InitializeComponent is
            // scaled through DpiCompensateHelper.
            if (DeviceDpi != 96)
            {
                dataGridView1.RowHeadersWidth = DpiCompensateHelper.CompensateDpi(10);
            }
            ApplySkinForDataGridView();

            this.dataGridView1.CellMouseMove += dataGridView1_CellMouseMove;
            this.dataGridView1.CellMouseLeave += dataGridView1_CellMouseLeave;

            // Theme changes re-run ApplySkinForDataGridView so the grid colours follow the active
            // skin.
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkinForDataGridView();
        }

        /// <summary>
        /// Copies skin colours into the default, row header and row cell styles, the grid
        /// background, every column header and the top-left header cell. EnableHeadersVisualStyles
        /// is turned off so the header colours are drawn in place of the system style.
        /// </summary>
        public void ApplySkinForDataGridView()
        {
            dataGridView1.RowsDefaultCellStyle.SelectionBackColor = Priteza.Framework.Skin.ColorSchema.ActiveControlColor;
            dataGridView1.EnableHeadersVisualStyles = false;
            var panelBackgroundColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
            // Set DataGridView properties.

            SetCellStyle(dataGridView1.DefaultCellStyle, panelBackgroundColor);
            SetCellStyle(dataGridView1.RowHeadersDefaultCellStyle, panelBackgroundColor);
            SetCellStyle(dataGridView1.RowsDefaultCellStyle, panelBackgroundColor);
            dataGridView1.BackgroundColor = panelBackgroundColor;

            // Set styles for the columns

            for (int i = 0; i < dataGridView1.ColumnCount; i++)
            {
                dataGridView1.Columns[i].HeaderCell.Style.BackColor = Priteza.Framework.Skin.ColorSchema.TabButtonBackColor;
                dataGridView1.Columns[i].HeaderCell.Style.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            }

            // Set styles for the top-left cell
            var top = dataGridView1.TopLeftHeaderCell;
            if (top != null)
            {
                top.Style.BackColor = Priteza.Framework.Skin.ColorSchema.TabButtonBackColor;
                top.Style.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            }
        }

        /// <summary>
        /// Header cells report index -1 and are skipped. Other rows get a lightened active colour
        /// on their own DefaultCellStyle, which overrides the grid-wide style until CellMouseLeave
        /// resets it to the panel background.
        /// </summary>
        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            Color highlightColor = System.Windows.Forms.ControlPaint.Light(Priteza.Framework.Skin.ColorSchema.ActiveControlColor, 0.9f);
            dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = highlightColor;
        }

        private void dataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = Priteza.Framework.Skin.ColorSchema.PanelBackgroundColor;
        }

        private void SetCellStyle(DataGridViewCellStyle dataGridViewCellStyle, Color color)
        {
            dataGridViewCellStyle.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            dataGridViewCellStyle.BackColor = color;
            dataGridViewCellStyle.SelectionBackColor = Priteza.Framework.Skin.ColorSchema.ActiveControlColor;
            dataGridViewCellStyle.SelectionForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;

        }

        /// <summary>
        /// Columns are created only on the first fill and rows are cleared every time, so reopening
        /// the dialog does not duplicate entries. Files matching *.? are taken from the recover
        /// folder and, when it exists, its LastProjects subfolder, then sorted newest first. Each
        /// row shows the original project's file name when DocumentRecoverItemsManager knows it and
        /// the recovery file's own name otherwise, with the full original name as tooltip.
        /// </summary>
        private void FillRecoverInfo()
        {
            if (dataGridView1.Columns.Count == 0)
            {
                InitializeListView();
            }
            dataGridView1.Rows.Clear();

            ArrayList files = new ArrayList(Directory.GetFiles(DocumentRecoverItemsManager.Instance.GetUserRecoverPath(), "*.?"));
            if (System.IO.Directory.Exists(DocumentRecoverItemsManager.Instance.GetUserRecoverPath() + "LastProjects"))
            {
                files.AddRange(Directory.GetFiles(DocumentRecoverItemsManager.Instance.GetUserRecoverPath() + "LastProjects", "*.?"));
                
            }
            files.Sort(new FilesDateTimeComparer());
            foreach (string file in files)
            {
                string originalFileName = DocumentRecoverItemsManager.Instance.GetOriginalFileName(file);
                string filename_ = string.IsNullOrEmpty(originalFileName)? Path.GetFileName(file) : Path.GetFileName(originalFileName);

                dataGridView1.Rows.Add(System.IO.Directory.GetLastWriteTime(file), filename_);
                // The Tag keeps the recovery file path for m_okButton_Click.
                dataGridView1.Rows[(dataGridView1.RowCount - 1)].Tag = file;

                dataGridView1.Rows[(dataGridView1.RowCount - 1)].Cells[0].ToolTipText = originalFileName;
                dataGridView1.Rows[(dataGridView1.RowCount - 1)].Cells[1].ToolTipText = originalFileName;
            }
            // Selecting the first row, the newest file, lets OK work without a click.
            if (dataGridView1.RowCount > 0)
            {
                dataGridView1.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Date gets a fixed, DPI-scaled width of 125 and Project Name fills the remaining width.
        /// </summary>
        private void InitializeListView()
        {
            dataGridView1.Columns.Clear();
            var column = new DataGridViewColumn()
            {
                HeaderText = "Date",
                Name = "Date",
                SortMode = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            column.Width = DpiCompensateHelper.CompensateDpi(125);

            column.HeaderCell.Style.BackColor = Priteza.Framework.Skin.ColorSchema.TabButtonBackColor;
            column.HeaderCell.Style.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            dataGridView1.Columns.Add(column);

            column = new DataGridViewColumn()
            {
                HeaderText = "Project Name",
                Name = "Project_Name",
                SortMode = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            column.HeaderCell.Style.BackColor = Priteza.Framework.Skin.ColorSchema.TabButtonBackColor;
            column.HeaderCell.Style.ForeColor = Priteza.Framework.Skin.ColorSchema.FontColor;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridView1.Columns.Add(column);
        }
      
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // BlockRecover follows Visible, so it is set while the dialog is shown, and the list
            // is rebuilt on every showing.
            RecoverTimer.BlockRecover = Visible;
            if (Visible)
                FillRecoverInfo();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
        }

        /// <summary>
        /// Designer layout; SelectionMode is assigned twice and the later FullRowSelect value is
        /// the one that holds.
        /// </summary>
        private void InitializeComponent()
		{
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(0, 327);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(422, 84);
			this.m_panelBottom.TabIndex = 1;
			// 
			// dataGridView1
			// 
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(422, 432);
			this.dataGridView1.TabIndex = 6;
			this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView1.AllowUserToResizeColumns = true;
			this.dataGridView1.AllowUserToResizeRows = true;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.RowHeadersWidth = 10;
			this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView1.ReadOnly = true;
			// 
			// RecoverForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(422, 516);
			this.Controls.Add(this.dataGridView1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "RecoverForm";
			this.Text = "Load the recovered Project";
			this.Controls.SetChildIndex(this.dataGridView1, 0);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}

		private void m_okButton_Click(object sender, EventArgs e)
		{
            // MultiSelect is off, so this checks that a row is selected. A missing path or file
            // leaves the dialog open, as does cancelling the save prompt. Once loading starts, the
            // dialog closes whether loading succeeds or the error is reported.
            if (dataGridView1.SelectedRows.Count == 1)
			{
				string fileName = dataGridView1.SelectedRows[0].Tag as string;
				if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
				{
					return;
				}
				if (MainPritezaOperations.AskUserToSaveProjectIfNeeded(m_mainForm) == DialogResult.Cancel)
				{
					return;
				}
				try
				{
					Get.DocumentManager.LoadRecoveryFile(fileName, m_mainForm.GetCurrentView());
					// The loaded project carries no file name and is flagged as modified.
					Get.Document.FileName = String.Empty;
					Get.DocumentManager.IsModified = true;
				}
				catch (Exception exception)
				{
					ErrorManager.Report("RecoverForm::LoadRecover", "Can't load recovery", exception);
				}
				this.Close();
			}
		}

		/// <summary>
		/// Connects the inherited OK button to the load handler.
		/// </summary>
		protected override void InitForm()
		{
			base.InitForm();
			this.OkButton.Click += this.m_okButton_Click;
		}
	}
}
