/*
 * Shows one button per variation feature of an IDM object and, for the checked button, a list of
 * that feature's allowed options, so the user can pick or clear an option. LoadVariations rebuilds
 * the buttons from the object's features and then clicks the button for the feature stored under
 * key 1. Clicking a button fills the list from IDMVariationManager.filterIDMObject and writes into
 * each item's tooltip the price change its option would cause. Picking an item stores its option
 * key in the object's SelectedVariationIDs under the feature ID and raises VariationChanged, and
 * the context menu's Remove deletes that entry. After each change every button is rechecked: it
 * gets a light red background when its chosen option is no longer allowed, and it is drawn bold
 * when it has no option or carries that flag.
 */
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using static Priteza.Framework.Get;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Framework.Sanitary.IDM.Variation;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SanitaryBrowser
{
    public partial class IDMObjectVariationsControl : UserControl
    {
        #region Data

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Thumbnail size for option items, 60 by 60 scaled by the DPI helper; passed to each list
        /// item built in UpdateImageListView.
        /// </summary>
        private Size ImageSize = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

        // gui
        private ContextMenu m_contextMenu;
        /// <summary>
        /// The single Remove entry of the context menu that all feature buttons share; its Enabled
        /// state is set again on every popup.
        /// </summary>
        private MenuItem m_removeMenuItem;
        #endregion
        #region Events
        /// <summary>
        /// Raised after the user stores an option from the list or removes one through the context
        /// menu.
        /// </summary>
        public event EventHandler VariationChanged;
        #endregion
        #region Properties

        /// <summary>
        /// The object being edited; its SelectedVariationIDs dictionary, keyed by feature ID text
        /// and holding option keys, is changed in place by this control.
        /// </summary>
        private IDMObject IDMObject { get; set; }

        /// <summary>
        /// Button of the feature whose options the list currently shows; set to null at the start
        /// of each load and set again when a button is clicked.
        /// </summary>
        private FeatureButton SelectedVariationButton { get; set; }

        /// <summary>
        /// Feature stored under key 1 in the manufacturer's feature map; its button is the one
        /// clicked automatically at the end of a load.
        /// </summary>
        private IDMFeature ProgramStyleFeature1 { get; set; }

        #endregion
        #region Constructor

        public IDMObjectVariationsControl()
        {
            this.InitializeComponent();
            // Needed so the per-option price differences written to item tooltips are shown.
            m_listViewVariationItems.ShowItemToolTip = true;
        }

        #endregion

        #region Methods

        public void LoadVariations(IDMObject idmObject)
        {
            IDMObject = idmObject;
            // Old buttons are removed and disposed first, so a second load doesn't add new buttons
            // beside the old ones.
            DeleteVariationButtons();

            SelectedVariationButton = null;
            // The feature map comes from the manufacturer database of the object's series; without
            // key 1 in it, the automatic click at the end finds no button.
            IDMManufacturerDBManager mdb = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);
            if (mdb.MapFeatures != null)
            {
                if (mdb.MapFeatures.ContainsKey(1))
                {
                    ProgramStyleFeature1 = mdb.MapFeatures[Convert.ToUInt32(uint.Parse("1"))];
                }
            }

            List<IDMFeature> features = IDMVariationManager.GetFeatures(idmObject);

            var newFeatures = new List<IDMFeature>();

            // Button order: first the features outside the basic set, in reverse of their given
            // order, then the basic features sorted by IDMFeatureComparer and reversed. For
            // example, with features A, B, C, D where B and D are basic and the comparer puts D
            // before B, the order is C, A, B, D.
            var filteredBasicFeatures = IDMVariationManager.Instance.FilteredToBasicFeatures(features);
            filteredBasicFeatures.Sort(new IDMVariationManager.IDMFeatureComparer());
            filteredBasicFeatures.Reverse();
            var clone = features.Where(x => !filteredBasicFeatures.Contains(x)).ToList();
            clone.Reverse();
            newFeatures.AddRange(clone);
            newFeatures.AddRange(filteredBasicFeatures);
            features = newFeatures;

            // Layout is held while the buttons are added and resumed before the automatic click.
            this.SuspendLayout();

            int tabIndex = 0;

            if (ProgramStyleFeature1 != null)
            {
                List<IDMOption> options = ProgramStyleFeature1.Options;
                IDMOption selectedProgramStyleOption = options?.FirstOrDefault();

                if (idmObject.SelectedVariationIDs.ContainsKey(ProgramStyleFeature1.FeatureID.ToString()))
                {
                    foreach (IDMOption featureOption in ProgramStyleFeature1.Options)
                    {
                        if (idmObject.SelectedVariationIDs[ProgramStyleFeature1.FeatureID.ToString()] == featureOption.OptionKey)
                        {
                            selectedProgramStyleOption = featureOption;
                            break;
                        }
                    }
                }
            }
            foreach (IDMFeature ff in features)
                this.AddViariationTab(ff, ref tabIndex);

            // Sizes the panel so it ends at the bottom edge of the first-added button; with no
            // buttons the designer height is kept.
            if (m_buttonsPanel.Controls.Count > 0)
                m_buttonsPanel.Height = m_buttonsPanel.Controls[0].Location.Y + m_buttonsPanel.Controls[0].Height;

            this.ResumeLayout();
            // Finds the button whose Tag is the same feature object as ProgramStyleFeature1 and
            // opens its options; if none matches, no button is checked and the list keeps its old
            // content.
            foreach (var item in m_buttonsPanel.Controls)
            {
                var tabButton = item as FeatureButton;
                if (tabButton != null)
                {
                    if (tabButton.Tag == ProgramStyleFeature1)
                    {
                        this.VariationButtonClick(tabButton);
                        break;
                    }
                }
            }
            // Runs after the automatic click so every button, not only the checked one, gets its
            // background and font from the current selections.
            ReloadButtonStates();
        }

        /// <summary>
        /// Used only when the list is not in List mode: the item's text becomes the option name and
        /// its one subitem the option's feature ID.
        /// </summary>
        private void ApplyVariationToImageListViewItem(ImageListViewItemIDMVariation listItem, IDMOption option)
        {
            listItem.SubItems.Clear();
            listItem.Text = option.Name;
            listItem.Tag = option;
            listItem.SubItems.Add(option.FeatureID);
        }

        /// <summary>
        /// A null button is ignored; otherwise the button is checked and then the list is refilled
        /// for its feature under a wait cursor. A button whose Tag is not a feature is still
        /// checked, but the list stays unchanged.
        /// </summary>
        private void VariationButtonClick(FeatureButton tabButton)
        {
            if (tabButton == null)
            {
                return;
            }

            HighlightTabButton(tabButton);

            using (new WaitCursor())
            {
                IDMFeature feature = tabButton.Tag as IDMFeature;
                if (feature != null)
                {
                    UpdateImageListView(feature);
                }
            }
        }

        public void SetIconSpacing()
        {
            this.m_listViewVariationItems.SetIconSpacing(20, 20);
        }

        private void AddViariationTab(IDMFeature feature, ref int tabIndex)
        {

            // Tab indexes follow the order in which buttons are added, counting up from the
            // caller's counter.
            FeatureButton tabButton = this.CreateTabButton();
            tabButton.TabIndex = tabIndex++;

            string name = feature.Name;
            // The feature's own name is kept only when the catalog language ID exists and, in
            // lower case, equals the current user's short language ID; otherwise a name is looked
            // up by feature ID.
            string languageId = IDMStringHelper.GetShortLanguageID(PritezaSettings.CurrentUserSettings.CurrentLanguage);
            if (IDMObject.DatabaseInfo?.Catalog?.ISO_Language_ID == null || IDMObject.DatabaseInfo.Catalog.ISO_Language_ID.ToLower() != languageId) 
            { 
                name = IDMStringHelper.GetVariationTypeName(feature.FeatureID);
            }
            tabButton.Text = name;

            tabButton.Tag = feature;
            tabButton.Feature = feature;
            // An option already stored for this feature is shown on the button by looking up its
            // option key.
            if (IDMObject.SelectedVariationIDs.ContainsKey(feature.FeatureID.ToString()))
            {
                string value = IDMObject.SelectedVariationIDs[feature.FeatureID.ToString()];
                tabButton.SelectedIDMOption = feature.GetOptionByOptionKey(value);
            }
            tabButton.Click += new EventHandler(this.VariationTabButtonClick);
            // All buttons share one context menu, and the handlers read SourceControl to tell
            // which button it was opened on.
            tabButton.ContextMenu = this.GetContextMenu();

            ShowItalicVariationIfNotSelected(tabButton);

            m_buttonsPanel.Controls.Add(tabButton);
        }
        /// <summary>
        /// Creates the menu on first use and returns that same instance afterwards.
        /// </summary>
        private ContextMenu GetContextMenu()
        {
            if (m_contextMenu == null)
            {
                m_contextMenu = new ContextMenu();
                m_contextMenu.Popup += M_contextMenu_Popup;
                m_removeMenuItem = new AdvancedMenuItem(FrameworkStrings.REMOVE, OnRemoveMenuItem) { AccessibleDescription = "IDMObjectVariationsControl" };
                m_removeMenuItem.Name = "m_removeMenuItem";
                m_contextMenu.MenuItems.Add(m_removeMenuItem);
            }

            return m_contextMenu;
        }

        private void M_contextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            FeatureButton btn = cm?.SourceControl as FeatureButton;
            // Remove is enabled only when the button under the menu has an option chosen.
            m_removeMenuItem.Enabled = btn?.SelectedIDMOption != null;
        }

        /// <summary>
        /// Clears the chosen option of the button the menu was opened on. VariationChanged is
        /// raised only if the object held an entry for that feature, but the button's font and all
        /// button states are refreshed either way.
        /// </summary>
        private void OnRemoveMenuItem(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contextMenu = menuItem?.Parent as ContextMenu;
            FeatureButton tabBtn = contextMenu?.SourceControl as FeatureButton;

            if (tabBtn != null)
            {
                IDMFeature feature = tabBtn.Tag as IDMFeature;
                tabBtn.SelectedIDMOption = null;
                if (IDMObject.SelectedVariationIDs.ContainsKey(feature.FeatureID.ToString()))
                {
                    IDMObject.SelectedVariationIDs.Remove(feature.FeatureID.ToString());
                    VariationChanged(this, e);
                }
                ShowItalicVariationIfNotSelected(tabBtn);

                ReloadButtonStates();
            }
            // When the cleared feature is the one on display, its highlighted item is deselected
            // as well.
            if (tabBtn == SelectedVariationButton)
            {
                if (m_listViewVariationItems.SelectedItem != null)
                    m_listViewVariationItems.ClearSelection();
            }
        }

        private void IdmObjectVariationsControl_SizeChanged(object sender, EventArgs e)
        {
        }

        internal void ApplySkin()
        {
            SkinManager.Skin.ProcessControlHirerarchy(this, new List<Type>());
        }
        #endregion

        #region Button helpers

        /// <summary>
        /// Click handler for every feature button; it is attached in AddViariationTab and detached
        /// in DeleteVariationButtons.
        /// </summary>
        private void VariationTabButtonClick(object sender, EventArgs e)
        {
            FeatureButton btn = sender as FeatureButton;
            VariationButtonClick(btn);
        }
        public void InitializeImageList()
        {
            DrawListView();
        }
        
        #endregion

        #region

        /// <summary>
        /// Puts the list in List mode with two new image lists of the DPI-scaled 60 by 60 size, the
        /// large one at 24-bit colour.
        /// </summary>
        private void DrawListView()
        {
            this.m_listViewVariationItems.ViewMode = ImageListViewMode.List;
            this.m_listViewVariationItems.LargeImgList = new ImageList();
            this.m_listViewVariationItems.SetLargeImageSize(Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(60, 60)));
            this.m_listViewVariationItems.LargeImgList.ColorDepth = ColorDepth.Depth24Bit;

            this.m_listViewVariationItems.SmallImgList = new ImageList()
            {
                ImageSize = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(new Size(60, 60)),
            };

            this.m_listViewVariationItems.InitStandardImages();
        }

        private void UpdateImageListView(IDMFeature feature)
        {
            // The list is cleared even when no feature is given.
            this.m_listViewVariationItems.Clear();

            if (feature == null)
            {
                return;
            }

            m_listViewVariationItems.BeginUpdate();

            // Only the options that filterIDMObject keeps for the object's current selections are
            // listed.
            foreach (IDMOption featureOption in IDMVariationManager.filterIDMObject(IDMObject, feature, IDMObject.ProductGroup.Series.DatabaseInfo, new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMVariationProperties(IDMObject)))
            {
                ImageListViewItemIDMVariation item = new ImageListViewItemIDMVariation(IDMObject.ProductGroup.Series.DatabaseInfo, featureOption, ImageSize);
                item.Tag = featureOption;
                // In List mode the item keeps what its constructor set; other modes get the option
                // name as text and a feature ID subitem.
                if (this.m_listViewVariationItems.ViewMode != ImageListViewMode.List)
                {
                    this.ApplyVariationToImageListViewItem(item, featureOption);
                }
                this.m_listViewVariationItems.Items.Add(item);

                // The item whose option key matches the stored key for its feature is preselected;
                // the option's FeatureID text is used directly as the dictionary key.
                if (IDMObject.SelectedVariationIDs.ContainsKey(featureOption.FeatureID) && IDMObject.SelectedVariationIDs[featureOption.FeatureID] == featureOption.OptionKey)
                {
                    item.Selected = true;
                }
            }

            // Tooltips are filled only after all items exist, because the price pass walks the
            // list's items.
            ShowItalicVariationIfNotSelected(feature);

            m_listViewVariationItems.EndUpdate();

            m_listViewVariationItems.Refresh();

            // The list scrolls to the top first, then brings any selected item into view.
            m_listViewVariationItems.ScrollToTop();
            m_listViewVariationItems.EnsureVisibleSelected();
        }

        /// <summary>
        /// Writes into each listed item's tooltip the price change its option would cause. A clone
        /// of the object drops this feature's choice and is priced once as the base. Each item's
        /// option is then set on the same clone under its feature ID, and the clone is priced
        /// again. For example, with a base of 100, an option giving 112.5 shows +12.5, one giving
        /// 95 shows -5, and an equal price shows 0.
        /// </summary>
        private void ShowItalicVariationIfNotSelected(IDMFeature feature)
        {
            IDMObject testCloset = IDMObject.Clone();

            if (testCloset.SelectedVariationIDs.ContainsKey(feature.FeatureID.ToString()))
            {
                testCloset.SelectedVariationIDs.Remove(feature.FeatureID.ToString());
            }
            var tryPrice = testCloset.CalculatePrice();
            foreach (var item in m_listViewVariationItems.Items)
            {
                if (item is ImageListViewItemIDMVariation i)
                {
                    if (i.Tag is IDMOption escapedOption)
                    {
                        if (testCloset.SelectedVariationIDs.ContainsKey(escapedOption.FeatureID) == false)
                        {
                            testCloset.SelectedVariationIDs.Add(escapedOption.FeatureID, "");
                        }
                        testCloset.SelectedVariationIDs[escapedOption.FeatureID] = escapedOption.OptionKey;
                        double diff = testCloset.CalculatePrice() - tryPrice;
                        ((ListViewItem)i).ToolTipText = diff > 0 ? "+" + diff : diff.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The button of a feature with no option chosen, or with one no longer valid, is shown in
        /// the emphasised font.
        /// </summary>
        private void ShowItalicVariationIfNotSelected(FeatureButton button)
        {
            if (button != null)
            {
                SetButtonItalic(button.SelectedIDMOption == null || button.DrawLightRedBaground, button);
            }
        }

        /// <summary>
        /// The clicked feature's button is the checked one; the others are unchecked.
        /// </summary>
        private void HighlightTabButton(FeatureButton tabButton)
        {
            foreach (Control ctrl in this.m_buttonsPanel.Controls)
            {
                if (ctrl is FeatureButton btn)
                {
                    btn.IsChecked = btn == tabButton;
                }
            }
            // Remembered so the list's selection handler and the Remove command know which
            // feature's button to update.
            this.SelectedVariationButton = tabButton;
        }

        /// <summary>
        /// True sets a bold copy of the control's current font and false a regular copy; a new Font
        /// object is made on each call.
        /// </summary>
        private void SetButtonItalic(bool setItalic, Control control)
        {
            if (setItalic)
            {
                control.Font = (new Font(control.Font, FontStyle.Bold));
            }
            else
            {
                control.Font = (new Font(control.Font, FontStyle.Regular));
            }
        }

        /// <summary>
        /// Buttons dock to the top of the panel at full panel width and a DPI-scaled height of 35.
        /// </summary>
        private FeatureButton CreateTabButton()
        {
            FeatureButton btn = new FeatureButton();
            btn.Dock = DockStyle.Top;
            btn.Size = new Size(m_buttonsPanel.Width, DpiCompensateHelper.CompensateDpi(35));
            btn.UseVisualStyleBackColor = true;
            return btn;
        }

        private void DeleteVariationButtons()
        {
            // Buttons are gathered first and removed afterwards, so the panel's collection isn't
            // changed while it is enumerated; each one loses its click handler and is disposed.
            List<Button> buttonsToDelete = new List<Button>();
            foreach (Control ctrl in m_buttonsPanel.Controls)
            {
                Button btn = ctrl as Button;

                if (btn != null)
                {
                    buttonsToDelete.Add(btn);
                }
            }
            foreach (Button btn in buttonsToDelete)
            {
                this.m_buttonsPanel.Controls.Remove(btn);
                btn.Click -= this.VariationTabButtonClick;

                btn.Dispose();
            }
        }
        /// <summary>
        /// Runs when the list selection changes. With a checked button and exactly one selected
        /// item, the item's option key is stored under its feature ID, either added or overwritten.
        /// The button then shows the option, VariationChanged is raised and all button states are
        /// rechecked. If the item's Tag is not an option, the button's option is cleared but the
        /// dictionary is left alone. Zero or several selected items do nothing.
        /// </summary>
        private void AlignActianScrollBarStartPosition(object sender, EventArgs e)
        {
            if (this.SelectedVariationButton == null)
            {
                return;
            }
            using (new WaitCursor())
            {
                if (this.m_listViewVariationItems.SelectedItems.Count == 1)
                {
                    IDMOption featureOption = this.m_listViewVariationItems.SelectedItems[0].Tag as IDMOption;
                    object programStyleElementTvp = this.m_listViewVariationItems.SelectedItems[0].Tag;

                    if (featureOption != null)
                    {
                        if (this.IDMObject.SelectedVariationIDs.ContainsKey(featureOption.FeatureID))
                        {
                            this.IDMObject.SelectedVariationIDs[featureOption.FeatureID] = featureOption.OptionKey;
                        }
                        else
                        {
                            this.IDMObject.SelectedVariationIDs.Add(featureOption.FeatureID, featureOption.OptionKey);
                        }
                    }

                    this.SelectedVariationButton.SelectedIDMOption = featureOption;
                    this.ShowItalicVariationIfNotSelected(this.SelectedVariationButton);
                    this.VariationChanged(this, e);

                    ReloadButtonStates();
                }
            }
        }

        /// <summary>
        /// A button whose chosen option is missing from the options filterIDMObject now allows gets
        /// the light red background; a button with no option is never marked. The font is reset
        /// only for buttons whose mark changes. For example, if another choice removes feature X's
        /// stored option from X's filtered list, X's button turns red and bold.
        /// </summary>
        private void ReloadButtonStates()
        {
            foreach (Control ctrl in this.m_buttonsPanel.Controls)
            {
                if (ctrl is FeatureButton btn)
                {
                    IDMFeature btnFeature = btn.Feature;

                    List<IDMOption> items = IDMVariationManager.filterIDMObject(IDMObject, btnFeature, IDMObject.ProductGroup.Series.DatabaseInfo, new Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMVariationProperties(IDMObject));

                    bool show = false;

                    if (btn.SelectedIDMOption != null)
                    {
                        show = !items.Contains(btn.SelectedIDMOption);
                    }

                    if (btn.DrawLightRedBaground != show)
                    {
                        btn.DrawLightRedBaground = show;
                        this.ShowItalicVariationIfNotSelected(btn);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the bold or regular font again to every button; controls that aren't buttons
        /// reach the overload as null and are skipped.
        /// </summary>
        private void ReloadButtonStatesFonts()
        {
            foreach (Control ctrl in this.m_buttonsPanel.Controls)
            {
                FeatureButton btn = ctrl as FeatureButton;
                ShowItalicVariationIfNotSelected(btn);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-created controls: the option list fills the left panel below the buttons panel,
        /// which is docked at the top.
        /// </summary>
        private ImageListView m_listViewVariationItems;
        private AdvancedPanel m_leftPanel;
        private AdvancedPanel m_buttonsPanel;
        private AdvancedPanel m_gridPanel;
        /// <summary>
        /// Hidden right-hand panel holding the grid panel and a default option group label; none of
        /// this class's methods make it visible.
        /// </summary>
        private Panel m_panelRightLists;
        private Panel m_panelDefaultOptionGroup;
        private Label label1;

        /// <summary>
        /// SelectedIndexChanged of the list is wired to AlignActianScrollBarStartPosition, which
        /// stores the user's pick; SizeChanged of the control and of the left panel go to an empty
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_listViewVariationItems = new Priteza.Framework.Skin.Controls.ImageListView();
            this.m_leftPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_buttonsPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_gridPanel = new Priteza.Framework.Skin.Controls.AdvancedPanel();
            this.m_panelRightLists = new System.Windows.Forms.Panel();
            this.m_panelDefaultOptionGroup = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_leftPanel.SuspendLayout();
            this.m_panelRightLists.SuspendLayout();
            this.m_panelDefaultOptionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_listViewVariationItems
            // 
            this.m_listViewVariationItems.Alignment = System.Windows.Forms.ListViewAlignment.Top;
            this.m_listViewVariationItems.AllowColumnReorder = false;
            this.m_listViewVariationItems.AscendingSortedImg = null;
            this.m_listViewVariationItems.AutoFocusWhileDragItem = false;
            this.m_listViewVariationItems.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_listViewVariationItems.CellSelectionColor = System.Drawing.Color.FromArgb(235, 93, 11);
            this.m_listViewVariationItems.CorruptImg = null;
            this.m_listViewVariationItems.DescendingSortedImg = null;
            this.m_listViewVariationItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listViewVariationItems.EditMode = true;
            this.m_listViewVariationItems.FullRowSelect = true;
            this.m_listViewVariationItems.HideSelectionAdvanced = true;
            this.m_listViewVariationItems.IsLastColumnFill = true;
            this.m_listViewVariationItems.LabelEdit = false;
            this.m_listViewVariationItems.LoadingImg = null;
            this.m_listViewVariationItems.Location = new System.Drawing.Point(0, 943);
            this.m_listViewVariationItems.Margin = new System.Windows.Forms.Padding(6);
            this.m_listViewVariationItems.MultiSelect = false;
            this.m_listViewVariationItems.NAImg = null;
            this.m_listViewVariationItems.Name = "m_listViewVariationItems";
            this.m_listViewVariationItems.OverrideZoomingOnMouseWheel = false;
            this.m_listViewVariationItems.RowSelectionColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_listViewVariationItems.ShowProgressBar = true;
            this.m_listViewVariationItems.Size = new System.Drawing.Size(632, 499);
            this.m_listViewVariationItems.SizeImageOfBothMode = new System.Drawing.Size(60, 60);
            this.m_listViewVariationItems.Sorted = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewVariationItems.SortedColumn = -1;
            this.m_listViewVariationItems.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewVariationItems.TabIndex = 17;
            this.m_listViewVariationItems.ViewMode = Priteza.Framework.Skin.Controls.ImageListViewMode.List;
            this.m_listViewVariationItems.SelectedIndexChanged += new System.EventHandler(this.AlignActianScrollBarStartPosition);
            // 
            // m_leftPanel
            // 
            this.m_leftPanel.Advanced3DBorder = false;
            this.m_leftPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_leftPanel.BottomBorder = false;
            this.m_leftPanel.Controls.Add(this.m_listViewVariationItems);
            this.m_leftPanel.Controls.Add(this.m_buttonsPanel);
            this.m_leftPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_leftPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_leftPanel.IgnoreSkin = false;
            this.m_leftPanel.IsCurrent = false;
            this.m_leftPanel.Location = new System.Drawing.Point(0, 0);
            this.m_leftPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_leftPanel.Name = "m_leftPanel";
            this.m_leftPanel.NeedPaintDeepness = false;
            this.m_leftPanel.Size = new System.Drawing.Size(632, 1442);
            this.m_leftPanel.TabIndex = 18;
            this.m_leftPanel.TopBorder = false;
            this.m_leftPanel.UseGradient = false;
            this.m_leftPanel.SizeChanged += new System.EventHandler(this.IdmObjectVariationsControl_SizeChanged);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Advanced3DBorder = false;
            this.m_buttonsPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonsPanel.BottomBorder = false;
            this.m_buttonsPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_buttonsPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_buttonsPanel.IgnoreSkin = false;
            this.m_buttonsPanel.IsCurrent = false;
            this.m_buttonsPanel.Location = new System.Drawing.Point(0, 0);
            this.m_buttonsPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_buttonsPanel.NeedPaintDeepness = false;
            this.m_buttonsPanel.Size = new System.Drawing.Size(632, 943);
            this.m_buttonsPanel.TabIndex = 0;
            this.m_buttonsPanel.TopBorder = false;
            this.m_buttonsPanel.UseGradient = false;
            // 
            // m_gridPanel
            // 
            this.m_gridPanel.Advanced3DBorder = false;
            this.m_gridPanel.BackColorGradient = System.Drawing.Color.White;
            this.m_gridPanel.BottomBorder = false;
            this.m_gridPanel.DarkShadeColor = System.Drawing.Color.FromArgb(168, 155, 140);
            this.m_gridPanel.ForeColorGradient = System.Drawing.Color.FromArgb(233, 229, 224);
            this.m_gridPanel.IgnoreSkin = false;
            this.m_gridPanel.IsCurrent = false;
            this.m_gridPanel.Location = new System.Drawing.Point(212, 654);
            this.m_gridPanel.Margin = new System.Windows.Forms.Padding(6);
            this.m_gridPanel.Name = "m_gridPanel";
            this.m_gridPanel.NeedPaintDeepness = false;
            this.m_gridPanel.Size = new System.Drawing.Size(241, 274);
            this.m_gridPanel.TabIndex = 19;
            this.m_gridPanel.TopBorder = false;
            this.m_gridPanel.UseGradient = false;
            this.m_gridPanel.Visible = false;
            // 
            // m_panelRightLists
            // 
            this.m_panelRightLists.Controls.Add(this.m_gridPanel);
            this.m_panelRightLists.Controls.Add(this.m_panelDefaultOptionGroup);
            this.m_panelRightLists.Location = new System.Drawing.Point(877, 936);
            this.m_panelRightLists.Name = "m_panelRightLists";
            this.m_panelRightLists.Size = new System.Drawing.Size(161, 220);
            this.m_panelRightLists.TabIndex = 21;
            this.m_panelRightLists.Visible = false;
            // 
            // m_panelDefaultOptionGroup
            // 
            this.m_panelDefaultOptionGroup.Controls.Add(this.label1);
            this.m_panelDefaultOptionGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelDefaultOptionGroup.Location = new System.Drawing.Point(0, 0);
            this.m_panelDefaultOptionGroup.Name = "m_panelDefaultOptionGroup";
            this.m_panelDefaultOptionGroup.Size = new System.Drawing.Size(161, 220);
            this.m_panelDefaultOptionGroup.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(161, 75);
            this.label1.TabIndex = 0;
            this.label1.Text = "Default Option Group (Kitchen preset)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IDMObjectVariationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_leftPanel);
            this.Controls.Add(this.m_panelRightLists);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "IDMObjectVariationsControl";
            this.Size = new System.Drawing.Size(632, 1442);
            this.SizeChanged += new System.EventHandler(this.IdmObjectVariationsControl_SizeChanged);
            this.m_leftPanel.ResumeLayout(false);
            this.m_panelRightLists.ResumeLayout(false);
            this.m_panelDefaultOptionGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
