/*
 * Lists the logged user-interaction messages from one log file at a time in a read-only grid, with
 * previous and next buttons that step through the files in order of creation time. Each time the
 * form becomes visible it reloads the file list, selects the newest file and calls FillGridData,
 * which reads that file through UserInteractionFileWriter.ReadMessages. m_allfiles and m_indexFile
 * are the shared state: the navigation handlers change the index and then refill the grid. Skin
 * colours are applied in the constructor and again on every theme-change event, and that handler
 * is detached in Dispose.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Document;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework;

#endregion

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// Shows the logged user interaction messages, one log file at a time.
    /// </summary>
    public class AnalyzerForm : PritezaDialog
    {
        /// <summary>
        /// Log files sorted from oldest to newest by creation time when the form is shown. It stays
        /// null before the first show, or when GetFileInfos returns null.
        /// </summary>
        private System.IO.FileInfo[] m_allfiles;
        /// <summary>
        /// Position in m_allfiles of the file on screen. It is set to the newest file on show and
        /// kept in range by the navigation handlers. With an empty file array it becomes -1.
        /// </summary>
        private int m_indexFile;

        private AdvancedPanel     m_bottomPanel;
        private AdvancedButton    m_cancelButton;
        private AdvancedButton    m_applyButton;
        private DataGridView      m_dataGrid;
        private AdvancedPanel     m_topPanel;
        private AdvancedLabel     m_textBox;
        private AdvancedButton    m_buttonPrevLog;
        private AdvancedButton    m_buttonNextLog;
        
        public AnalyzerForm()
        {
            InitializeComponent();

            // At the standard 96 DPI the designer's 10-pixel row-header width is kept; at any
            // other DPI it is rescaled through CompensateDpi.
            if (DeviceDpi != 96)
            {
                m_dataGrid.RowHeadersWidth = DpiCompensateHelper.CompensateDpi(10);
            }

            ApplySkinForDataGridView();

            // Hover highlight: moving over a cell tints its whole row, and leaving the cell
            // restores the panel colour.
            m_dataGrid.CellMouseMove  += M_dataGrid_CellMouseMove;
            m_dataGrid.CellMouseLeave += M_dataGrid_CellMouseLeave;
            // The skin manager's event is reached through a static member, so its delegate holds
            // this form until Dispose unsubscribes it.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += M_skinManager_SkinThemeChanged;
        }

        private void M_skinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            ApplySkinForDataGridView();
        }

        /// <summary>
        /// Called from the constructor and on every theme change, so each colour is read from
        /// ColorSchema at call time rather than cached.
        /// </summary>
        public void ApplySkinForDataGridView()
        {
            m_buttonPrevLog.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_le.ico", 16);
            m_buttonNextLog.Icon = Priteza.Framework.Get.SkinManager.GetIconById("Main\\arrow_ri.ico", 16);


            m_buttonPrevLog.BackColor  = ColorSchema.ButtonBackColor;
            m_buttonPrevLog.Style      = ButtonStyles.Flat;

            m_buttonNextLog.BackColor  = ColorSchema.ButtonBackColor;
            m_buttonNextLog.Style      = ButtonStyles.Flat;

            m_applyButton.Icon           = Priteza.Framework.Get.SkinManager.GetOkIcon();
            m_cancelButton.Icon          = Priteza.Framework.Get.SkinManager.GetCancelIcon();
            m_dataGrid.RowsDefaultCellStyle.SelectionBackColor = ColorSchema.ActiveControlColor;
            // While header visual styles are on, the header cell colours set below would not be
            // used.
            m_dataGrid.EnableHeadersVisualStyles               = false;

            // If the application is using visual styles, the colors specified for the BackColor or ForeColor properties of a row's DataGridViewCellStyle will not be used.

            Color colorControls = ColorSchema.PanelBackgroundColor;

            ApplySkinForDataGridViewCellStyle(m_dataGrid.DefaultCellStyle, colorControls);
            ApplySkinForDataGridViewCellStyle(m_dataGrid.RowHeadersDefaultCellStyle, colorControls);
            ApplySkinForDataGridViewCellStyle(m_dataGrid.RowsDefaultCellStyle, colorControls);

            m_dataGrid.BackgroundColor = colorControls;

            // Only columns that already exist are restyled. On the first call the grid has no
            // columns yet, so AddColumnHeader sets the same header colours when it builds them.
            for (int i = 0; i < m_dataGrid.ColumnCount; i++)
            {
                m_dataGrid.Columns[i].HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
                m_dataGrid.Columns[i].HeaderCell.Style.ForeColor = ColorSchema.FontColor;
            }
            
            DataGridViewHeaderCell topLeftCell = m_dataGrid.TopLeftHeaderCell;

            if (topLeftCell != null)
            {
                topLeftCell.Style.BackColor = ColorSchema.TabButtonBackColor;
                topLeftCell.Style.ForeColor = ColorSchema.FontColor;
            }
        }

        private void M_dataGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A negative index means the pointer is over the column header row or the row-header
            // column, which have no data row to tint.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // A factor of 0.9 gives a much lighter tint of the active colour, so row text stays
            // readable.
            Color hightlightColor                              = ControlPaint.Light(ColorSchema.ActiveControlColor, 0.9f);
            m_dataGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = hightlightColor;
        }

        private void M_dataGrid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // The row goes back to the panel colour, which matches the default cell background set
            // in ApplySkinForDataGridView.
            m_dataGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = ColorSchema.PanelBackgroundColor;
        }

        /// <summary>
        /// Despite the parameter name, this is applied to the default, row-header and rows cell
        /// styles alike.
        /// </summary>
        private void ApplySkinForDataGridViewCellStyle(DataGridViewCellStyle columnHeadersDefaultCellStyle, Color colorControls)
        {
            columnHeadersDefaultCellStyle.ForeColor          = ColorSchema.FontColor;
            columnHeadersDefaultCellStyle.BackColor          = colorControls;
            columnHeadersDefaultCellStyle.SelectionBackColor = ColorSchema.ActiveControlColor;
            columnHeadersDefaultCellStyle.SelectionForeColor = ColorSchema.FontColor;
        }

        private void FillGridData()
        {
            // Columns are built once, on the first fill. Later fills only replace the rows.
            if (m_dataGrid.Columns.Count == 0)
            {
                AddColumnHeader();
            }

            m_dataGrid.Rows.Clear();

            // With no file list the grid stays empty after the clear above.
            if (m_allfiles == null)
            {
                return;
            }

            string filePath = "";

            // An index out of range, such as -1 for an empty array, leaves filePath as "" and
            // keeps the old date label, but ReadMessages is still called.
            if (m_indexFile >= 0 && m_allfiles.Length > m_indexFile)
            {
                filePath           = m_allfiles[m_indexFile].FullName;
                m_textBox.Text = m_allfiles[m_indexFile].CreationTime.ToShortDateString();
            }

            var messages = UserInteractionFileWriter.ReadMessages(filePath);

            foreach (UserInteractionFileWriter.AnaliticItem item in messages)
            {
                // The order of these values must match the column order created in
                // AddColumnHeader.
                m_dataGrid.Rows.Add(new object[]{item.DateTime, item.EventType, item.FunctionalityID, item.Description, item.DatabaseObjectGlobalIDKey, item.ErrorItemKey});
                // The full item is kept on the row's Tag, so the row carries more than the
                // displayed text.
                m_dataGrid.Rows[m_dataGrid.RowCount - 1].Tag = item;
            }
        }
 
        /// <summary>
        /// Builds six text columns, each sortable by clicking its header. The first five have a
        /// fixed width of 125 scaled pixels, and the last one fills the remaining width.
        /// </summary>
        private void AddColumnHeader()
        {
            m_dataGrid.Columns.Clear();

            DataGridViewColumn dgcDate = new DataGridViewColumn()
                                              {
                                                  HeaderText   = "Date",
                                                  Name         = "Date",
                                                  SortMode     = DataGridViewColumnSortMode.Automatic,
                                                  CellTemplate = new DataGridViewTextBoxCell()
                                              };

            dgcDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            dgcDate.Width = DpiCompensateHelper.CompensateDpi(125);
                
            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            m_dataGrid.Columns.Add(dgcDate);

            dgcDate = new DataGridViewColumn()
            {
                HeaderText   = "Event Type",
                Name         = "Event_Type",
                SortMode     = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            dgcDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgcDate.Width        = DpiCompensateHelper.CompensateDpi(125);

            m_dataGrid.Columns.Add(dgcDate);

            dgcDate = new DataGridViewColumn()
            {
                HeaderText   = "FunctionalityID",
                Name         = "FunctionalityID",
                SortMode     = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            dgcDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgcDate.Width        = DpiCompensateHelper.CompensateDpi(125);

            m_dataGrid.Columns.Add(dgcDate);

            dgcDate = new DataGridViewColumn()
            {
                HeaderText   = "Description",
                Name         = "Description",
                SortMode     = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            dgcDate.AutoSizeMode               = DataGridViewAutoSizeColumnMode.None;
            dgcDate.Width = DpiCompensateHelper.CompensateDpi(125);

            m_dataGrid.Columns.Add(dgcDate);

            dgcDate = new DataGridViewColumn()
            {
                HeaderText   = "DatabaseObject Key",
                Name         = "DatabaseObjectGlobalIDKey",
                SortMode     = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            dgcDate.AutoSizeMode               = DataGridViewAutoSizeColumnMode.None;
            dgcDate.Width = DpiCompensateHelper.CompensateDpi(125);
            
            m_dataGrid.Columns.Add(dgcDate);

            dgcDate = new DataGridViewColumn()
            {
                HeaderText   = "Error Key",
                Name         = "ErrorItemKey",
                SortMode     = DataGridViewColumnSortMode.Automatic,
                CellTemplate = new DataGridViewTextBoxCell()
            };

            dgcDate.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
            dgcDate.HeaderCell.Style.ForeColor = ColorSchema.FontColor;

            // Fill mode takes whatever width the five fixed columns leave, so no Width is set
            // here.
            dgcDate.AutoSizeMode               = DataGridViewAutoSizeColumnMode.Fill;
            
            m_dataGrid.Columns.Add(dgcDate);
        }

        #region Overrides

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            //If this is shown, avoid recover
            RecoverTimer.BlockRecover = Visible;
            if (Visible)
            {
                m_allfiles = UserInteractionFileWriter.GetFileInfos();
                if (m_allfiles != null)
                {
                    // The ascending sort puts the newest file last. For example, files created
                    // Mon, Tue and Wed give the array [Mon, Tue, Wed], and index 2 shows Wed.
                    Array.Sort(m_allfiles, delegate(System.IO.FileInfo a, System.IO.FileInfo b) { return a.CreationTime.CompareTo(b.CreationTime); });

                    // Starts on the newest file. For an empty array this gives -1, and
                    // FillGridData then shows no rows.
                    m_indexFile = m_allfiles.Length - 1;
                }

                FillGridData();
            }
        }

        private void NextLogClick(object sender, EventArgs e)
        {
            // Moves one file newer. If the index would run past the end it is clamped to the last
            // index, so clicking on the newest file reloads that same file.
            m_indexFile++;

            // When m_allfiles is null the index only increments, and FillGridData returns before
            // using it.
            if (m_allfiles != null && m_indexFile >= m_allfiles.Length)
            {
                m_indexFile = m_allfiles.Length - 1;
            }

            FillGridData();
        }

        private void PreviousLogClick(object sender, EventArgs e)
        {
            // The index never drops below zero, so clicking on the oldest file reloads it
            // unchanged.
            if (m_indexFile > 0)
            {
                m_indexFile--;
            }

            FillGridData();
        }

        #endregion

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            // The theme-change handler and the designer components are released here.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged -= M_skinManager_SkinThemeChanged;
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if( disposing && m_components != null )
            {
                m_components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Designer Components

        /// <summary>
        /// Designer container for components. No component is added to it in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer m_components      = null;

        /// <summary>
        /// Creates and lays out the controls with layout suspended. The grid is added first, so it
        /// docks last and fills the space between the top panel and the bottom panel. The cancel
        /// button closes the dialog through DialogResult.Cancel, and the arrow buttons are wired to
        /// the navigation handlers.
        /// </summary>
        private void InitializeComponent()
        {
            m_bottomPanel   = new AdvancedPanel();
            m_cancelButton  = new AdvancedButton();
            m_applyButton   = new AdvancedButton();
            m_dataGrid      = new DataGridView();
            m_topPanel      = new AdvancedPanel();
            m_textBox       = new AdvancedLabel();
            m_buttonPrevLog = new AdvancedButton();
            m_buttonNextLog = new AdvancedButton();
            m_bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_dataGrid).BeginInit();
            SuspendLayout();
            
            //
            // m_bottomPanel
            //
            m_bottomPanel.Advanced3DBorder        = false;
            m_bottomPanel.BackColorGradient       = Color.White;
            m_bottomPanel.BottomBorder            = false;
            m_bottomPanel.Controls.Add(m_cancelButton);
            m_bottomPanel.Controls.Add(m_applyButton);
            m_bottomPanel.DarkShadeColor          = Color.FromArgb(168, 155, 140);
            m_bottomPanel.Dock                    = DockStyle.Bottom;
            m_bottomPanel.ForeColorGradient       = Color.FromArgb(233, 229, 224);
            m_bottomPanel.IgnoreSkin              = false;
            m_bottomPanel.IsCurrent               = false;
            m_bottomPanel.Location                = new Point(0, 457);
            m_bottomPanel.Name                    = "m_bottomPanel";
            m_bottomPanel.NeedPaintDeepness       = false;
            m_bottomPanel.Size                    = new Size(767, 84);
            m_bottomPanel.TabIndex                = 0;
            m_bottomPanel.TopBorder               = false;
            m_bottomPanel.UseGradient             = false;
            //
            // m_cancelButton
            //
            m_cancelButton.ActiveTextColor     = false;
            m_cancelButton.AdvancedMode        = false;
            m_cancelButton.AutoCheck           = false;
            m_cancelButton.AutoScaleIcon       = false;
            m_cancelButton.BackColor           = Color.Transparent;
            m_cancelButton.BackColorGradient   = Color.White;
            m_cancelButton.BackgroundImageLayout = ImageLayout.Stretch;
            m_cancelButton.BorderStyleLeft     = BorderStyles.None;
            m_cancelButton.BorderStyleRight    = BorderStyles.None;
            m_cancelButton.BottomColorGradient = Color.Empty;
            m_cancelButton.Checked             = false;
            m_cancelButton.DarkShadeColor      = Color.FromArgb(168, 155, 140);
            m_cancelButton.Description         = "";
            m_cancelButton.DialogResult        = DialogResult.Cancel;
            m_cancelButton.DisabledIcon        = null;
            m_cancelButton.Dock                = DockStyle.Right;
            m_cancelButton.ForeColorGradient   = Color.FromArgb(235, 235, 235);
            m_cancelButton.Icon                = null;
            m_cancelButton.IconID              = null;
            m_cancelButton.IconMouseDown       = null;
            m_cancelButton.IconMouseOver       = null;
            m_cancelButton.Id                  = null;
            m_cancelButton.IgnoreSkin          = false;
            m_cancelButton.Location            = new Point(619, 0);
            m_cancelButton.Name                = "m_cancelButton";
            m_cancelButton.OneLine             = false;
            m_cancelButton.Orientation         = Orientation.Horizontal;
            m_cancelButton.ShowDialogIndicator = false;
            m_cancelButton.ShowMenuIndicator   = false;
            m_cancelButton.ShowSettingsIndicator = false;
            m_cancelButton.Size                = new Size(74, 84);
            m_cancelButton.Style               = ButtonStyles.Squared;
            m_cancelButton.TabIndex            = 3;
            m_cancelButton.Text                = "Cancel";
            m_cancelButton.TextAlign           = System.Drawing.ContentAlignment.BottomCenter;
            m_cancelButton.TextAntiAlias       = false;
            m_cancelButton.TextLineAlignment   = StringAlignment.Center;
            m_cancelButton.TextOffset          = 0;
            m_cancelButton.UseOverline         = false;
            m_cancelButton.UseRightLine        = false;
            m_cancelButton.UseVisualStyleBackColor = true;
            m_cancelButton.PriteZaControlUniqueID = null;
            //
            // m_applyButton
            //
            m_applyButton.ActiveTextColor      = false;
            m_applyButton.AdvancedMode         = false;
            m_applyButton.AutoCheck            = false;
            m_applyButton.AutoScaleIcon        = false;
            m_applyButton.BackColor            = Color.Transparent;
            m_applyButton.BackColorGradient    = Color.White;
            m_applyButton.BackgroundImageLayout = ImageLayout.Stretch;
            m_applyButton.BorderStyleLeft      = BorderStyles.None;
            m_applyButton.BorderStyleRight     = BorderStyles.None;
            m_applyButton.BottomColorGradient  = Color.Empty;
            m_applyButton.Checked              = false;
            m_applyButton.DarkShadeColor       = Color.FromArgb(168, 155, 140);
            m_applyButton.Description          = "";
            m_applyButton.DisabledIcon         = null;
            m_applyButton.Dock                 = DockStyle.Right;
            m_applyButton.ForeColorGradient    = Color.FromArgb(235, 235, 235);
            m_applyButton.Icon                 = null;
            m_applyButton.IconID               = null;
            m_applyButton.IconMouseDown        = null;
            m_applyButton.IconMouseOver        = null;
            m_applyButton.Id                   = null;
            m_applyButton.IgnoreSkin           = false;
            m_applyButton.Location             = new Point(693, 0);
            m_applyButton.Name                 = "m_applyButton";
            m_applyButton.OneLine              = false;
            m_applyButton.Orientation          = Orientation.Horizontal;
            m_applyButton.ShowDialogIndicator  = false;
            m_applyButton.ShowMenuIndicator    = false;
            m_applyButton.ShowSettingsIndicator = false;
            m_applyButton.Size                 = new Size(74, 84);
            m_applyButton.Style                = ButtonStyles.Squared;
            m_applyButton.TabIndex             = 2;
            m_applyButton.Text                 = "OK";
            m_applyButton.TextAlign            = System.Drawing.ContentAlignment.BottomCenter;
            m_applyButton.TextAntiAlias        = false;
            m_applyButton.TextLineAlignment    = StringAlignment.Center;
            m_applyButton.TextOffset           = 0;
            m_applyButton.UseOverline          = false;
            m_applyButton.UseRightLine         = false;
            m_applyButton.UseVisualStyleBackColor = true;
            m_applyButton.PriteZaControlUniqueID = null;
            //
            // m_dataGrid
            //
            m_dataGrid.AllowUserToAddRows    = false;
            m_dataGrid.AutoSizeColumnsMode   = DataGridViewAutoSizeColumnsMode.AllCells;
            m_dataGrid.AutoSizeRowsMode      = DataGridViewAutoSizeRowsMode.AllCells;
            m_dataGrid.BorderStyle           = BorderStyle.None;
            m_dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGrid.Dock                  = DockStyle.Fill;
            m_dataGrid.Location              = new Point(0, 60);
            m_dataGrid.MultiSelect           = false;
            m_dataGrid.Name                  = "m_dataGrid";
            m_dataGrid.ReadOnly              = true;
            m_dataGrid.RowHeadersWidth       = 10;
            m_dataGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            m_dataGrid.SelectionMode         = DataGridViewSelectionMode.FullRowSelect;
            m_dataGrid.Size                  = new Size(767, 397);
            m_dataGrid.TabIndex              = 7;
            //
            // m_topPanel
            //
            m_topPanel.Advanced3DBorder        = false;
            m_topPanel.BackColorGradient       = Color.White;
            m_topPanel.BottomBorder            = false;
            m_topPanel.Controls.Add(m_textBox);
            m_topPanel.Controls.Add(m_buttonPrevLog);
            m_topPanel.Controls.Add(m_buttonNextLog);
            m_topPanel.DarkShadeColor          = Color.FromArgb(168, 155, 140);
            m_topPanel.Dock                    = DockStyle.Top;
            m_topPanel.ForeColorGradient       = Color.FromArgb(233, 229, 224);
            m_topPanel.IgnoreSkin              = false;
            m_topPanel.IsCurrent               = false;
            m_topPanel.Location                = new Point(0, 0);
            m_topPanel.Name                  = "m_topPanel";
            m_topPanel.NeedPaintDeepness       = false;
            m_topPanel.Size                    = new Size(767, 60);
            m_topPanel.TabIndex                = 8;
            m_topPanel.TopBorder               = false;
            m_topPanel.UseGradient             = false;
            //
            // m_textBox
            //
            m_textBox.AutoEllipsis  = true;
            m_textBox.AutoSize      = false;
            m_textBox.BackColor     = Color.Transparent;
            m_textBox.Location      = new Point(30, 10);
            m_textBox.Name          = "m_textBox";
            m_textBox.Size          = new Size(81, 20);
            m_textBox.TabIndex      = 0;
            m_textBox.TextAlign     = ContentAlignment.MiddleCenter;
            //
            // m_buttonPrevLog
            //
            m_buttonPrevLog.ActiveTextColor    = false;
            m_buttonPrevLog.AdvancedMode       = false;
            m_buttonPrevLog.AutoCheck          = false;
            m_buttonPrevLog.AutoScaleIcon      = false;
            m_buttonPrevLog.BackColor          = Color.FromArgb(233, 229, 224);
            m_buttonPrevLog.BackColorGradient  = Color.White;
            m_buttonPrevLog.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonPrevLog.BorderStyleLeft    = BorderStyles.Tab;
            m_buttonPrevLog.BorderStyleRight   = BorderStyles.Tab;
            m_buttonPrevLog.BottomColorGradient = Color.Empty;
            m_buttonPrevLog.Checked            = false;
            m_buttonPrevLog.DarkShadeColor     = Color.FromArgb(168, 155, 140);
            m_buttonPrevLog.Description        = "Show previous log";
            m_buttonPrevLog.DisabledIcon       = null;
            m_buttonPrevLog.ForeColorGradient  = Color.FromArgb(233, 229, 224);
            m_buttonPrevLog.Icon               = null;
            m_buttonPrevLog.IconMouseDown      = null;
            m_buttonPrevLog.IconMouseOver      = null;
            m_buttonPrevLog.IgnoreSkin         = false;
            m_buttonPrevLog.Location           = new Point(10, 10);
            m_buttonPrevLog.Name               = "m_buttonPrevLog";
            m_buttonPrevLog.Orientation        = Orientation.Horizontal;
            m_buttonPrevLog.ShowDialogIndicator = false;
            m_buttonPrevLog.ShowSettingsIndicator = false;
            m_buttonPrevLog.Size               = new Size(20, 20);
            m_buttonPrevLog.Style              = ButtonStyles.Complex;
            m_buttonPrevLog.TabIndex           = 2;
            m_buttonPrevLog.TextAntiAlias      = false;
            m_buttonPrevLog.TextOffset         = 0;
            m_buttonPrevLog.UseOverline        = false;
            m_buttonPrevLog.UseRightLine       = false;
            m_buttonPrevLog.UseVisualStyleBackColor = false;
            m_buttonPrevLog.Click             += PreviousLogClick;
            //
            // m_buttonNextLog
            //
            m_buttonNextLog.ActiveTextColor    = false;
            m_buttonNextLog.AdvancedMode       = false;
            m_buttonNextLog.AutoCheck          = false;
            m_buttonNextLog.AutoScaleIcon      = false;
            m_buttonNextLog.BackColor          = Color.FromArgb(233, 229, 224);
            m_buttonNextLog.BackColorGradient  = Color.White;
            m_buttonNextLog.BackgroundImageLayout = ImageLayout.Stretch;
            m_buttonNextLog.BorderStyleLeft    = BorderStyles.Tab;
            m_buttonNextLog.BorderStyleRight   = BorderStyles.Tab;
            m_buttonNextLog.BottomColorGradient = Color.Empty;
            m_buttonNextLog.Checked            = false;
            m_buttonNextLog.DarkShadeColor     = Color.FromArgb(168, 155, 140);
            m_buttonNextLog.Description        = "Show next log";
            m_buttonNextLog.DisabledIcon       = null;
            m_buttonNextLog.ForeColorGradient  = Color.FromArgb(233, 229, 224);
            m_buttonNextLog.Icon               = null;
            m_buttonNextLog.IconMouseDown      = null;
            m_buttonNextLog.IconMouseOver      = null;
            m_buttonNextLog.IgnoreSkin         = false;
            m_buttonNextLog.Location           = new Point(111, 10);
            m_buttonNextLog.Name               = "m_buttonNextLog";
            m_buttonNextLog.Orientation        = Orientation.Horizontal;
            m_buttonNextLog.ShowDialogIndicator = false;
            m_buttonNextLog.ShowSettingsIndicator = false;
            m_buttonNextLog.Size               = new Size(20, 20);
            m_buttonNextLog.Style              = ButtonStyles.Complex;
            m_buttonNextLog.TabIndex           = 3;
            m_buttonNextLog.TextAntiAlias      = false;
            m_buttonNextLog.TextOffset         = 0;
            m_buttonNextLog.UseOverline        = false;
            m_buttonNextLog.UseRightLine       = false;
            m_buttonNextLog.UseVisualStyleBackColor = false;
            m_buttonNextLog.Click             += NextLogClick;
            //
            // AnalyzerForm
            //
            AutoScaleDimensions  = new SizeF(6f, 13f);
            AutoScaleMode        = AutoScaleMode.Font;
            ClientSize           = new Size(767, 541);
            Controls.Add(m_dataGrid);
            Controls.Add(m_topPanel);
            Controls.Add(m_bottomPanel);
            Name                 = "AnalyzerForm";
            Text                 = "Analyzer Form";
            m_bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_dataGrid).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
