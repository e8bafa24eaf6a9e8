/*
 * Lets the user pick brand databases and CSV columns, then writes one CSV file per checked brand.
 * The constructor builds the controls, InitForm applies the skin and fills the column list from
 * CsvExporter, and OnLoad fills the brand list, pre-checking the row whose BrandID matches
 * Database. The OK handler asks for a base file name. For each checked row it looks up the
 * database by the BrandID in the row's fourth column, loads its sanitary objects and passes them
 * with the checked column names to CsvExporter.WriteCsv. One ExportProgressForm is reused for
 * every brand and is driven by CsvExporter.PercentDone while each file is written, and a
 * SkinManager theme event attached in InitForm is detached again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Priteza.Framework.Diagnostics;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
	/// <summary>
	/// Dialog exporting sanitary object details of selected brands to CSV files.
	/// </summary>
	public class SanitaryObjectDetailsExporterForm : PritezaDialog
	{
		/// <summary>
		/// Backing field of SortManager; FillDatabaseList replaces it with a new manager each time
		/// the brand list is rebuilt.
		/// </summary>
		private ListViewSortManager m_sanitaryObjectSortManager;

		/// <summary>
		/// Container for designer components that take one; Dispose releases it, and the column
		/// group box is created with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private AdvancedPanel m_panelBottom;
		private AdvancedButton m_buttonCancel;
		private AdvancedButton m_buttonOk;
        /// <summary>
        /// Brand list with one checkable row per database; the columns are Name, Updated, Version
        /// and Brand ID, and the OK handler reads the brand ID back from the fourth one.
        /// </summary>
        private ListView m_listViewBrands;
        private SeparatedGroupBox separatedGroupBox2;
        /// <summary>
        /// Column names offered for export; the checked entries are the columns handed to
        /// CsvExporter.WriteCsv.
        /// </summary>
        private AdvancedCheckedListBox m_checkedListBoxColumns;

        AdvancedPanel advancedPanel1;
        AdvancedButton m_buttonUncheckAll;
        AdvancedButton m_buttonCheckAll;

        /// <summary>
        /// Small icons for the brand rows, created once and emptied and refilled by UpdateBySkin on
        /// every skin change.
        /// </summary>
        private ImageList m_imageList = new ImageList();

        /// <summary>
        /// A single progress window created with the dialog; the OK handler shows and hides it once
        /// per exported brand instead of creating a new one.
        /// </summary>
        private ExportProgressForm _m_waitingFormDlgWaitingExport = new ExportProgressForm();
        
		public SanitaryObjectDetailsExporterForm()
		{
			// Builds all controls first, because UpdateBySkin, FillColumnList and FillDatabaseList
			// all assume the controls already exist.
			InitializeComponents();			
		}

		protected override void InitForm()
		{
			// Skin resources are applied before the event subscription below, so the form already
			// matches the current theme when later changes arrive.
			UpdateBySkin();

            FillColumnList();

            // Subscribes to the skin manager's theme event; Dispose removes the same handler, so
            // the skin manager does not keep calling into a disposed form.
            Get.SkinManager.SkinThemeChanged += new System.EventHandler(SkinManager_SkinThemeChanged);
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            // Reapplies icons, images and list colours whenever the theme changes.
            UpdateBySkin();
        }

        /// <summary>
        /// Gets or sets database to use. If Database equals null, 
        /// all bundled databases will be used.
        /// </summary>
        public ISanitaryDatabase Database
        {
            // Within this form it is read only by FillDatabaseList, to pre-check and select the
            // brand row whose BrandID equals this database's BrandID; it must therefore be set
            // before the form loads to have any effect.
            get;
            set;
        }

        /// <summary>
        /// Sets database to use. If database equals 
        /// null, all bundled ones will be used.
        /// </summary>
        /// <param name="db"></param>
        public void SetDatabase(ISanitaryDatabase db)
        {
            // Same as assigning the Database property; calling it after the brand list has been
            // filled does not change the checked rows.
            this.Database = db;
        }
        
        /// <summary>
		/// Updates form interface by current skin.
		/// </summary>
		private void UpdateBySkin()
		{		
			// Button and window icons are fetched again on every call, so a theme change swaps
			// them as well.
			m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
			m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
			Icon = Get.SkinManager.GetIconById("MainApp.ico", 32);
			
            // The list is cleared before refilling, so repeated theme changes do not keep adding
            // images and the index positions stay fixed.
            m_imageList.Images.Clear();
            // The 20 by 20 size is scaled by DpiCompensateHelper, so on high-DPI screens the icons
            // grow with the text instead of staying at 20 pixels.
            m_imageList.ImageSize = DpiCompensateHelper.CompensateDpi(new Size(20, 20));
            // Index 0 is an empty transparent bitmap used for rows with no marker, so those rows
            // keep the same indent as marked rows.
            m_imageList.Images.Add(new Bitmap(DpiCompensateHelper.CompensateDpi(20), DpiCompensateHelper.CompensateDpi(20)));
            // Index 1 is the marker FillDatabaseList gives to databases updated within the last
            // six months.
            m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\new.png"));
            m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\warning.png"));
            m_imageList.Images.Add(Get.SkinManager.GetImageById("\\TileDBBrowser\\golden.png"));

            // The image list is reassigned after refilling, and the colours come from the current
            // ColorSchema, so the list view follows the new theme.
            m_listViewBrands.SmallImageList = m_imageList;
            m_listViewBrands.View = System.Windows.Forms.View.Details;
            m_listViewBrands.FullRowSelect = true;
            m_listViewBrands.BackColor = ColorSchema.ControlBackColor;
            m_listViewBrands.ForeColor = ColorSchema.FontColor;
		}

        /// <summary>
        /// OnLoad.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The brand list is filled on load rather than in the constructor, so a Database value
            // set after construction is still used for pre-selection.
            base.OnLoad(e);

            FillDatabaseList();
        }

        private void FillColumnList()
        {
            // Cleared first so that calling this again does not list columns twice.
            m_checkedListBoxColumns.Items.Clear();

            // The names come from CsvExporter itself, so the names later passed back to WriteCsv
            // are always ones it listed.
            List<String> columns = CsvExporter.GetColumnNames();
            for (int i = 0; i < columns.Count; i++)
            {
                // Every column starts checked except "Count of polygons", which is listed but left
                // unchecked, so the user must opt in to export it.
                bool enabled = true;
                //hack to not include it into export by default
                if (columns[i] == "Count of polygons")
                {
                    enabled = false;
                }

                m_checkedListBoxColumns.Items.Add(columns[i], enabled);
            }
        }

        /// <summary>
        /// Fill databaqses into the list.
        /// </summary>
        private void FillDatabaseList()
        {
            // Items and columns are both cleared, so each call rebuilds the list from scratch.
            m_listViewBrands.Items.Clear();
            m_listViewBrands.Columns.Clear();
            m_listViewBrands.Columns.Add(DrametroResourceStrings.NAME, -2, HorizontalAlignment.Left);
            m_listViewBrands.Columns.Add(DrametroResourceStrings.UPDATED, -2, HorizontalAlignment.Left);
            m_listViewBrands.Columns.Add(DrametroResourceStrings.VERSION, -2, HorizontalAlignment.Left);
            m_listViewBrands.Columns.Add(DrametroResourceStrings.MANUFACTURER_ID, -2, HorizontalAlignment.Left);
            // Checkboxes, not selection, decide which brands the OK handler exports.
            m_listViewBrands.CheckBoxes = true;

            string[] manufacturesHiden = SanitaryDatabaseManager.GetIDsHidenManufactures().ToArray();

            // Every database returned here is listed; Database only controls which row starts
            // checked.
            List<ISanitaryDatabase> databases = SanitaryDataAccess.Instance.GetDatabases(false);

            ListViewItem selectedItem = null;

            // BeginUpdate holds off repainting until EndUpdate, so adding many rows does not
            // redraw the list once per row.
            m_listViewBrands.BeginUpdate();
			foreach (ISanitaryDatabase db in databases)
			{
                // Defaults to the empty image at index 0.
                int iconIndex = 0;
                
                // Compares ticks against now minus six months: a database updated four months ago
                // gets icon 1, one updated eight months ago keeps icon 0.
                if (db.Updated.Ticks >= DateTime.Now.AddMonths(-6).Ticks)
                {
                    iconIndex = 1;
                }
               
                // The row text is the brand name, which the OK handler later puts into the output
                // file name.
                ListViewItem item = new ListViewItem(db.BrandName, iconIndex);
                // Every row whose BrandID matches Database is checked; if several match, the last
                // one becomes the row selected at the end.
                if (db != null && this.Database != null && db.BrandID == this.Database.BrandID)
                {
                    item.Checked = true;
                    selectedItem = item;
                }                
                
                m_listViewBrands.Items.Add(item);
                // Sub-items are added in header order, so the brand ID always sits at sub-item
                // index 3, where the OK handler reads it.
                item.SubItems.Add(db.Updated.ToShortDateString());
                item.SubItems.Add(db.Version);
                item.SubItems.Add(db.BrandID);
			}
			m_listViewBrands.EndUpdate();

            // Width -1 sizes each column to its widest item now that the rows exist.
            m_listViewBrands.Columns[0].Width = -1;
            m_listViewBrands.Columns[1].Width = -1;
            m_listViewBrands.Columns[2].Width = -1;
            m_listViewBrands.Columns[3].Width = -1;

            // A new sort manager is created after the rows are added, so it works on the full
            // list.
            InitializeSortManager(m_listViewBrands);

            SortManager.SortEnabled = true;

            // Nothing is selected or scrolled when Database is null or matches no row.
            if (selectedItem != null)
            {
                // Focusing the list first makes the selection highlight visible, and EnsureVisible
                // scrolls the matched row into view.
                m_listViewBrands.Select();
                selectedItem.Selected = true;
                selectedItem.EnsureVisible();
            }
        }

        /// <summary>
        /// Initializes sort manager.
        /// </summary>
        /// <param name="lv"></param>
        private void InitializeSortManager(ListView lv)
        {
            // One sort type per column by position: the Updated column sorts as dates and the
            // others as text, starting on the first column in ascending order.
            SortManager = new ListViewSortManager(lv,
                new Type[] { 
				typeof(ListViewTextSort),
				typeof(ListViewDateSort),
				typeof(ListViewTextSort),
					typeof(ListViewTextSort),
					typeof(ListViewTextSort) },
                0, SortOrder.Ascending);
        }

        /// <summary>
        /// Private wrapper over m_sanitaryObjectSortManager; FillDatabaseList sets it and then
        /// enables sorting through it.
        /// </summary>
        private ListViewSortManager SortManager
        {
            get
            {
                return m_sanitaryObjectSortManager;
            }

            set
            {
                m_sanitaryObjectSortManager = value;
            }
        }        

        /// <summary>
		/// Handles 'OK' button clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnButtonOK_Click(object sender, System.EventArgs e)
		{
            // With no brand checked the handler returns at once, without opening the save dialog
            // or writing anything.
            ListView.CheckedListViewItemCollection checkedItems = m_listViewBrands.CheckedItems;
            if (checkedItems.Count == 0)
            {
                return;
            }

            // The chosen name serves only as a pattern: no file is written under it, and each
            // brand's file is derived from its folder and base name.
            SaveFileDialog dialog = new SaveFileDialog();
            // "." starts the dialog in the process's current working directory.
            dialog.InitialDirectory = ".";
            dialog.Filter = "Files csv (*.csv)|*.csv|All files (*.*)|*.*";
            dialog.FileName = "Details";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The dialog is disabled for the whole export so the user cannot start a
                    // second export or change the selection meanwhile; the outer finally enables
                    // it again.
                    this.Enabled = false;

                    // The column selection is read once, so every brand in this run is exported
                    // with the same columns.
                    List<string> selectedColumns = GetSelectedColumns();

                    for (int i = 0; i < checkedItems.Count; i++)
                    {
                        ListViewItem lvItem = checkedItems[i];
                        string fileDir = Path.GetDirectoryName(dialog.FileName);
                        string fileNameMask = Path.GetFileNameWithoutExtension(dialog.FileName);
                        // The brand name is appended to the chosen base name: choosing
                        // C:\Exports\Details.csv for brand BrandA gives
                        // C:\Exports\Details_BrandA.csv, and the extension is always .csv whatever
                        // filter was used.
                        string fileName = String.Format("{0}\\{1}_{2}.csv", fileDir, fileNameMask, lvItem.Text);

                        // An existing file is not overwritten; FileNameGenerator supplies another
                        // name to write instead.
                        if (File.Exists(fileName))
                        {
                            fileName = FileNameGenerator.GenerateNextFileName(fileName);
                        }

                        // The brand ID comes from the fourth column filled by FillDatabaseList;
                        // sorting reorders rows but not their sub-items, so the index still holds.
                        string brandId = lvItem.SubItems[3]?.Text;

                        // A row with an empty brand ID is skipped silently: no file is written and
                        // no progress is shown for it.
                        if (!String.IsNullOrEmpty(brandId)) 
                        {
                            // The database is looked up again by ID through
                            // SanitaryDatabaseManager instead of being taken from the row, since
                            // the row holds only display text.
                            ISanitaryDatabase db = SanitaryDatabaseManager.Instance.GetDatabase(brandId);
                            List<ISanitary> sanitaryForExport = SanitaryDataAccess.Instance.GetSanitaryObjects(db);
                        
                            // The progress bar is reset for every brand, so each file's progress
                            // runs from 0 again.
                            _m_waitingFormDlgWaitingExport.SetProgress(0);
                            // Shows which brand is being written and its position in the run; the
                            // second of three checked brands reads "(2 from 3)".
                            _m_waitingFormDlgWaitingExport.SetInformative(String.Format("Export brand: {0} ({1} from {2})", brandId, i + 1, checkedItems.Count));
                            // Shown with this dialog as owner, so the progress window stays in
                            // front of it.
                            _m_waitingFormDlgWaitingExport.Show(this);

                            // The handler is attached only around WriteCsv and removed right
                            // after, so the static PercentDone event is not left holding this form
                            // once the export is done. The removal runs in a finally block, so it
                            // also happens when WriteCsv throws.
                            CsvExporter.PercentDone += new CsvExporter.PercentDoneHandler(this.OnPrecentDone);
                            try
                            {
                                // Writes this brand's objects using only the checked column names;
                                // progress arrives through OnPrecentDone while it runs.
                                CsvExporter.WriteCsv(fileName, sanitaryForExport, selectedColumns);
                            }
                            finally
                            {
                                CsvExporter.PercentDone -= new CsvExporter.PercentDoneHandler(this.OnPrecentDone);
                            }

                            // Hidden after each brand and shown again for the next one.
                            _m_waitingFormDlgWaitingExport.Hide();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, from lookup, loading or writing, ends the whole loop: later
                    // brands are not exported, and files already written stay on disk.
                    ErrorManager.Report("SaniObjectDetailsExporterForm::OnButtonOk_Click", 
                          "Failed to export data to the CVS file.", ex, "", true);
                    // Besides the report above, the user sees a message box naming the failure.
                    PritezaMessageBox.Show(DrametroResourceStrings.FAILED_EXPORT_DATA);
                }
                finally
                {
                    // Runs on success and on failure, so the progress window is never left open
                    // and the dialog always becomes usable again.
                    _m_waitingFormDlgWaitingExport.Hide();
                    this.Enabled = true;                    
                }
            }           
		}

        /// <summary>
        /// Handler for CsvExporter.PercentDone; it is attached only around WriteCsv, so it updates
        /// the progress window only while a file is being written.
        /// </summary>
        private void OnPrecentDone(int percent)
        {
            _m_waitingFormDlgWaitingExport.SetProgress(percent);
        }

        /// <summary>
        /// Returns the checked column names in the order they appear in the list, which is the
        /// order CsvExporter.GetColumnNames gave them.
        /// </summary>
        private List<String> GetSelectedColumns()
        {
            List<string> columns = new List<string>();
            foreach (var item in m_checkedListBoxColumns.CheckedItems)
            {
                string str = item as string;
                // Entries that are not strings, or are empty, are dropped; if nothing is checked
                // the result is an empty list, and it is passed on unchanged.
                if (!String.IsNullOrEmpty(str))
                {
                    columns.Add(str);
                }
            }

            return columns;
        }

        /// <summary>
        /// Checks every brand row; BeginUpdate and EndUpdate hold off repainting until all rows are
        /// changed.
        /// </summary>
        private void OnButtonCheckAll_Click(object sender, EventArgs e)
        {
            m_listViewBrands.BeginUpdate();
            
            foreach(ListViewItem item in m_listViewBrands.Items )
            {
                item.Checked = true;
            }
            
            m_listViewBrands.EndUpdate();
        }

        /// <summary>
        /// Unchecks every brand row, also batched between BeginUpdate and EndUpdate.
        /// </summary>
        private void OnButtonUncheckAll_Click(object sender, EventArgs e)
        {
            m_listViewBrands.BeginUpdate();

            foreach (ListViewItem item in m_listViewBrands.Items)
            {
                item.Checked = false;
            }

            m_listViewBrands.EndUpdate();
        }  

		/// <summary>
		///  Releases the resources used by the Form.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only when disposing is true; when it is false, only
			// the base class runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// A new delegate with the same target and method equals the one added in InitForm,
				// so this removes that subscription and the skin manager no longer refers to this
				// form.
				Get.SkinManager.SkinThemeChanged -= new System.EventHandler(SkinManager_SkinThemeChanged);
			}
			base.Dispose( disposing );
		}		

		#region DESIGNER GENERATED CODE ***************************************************

		/// <summary>
		/// Required method for Designer support - 
		/// do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponents()
		{            
            // Creates every control before any layout is done; SuspendLayout below holds layout
            // until all properties are set.
            this.components = new System.ComponentModel.Container();
            this.m_panelBottom = new AdvancedPanel();
            this.m_buttonCancel = new AdvancedButton();
            this.m_buttonOk = new AdvancedButton();
            this.m_listViewBrands = new System.Windows.Forms.ListView();
            // Created with the components container, so Dispose releases it with the container.
            this.separatedGroupBox2 = new SeparatedGroupBox(this.components);
            this.m_checkedListBoxColumns = new AdvancedCheckedListBox();
            this.advancedPanel1 = new AdvancedPanel();
            this.m_buttonUncheckAll = new AdvancedButton();
            this.m_buttonCheckAll = new AdvancedButton();
            this.m_panelBottom.SuspendLayout();
            this.separatedGroupBox2.SuspendLayout();
            this.advancedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelBottom
            // 
            this.m_panelBottom.Advanced3DBorder = false;
            this.m_panelBottom.BackColorGradient = System.Drawing.Color.White;
            this.m_panelBottom.BottomBorder = false;
            this.m_panelBottom.Controls.Add(this.m_buttonCancel);
            this.m_panelBottom.Controls.Add(this.m_buttonOk);
            this.m_panelBottom.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            // Docked along the bottom edge, so the OK and Cancel buttons stay under the rest of
            // the dialog whatever its size.
            this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_panelBottom.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelBottom.IgnoreSkin = false;
            this.m_panelBottom.IsCurrent = false;
            this.m_panelBottom.Location = new System.Drawing.Point(0, 400);
            this.m_panelBottom.Name = "m_panelBottom";
            this.m_panelBottom.NeedPaintDeepness = false;
            this.m_panelBottom.Size = new System.Drawing.Size(582, 84);
            this.m_panelBottom.TabIndex = 0;
            this.m_panelBottom.TopBorder = false;
            this.m_panelBottom.UseGradient = false;
            // m_buttonCancel
            // 
            this.m_buttonCancel.ActiveTextColor = false;
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.AutoScaleIcon = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCancel.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonCancel.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Description = "";
            // Carries DialogResult.Cancel, which the form reports when this button ends the
            // dialog.
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            // Both buttons dock right; OK is added to the panel after Cancel, so it is docked
            // first and ends up rightmost, at x 510 beside Cancel at x 438, each 72 pixels wide.
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.IconMouseDown = null;
            this.m_buttonCancel.IconMouseOver = null;
            this.m_buttonCancel.Id = null;
            this.m_buttonCancel.IgnoreSkin = false;
            this.m_buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonCancel.Location = new System.Drawing.Point(438, 0);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(72, 84);
            this.m_buttonCancel.Style = ButtonStyles.UseTallButton;
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextAntiAlias = false;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.UseOverline = false;
            this.m_buttonCancel.UseRightLine = false;
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.ActiveTextColor = false;
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.AutoScaleIcon = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonOk.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonOk.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Description = "";
            // Carries DialogResult.OK; the export itself is done by the Click handler attached
            // below.
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.IconMouseDown = null;
            this.m_buttonOk.IconMouseOver = null;
            this.m_buttonOk.Id = null;
            this.m_buttonOk.IgnoreSkin = false;
            this.m_buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_buttonOk.Location = new System.Drawing.Point(510, 0);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(72, 84);
            this.m_buttonOk.Style = ButtonStyles.UseTallButton;
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextAntiAlias = false;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.UseOverline = false;
            this.m_buttonOk.UseRightLine = false;
            this.m_buttonOk.UseVisualStyleBackColor = true;
            // Connects the OK button to the export handler.
            this.m_buttonOk.Click += new System.EventHandler(this.OnButtonOK_Click);
            // 
            // m_listViewBrands
            // 
            this.m_listViewBrands.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Docked to the top of its panel at 385 pixels high, leaving room underneath for the
            // two 26-pixel select buttons at y 387.
            this.m_listViewBrands.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_listViewBrands.Location = new System.Drawing.Point(0, 0);
            this.m_listViewBrands.Name = "m_listViewBrands";
            this.m_listViewBrands.Size = new System.Drawing.Size(424, 385);
            this.m_listViewBrands.TabIndex = 1;            
            this.m_listViewBrands.UseCompatibleStateImageBehavior = false;
            // 
            // separatedGroupBox2
            // 
            this.separatedGroupBox2.BackColor = Color.FromArgb(250, 250, 250);
            this.separatedGroupBox2.BoldHeader = true;
            this.separatedGroupBox2.BottomBorderImage = null;
            this.separatedGroupBox2.BottomBorderType = SeparatedGroupBoxBorderTypes.None;
            this.separatedGroupBox2.Controls.Add(this.m_checkedListBoxColumns);
            // Docked right at 156 pixels wide, so its x of 426 is the bottom panel's 582 width
            // minus 156.
            this.separatedGroupBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatedGroupBox2.DrawLeftLine = false;
            this.separatedGroupBox2.Location = new System.Drawing.Point(426, 0);
            this.separatedGroupBox2.Name = "separatedGroupBox2";
            this.separatedGroupBox2.Size = new System.Drawing.Size(156, 400);
            this.separatedGroupBox2.TabIndex = 4;
            this.separatedGroupBox2.TabStop = false;
            this.separatedGroupBox2.Text = "Columns";
            this.separatedGroupBox2.TextLocationX = 32;
            this.separatedGroupBox2.TextLocationY = 20;
            this.separatedGroupBox2.TopBorderImage = null;
            this.separatedGroupBox2.TopBorderType = SeparatedGroupBoxBorderTypes.None;
            // 
            // m_checkedListBoxColumns
            // 
            this.m_checkedListBoxColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;           
            // One click toggles an entry's check mark, with no separate select-then-check step.
            this.m_checkedListBoxColumns.CheckOnClick = true;
            this.m_checkedListBoxColumns.FormattingEnabled = true;
            this.m_checkedListBoxColumns.Location = new System.Drawing.Point(14, 38);
            this.m_checkedListBoxColumns.Name = "m_checkedListBoxColumns";
            this.m_checkedListBoxColumns.Size = new System.Drawing.Size(142, 352);
            this.m_checkedListBoxColumns.TabIndex = 0;
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Advanced3DBorder = false;
            this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.advancedPanel1.BottomBorder = false;
            this.advancedPanel1.Controls.Add(this.m_buttonUncheckAll);
            this.advancedPanel1.Controls.Add(this.m_buttonCheckAll);
            // The list view is added last, so it is docked first and takes the top strip; the two
            // buttons docked left then share the space below it.
            this.advancedPanel1.Controls.Add(this.m_listViewBrands);
            this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel1.IgnoreSkin = false;
            this.advancedPanel1.IsCurrent = false;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 0);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.NeedPaintDeepness = false;
            this.advancedPanel1.Size = new System.Drawing.Size(426, 415);
            this.advancedPanel1.TabIndex = 5;
            this.advancedPanel1.TopBorder = false;            
            this.advancedPanel1.UseGradient = false;
            // m_buttonUncheckAll
            // 
            this.m_buttonUncheckAll.ActiveTextColor = false;
            this.m_buttonUncheckAll.AdvancedMode = false;
            this.m_buttonUncheckAll.AutoCheck = false;
            this.m_buttonUncheckAll.AutoScaleIcon = false;
            this.m_buttonUncheckAll.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonUncheckAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonUncheckAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonUncheckAll.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonUncheckAll.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonUncheckAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonUncheckAll.Checked = false;
            this.m_buttonUncheckAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonUncheckAll.DisabledIcon = null;
            this.m_buttonUncheckAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonUncheckAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonUncheckAll.Icon = null;
            this.m_buttonUncheckAll.IconMouseDown = null;
            this.m_buttonUncheckAll.IconMouseOver = null;
            this.m_buttonUncheckAll.Id = null;
            this.m_buttonUncheckAll.IgnoreSkin = false;
            // Starts at x 74, just right of the 74-pixel Select All button, because Select All is
            // added after it and so is docked first on the left.
            this.m_buttonUncheckAll.Location = new System.Drawing.Point(74, 387);
            this.m_buttonUncheckAll.Name = "m_buttonUncheckAll";
            this.m_buttonUncheckAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonUncheckAll.ShowDialogIndicator = false;
            this.m_buttonUncheckAll.ShowSettingsIndicator = false;
            this.m_buttonUncheckAll.Size = new System.Drawing.Size(74, 26);
            this.m_buttonUncheckAll.Style = ButtonStyles.UseTallButton;
            this.m_buttonUncheckAll.TabIndex = 3;
            this.m_buttonUncheckAll.Text = "Unselect All";
            this.m_buttonUncheckAll.TextAntiAlias = false;
            this.m_buttonUncheckAll.TextOffset = 0;
            this.m_buttonUncheckAll.UseOverline = false;
            this.m_buttonUncheckAll.UseRightLine = false;
            this.m_buttonUncheckAll.UseVisualStyleBackColor = true;
            // Connects the Unselect All button to the handler that unchecks every brand row.
            this.m_buttonUncheckAll.Click += new System.EventHandler(this.OnButtonUncheckAll_Click);
            // 
            // m_buttonCheckAll
            // 
            this.m_buttonCheckAll.ActiveTextColor = false;
            this.m_buttonCheckAll.AdvancedMode = false;
            this.m_buttonCheckAll.AutoCheck = false;
            this.m_buttonCheckAll.AutoScaleIcon = false;
            this.m_buttonCheckAll.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonCheckAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCheckAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCheckAll.BorderStyleLeft = BorderStyles.Normal;
            this.m_buttonCheckAll.BorderStyleRight = BorderStyles.Normal;
            this.m_buttonCheckAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCheckAll.Checked = false;
            this.m_buttonCheckAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCheckAll.DisabledIcon = null;
            this.m_buttonCheckAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCheckAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCheckAll.Icon = null;
            this.m_buttonCheckAll.IconMouseDown = null;
            this.m_buttonCheckAll.IconMouseOver = null;
            this.m_buttonCheckAll.Id = null;
            this.m_buttonCheckAll.IgnoreSkin = false;
            this.m_buttonCheckAll.Location = new System.Drawing.Point(0, 387);
            this.m_buttonCheckAll.Name = "m_buttonCheckAll";
            this.m_buttonCheckAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCheckAll.ShowDialogIndicator = false;
            this.m_buttonCheckAll.ShowSettingsIndicator = false;
            this.m_buttonCheckAll.Size = new System.Drawing.Size(74, 26);
            this.m_buttonCheckAll.Style = ButtonStyles.UseTallButton;
            this.m_buttonCheckAll.TabIndex = 2;
            this.m_buttonCheckAll.Text = "Select All";
            this.m_buttonCheckAll.TextAntiAlias = false;
            this.m_buttonCheckAll.TextOffset = 0;
            this.m_buttonCheckAll.UseOverline = false;
            this.m_buttonCheckAll.UseRightLine = false;
            this.m_buttonCheckAll.UseVisualStyleBackColor = true;
            // Connects the Select All button to the handler that checks every brand row.
            this.m_buttonCheckAll.Click += new System.EventHandler(this.OnButtonCheckAll_Click);
            // 
            // SaniObjectDetailsExporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 500);
            // The fill panel is added first so it is docked last, taking whatever space the bottom
            // panel and the right-hand column box leave.
            this.Controls.Add(this.advancedPanel1);
            this.Controls.Add(this.separatedGroupBox2);
            this.Controls.Add(this.m_panelBottom);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "SaniObjectDetailsExporterForm";
            this.Text = "Export Sanitary Object Details";
            // Layout is resumed without forcing an immediate pass; it runs when the form is next
            // laid out.
            this.m_panelBottom.ResumeLayout(false);
            this.separatedGroupBox2.ResumeLayout(false);
            this.advancedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}		
		#endregion
	}
}
