/*
 * Shows the settings whose current value differs from its default, and lets the user reset checked
 * rows back to their defaults. Each time the dialog becomes visible, it reloads the difference
 * list from Get.PritezaSettings, quietly clears the search box and rebuilds the type combo.
 * Changing the combo selection is what fills the list view. The search text, type combo and "Show
 * all" box all rebuild the rows through FillListView. In developer mode, an XML settings file can
 * be loaded as a third value column. Resetting writes defaults through reflection, updates the
 * cached items and sets NeedRestartProgram.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.BasketBrowser;
using System.Reflection;
using System.Globalization;

namespace Priteza.MiroTo.Preferences
{
    /// <summary>
    /// Compares current settings with defaults and with a selected settings file
    /// </summary>
    public class CompareSettingsDialog : PritezaDialog
    {
        /// <summary>
        /// Rows shown by FillListView come from this list, and each row's Tag points back into it,
        /// so a reset can update CurrentValue in place. The list is reloaded on every show and
        /// replaced after a file comparison.
        /// </summary>
        private List<CompareSettingsItem> _items;
        /// <summary>
        /// True once a settings file has been chosen. It adds the "Selected file value" column and
        /// makes a differing file value keep a row visible. It is cleared on every show.
        /// </summary>
        private bool _autoDetectFile;
        private System.ComponentModel.IContainer components;

        public CompareSettingsDialog()
        {
            InitializeComponent();
            // Keeps the button icons in step with the active skin while the dialog is open.
            Get.SkinManager.SkinThemeChanged += new EventHandler(SkinManager_SkinThemeChanged);
        }

        protected override void InitForm()
        {
            base.InitForm();
            UpdateSkin();
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;
        }

        void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateSkin();
        }

       protected virtual void UpdateSkin()
        {
            m_buttonOk.Icon = Get.SkinManager.GetOkIcon();
            m_buttonCancel.Icon = Get.SkinManager.GetCancelIcon();
            m_buttonResetSettings.Icon = Get.SkinManager.GetIconById(@"Main\reset.ico", 32);
            m_buttonAll.Icon = Get.SkinManager.GetIconById(@"Main\Select_all_32X32.ico", 32);
            m_buttonNone.Icon = Get.SkinManager.GetIconById(@"Main\deSelect_all_32X32.ico", 32);
            m_buttonCompareSettings.Icon = Get.SkinManager.GetIconById(@"Main\openDocument.ico", 32);
        }

        /// <summary>
        /// Cleared on every show and set once any checked row is processed by the reset button,
        /// even if the property turns out not to exist. Callers read it after the dialog closes.
        /// </summary>
        public bool NeedRestartProgram
        { get; private set; }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                m_buttonCompareSettings.Visible = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
                NeedRestartProgram = false;
                // Clears the search text with the quick-search handler muted, so no rebuild runs
                // against the previous _items.
                DissableEvents();
                _autoDetectFile = false;
                // _items must be loaded before InitComboSettingsType, because setting the combo
                // index raises SelectedIndexChanged, which calls FillListView.
                _items = Get.PritezaSettings.GetDiferentSettings();
                InitComboSettingsType();
            }

        }

        private void FillListView()
        {
            m_listViewProperties.BeginUpdate();
            m_listViewProperties.Columns.Clear();
            // A width of -2 sizes the column to its header. The real widths are set after the rows
            // are added.
            m_listViewProperties.Columns.Add("Property name", -2, HorizontalAlignment.Left);
            m_listViewProperties.Columns.Add("Current value", -2, HorizontalAlignment.Left);
            m_listViewProperties.Columns.Add("Default value", -2, HorizontalAlignment.Left);
            if (_autoDetectFile)
            {
                m_listViewProperties.Columns.Add("Selected file value", -2, HorizontalAlignment.Left);
            }
            m_listViewProperties.Columns.Add("Type", -2, HorizontalAlignment.Left);

            m_listViewProperties.CheckBoxes = true;
            m_listViewProperties.Items.Clear();

            // The search is a trimmed, case-insensitive substring match on the property name; an
            // empty box matches every item. For example, " Font " becomes "font" and matches
            // "DefaultFontSize".
            string lowerTextBox = m_textBoxQuickSearch.Text.ToLower(CultureInfo.InvariantCulture).Trim();
            foreach (CompareSettingsItem item in _items)
            {
                if ((lowerTextBox == "" || item.PropertyName.ToLower(CultureInfo.InvariantCulture).Contains(lowerTextBox)))
                {
                    if (!IsFilterOutSetting(item) && !IsFilterOutSetting2(item))
                    {
                        ListViewItem itemList = new ListViewItem(item.PropertyName);
                        itemList.SubItems.Add(item.CurrentValue);
                        itemList.SubItems.Add(item.DefaultValue);
                        if (_autoDetectFile)
                        {
                            itemList.SubItems.Add(item.SettingsValueToCompare);
                        }
                        string types = "";
                        // A null SettingsTypes gives an empty cell. Otherwise the names are joined
                        // with a trailing space, e.g. "User Global ".
                        foreach (PriteZaSettingsType type in item.SettingsTypes ?? new List<PriteZaSettingsType>())
                        {
                            types += type.ToString() + " ";
                        }

                        itemList.SubItems.Add(types);
                        // The Tag is how the reset handler gets from a checked row back to its
                        // CompareSettingsItem.
                        itemList.Tag = item;
                        m_listViewProperties.Items.Add(itemList);

                    }
                }
            }
            // -1 sizes the name column to its longest entry. Column 3 is the file column when a
            // file is loaded and the Type column otherwise, since there are five columns or four.
            m_listViewProperties.Columns[0].Width = -1;
            m_listViewProperties.Columns[1].Width = 200;
            m_listViewProperties.Columns[2].Width = 200;
            m_listViewProperties.Columns[3].Width = 200;
            m_listViewProperties.EndUpdate();
        }

        /// <summary>
        /// Hides rows that show no difference. A row stays visible if "Show all" is checked, if its
        /// current value differs from the default, or if a loaded file's value differs from the
        /// default.
        /// </summary>
        private bool IsFilterOutSetting2(CompareSettingsItem item)
        {
            if (m_checkBoxShowAll.Checked)
            {
                return false;
            }
            if (item.CurrentValue != item.DefaultValue)
            {
                return false;
            }
            if (_autoDetectFile && item.SettingsValueToCompare != item.DefaultValue)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// The combo indexes follow the order set in InitComboSettingsType: 0 All, 1 User, 2
        /// Global, 3 Module, 4 UserProfile. Items with null SettingsTypes pass every filter, as
        /// does any index outside 1–4.
        /// </summary>
        private bool IsFilterOutSetting(CompareSettingsItem item)
        {
            if (m_comboBoxSettingType.SelectedIndex == 0)
            {
                return false;
            }
            if (item.SettingsTypes == null)
            {
                return false;
            }
            if (m_comboBoxSettingType.SelectedIndex == 1)
            {
                if (item.SettingsTypes.Contains(PriteZaSettingsType.User))
                {
                    return false;
                }
                return true;
            }
            if (m_comboBoxSettingType.SelectedIndex == 2)
            {
                if (item.SettingsTypes.Contains(PriteZaSettingsType.Global))
                {
                    return false;
                }
                return true;
            }
            if (m_comboBoxSettingType.SelectedIndex == 3)
            {
                if (item.SettingsTypes.Contains(PriteZaSettingsType.Module))
                {
                    return false;
                }
                return true;
            }
            if (m_comboBoxSettingType.SelectedIndex == 4)
            {
                if (item.SettingsTypes.Contains(PriteZaSettingsType.UserProfile))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        private void InitComboSettingsType()
        {
            m_comboBoxSettingType.Items.Clear();
            m_comboBoxSettingType.Items.Add("All");
            m_comboBoxSettingType.Items.Add(PriteZaSettingsType.User);
            m_comboBoxSettingType.Items.Add(PriteZaSettingsType.Global);
            m_comboBoxSettingType.Items.Add(PriteZaSettingsType.Module);
            m_comboBoxSettingType.Items.Add(PriteZaSettingsType.UserProfile);
            // The dialog opens filtered to User settings. Index 1 after Clear is a change of
            // selection, so the list is filled here.
            m_comboBoxSettingType.SelectedIndex = 1;
        }

        /// <summary>
        /// Only rows currently in the list view are checked; items hidden by the filters are not
        /// touched.
        /// </summary>
        private void m_buttonShowAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itemList in m_listViewProperties.Items)
            {
                itemList.Checked = true;
            }
        }

        private void m_buttonHideAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem itemList in m_listViewProperties.Items)
            {
                itemList.Checked = false;
            }
        }

        /// <summary>
        /// Resets each checked row to its default by setting the property of the same name through
        /// reflection. Global items are set on PritezaSettings, User items on the current user
        /// settings, and Module items on their module's Properties object.
        /// </summary>
        private void m_buttonResetSettings_Click(object sender, EventArgs e)
        {
            // CheckedItems holds only the visible rows, so a reset never affects filtered-out
            // settings. The three type tests are independent ifs on the item's SettingsItemType.
            // When GetProperty finds nothing, the value and CurrentValue are left as they were.
            foreach (ListViewItem itemList in m_listViewProperties.CheckedItems)
            {
                CompareSettingsItem item = itemList.Tag as CompareSettingsItem;
                if (item != null)
                {
                    NeedRestartProgram = true;
                    if (item.SettingsItemType == SettingsItemType.PritezaSettings)
                    {
                        Type typeG = typeof(PritezaSettings);
                        PropertyInfo propertyG = typeG.GetProperty(item.PropertyName);
                        if (propertyG != null)
                        {
                            propertyG.SetValue(Get.PritezaSettings, item.DefaultValueObject);
                            // Updating the cached item lets FillListView drop the row once it
                            // matches the default, unless "Show all" is checked or a file value
                            // still differs.
                            item.CurrentValue = item.DefaultValue;
                        }
                    }
                    if (item.SettingsItemType == SettingsItemType.UserSettings)
                    {
                        Type typeU = typeof(UserSettings);
                        PropertyInfo propertyU = typeU.GetProperty(item.PropertyName);
                        if (propertyU != null)
                        {
                            propertyU.SetValue(Get.PritezaSettings.CurrentUserSettings, item.DefaultValueObject);
                            item.CurrentValue = item.DefaultValue;
                        }
                    }
                    if (item.SettingsItemType == SettingsItemType.ModuleSettings && item.ModulePropertyInstance != null)
                    {
                        Type typeM = item.ModulePropertyInstance.Properties.GetType();
                        PropertyInfo propertyM = typeM.GetProperty(item.PropertyName);
                        if (propertyM != null)
                        {
                            propertyM.SetValue(item.ModulePropertyInstance.Properties, item.DefaultValueObject);
                            item.CurrentValue = item.DefaultValue;
                        }
                    }
                }
            }
            // Rebuilding clears all check marks, since every row is recreated.
            FillListView();
        }

        private void OnSettingsTypeChanged(object sender, EventArgs e)
        {
            FillListView();
        }

        /// <summary>
        /// While true, text changes in the search box do not rebuild the list. DissableEvents sets
        /// it around its programmatic clear.
        /// </summary>
        public bool DissableQuickSearch
        { get; private set; }

        private void SearchObjectTextBoxControlTextChanged(object sender, EventArgs e)
        {
            if (DissableQuickSearch)
            {
                return;
            }
            // Rebuilding can take a moment for long lists. Focus is put back on the search box
            // afterwards so typing can continue.
            using (new WaitCursor())
            {
                FillListView();
                m_textBoxQuickSearch.Focus();
            }
        }

        /// <summary>
        /// The finally block restores the flag even if setting Text throws, so quick search cannot
        /// stay muted.
        /// </summary>
        private void DissableEvents()
        {
            try
            {
                DissableQuickSearch = true;
                m_textBoxQuickSearch.Text = "";
            }
            finally
            {
                DissableQuickSearch = false;
            }
        }


        private void OnOk(object sender, EventArgs e)
        {
            Hide();
            DialogResult = DialogResult.OK;
        }

        private void m_buttonCompareSettings_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialogHtml = new OpenFileDialog();
            openFileDialogHtml.DefaultExt = "xml";
            openFileDialogHtml.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialogHtml.ShowDialog() == DialogResult.OK)
            { 
                _autoDetectFile = true;

                // AnalyzeSettings gets the current items and the chosen path, and returns the list
                // FillListView reads, including SettingsValueToCompare. The comparison lasts until
                // the dialog is shown again.
                _items = Get.PritezaSettings.AnalyzeSettings(_items, openFileDialogHtml.FileName);
                FillListView();
            }
        }

        private void OnCancel(object sender, EventArgs e)
        {
            Hide();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Disposes the designer container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a search header docked at the top, the list view filling the middle
        /// and a button strip docked at the bottom. The combo and the "Show all" box both call
        /// OnSettingsTypeChanged, and the search box calls the quick-search handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_panelMain = new Framework.Skin.Controls.AdvancedPanel();
            this.m_listViewProperties = new Framework.Skin.Controls.ListViewEx();
            this.m_panelHeader = new Framework.Skin.Controls.AdvancedPanel();
            this.m_comboBoxSettingType = new Framework.Skin.Controls.AdvancedComboBox();
            this.m_checkBoxShowAll = new Framework.Skin.Controls.AdvancedCheckBox();
            this.m_textBoxQuickSearch = new SearchObjectTextBoxControl();
            this.m_buttonAll = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonResetSettings = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonNone = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.advancedPanel1 = new Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonOk = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCancel = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_buttonCompareSettings = new Priteza.Framework.Skin.Controls.AdvancedButton();
            this.m_panelMain.SuspendLayout();
            this.m_panelHeader.SuspendLayout();
            this.advancedPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelMain
            // 
            this.m_panelMain.Advanced3DBorder = false;
            this.m_panelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelMain.BackColorGradient = System.Drawing.Color.White;
            this.m_panelMain.BottomBorder = false;
            this.m_panelMain.Controls.Add(this.m_listViewProperties);
            this.m_panelMain.Controls.Add(this.m_panelHeader);
            this.m_panelMain.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelMain.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelMain.IgnoreSkin = false;
            this.m_panelMain.IsCurrent = false;
            this.m_panelMain.Location = new System.Drawing.Point(0, 0);
            this.m_panelMain.Name = "panel6";
            this.m_panelMain.NeedPaintDeepness = false;
            this.m_panelMain.Size = new System.Drawing.Size(810, 550);
            this.m_panelMain.TabIndex = 15;
            this.m_panelMain.TopBorder = false;
            this.m_panelMain.UseGradient = false;
            // 
            // m_listViewProperties
            // 
            this.m_listViewProperties.AllowTextWrapping = false;
            this.m_listViewProperties.BlockPaint = false;
            this.m_listViewProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listViewProperties.BottomTextMargin = 1;
            this.m_listViewProperties.DissableDrawHighlightHovered = false;
            this.m_listViewProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_listViewProperties.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_listViewProperties.FullRowSelect = true;
            this.m_listViewProperties.GradientLightenPercentage = 50;
            this.m_listViewProperties.HideSelection = false;
            this.m_listViewProperties.HideSelectionAdvanced = true;
            this.m_listViewProperties.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.m_listViewProperties.Location = new System.Drawing.Point(0, 33);
            this.m_listViewProperties.NAImg = null;
            this.m_listViewProperties.Name = "m_listViewProperties";
            this.m_listViewProperties.SelectedItemBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(93)))), ((int)(((byte)(11)))));
            this.m_listViewProperties.SelectedItemTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_listViewProperties.ShadowHeight = 4;
            this.m_listViewProperties.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.m_listViewProperties.ShadowWidth = 4;
            this.m_listViewProperties.Size = new System.Drawing.Size(810, 469);
            this.m_listViewProperties.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewProperties.TabIndex = 1;
            this.m_listViewProperties.TopImageMargin = 3;
            this.m_listViewProperties.UseCompatibleStateImageBehavior = false;
            this.m_listViewProperties.View = System.Windows.Forms.View.Details;
            // 
            // m_panelHeader
            // 
            this.m_panelHeader.Advanced3DBorder = false;
            this.m_panelHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelHeader.BackColorGradient = System.Drawing.Color.White;
            this.m_panelHeader.BottomBorder = false;
            this.m_panelHeader.Controls.Add(this.m_comboBoxSettingType);
            this.m_panelHeader.Controls.Add(this.m_checkBoxShowAll);
            this.m_panelHeader.Controls.Add(this.m_textBoxQuickSearch);
            this.m_panelHeader.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelHeader.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_panelHeader.IgnoreSkin = false;
            this.m_panelHeader.IsCurrent = false;
            this.m_panelHeader.Location = new System.Drawing.Point(0, 0);
            this.m_panelHeader.Name = "panel5";
            this.m_panelHeader.NeedPaintDeepness = false;
            this.m_panelHeader.Size = new System.Drawing.Size(810, 40);
            this.m_panelHeader.TabIndex = 2;
            this.m_panelHeader.TopBorder = false;
            this.m_panelHeader.UseGradient = false;
            // 
            // m_comboBoxSettingType
            // 
            this.m_comboBoxSettingType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_comboBoxSettingType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBoxSettingType.DrawText = true;
            this.m_comboBoxSettingType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxSettingType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_comboBoxSettingType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_comboBoxSettingType.FormattingEnabled = true;
            this.m_comboBoxSettingType.ItemImageShift = 0;
            this.m_comboBoxSettingType.ItemTextShift = 0F;
            this.m_comboBoxSettingType.Location = new System.Drawing.Point(200, 10);
            this.m_comboBoxSettingType.Name = "m_comboBoxSettingType";
            this.m_comboBoxSettingType.Size = new System.Drawing.Size(138, 21);
            this.m_comboBoxSettingType.TabIndex = 21;
            this.m_comboBoxSettingType.SelectedIndexChanged += new System.EventHandler(this.OnSettingsTypeChanged);
            // 
            // m_checkBoxShowAll
            // 
            this.m_checkBoxShowAll.Location = new System.Drawing.Point(348, 10);
            this.m_checkBoxShowAll.Name = "m_checkBoxShowAll";
            this.m_checkBoxShowAll.Size = new System.Drawing.Size(80, 20);
            this.m_checkBoxShowAll.TabIndex = 0;
            this.m_checkBoxShowAll.Text = "Show all";
            this.m_checkBoxShowAll.UseVisualStyleBackColor = true;
            this.m_checkBoxShowAll.CheckedChanged += new System.EventHandler(this.OnSettingsTypeChanged);
            // 
            // m_textBoxQuickSearch
            // 
            this.m_textBoxQuickSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(215)))), ((int)(((byte)(215)))));
            this.m_textBoxQuickSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_textBoxQuickSearch.Location = new System.Drawing.Point(10, 10);
            this.m_textBoxQuickSearch.Name = "m_textBoxQuickSearch";
            this.m_textBoxQuickSearch.Size = new System.Drawing.Size(180, 20);
            this.m_textBoxQuickSearch.TabIndex = 49;
            this.m_textBoxQuickSearch.TextChanged += new System.EventHandler(this.SearchObjectTextBoxControlTextChanged);
            // 
            // m_buttonAll
            // 
            this.m_buttonAll.ActiveTextColor = false;
            this.m_buttonAll.AdvancedMode = false;
            this.m_buttonAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonAll.AutoCheck = false;
            this.m_buttonAll.AutoScaleIcon = false;
            this.m_buttonAll.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonAll.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonAll.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonAll.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.Solid;
            this.m_buttonAll.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonAll.Checked = false;
            this.m_buttonAll.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAll.DisabledIcon = null;
            this.m_buttonAll.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonAll.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonAll.Icon = null;
            this.m_buttonAll.IconID = null;
            this.m_buttonAll.IconMouseDown = null;
            this.m_buttonAll.IconMouseOver = null;
            this.m_buttonAll.Id = null;
            this.m_buttonAll.IgnoreSkin = false;
            this.m_buttonAll.Location = new System.Drawing.Point(0, 0);
            this.m_buttonAll.Name = "m_buttonAll";
            this.m_buttonAll.OneLine = false;
            this.m_buttonAll.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonAll.ShowDialogIndicator = false;
            this.m_buttonAll.ShowMenuIndicator = false;
            this.m_buttonAll.ShowSettingsIndicator = false;
            this.m_buttonAll.Size = new System.Drawing.Size(84, 84);
            this.m_buttonAll.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonAll.TabIndex = 0;
            this.m_buttonAll.Text = "Check all";
            this.m_buttonAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonAll.TextAntiAlias = false;
            this.m_buttonAll.TextOffset = 0;
            this.m_buttonAll.UseOverline = false;
            this.m_buttonAll.UseRightLine = false;
            this.m_buttonAll.UseVisualStyleBackColor = false;
            this.m_buttonAll.PriteZaControlUniqueID = null;
            this.m_buttonAll.Click += new System.EventHandler(this.m_buttonShowAll_Click);
            // 
            // m_buttonResetSettings
            // 
            this.m_buttonResetSettings.ActiveTextColor = false;
            this.m_buttonResetSettings.AdvancedMode = false;
            this.m_buttonResetSettings.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonResetSettings.AutoCheck = false;
            this.m_buttonResetSettings.AutoScaleIcon = false;
            this.m_buttonResetSettings.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonResetSettings.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonResetSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonResetSettings.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonResetSettings.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonResetSettings.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonResetSettings.Checked = false;
            this.m_buttonResetSettings.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonResetSettings.Description = "Reset to defaults selected items";
            this.m_buttonResetSettings.DisabledIcon = null;
            this.m_buttonResetSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonResetSettings.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonResetSettings.Icon = null;
            this.m_buttonResetSettings.IconID = null;
            this.m_buttonResetSettings.IconMouseDown = null;
            this.m_buttonResetSettings.IconMouseOver = null;
            this.m_buttonResetSettings.Id = null;
            this.m_buttonResetSettings.IgnoreSkin = false;
            this.m_buttonResetSettings.Location = new System.Drawing.Point(168, 0);
            this.m_buttonResetSettings.Name = "m_buttonResetSettings";
            this.m_buttonResetSettings.OneLine = false;
            this.m_buttonResetSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonResetSettings.ShowDialogIndicator = false;
            this.m_buttonResetSettings.ShowMenuIndicator = false;
            this.m_buttonResetSettings.ShowSettingsIndicator = false;
            this.m_buttonResetSettings.Size = new System.Drawing.Size(100, 84);
            this.m_buttonResetSettings.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonResetSettings.TabIndex = 3;
            this.m_buttonResetSettings.Text = "Reset to defaults";
            this.m_buttonResetSettings.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonResetSettings.TextAntiAlias = false;
            this.m_buttonResetSettings.TextOffset = 0;
            this.m_buttonResetSettings.UseOverline = false;
            this.m_buttonResetSettings.UseRightLine = false;
            this.m_buttonResetSettings.UseVisualStyleBackColor = false;
            this.m_buttonResetSettings.PriteZaControlUniqueID = null;
            this.m_buttonResetSettings.Click += new System.EventHandler(this.m_buttonResetSettings_Click);
            // 
            // m_buttonNone
            // 
            this.m_buttonNone.ActiveTextColor = false;
            this.m_buttonNone.AdvancedMode = false;
            this.m_buttonNone.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_buttonNone.AutoCheck = false;
            this.m_buttonNone.AutoScaleIcon = false;
            this.m_buttonNone.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonNone.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonNone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonNone.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.Dashed;
            this.m_buttonNone.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonNone.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonNone.Checked = false;
            this.m_buttonNone.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonNone.DisabledIcon = null;
            this.m_buttonNone.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonNone.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonNone.Icon = null;
            this.m_buttonNone.IconID = null;
            this.m_buttonNone.IconMouseDown = null;
            this.m_buttonNone.IconMouseOver = null;
            this.m_buttonNone.Id = null;
            this.m_buttonNone.IgnoreSkin = false;
            this.m_buttonNone.Location = new System.Drawing.Point(84, 0);
            this.m_buttonNone.Name = "m_buttonNone";
            this.m_buttonNone.OneLine = false;
            this.m_buttonNone.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonNone.ShowDialogIndicator = false;
            this.m_buttonNone.ShowMenuIndicator = false;
            this.m_buttonNone.ShowSettingsIndicator = false;
            this.m_buttonNone.Size = new System.Drawing.Size(84, 84);
            this.m_buttonNone.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonNone.TabIndex = 2;
            this.m_buttonNone.Text = "Uncheck all";
            this.m_buttonNone.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonNone.TextAntiAlias = false;
            this.m_buttonNone.TextOffset = 0;
            this.m_buttonNone.UseOverline = false;
            this.m_buttonNone.UseRightLine = false;
            this.m_buttonNone.UseVisualStyleBackColor = false;
            this.m_buttonNone.PriteZaControlUniqueID = null;
            this.m_buttonNone.Click += new System.EventHandler(this.m_buttonHideAll_Click);
            // 
            // advancedPanel1
            // 
            this.advancedPanel1.Advanced3DBorder = false;
            this.advancedPanel1.BackColorGradient = System.Drawing.Color.White;
            this.advancedPanel1.BottomBorder = false;
            this.advancedPanel1.Controls.Add(this.m_buttonResetSettings);
            this.advancedPanel1.Controls.Add(this.m_buttonNone);
            this.advancedPanel1.Controls.Add(this.m_buttonAll);
            this.advancedPanel1.Controls.Add(this.m_buttonCompareSettings);
            this.advancedPanel1.Controls.Add(this.m_buttonCancel);
            this.advancedPanel1.Controls.Add(this.m_buttonOk);
            this.advancedPanel1.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.advancedPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.advancedPanel1.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.advancedPanel1.IgnoreSkin = false;
            this.advancedPanel1.IsCurrent = false;
            this.advancedPanel1.Location = new System.Drawing.Point(0, 550);
            this.advancedPanel1.Name = "advancedPanel1";
            this.advancedPanel1.NeedPaintDeepness = false;
            this.advancedPanel1.Size = new System.Drawing.Size(810, 84);
            this.advancedPanel1.TabIndex = 16;
            this.advancedPanel1.TopBorder = false;
            this.advancedPanel1.UseGradient = false;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.AdvancedMode = false;
            this.m_buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonOk.AutoCheck = false;
            this.m_buttonOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonOk.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonOk.Checked = false;
            this.m_buttonOk.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.DisabledIcon = null;
            this.m_buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonOk.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonOk.Icon = null;
            this.m_buttonOk.Location = new System.Drawing.Point(508, 6);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonOk.ShowDialogIndicator = false;
            this.m_buttonOk.ShowSettingsIndicator = false;
            this.m_buttonOk.Size = new System.Drawing.Size(74, 74);
            this.m_buttonOk.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = FrameworkStrings.OK;
            this.m_buttonOk.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonOk.TextOffset = 0;
            this.m_buttonOk.Click += new System.EventHandler(this.OnOk);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.AdvancedMode = false;
            this.m_buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonCancel.AutoCheck = false;
            this.m_buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCancel.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCancel.Checked = false;
            this.m_buttonCancel.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.DisabledIcon = null;
            this.m_buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_buttonCancel.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonCancel.Icon = null;
            this.m_buttonCancel.Location = new System.Drawing.Point(428, 6);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCancel.ShowDialogIndicator = false;
            this.m_buttonCancel.ShowSettingsIndicator = false;
            this.m_buttonCancel.Size = new System.Drawing.Size(74, 74);
            this.m_buttonCancel.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = FrameworkStrings.CANCEL;
            this.m_buttonCancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCancel.TextOffset = 0;
            this.m_buttonCancel.Click += new System.EventHandler(this.OnCancel);
            // 
            // m_buttonCompareSettings
            // 
            this.m_buttonCompareSettings.ActiveTextColor = false;
            this.m_buttonCompareSettings.AdvancedMode = false;
            this.m_buttonCompareSettings.AutoCheck = false;
            this.m_buttonCompareSettings.AutoScaleIcon = false;
            this.m_buttonCompareSettings.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonCompareSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_buttonCompareSettings.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCompareSettings.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonCompareSettings.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonCompareSettings.Checked = false;
            this.m_buttonCompareSettings.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonCompareSettings.Description = "";
            this.m_buttonCompareSettings.DisabledIcon = null;
            this.m_buttonCompareSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonCompareSettings.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.m_buttonCompareSettings.Icon = null;
            this.m_buttonCompareSettings.IconID = null;
            this.m_buttonCompareSettings.IconMouseDown = null;
            this.m_buttonCompareSettings.IconMouseOver = null;
            this.m_buttonCompareSettings.Id = null;
            this.m_buttonCompareSettings.IgnoreSkin = false;
            this.m_buttonCompareSettings.Location = new System.Drawing.Point(0, 0);
            this.m_buttonCompareSettings.Name = "m_buttonCompareSettings";
            this.m_buttonCompareSettings.OneLine = false;
            this.m_buttonCompareSettings.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonCompareSettings.ShowDialogIndicator = false;
            this.m_buttonCompareSettings.ShowMenuIndicator = false;
            this.m_buttonCompareSettings.ShowSettingsIndicator = false;
            this.m_buttonCompareSettings.Size = new System.Drawing.Size(100, 84);
            this.m_buttonCompareSettings.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Normal;
            this.m_buttonCompareSettings.TabIndex = 2;
            this.m_buttonCompareSettings.Text = "Open settings file...";
            this.m_buttonCompareSettings.TextAntiAlias = false;
            this.m_buttonCompareSettings.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.m_buttonCompareSettings.TextOffset = 0;
            this.m_buttonCompareSettings.UseOverline = false;
            this.m_buttonCompareSettings.UseRightLine = false;
            this.m_buttonCompareSettings.UseVisualStyleBackColor = true;
            this.m_buttonCompareSettings.PriteZaControlUniqueID = null;
            this.m_buttonCompareSettings.Click += new System.EventHandler(this.m_buttonCompareSettings_Click);
            // 
            // CompareSettingsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 634);
            this.Controls.Add(this.m_panelMain);
            this.Controls.Add(this.advancedPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "CompareSettingsDialog";
            this.Text = "Compare settings";
            this.m_panelMain.ResumeLayout(false);
            this.m_panelHeader.ResumeLayout(false);
            this.m_panelHeader.PerformLayout();
            this.advancedPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Framework.Skin.Controls.AdvancedPanel m_panelMain;
        private Framework.Skin.Controls.AdvancedPanel m_panelHeader;
        private Framework.Skin.Controls.AdvancedPanel advancedPanel1;
        private Framework.Skin.Controls.AdvancedButton m_buttonOk;
        private Framework.Skin.Controls.AdvancedButton m_buttonCancel;
        private AdvancedButton m_buttonAll;
        private AdvancedButton m_buttonResetSettings;
        private AdvancedButton m_buttonNone;
        private ListViewEx m_listViewProperties;
        private SearchObjectTextBoxControl m_textBoxQuickSearch;
        private AdvancedButton m_buttonCompareSettings;
        /// <summary>
        /// The order of its items must match the indexes tested in IsFilterOutSetting.
        /// </summary>
        private AdvancedComboBox m_comboBoxSettingType;
        private AdvancedCheckBox m_checkBoxShowAll;
    }
}
