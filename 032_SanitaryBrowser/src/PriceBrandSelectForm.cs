/*
 * Lets the user pick one sanitary database from a sorted drop-down and write its prices to a file.
 * On load the list is filled and its first entry selected. The Export button asks for a target
 * path, hides this form, loads the database's sanitary objects and runs
 * DrametroPriceCsv.ExportPrices, while a reused progress form follows the exporter's PercentDone
 * event. Pressing Escape sets the exporter's static CancelJob flag. The export button's icon is
 * fetched from the skin manager at construction and again whenever the theme changes.
 */
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.DB.Sani;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System;
using Priteza.Framework.Skin.Controls;


namespace SanitaryBrowser
{
	/// <summary>
	/// Form that selects a brand whose prices are exported.
	/// </summary>
	public class PriceBrandSelectForm : System.Windows.Forms.Form
	{
		#region PRIVATE MEMBERS
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private AdvancedPanel m_panelMain;
		private System.Windows.Forms.Label m_labelBramd;
		private AdvancedButton m_buttonExport;
		private AdvancedComboBox m_comboBoxBrands;
		/// <summary>
		/// Created once with the form and reused by every export. It is only hidden, never closed,
		/// so each run resets its progress before showing it again.
		/// </summary>
		private ExportProgressForm m_progressForm = new ExportProgressForm();

		#endregion PRIVATE MEMBERS

		#region CONSTRUCTORS
		public PriceBrandSelectForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, which creates the button and sets its icon to
			// null.
			SetIconBasedOnTheme();

			// Subscribe to theme event
			Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
		}

		private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
		{
			SetIconBasedOnTheme();
		}

		private void SetIconBasedOnTheme()
		{
			// Set export icon
			m_buttonExport.Icon =
				Get.SkinManager.GetIconById("Main\\export-price.ico", 32);
		}

		#endregion CONSTRUCTORS

		#region EVENT HANDLING

		/// <summary>
		/// Called when the form has been loaded.
		/// </summary>
		/// <param name="e">Event args.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Fill the combo box
			FillComboBox();
		}

		#endregion EVENT HANDLING

		#region PRIVATE METHODS

		/// <summary>
		/// Fills the combo box of brands.
		/// </summary>
		private void FillComboBox()
		{
			// Clearing first keeps a repeated load from listing databases twice. The combo box is
			// sorted, so index 0 is the first database in text order, not the first one returned
			// by GetDatabases.
			m_comboBoxBrands.Items.Clear();

			// Loop through all brands
			foreach (ISanitaryDatabase db in SanitaryDataAccess.Instance.GetDatabases(true))
			{
				m_comboBoxBrands.Items.Add(db);
			}

			// Select first database.
			if (m_comboBoxBrands.Items.Count > 0)
				m_comboBoxBrands.SelectedIndex = 0;
		}

		/// <summary>
		/// Gets the selected database.
		/// </summary>
		private ISanitaryDatabase SelectedDatabase
		{
			get
			{
				// Check for selected index
				if (m_comboBoxBrands.SelectedItem == null)
					return null;

				// Also returns null when the item is not an ISanitaryDatabase.
				return m_comboBoxBrands.SelectedItem as ISanitaryDatabase;
			}
		}

		/// <summary>
		/// Called when export button has been clicked.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void OnButtonExportPrices_Click(object sender, EventArgs e)
		{
			// Check for a brand
			if (SelectedDatabase == null)
				return;

			// Show the dialog
			SaveFileDialog savefile = new SaveFileDialog();

			// set a default file name
			savefile.InitialDirectory = ".";
			savefile.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";

			// Set a default filename
			string filename = "SaniPrice";
			// Replaces the fallback name, so a brand named Lux gives Lux_Prices.
			filename = SelectedDatabase.BrandName + "_Prices";

			// With InitialDirectory "." this is .\Lux_Prices.csv, a path relative to the current
			// working directory. Another name is asked from FileNameGenerator only when that file
			// already exists.
			string fullpath = savefile.InitialDirectory + "\\" + filename + ".csv";
			if (File.Exists(fullpath))
				filename = FileNameGenerator.GenerateNextFileName(fullpath);

			savefile.FileName = filename;

			if (savefile.ShowDialog() == DialogResult.OK)
			{
				try
				{

					using (new Priteza.Framework.Util.WaitCursor())
					{ 
					// The form stays hidden after the export, and nothing here shows it again.
					this.Hide();

					// Returning here still runs the finally block, which hides the progress form.
					if (SelectedDatabase == null)
						return;

					//The objects to export.
					List<ISanitary> objects = SanitaryDataAccess.Instance.GetSanitaryObjects(SelectedDatabase);

					// The progress form is reused, so its bar is reset to 0 before it is shown
					// with this form as owner.
					m_progressForm.SetProgress(0);
					m_progressForm.SetInformative(Priteza.ElneNo.DrametroResourceStrings.EXPORT_SANITARY_PRICES);
					m_progressForm.Show(this);

					// Register a listener for completion percent changed.
					DrametroPriceCsv.PercentDone += new DrametroPriceCsv.PercentDoneHandler(PriceExportFormProgressReceiver);

					// Start exporting.
					DrametroPriceCsv.ExportPrices(savefile.FileName, objects, "\t");

					// Unregister the listener.
					DrametroPriceCsv.PercentDone -= new DrametroPriceCsv.PercentDoneHandler(PriceExportFormProgressReceiver);

					m_progressForm.Hide();
				}
				}
				catch (Exception ex)
				{
					ErrorManager.Report("ElneNo::OnButtonExportPrices_Click",
															 "Failed to export prices to the CVS file.",
																						 ex, "", true);

					PritezaMessageBox.Show(Priteza.ElneNo.DrametroResourceStrings.FAILED_EXPORT_PRICES);
				}
				finally
				{
					// Runs on every path, including the early return and a failed export.
					m_progressForm.Hide();
				}
			}
		}

		/// <summary>
		///  Receives the progress 0-100.
		/// </summary>
		/// <param name="percentDone"></param>
		private void PriceExportFormProgressReceiver(int percentDone)
		{
			m_progressForm.SetProgress(percentDone);
		}

		/// <summary>
		/// Cancel the progress.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.KeyCode == Keys.Escape)
			{
				// The flag is static on DrametroPriceCsv, so it reaches the running export rather
				// than this form. The form is then hidden.
				DrametroPriceCsv.CancelJob = true;
				Hide();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion PRIVATE METHODS
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelMain = new Priteza.Framework.Skin.Controls.AdvancedPanel();
			this.m_labelBramd = new System.Windows.Forms.Label();
			this.m_buttonExport = new Priteza.Framework.Skin.Controls.AdvancedButton();
			this.m_comboBoxBrands = new Priteza.Framework.Skin.Controls.AdvancedComboBox();
			this.m_panelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelMain
			// 
			this.m_panelMain.Advanced3DBorder = false;
			this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
			this.m_panelMain.Controls.Add(this.m_labelBramd);
			this.m_panelMain.Controls.Add(this.m_buttonExport);
			this.m_panelMain.Controls.Add(this.m_comboBoxBrands);
			this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_panelMain.IsCurrent = false;
			this.m_panelMain.Location = new System.Drawing.Point(0, 0);
			this.m_panelMain.Name = "m_panelMain";
			this.m_panelMain.NeedPaintDeepness = false;
			this.m_panelMain.Size = new System.Drawing.Size(459, 72);
			this.m_panelMain.TabIndex = 0;
			this.m_panelMain.UseGradient = false;
			// 
			// m_labelBramd
			// 
			this.m_labelBramd.Location = new System.Drawing.Point(3, 19);
			this.m_labelBramd.Name = "m_labelBramd";
			this.m_labelBramd.Size = new System.Drawing.Size(85, 29);
			this.m_labelBramd.TabIndex = 1;
			this.m_labelBramd.Text = "Brand";
			this.m_labelBramd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_buttonExport
			// 
			this.m_buttonExport.AdvancedMode = false;
			this.m_buttonExport.AutoCheck = false;
			this.m_buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonExport.BackColorGradient = System.Drawing.Color.White;
			this.m_buttonExport.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonExport.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_buttonExport.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_buttonExport.Checked = false;
			this.m_buttonExport.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_buttonExport.Description = "";
			this.m_buttonExport.DisabledIcon = null;
			this.m_buttonExport.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_buttonExport.Icon = null;
			this.m_buttonExport.IconMouseDown = null;
			this.m_buttonExport.IconMouseOver = null;
			this.m_buttonExport.Location = new System.Drawing.Point(341, 16);
			this.m_buttonExport.Name = "m_buttonExport";
			this.m_buttonExport.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_buttonExport.ShowDialogIndicator = false;
			this.m_buttonExport.ShowSettingsIndicator = false;
			this.m_buttonExport.Size = new System.Drawing.Size(106, 35);
			this.m_buttonExport.Style = Priteza.Framework.Skin.Controls.ButtonStyles.StyleButton;
			this.m_buttonExport.TabIndex = 0;
			this.m_buttonExport.Text = "Export...";
			this.m_buttonExport.TextOffset = 0;
			this.m_buttonExport.UseVisualStyleBackColor = true;
			this.m_buttonExport.Click += new System.EventHandler(this.OnButtonExportPrices_Click);
			// 
			// m_comboBoxBrands
			// 
			this.m_comboBoxBrands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBrands.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.692307F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_comboBoxBrands.FormattingEnabled = true;
			this.m_comboBoxBrands.Location = new System.Drawing.Point(94, 22);
			this.m_comboBoxBrands.Name = "m_comboBoxBrands";
			this.m_comboBoxBrands.Size = new System.Drawing.Size(241, 24);
			this.m_comboBoxBrands.Sorted = true;
			this.m_comboBoxBrands.TabIndex = 2;
			// 
			// PriceBrandSelectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(459, 72);
			this.Controls.Add(this.m_panelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PriceBrandSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Sanitary Prices";
			this.m_panelMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
