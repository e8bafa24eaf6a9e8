/*
 * A dialog that lists IFC spaces from a dictionary, filters them by a search string, shows the
 * selected space's outline and size in a 2D top view, and passes import actions to IfcRoomImporter
 * through events. The constructor builds the controls, docks the view into the main panel, fills
 * the list and subscribes the importer's static handlers to the four events. Each selection change
 * stores the row, updates the GlobalId label and raises OnSpaceSelectionChanged. From outside,
 * LoadComboBox replaces the list data, and LoadGeneralPathsToPreview or LoadLinesToPreview redraw
 * the view. The dictionary is the source of truth: every search rebuilds the rows from it and then
 * removes the rows that do not match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IfcRoomImport;
using Priteza.BimImport.Diagnostics;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.CylaRex.Import
{
    public class IfcRoomSelectorForm : PritezaDialog
    {
        private IContainer _components;
        private AdvancedButton _buttonImport;
        private AdvancedButton _buttonCancel;
        private AdvancedButton _buttonShowDiagnostic;
        private AdvancedButton _buttonImportRoomAsObject;
        private AdvancedButton _mButtonImportIFCPreview;
        private AdvancedCheckBox _mCheckBoxImportObjects;
        /// <summary>
        /// Backs IsImportMurals; the designer gives it the name m_checkBoxImportMurals.
        /// </summary>
        private AdvancedCheckBox _checkBox1;
        private ListView _mListViewSpaces;
        private BimObjectView _mTopView;
        private SearchBox _mSpaceSearchTextBox;
        private AdvancedLabel _mGlobalIdLabel;
        private AdvancedLabel _mSpaceHeightLabel;
        private AdvancedLabel _mSpaceWidthLabel;
        private AdvancedLabel _mSpaceLengthLabel;
        /// <summary>
        /// Replaced by a new instance on each diagnostic button click, before
        /// OnShowDiagnosticFormClicked is raised.
        /// </summary>
        public BimLibrary.Diagnostics.DiagnosticForm DiagnosticForm;
        private AdvancedCheckBox _mButtonCloseWindow;
        private Panel _mPanelTop;
        private Panel _mPanelBottom;
        private Panel _mPanelLeft;
        private Splitter _mSplitter;
        private Panel m_panelMain;

        public string PathToFile { get; set; }

        public event EventHandler OnSpaceSelectionChanged;
        public event EventHandler OnOkButtonClicked;
        public event EventHandler OnShowDiagnosticFormClicked;
        public event EventHandler OnImportRoomAsObjectClicked;
        /// <summary>
        /// The key becomes each row's Tag and is what GetSelectedItem returns. Value entries 0 to 2
        /// fill the three columns, and entry 2 is also the sort key, so every array needs at least
        /// three entries or FillListViewOfIfcSpaces throws.
        /// </summary>
        private Dictionary<string, string[]> _mComboBoxItems = new Dictionary<string, string[]>();

        public IfcRoomSelectorForm()
        {
            InitializeComponent();
            // In design mode the view, list columns, skin subscription and importer handlers are
            // left unset.
            if (DesignMode) return;

            // Must run before InitializeLayoutAndEvents, which calls _mTopView.HardInvalidate and
            // would otherwise hit a null view.
            CreateTopView();

            InitializeLayoutAndEvents();

            // The handlers are static members of IfcRoomImporter, so each new form instance
            // subscribes them again.
            OnOkButtonClicked += IfcRoomImporter.OnIfcRoomSelectorForm_OkButtonClicked;
            OnImportRoomAsObjectClicked += IfcRoomImporter.OnIfcRoomSelectorForm_ImportRoomAsObjectClicked;
            OnShowDiagnosticFormClicked += IfcRoomImporter.OnIfcRoomSelectorForm_ButtonShowDiagnosticClicked;
            OnSpaceSelectionChanged += IfcRoomImporter.IfcRoomSelectorForm_OnSpaceSelectionChanged;
        }

        private void CreateTopView()
        {
            _mTopView = new BimObjectView();
            this._mTopView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right));
            this._mTopView.AutoScale = false;
            this._mTopView.AutoScroll = true;
            this._mTopView.BackColor = System.Drawing.Color.White;
            this._mTopView.CenteringView = true;
            this._mTopView.Cursor = System.Windows.Forms.Cursors.Default;
            this._mTopView.EnableDrawGrid = false;
            this._mTopView.GraphicQuality = Framework.UI.Graphics.GraphicQuality.Default;
            this._mTopView.GridColor = System.Drawing.Color.LightGray;
            this._mTopView.GridDensity = 100D;
            this._mTopView.IfcScale = 10D;
            this._mTopView.InnerGraphicsScale = 1D;
            this._mTopView.IsInvertedCoordSystem = true;
            this._mTopView.Location = new System.Drawing.Point(379, 65);
            this._mTopView.MandatoryCapture = false;
            this._mTopView.Name = "m_TopView";
            this._mTopView.RotateViewAngle = 0D;
            this._mTopView.Size = new System.Drawing.Size(534, 375);
            this._mTopView.TabIndex = 10;
            this._mTopView.ToolSnapDistance = ((uint)(20u));
            this._mTopView.WallInfos = null;

            // Fill docking overrides the anchor, location and size set above, so the view takes
            // all of m_panelMain.
            _mTopView.Dock = DockStyle.Fill;

            m_panelMain.Controls.Add(_mTopView);
            _mTopView.BringToFront();
        }

        protected void InitializeLayoutAndEvents()
        {
            InitLayout();

            UpdateButtonIcons();

            _mListViewSpaces.BackColor = ColorSchema.ListViewBackColor;
            _mListViewSpaces.ForeColor = ColorSchema.ForeColor;

            // Column order matches value indices 0, 1 and 2 of each dictionary entry.
            _mListViewSpaces.Columns.Add(FrameworkStrings.NAME);
            _mListViewSpaces.Columns.Add(ImportExportStrings.NAME_LONG);
            _mListViewSpaces.Columns.Add(FrameworkStrings.FLOOR);

            foreach (var column in _mListViewSpaces.Columns.OfType<ColumnHeader>())
            {
                column.Width = DpiCompensateHelper.CompensateDpi(125);
            }

            // At construction the dictionary is still empty, so the list stays empty until
            // LoadComboBox is called.
            FillListViewOfIfcSpaces();

            _mTopView.HardInvalidate();

            Framework.Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode) return;

            _mSpaceSearchTextBox.EmptySearchText = FrameworkStrings.SEARCH;
            // These two buttons appear only in developer mode, and the designer starts them
            // hidden.
            _buttonImportRoomAsObject.Visible = Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            _mButtonImportIFCPreview.Visible = Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
        }

        protected void UpdateButtonIcons()
        {
            _buttonImport.Icon = Framework.Get.SkinManager.GetOkIcon();
            _buttonCancel.Icon = Framework.Get.SkinManager.GetCancelIcon();
        }

        public string GetSelectedItem()
        {
            // Returns the row's Tag, which is the dictionary key, or null when no row is selected.
            return _mListViewSpaces.SelectedItems.Count > 0
                ? _mListViewSpaces.SelectedItems[0].Tag.ToString()
                : null;
        }

        public ListViewItem GetSelectedListViewItem()
        {
            return _mListViewSpaces.SelectedItems.Count > 0
                ? _mListViewSpaces.SelectedItems[0]
                : null;
        }

        public bool IsImportObjects()
        {
            return _mCheckBoxImportObjects.Checked;
        }

        public bool IsImportMurals()
        {
            return _checkBox1.Checked;
        }

        /// <summary>
        /// Case-insensitive substring match on the row text and then on each subitem, returning at
        /// the first hit; for example, "kit" matches a row whose floor column is "Kitchen Level".
        /// </summary>
        private bool ContainsItem(ListViewItem item, string searchText)
        {
            var visible = false;
            visible |= item.Text.ToLower().Contains(searchText.ToLower());
            if (visible) return true;
            foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
            {
                visible |= subitem.Text.ToLower().Contains(searchText.ToLower());
                if (visible) return true;
            }

            return false;
        }

        private void SearchSpaceTextBox_SearchStringChanged(object sender, EventArgs e)
        {
            if (DesignMode) return;

            // The list is refilled from the full dictionary each time, so shortening or clearing
            // the search brings removed rows back.
            _mListViewSpaces.BeginUpdate();
            FillListViewOfIfcSpaces();
            var searchText = _mSpaceSearchTextBox.SearchText;
            if (searchText != String.Empty)
            {
                // Walks backwards so that RemoveAt does not shift rows not yet checked; with rows
                // A, B, C and only A matching, index 2 and then index 1 are removed.
                for (int i = _mListViewSpaces.Items.Count - 1; i >= 0; i--)
                {
                    var item = _mListViewSpaces.Items[i];
                    if (!ContainsItem(item, searchText))
                    {
                        _mListViewSpaces.Items.RemoveAt(i);
                    }
                }
            }

            // Selecting the first remaining row raises SelectedIndexChanged, which refreshes the
            // label and the importer's preview.
            var lv = _mListViewSpaces.Items.Count > 0 ? _mListViewSpaces.Items[0] : null;
            if (lv != null)
                lv.Selected = true;
            _mListViewSpaces.EndUpdate();
        }

        private void FillListViewOfIfcSpaces()
        {
            _mListViewSpaces.Items.Clear();
            _mListViewSpaces.BeginUpdate();
            // Rebuilds the dictionary ordered by the third value (the floor column), and the loop
            // below adds rows in that enumeration order.
            _mComboBoxItems = _mComboBoxItems
                .OrderBy(x => x.Value[2])
                .ToDictionary(x => x.Key, x => x.Value);

            foreach (var item in _mComboBoxItems)
            {
                var listViewItem = new ListViewItem(new[] { item.Value[0], item.Value[1], item.Value[2] }) { Tag = item.Key };
                _mListViewSpaces.Items.Add(listViewItem);
                if (SelectedListViewItem == null) continue;
                // Tag is typed object, so == compares references; it matches only when both tags
                // hold the same key string instance.
                if (SelectedListViewItem.Tag == listViewItem.Tag)
                {
                    listViewItem.Selected = true;
                }
            }

            _mListViewSpaces.EndUpdate();

            // With MultiSelect off, selecting and focusing the first row replaces any selection
            // made in the loop.
            var lv = _mListViewSpaces.Items.Count > 0 ? _mListViewSpaces.Items[0] : null;
            if (lv != null)
            {
                lv.Selected = true;
                lv.Focused = true;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                // Repeats the selection-change steps once the form is visible, so the importer
                // receives the first row on opening; any exception is swallowed.
                SelectedListViewItem = GetSelectedListViewItem();
                _mGlobalIdLabel.Text = ImportExportStrings.GLOBAL_ID + ": " + GetSelectedItem();
                OnSpaceSelectionChanged?.Invoke(this, e);
            }

            catch
            {
                // ignore
            }

        }

        public void LoadComboBox(Dictionary<string, string[]> comboBoxItems)
        {
            _mSpaceSearchTextBox.SearchText = String.Empty;
            // Stores the caller's dictionary itself; the sort in FillListViewOfIfcSpaces then
            // replaces the field with a new one.
            _mComboBoxItems = comboBoxItems;
            FillListViewOfIfcSpaces();
        }

        public void LoadComboBox(string fileName)
        {
            _mSpaceSearchTextBox.SearchText = String.Empty;
            _mComboBoxItems = new Dictionary<string, string[]>();
            // A single row keyed and titled by the file name, with its other entries empty.
            _mComboBoxItems.Add(fileName, new[] { fileName, String.Empty, String.Empty, String.Empty });
            FillListViewOfIfcSpaces();
        }

        private void HandleButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
            // Clearing the stored row after Close means a later refill does not re-select it.
            SelectedListViewItem = null;
        }

        private void HandleButtonOkClicked(object sender, EventArgs e)
        {
            try
            {
                // When the option is on, the form is hidden before the importer runs and the
                // stored row is cleared afterwards; when it is off, the form stays visible and the
                // row is kept. Errors are reported rather than thrown.
                if (CloseWindowAfterImport)
                {
                    Hide();
                }

                OnOkButtonClicked?.Invoke(sender, e);

                if (CloseWindowAfterImport)
                {
                    SelectedListViewItem = null;
                }
            }
            catch (Exception ex)
            {
                ErrorManager.Report("IfcRoomSelectorForm", ex);
            }
        }

        private void HandleButtonClickImportRoomAsObject(object sender, EventArgs e)
        {
            // The event is raised first, so the handler runs while the form is still open.
            OnImportRoomAsObjectClicked?.Invoke(sender, e);
            Close();
        }

        private void HandleShowDiagnosticButton(object sender, EventArgs e)
        {
            // The form is shown, owned by this dialog, before the event, so a handler can already
            // reach it through the field.
            DiagnosticForm = new BimLibrary.Diagnostics.DiagnosticForm();
            DiagnosticForm.Show(this);
            OnShowDiagnosticFormClicked?.Invoke(sender, e);
        }

        private void HandleImportIFCPreviewButton(object sender, EventArgs e)
        {
            // The importer flag is set only for this read, and finally resets it even when
            // Read3DObjects throws.
            IfcRoomImporter.IsObjectImport = true;
            try
            {
                Object3D object3D = IfcRoomImporter.Read3DObjects(PathToFile);

                DialogController.Instance.Import3DObjectForm.ShowObject3D(object3D, true, true);
                DialogController.Instance.Import3DObjectForm.Show();
            }
            finally
            {
                IfcRoomImporter.IsObjectImport = false;
            }
        }

        /// <summary>
        /// The row last reported as selected; it is null after Cancel, or after Import with the
        /// close option on.
        /// </summary>
        ListViewItem SelectedListViewItem { get; set; }

        private void OnListViewSpaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SelectedListViewItem = GetSelectedListViewItem();
                _mGlobalIdLabel.Text = ImportExportStrings.GLOBAL_ID + ": " + GetSelectedItem();
                OnSpaceSelectionChanged?.Invoke(sender, e);
            }
            catch
            {
                // ignore
            }
        }

        public void LoadGeneralPathsToPreview(GeneralPath generalPath, double height)
        {
            if (generalPath == null) return;
            // Sizes are divided by 1000 and rounded to two decimals before the metre unit is
            // appended; a height of 2750 shows as 2.75. Width comes from the bounds' width and
            // length from their height.
            _mSpaceHeightLabel.Text = $"{Framework.FrameworkStrings.HEIGHT}: {Math.Round((height / 1000), 2)}{Framework.FrameworkStrings.UNIT_M}";
            _mSpaceWidthLabel.Text = $"{Framework.FrameworkStrings.WIDTH}: {Math.Round(generalPath.GetBounds().Width / 1000, 2)}{Framework.FrameworkStrings.UNIT_M}";
            _mSpaceLengthLabel.Text = "Length" +
                                                $": {Math.Round(generalPath.GetBounds().Height / 1000, 2)}{Framework.FrameworkStrings.UNIT_M}";
            // The view is cleared, loaded, invalidated and then fitted, so only this outline is
            // shown at full zoom.
            _mTopView.ClearData();
            _mTopView.LoadGeneralPathsToPreview(new[] { generalPath });
            _mTopView.HardInvalidate();
            _mTopView.FitToAll();
        }

        /// <summary>
        /// Unlike the outline method, this one has no null guard on its input.
        /// </summary>
        public void LoadLinesToPreview(IEnumerable<Line2D> lines)
        {
            _mTopView.ClearData();
            _mTopView.LoadLinesToUi(lines);
            _mTopView.HardInvalidate();
            _mTopView.FitToAll();
        }

        /// <summary>
        /// Reapplies the theme colours and icons whenever the global skin changes.
        /// </summary>
        private void OnSkinThemeChanged(object sender, EventArgs e)
        {
            _mListViewSpaces.BackColor = ColorSchema.ListViewBackColor;
            _mListViewSpaces.ForeColor = ColorSchema.ForeColor;
            _mTopView.BackColor = ColorSchema.BackgroundColor;
            _mTopView.ForeColor = ColorSchema.ForeColor;
            UpdateButtonIcons();
        }

        public bool CloseWindowAfterImport => _mButtonCloseWindow.Checked;

        public bool RestartDialog { get; set; }

        private void On_mButtonCloseWindow_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking sets RestartDialog and closes the instance held by DialogController;
            // checking it again does nothing here.
            if (!_mButtonCloseWindow.Checked)
            {
                RestartDialog = true;
                DialogController.Instance.IfcRoomSelectorForm.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking is laid out in reverse order of adding, so the top, bottom, left panel and
        /// splitter take their edges first, and m_panelMain, added first, fills what remains. Both
        /// import checkboxes and the close-after-import box start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this._buttonImport = new AdvancedButton();
            this._buttonShowDiagnostic = new AdvancedButton();
            this._buttonImportRoomAsObject = new AdvancedButton();
            this._mButtonImportIFCPreview = new AdvancedButton();
            this._buttonCancel = new AdvancedButton();
            this._mCheckBoxImportObjects = new AdvancedCheckBox();
            this._checkBox1 = new AdvancedCheckBox();
            this._mGlobalIdLabel = new AdvancedLabel();
            this._mSpaceHeightLabel = new AdvancedLabel();
            this._mSpaceWidthLabel = new AdvancedLabel();
            this._mSpaceLengthLabel = new AdvancedLabel();
            this._mListViewSpaces = new ListView();
            this._mSpaceSearchTextBox = new SearchBox();
            this._mButtonCloseWindow = new AdvancedCheckBox();
            this._mPanelTop = new Panel();
            this._mPanelBottom = new Panel();
            this._mPanelLeft = new Panel();
            this._mSplitter = new Splitter();
            this.m_panelMain = new Panel();
            this._mPanelTop.SuspendLayout();
            this._mPanelBottom.SuspendLayout();
            this._mPanelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonImport
            // 
            this._buttonImport.ActiveTextColor = false;
            this._buttonImport.AdvancedMode = false;
            this._buttonImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._buttonImport.AutoCheck = false;
            this._buttonImport.AutoScaleIcon = false;
            this._buttonImport.BackColor = Color.Transparent;
            this._buttonImport.BackColorGradient = Color.White;
            this._buttonImport.BackgroundImageLayout = ImageLayout.Stretch;
            this._buttonImport.BorderStyleLeft = BorderStyles.None;
            this._buttonImport.BorderStyleRight = BorderStyles.None;
            this._buttonImport.BottomColorGradient = Color.Empty;
            this._buttonImport.Checked = false;
            this._buttonImport.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this._buttonImport.Description = "";
            this._buttonImport.DisabledIcon = null;
            this._buttonImport.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this._buttonImport.Icon = null;
            this._buttonImport.IconMouseDown = null;
            this._buttonImport.IconMouseOver = null;
            this._buttonImport.Id = null;
            this._buttonImport.IgnoreSkin = false;
            this._buttonImport.Location = new Point(878, 8);
            this._buttonImport.Name = "m_buttonImport";
            this._buttonImport.OneLine = false;
            this._buttonImport.Orientation = Orientation.Horizontal;
            this._buttonImport.ShowDialogIndicator = false;
            this._buttonImport.ShowMenuIndicator = false;
            this._buttonImport.ShowSettingsIndicator = false;
            this._buttonImport.Size = new Size(75, 75);
            this._buttonImport.Style = ButtonStyles.Standard;
            this._buttonImport.TabIndex = 3;
            this._buttonImport.Text = "Import";
            this._buttonImport.TextAlign = ContentAlignment.BottomCenter;
            this._buttonImport.TextAntiAlias = false;
            this._buttonImport.TextOffset = 0;
            this._buttonImport.UseOverline = false;
            this._buttonImport.UseRightLine = false;
            this._buttonImport.UseVisualStyleBackColor = false;
            this._buttonImport.Click += HandleButtonOkClicked;
            // 
            // m_buttonShowDiagnostic
            // 
            this._buttonShowDiagnostic.ActiveTextColor = false;
            this._buttonShowDiagnostic.AdvancedMode = false;
            this._buttonShowDiagnostic.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._buttonShowDiagnostic.AutoCheck = false;
            this._buttonShowDiagnostic.AutoScaleIcon = false;
            this._buttonShowDiagnostic.BackColor = Color.Transparent;
            this._buttonShowDiagnostic.BackColorGradient = Color.White;
            this._buttonShowDiagnostic.BackgroundImageLayout = ImageLayout.Stretch;
            this._buttonShowDiagnostic.BorderStyleLeft = BorderStyles.None;
            this._buttonShowDiagnostic.BorderStyleRight = BorderStyles.None;
            this._buttonShowDiagnostic.BottomColorGradient = Color.Empty;
            this._buttonShowDiagnostic.Checked = false;
            this._buttonShowDiagnostic.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this._buttonShowDiagnostic.Description = "";
            this._buttonShowDiagnostic.DisabledIcon = null;
            this._buttonShowDiagnostic.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this._buttonShowDiagnostic.Icon = null;
            this._buttonShowDiagnostic.IconMouseDown = null;
            this._buttonShowDiagnostic.IconMouseOver = null;
            this._buttonShowDiagnostic.Id = null;
            this._buttonShowDiagnostic.IgnoreSkin = false;
            this._buttonShowDiagnostic.Location = new Point(419, 8);
            this._buttonShowDiagnostic.MinimumSize = new Size(75, 75);
            this._buttonShowDiagnostic.Name = "m_buttonShowDiagnostic";
            this._buttonShowDiagnostic.OneLine = false;
            this._buttonShowDiagnostic.Orientation = Orientation.Horizontal;
            this._buttonShowDiagnostic.ShowDialogIndicator = false;
            this._buttonShowDiagnostic.ShowMenuIndicator = false;
            this._buttonShowDiagnostic.ShowSettingsIndicator = false;
            this._buttonShowDiagnostic.Size = new Size(75, 75);
            this._buttonShowDiagnostic.Style = ButtonStyles.Standard;
            this._buttonShowDiagnostic.TabIndex = 9;
            this._buttonShowDiagnostic.Text = "Show";
            this._buttonShowDiagnostic.TextAlign = ContentAlignment.BottomCenter;
            this._buttonShowDiagnostic.TextAntiAlias = false;
            this._buttonShowDiagnostic.TextOffset = 0;
            this._buttonShowDiagnostic.UseOverline = false;
            this._buttonShowDiagnostic.UseRightLine = false;
            this._buttonShowDiagnostic.UseVisualStyleBackColor = false;
            this._buttonShowDiagnostic.Visible = false;
            this._buttonShowDiagnostic.Click += HandleShowDiagnosticButton;
            // 
            // m_buttonImportRoomAsObject
            // 
            this._buttonImportRoomAsObject.ActiveTextColor = false;
            this._buttonImportRoomAsObject.AdvancedMode = false;
            this._buttonImportRoomAsObject.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._buttonImportRoomAsObject.AutoCheck = false;
            this._buttonImportRoomAsObject.AutoScaleIcon = false;
            this._buttonImportRoomAsObject.BackColor = Color.Transparent;
            this._buttonImportRoomAsObject.BackColorGradient = Color.White;
            this._buttonImportRoomAsObject.BackgroundImageLayout = ImageLayout.Stretch;
            this._buttonImportRoomAsObject.BorderStyleLeft = BorderStyles.None;
            this._buttonImportRoomAsObject.BorderStyleRight = BorderStyles.None;
            this._buttonImportRoomAsObject.BottomColorGradient = Color.Empty;
            this._buttonImportRoomAsObject.Checked = false;
            this._buttonImportRoomAsObject.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this._buttonImportRoomAsObject.Description = "";
            this._buttonImportRoomAsObject.DisabledIcon = null;
            this._buttonImportRoomAsObject.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this._buttonImportRoomAsObject.Icon = null;
            this._buttonImportRoomAsObject.IconMouseDown = null;
            this._buttonImportRoomAsObject.IconMouseOver = null;
            this._buttonImportRoomAsObject.Id = null;
            this._buttonImportRoomAsObject.IgnoreSkin = false;
            this._buttonImportRoomAsObject.Location = new Point(475, 8);
            this._buttonImportRoomAsObject.MinimumSize = new Size(75, 75);
            this._buttonImportRoomAsObject.Name = "m_buttonImportRoomAsObject";
            this._buttonImportRoomAsObject.OneLine = false;
            this._buttonImportRoomAsObject.Orientation = Orientation.Horizontal;
            this._buttonImportRoomAsObject.ShowDialogIndicator = false;
            this._buttonImportRoomAsObject.ShowMenuIndicator = false;
            this._buttonImportRoomAsObject.ShowSettingsIndicator = false;
            this._buttonImportRoomAsObject.Size = new Size(75, 75);
            this._buttonImportRoomAsObject.Style = ButtonStyles.Standard;
            this._buttonImportRoomAsObject.TabIndex = 9;
            this._buttonImportRoomAsObject.Text = "Import room as object";
            this._buttonImportRoomAsObject.TextAlign = ContentAlignment.BottomCenter;
            this._buttonImportRoomAsObject.TextAntiAlias = false;
            this._buttonImportRoomAsObject.TextOffset = 0;
            this._buttonImportRoomAsObject.UseOverline = false;
            this._buttonImportRoomAsObject.UseRightLine = false;
            this._buttonImportRoomAsObject.UseVisualStyleBackColor = false;
            this._buttonImportRoomAsObject.Visible = false;
            this._buttonImportRoomAsObject.Click += HandleButtonClickImportRoomAsObject;
            // 
            // m_buttonImportIFCPreview
            // 
            this._mButtonImportIFCPreview.ActiveTextColor = false;
            this._mButtonImportIFCPreview.AdvancedMode = false;
            this._mButtonImportIFCPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._mButtonImportIFCPreview.AutoCheck = false;
            this._mButtonImportIFCPreview.AutoScaleIcon = false;
            this._mButtonImportIFCPreview.BackColor = Color.Transparent;
            this._mButtonImportIFCPreview.BackColorGradient = Color.White;
            this._mButtonImportIFCPreview.BackgroundImageLayout = ImageLayout.Stretch;
            this._mButtonImportIFCPreview.BorderStyleLeft = BorderStyles.None;
            this._mButtonImportIFCPreview.BorderStyleRight = BorderStyles.None;
            this._mButtonImportIFCPreview.BottomColorGradient = Color.Empty;
            this._mButtonImportIFCPreview.Checked = false;
            this._mButtonImportIFCPreview.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this._mButtonImportIFCPreview.Description = "";
            this._mButtonImportIFCPreview.DisabledIcon = null;
            this._mButtonImportIFCPreview.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this._mButtonImportIFCPreview.Icon = null;
            this._mButtonImportIFCPreview.IconMouseDown = null;
            this._mButtonImportIFCPreview.IconMouseOver = null;
            this._mButtonImportIFCPreview.Id = null;
            this._mButtonImportIFCPreview.IgnoreSkin = false;
            this._mButtonImportIFCPreview.Location = new Point(540, 8);
            this._mButtonImportIFCPreview.MinimumSize = new Size(75, 75);
            this._mButtonImportIFCPreview.Name = "m_buttonImportIFCPreview";
            this._mButtonImportIFCPreview.OneLine = false;
            this._mButtonImportIFCPreview.Orientation = Orientation.Horizontal;
            this._mButtonImportIFCPreview.ShowDialogIndicator = false;
            this._mButtonImportIFCPreview.ShowMenuIndicator = false;
            this._mButtonImportIFCPreview.ShowSettingsIndicator = false;
            this._mButtonImportIFCPreview.Size = new Size(75, 75);
            this._mButtonImportIFCPreview.Style = ButtonStyles.Standard;
            this._mButtonImportIFCPreview.TabIndex = 8;
            this._mButtonImportIFCPreview.Text = "Import from file ...";
            this._mButtonImportIFCPreview.TextAlign = ContentAlignment.BottomCenter;
            this._mButtonImportIFCPreview.TextAntiAlias = false;
            this._mButtonImportIFCPreview.TextOffset = 0;
            this._mButtonImportIFCPreview.UseOverline = false;
            this._mButtonImportIFCPreview.UseRightLine = false;
            this._mButtonImportIFCPreview.UseVisualStyleBackColor = false;
            this._mButtonImportIFCPreview.Visible = false;
            this._mButtonImportIFCPreview.Click += HandleImportIFCPreviewButton;
            // 
            // m_buttonCancel
            // 
            this._buttonCancel.ActiveTextColor = false;
            this._buttonCancel.AdvancedMode = false;
            this._buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._buttonCancel.AutoCheck = false;
            this._buttonCancel.AutoScaleIcon = false;
            this._buttonCancel.BackColor = Color.Transparent;
            this._buttonCancel.BackColorGradient = Color.White;
            this._buttonCancel.BackgroundImageLayout = ImageLayout.Stretch;
            this._buttonCancel.BorderStyleLeft = BorderStyles.None;
            this._buttonCancel.BorderStyleRight = BorderStyles.None;
            this._buttonCancel.BottomColorGradient = Color.Empty;
            this._buttonCancel.Checked = false;
            this._buttonCancel.DarkShadeColor = Color.FromArgb(168, 155, 140);
            this._buttonCancel.Description = "";
            this._buttonCancel.DisabledIcon = null;
            this._buttonCancel.ForeColorGradient = Color.FromArgb(233, 229, 224);
            this._buttonCancel.Icon = null;
            this._buttonCancel.IconMouseDown = null;
            this._buttonCancel.IconMouseOver = null;
            this._buttonCancel.Id = null;
            this._buttonCancel.IgnoreSkin = false;
            this._buttonCancel.Location = new Point(803, 8);
            this._buttonCancel.MinimumSize = new Size(75, 75);
            this._buttonCancel.Name = "m_buttonCancel";
            this._buttonCancel.OneLine = false;
            this._buttonCancel.Orientation = Orientation.Horizontal;
            this._buttonCancel.ShowDialogIndicator = false;
            this._buttonCancel.ShowMenuIndicator = false;
            this._buttonCancel.ShowSettingsIndicator = false;
            this._buttonCancel.Size = new Size(75, 75);
            this._buttonCancel.Style = ButtonStyles.Standard;
            this._buttonCancel.TabIndex = 2;
            this._buttonCancel.Text = "Cancel";
            this._buttonCancel.TextAlign = ContentAlignment.BottomCenter;
            this._buttonCancel.TextAntiAlias = false;
            this._buttonCancel.TextOffset = 0;
            this._buttonCancel.UseOverline = false;
            this._buttonCancel.UseRightLine = false;
            this._buttonCancel.UseVisualStyleBackColor = false;
            this._buttonCancel.Click += HandleButtonCancelClicked;
            // 
            // m_checkBoxImportObjects
            // 
            this._mCheckBoxImportObjects.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._mCheckBoxImportObjects.AutoSize = true;
            this._mCheckBoxImportObjects.Checked = true;
            this._mCheckBoxImportObjects.CheckState = CheckState.Checked;
            this._mCheckBoxImportObjects.Location = new Point(16, 41);
            this._mCheckBoxImportObjects.Name = "m_checkBoxImportObjects";
            this._mCheckBoxImportObjects.Size = new Size(140, 17);
            this._mCheckBoxImportObjects.TabIndex = 4;
            this._mCheckBoxImportObjects.Text = "Import room with objects";
            this._mCheckBoxImportObjects.TextAlign = ContentAlignment.BottomCenter;
            this._mCheckBoxImportObjects.UseVisualStyleBackColor = false;
            // 
            // m_checkBoxImportMurals
            // 
            this._checkBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._checkBox1.AutoSize = true;
            this._checkBox1.Checked = true;
            this._checkBox1.CheckState = CheckState.Checked;
            this._checkBox1.Location = new Point(214, 41);
            this._checkBox1.Name = "m_checkBoxImportMurals";
            this._checkBox1.Size = new Size(136, 17);
            this._checkBox1.TabIndex = 4;
            this._checkBox1.Text = "Import room with murals";
            this._checkBox1.TextAlign = ContentAlignment.BottomCenter;
            this._checkBox1.UseVisualStyleBackColor = false;
            // 
            // m_globalIdLabel
            // 
            this._mGlobalIdLabel.AutoEllipsis = true;
            this._mGlobalIdLabel.Location = new Point(406, 11);
            this._mGlobalIdLabel.Name = "m_globalIdLabel";
            this._mGlobalIdLabel.Size = new Size(342, 17);
            this._mGlobalIdLabel.TabIndex = 5;
            this._mGlobalIdLabel.Text = "GlobalID";
            this._mGlobalIdLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_spaceHeightLabel
            // 
            this._mSpaceHeightLabel.AutoEllipsis = true;
            this._mSpaceHeightLabel.Location = new Point(517, 31);
            this._mSpaceHeightLabel.Name = "m_spaceHeightLabel";
            this._mSpaceHeightLabel.Size = new Size(100, 17);
            this._mSpaceHeightLabel.TabIndex = 6;
            this._mSpaceHeightLabel.Text = "x";
            this._mSpaceHeightLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_spaceWidthLabel
            // 
            this._mSpaceWidthLabel.AutoEllipsis = true;
            this._mSpaceWidthLabel.Location = new Point(406, 31);
            this._mSpaceWidthLabel.Name = "m_spaceWidthLabel";
            this._mSpaceWidthLabel.Size = new Size(110, 17);
            this._mSpaceWidthLabel.TabIndex = 7;
            this._mSpaceWidthLabel.Text = "x";
            this._mSpaceWidthLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_spaceLengthLabel
            // 
            this._mSpaceLengthLabel.AutoEllipsis = true;
            this._mSpaceLengthLabel.Location = new Point(623, 31);
            this._mSpaceLengthLabel.Name = "m_spaceLengthLabel";
            this._mSpaceLengthLabel.Size = new Size(100, 17);
            this._mSpaceLengthLabel.TabIndex = 6;
            this._mSpaceLengthLabel.Text = "x";
            this._mSpaceLengthLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // m_listViewSpaces
            // 
            this._mListViewSpaces.Dock = DockStyle.Fill;
            this._mListViewSpaces.FullRowSelect = true;
            this._mListViewSpaces.HideSelection = false;
            this._mListViewSpaces.Location = new Point(0, 0);
            this._mListViewSpaces.MinimumSize = new Size(250, 200);
            this._mListViewSpaces.MultiSelect = false;
            this._mListViewSpaces.Name = "m_listViewSpaces";
            this._mListViewSpaces.Size = new Size(409, 482);
            this._mListViewSpaces.TabIndex = 1;
            this._mListViewSpaces.UseCompatibleStateImageBehavior = false;
            this._mListViewSpaces.View = System.Windows.Forms.View.Details;
            this._mListViewSpaces.SelectedIndexChanged += OnListViewSpaces_SelectedIndexChanged;
            // 
            // m_spaceSearchTextBox
            // 
            this._mSpaceSearchTextBox.BackColor = Color.White;
            this._mSpaceSearchTextBox.BorderStyle = BorderStyle.FixedSingle;
            this._mSpaceSearchTextBox.EmptySearchText = "Search...";
            this._mSpaceSearchTextBox.Location = new Point(18, 21);
            this._mSpaceSearchTextBox.Margin = new Padding(2);
            this._mSpaceSearchTextBox.Name = "m_spaceSearchTextBox";
            this._mSpaceSearchTextBox.SearchText = "";
            this._mSpaceSearchTextBox.Size = new Size(200, 25);
            this._mSpaceSearchTextBox.TabIndex = 0;
            this._mSpaceSearchTextBox.SearchStringChanged += SearchSpaceTextBox_SearchStringChanged;
            // 
            // m_checkBoxCloseWindowAfterImport
            // 
            this._mButtonCloseWindow.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._mButtonCloseWindow.AutoSize = true;
            this._mButtonCloseWindow.Checked = true;
            this._mButtonCloseWindow.CheckState = CheckState.Checked;
            this._mButtonCloseWindow.Location = new Point(633, 41);
            this._mButtonCloseWindow.Name = "m_checkBoxCloseWindowAfterImport";
            this._mButtonCloseWindow.Size = new Size(146, 17);
            this._mButtonCloseWindow.TabIndex = 11;
            this._mButtonCloseWindow.Text = "Close window after import";
            this._mButtonCloseWindow.TextAlign = ContentAlignment.BottomCenter;
            this._mButtonCloseWindow.UseVisualStyleBackColor = false;
            this._mButtonCloseWindow.CheckedChanged += On_mButtonCloseWindow_CheckedChanged;
            // 
            // m_panelTop
            // 
            this._mPanelTop.Controls.Add(this._mSpaceSearchTextBox);
            this._mPanelTop.Controls.Add(this._mGlobalIdLabel);
            this._mPanelTop.Controls.Add(this._mSpaceLengthLabel);
            this._mPanelTop.Controls.Add(this._mSpaceWidthLabel);
            this._mPanelTop.Controls.Add(this._mSpaceHeightLabel);
            this._mPanelTop.Dock = DockStyle.Top;
            this._mPanelTop.Location = new Point(0, 0);
            this._mPanelTop.Name = "m_panelTop";
            this._mPanelTop.Size = new Size(953, 66);
            this._mPanelTop.TabIndex = 12;
            // 
            // m_panelBottom
            // 
            this._mPanelBottom.Controls.Add(this._mButtonImportIFCPreview);
            this._mPanelBottom.Controls.Add(this._buttonImportRoomAsObject);
            this._mPanelBottom.Controls.Add(this._buttonShowDiagnostic);
            this._mPanelBottom.Controls.Add(this._mButtonCloseWindow);
            this._mPanelBottom.Controls.Add(this._checkBox1);
            this._mPanelBottom.Controls.Add(this._buttonImport);
            this._mPanelBottom.Controls.Add(this._mCheckBoxImportObjects);
            this._mPanelBottom.Controls.Add(this._buttonCancel);
            this._mPanelBottom.Dock = DockStyle.Bottom;
            this._mPanelBottom.Location = new Point(0, 548);
            this._mPanelBottom.Name = "m_panelBottom";
            this._mPanelBottom.Size = new Size(953, 83);
            this._mPanelBottom.TabIndex = 13;
            // 
            // m_panelLeft
            // 
            this._mPanelLeft.Controls.Add(this._mListViewSpaces);
            this._mPanelLeft.Dock = DockStyle.Left;
            this._mPanelLeft.Location = new Point(0, 66);
            this._mPanelLeft.Name = "m_panelLeft";
            this._mPanelLeft.Size = new Size(409, 482);
            this._mPanelLeft.TabIndex = 14;
            // 
            // m_splitter
            // 
            this._mSplitter.Location = new Point(409, 66);
            this._mSplitter.Name = "m_splitter";
            this._mSplitter.Size = new Size(3, 482);
            this._mSplitter.TabIndex = 15;
            this._mSplitter.TabStop = false;
            // 
            // m_panelMain
            // 
            this.m_panelMain.Dock = DockStyle.Fill;
            this.m_panelMain.Location = new Point(412, 66);
            this.m_panelMain.Name = "m_panelMain";
            this.m_panelMain.Size = new Size(541, 482);
            this.m_panelMain.TabIndex = 16;
            // 
            // IfcRoomSelectorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(953, 631);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this._mSplitter);
            this.Controls.Add(this._mPanelLeft);
            this.Controls.Add(this._mPanelBottom);
            this.Controls.Add(this._mPanelTop);
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.Margin = new Padding(6);
            this.MinimizeBox = true;
            this.MinimumSize = new Size(870, 500);
            this.Name = "IfcRoomSelectorForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Import IFC room";
            this.TopMost = true;
            this._mPanelTop.ResumeLayout(false);
            this._mPanelBottom.ResumeLayout(false);
            this._mPanelBottom.PerformLayout();
            this._mPanelLeft.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
