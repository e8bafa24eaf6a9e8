/*
 * Shows one editable sanitary object's variation groups as a stack of buttons above a single list
 * view that lists the choices of the pressed button. Loading reads material, geometry and series
 * groups from the manufacturer database, adds material groups of chosen attachments, drops groups
 * other groups depend on and creates one button per group. Pressing a button fills the list with
 * material swatches, geometry thumbnails or series tiles. Picking a list item relabels the button,
 * raises ChangeObjectVariation, stores the choice on the object and normally rebuilds the buttons.
 * SettingObject blocks writing choices back while buttons are being built, and each database use
 * is bracketed by OpenConnection and CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sani;
using Priteza.Framework.DB.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    /// <summary>
    /// Shows the variations of a sanitary object and lets the user choose them.
    /// </summary>
    public partial class SaniObjectVariationControl : UserControl
    {
        #region Public Delegates


        /// <summary>
        /// Handler for a changed variation selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="variationGroup"></param>
        /// <param name="variationItem"></param>
        public delegate void VariationChangedHandler(object sender, VariationGroup variationGroup, VariationItem variationItem);

        #endregion

        #region Private Memebers

        /// <summary>
        /// Thumbnails for the geometry list, cleared and refilled by InitListViewGVG.
        /// </summary>
        private ImageList imageListVariationItems = new ImageList();
        /// <summary>
        /// Material swatches for the material list, cleared and refilled by InitListViewMVG.
        /// </summary>
        private ImageList imageListVariationGroups = new ImageList();

        private System.ComponentModel.IContainer components;

        //only to update view once since after setting the EditableSaniObject all variation settings array items will be added
        bool m_SettingObjectFirstTime = true;

        /// <summary>
        /// Holds one icon at index 0 that every series tile uses. It is created on first use and
        /// rebuilt on skin changes.
        /// </summary>
        private ImageList imageListSeries;

        #endregion

        #region Private Properties

        /// <summary>
        /// Set by SetEditableObject. The other methods read it without a null check, so
        /// SetEditableObject must run first.
        /// </summary>
        EditableSaniObject EditableSaniObject
        {
            get;
            set;
        }

        /// <summary>
        /// Looked up again on every access from the current object's DBInfo.
        /// </summary>
        private SaniManufacturerDBManager SaniManufacturerDBManager
        {
            get
            {
                return SaniDBManager.Instance.GetManufacturerDBManager(EditableSaniObject.DBInfo);
            }
        }

        /// <summary>
        /// The pressed group button. Its Tag tells which group a list selection belongs to.
        /// </summary>
        AdvancedButton SelectedVariationButton
        {
            get;
            set;
        }
        /// <summary>
        /// The one list for all groups. View is LargeIcon for material and geometry groups and Tile
        /// for series.
        /// </summary>
        private ListViewEx listViewVariationItems;

        #endregion

        #region Public Events

        /// <summary>
        /// Event called when the user selects a variation item.
        /// </summary>
        public event VariationChangedHandler ChangeObjectVariation;

        #endregion

        #region Public Properties

        /// <summary>
        /// Does this sani object has variations
        /// </summary>
        public bool HasVariations
        {
            // Set from the result of PopulateVariations on each load and refresh.
            get;
            set;
        }

        /// <summary>
        /// True while buttons are built or rebuilt. SetObjectVariation returns early then, so
        /// selections made while filling are not written back to the object.
        /// </summary>
        private bool SettingObject
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Contructor
        /// </summary>
        public SaniObjectVariationControl()
        {
            InitializeComponent();
            // This subscription is removed again in Dispose.
            Priteza.Framework.Get.SkinManager.SkinThemeChanged += SkinThemeChanged;
            AdjustColors();
        }

        void SkinThemeChanged(object sender, EventArgs e)
        {
            AdjustColors();
            // Series icons are rebuilt only if the series list was already created. Otherwise
            // InitListViewSeries creates them on first use.
            if (imageListSeries != null)
            {
                InitImageListSeries();
            }
        }

        void AdjustColors()
        {
            listViewVariationItems.BackColor = ColorSchema.PanelBackgroundColor;
            listViewVariationItems.ForeColor = ColorSchema.FontColor;
        }

        /// <summary>
        /// Set editable sani oject to show and handle it's variations in UI.
        /// </summary>
        /// <param name="editableSaniObject"></param>
        /// <returns></returns>
        public bool SetEditableObject(EditableSaniObject editableSaniObject)
        {
            // Returns false when no material, geometry or series button was created. The finally
            // still closes the connection and clears SettingObject on that early return.
            try
            {
                SettingObject = true;
                EditableSaniObject = editableSaniObject;
                //begin traverse variations
                SaniManufacturerDBManager.OpenConnection();
                //remove variations
                RemoveExistingButtons();
                // Clearing the selection after removing the buttons stops
                // HandleVariationButtonClick from restyling a button of the previous object.
                SelectedVariationButton = null;

                SuspendLayout();
                HasVariations = PopulateVariations();
                ResumeLayout();

                if (!HasVariations)
                {
                    return false;
                }

                // Presses the first button so the list opens on its group. SettingObject is still
                // true, so any stored item marked in the list is not written back.
                ResizeVariationItemList();
            }
            finally
            {
                SaniManufacturerDBManager.CloseConnection();
                SettingObject = false;
            }

            // With the flag false, a selection event raised while resetting the spacing skips
            // RefreshVariations. The flag is set back to true right after.
            m_SettingObjectFirstTime = false;

            ResetIconSpacing();

            m_SettingObjectFirstTime = true;

            return true;
        }

        /// <summary>
        /// Creates UI by current SaniObject variations data
        /// </summary>
        /// <returns>true if there is any variation, false otherwise</returns>
        public bool RefreshVariations()
        {

            try
            {
                SettingObject = true;
                //begin traverse variations
                SaniManufacturerDBManager.OpenConnection();

                SuspendLayout();
                // With repair true, the old buttons are removed only after the database queries,
                // just before the new ones are added.
                HasVariations = PopulateVariations(true);
                ResumeLayout();

                if (!HasVariations)
                {
                    return false;
                }

                // Presses the rebuilt button that matches the old selection, by text or group ID,
                // so the pushed style and bold font return. The list itself is not refilled. If
                // several buttons match, each is pressed in turn and the last stays selected.
                if (SelectedVariationButton != null)
                {
                    foreach (Control controlA in this.Controls)
                    {
                        AdvancedButton button = controlA as AdvancedButton;
                        if (button != null && IsVariationButtonSame(button, SelectedVariationButton))
                        {
                            HandleVariationButtonClick(button);
                        }
                    }
                }
            }
            finally
            {
                SaniManufacturerDBManager.CloseConnection();
                SettingObject = false;
            }

            //do dirty hack to adjust the list view icon size
            m_SettingObjectFirstTime = false;

            ResetIconSpacing();

            m_SettingObjectFirstTime = true;

            return true;
        }

        /// <summary>
        /// Equal text is a match first, which is the only way series buttons, whose Tag is a list,
        /// can match. Otherwise both tags must be geometry groups, or both material groups, with
        /// the same VariationGroupID. A group button's bracketed item name can differ between
        /// rebuilds, so the ID test still pairs them.
        /// </summary>
        bool IsVariationButtonSame(AdvancedButton a, AdvancedButton b)
        {
            if (a.Text == b.Text)
            {
                return true;
            }

            GeometryVariationGroup gA = a.Tag as GeometryVariationGroup;
            if (gA != null)
            {
                GeometryVariationGroup gB = b.Tag as GeometryVariationGroup;
                if (gB != null)
                {
                    if (gA.VariationGroupID == gB.VariationGroupID)
                    {
                        return true;
                    }
                }
            }

            MaterialVariationGroup mA = a.Tag as MaterialVariationGroup;
            if (mA != null)
            {
                MaterialVariationGroup mB = b.Tag as MaterialVariationGroup;
                if (mB != null)
                {
                    if (mA.VariationGroupID == mB.VariationGroupID)
                    {
                        return true;
                    }
                }

            }


            return false;
        }

        /// <summary>
        /// Corrects the dirty problem of display issues when it is iconed.
        /// </summary>
        public void ResetIconSpacing()
        {
            // Fixed 20 by 20 spacing. It is called on every paint as well as after each load and
            // refresh.
            listViewVariationItems.SetIconSpacing(20, 20);
        }

        /// <summary>
        /// Gathers the object's groups and adds the material groups of objects chosen in ATTACHMENT
        /// geometry groups. It leaves out every group listed as dependent, then creates material,
        /// geometry and series buttons in that order.
        /// </summary>
        bool PopulateVariations(bool repair = false)
        {
            //first get all variation groups that this object is dependent.
            List<uint> dependentVariationGroupsIDs = SaniManufacturerDBManager.GetDependentVariationGroupIDs(EditableSaniObject.ObjectID);

            //get material variations
            List<MaterialVariationGroup> materialVariationGroups = SaniManufacturerDBManager.GetMaterialVariationGroups(EditableSaniObject.ObjectID);

            //get geometry variations
            List<GeometryVariationGroup> variationGroups = SaniManufacturerDBManager.GetGeometryVariationGroups(EditableSaniObject.ObjectID);


            List<MaterialVariationGroup> moreMaterialVarationGroups = new List<MaterialVariationGroup>();
            foreach (GeometryVariationGroup geometryVariationGroup in variationGroups)
            {
                if (geometryVariationGroup.VariationType == SanitaryVariationTypes.ATTACHMENT)
                {
                    // Only attachment groups that already hold a chosen item contribute, and the
                    // chosen item's own sani object supplies the extra groups.
                    if (EditableSaniObject.SelectedVariationIDs.ContainsKey(geometryVariationGroup.VariationGroupID))
                    {
                        GeometryVariationItem gvi = SaniManufacturerDBManager.GetGeometryVariationItem(EditableSaniObject.SelectedVariationIDs[geometryVariationGroup.VariationGroupID]);
                        if (gvi?.SaniObject != null)
                        {
                            moreMaterialVarationGroups.AddRange(SaniManufacturerDBManager.GetMaterialVariationGroups(gvi.SaniObject.ObjectID));
                        }
                    }
                }
            }

            foreach (MaterialVariationGroup otherMvg in moreMaterialVarationGroups)
            {
                // Each extra group with no stored choice is seeded with its default variation, so
                // its button label can show an item.
                if (!EditableSaniObject.SelectedVariationIDs.ContainsKey(otherMvg.VariationGroupID))
                {
                    EditableSaniObject.SelectedVariationIDs.Add(otherMvg.VariationGroupID, otherMvg.DefaultVariationID);
                }
            }
            // A group can now appear twice, for example when two attachments share it. The
            // material overload drops the repeats by VariationGroupID.
            materialVariationGroups.AddRange(moreMaterialVarationGroups);

            //filter only those groups which are not dependent on other groups.
            List<MaterialVariationGroup> independentMvg = new List<MaterialVariationGroup>();
            foreach (MaterialVariationGroup item in materialVariationGroups)
            {
                if (!dependentVariationGroupsIDs.Contains(item.VariationGroupID))
                {
                    independentMvg.Add(item);
                }
            }

            List<GeometryVariationGroup> independentGvg = new List<GeometryVariationGroup>();
            foreach (GeometryVariationGroup item in variationGroups)
            {
                if (!dependentVariationGroupsIDs.Contains(item.VariationGroupID))
                {
                    independentGvg.Add(item);
                }
            }

            //get series variations
            List<SaniSeries> seriesList = SaniManufacturerDBManager.GetSecondarySeriesOfSaniObject(EditableSaniObject.ObjectID);

            if (repair)
            {
                //remove the old buttons before they are created again
                RemoveExistingButtons();
            }

            // The non-short-circuit | runs all three overloads so every kind of button is created.
            // The result is true if any of them added a button. With Dock Top, the last-added
            // control docks first and so sits highest.
            return PopulateVariations(independentMvg) | PopulateVariations(independentGvg) | PopulateVariations(seriesList);
        }

        /// <summary>
        /// One button stands for all secondary series. Its Tag is the list itself, which
        /// OnVariationButtonClick uses to show tiles. The label reads
        /// EditableSaniObject.Series.Name, so Series must not be null.
        /// </summary>
        bool PopulateVariations(List<SaniSeries> seriesList)
        {
            if (seriesList.Count == 0)
            {
                return false;
            }

            AdvancedButton button = CreateVariationButton();
            button.Text = DrametroResourceStrings.SERIES + " [" + EditableSaniObject.Series.Name + "]";
            button.Tag = seriesList;
            button.Click += OnVariationButtonClick;
            this.Controls.Add(button);
            return true;
        }

        /// <summary>
        /// Lists each secondary series and then the object's own series in bold. Ascending sorting
        /// places the bold item by name among the others. Tiles are display-only, because
        /// OnListSelectionChanged clears any selection made in Tile view.
        /// </summary>
        private void InitListViewSeries(List<SaniSeries> seriesList)
        {
            listViewVariationItems.BeginUpdate();
            if (imageListSeries == null)
            {
                InitImageListSeries();
            }

            listViewVariationItems.Items.Clear();

            listViewVariationItems.View = View.Tile;
            // Each tile spans the control's full width and is 30 DPI-scaled pixels high.
            listViewVariationItems.TileSize = new Size(Width, DpiCompensateHelper.CompensateDpi(30));

            listViewVariationItems.SmallImageList = imageListSeries;
            listViewVariationItems.LargeImageList = imageListSeries;

            listViewVariationItems.Sorting = SortOrder.Ascending;

            listViewVariationItems.Dock = DockStyle.Fill;

            foreach (SaniSeries series in seriesList)
            {
                ListViewItem item = new ListViewItem(series.Name, 0);
                listViewVariationItems.Items.Add(item);
            }
            ListViewItem selectedSeries = new ListViewItem(EditableSaniObject.Series.Name, 0);
            selectedSeries.Font = new Font(selectedSeries.Font, FontStyle.Bold);
            listViewVariationItems.Items.Add(selectedSeries);

            listViewVariationItems.EndUpdate();
            listViewVariationItems.EnsureVisible(0);
        }

        /// <summary>
        /// Rebuilt on every skin change so the icon comes from the active skin.
        /// </summary>
        /// <summary>
        /// A geometry variation is shown by the thumbnail of its object; null when it has none.
        /// </summary>
        private static Image CreateGeometryVariationItemImage(GeometryVariationItem item)
        {
            // Returns null when the item, its object or the thumbnail file is missing. Callers
            // then leave the button without an icon or use a blank bitmap.
            if (item?.SaniObject == null || !System.IO.File.Exists(item.SaniObject.ThumbnailFileName))
                return null;
            return ImageUtil.DecodeVsJpeg(item.SaniObject.ThumbnailFileName, true);
        }

        private void InitImageListSeries()
        {
            // 24x24 scaled for DPI, with 32-bit colour.
            imageListSeries = new ImageList
            {
                ImageSize = DpiCompensateHelper.CompensateDpi(new Size(24, 24)),
                ColorDepth = ColorDepth.Depth32Bit
            };
            imageListSeries.Images.Add(Priteza.Framework.Get.SkinManager.GetImageById("TileDBBrowser\\Series.png"));
        }

        /// <summary>
        /// Repeats are dropped by VariationGroupID and the first one is kept. TabIndex counts from
        /// 0 in each overload, so material and geometry buttons share indices.
        /// </summary>
        bool PopulateVariations(List<MaterialVariationGroup> materialVariationGroups)
        {
            if (materialVariationGroups.Count == 0)
            {
                return false;
            }

            Dictionary<uint, MaterialVariationGroup> dict = new Dictionary<uint, MaterialVariationGroup>();
            foreach (MaterialVariationGroup mvg in materialVariationGroups)
            {
                if (!dict.ContainsKey(mvg.VariationGroupID))
                {
                    dict.Add(mvg.VariationGroupID, mvg);
                }
            }

            AdvancedButton button = null;
            int tabOrder = 0;
            foreach (KeyValuePair<uint, MaterialVariationGroup> kvp in dict)
            {
                MaterialVariationGroup variationGroup = kvp.Value;

                button = CreateVariationButton();
                button.TabIndex = tabOrder++;

                button.Tag = variationGroup;
                button.Text = variationGroup.Description;

                button.Click += OnVariationButtonClick;

                // A group with a stored choice gets a swatch icon and a label such as "Colour
                // [White]". If the stored ID no longer resolves to an item, the label stays the
                // bare description.
                if (EditableSaniObject.SelectedVariationIDs.ContainsKey(variationGroup.VariationGroupID))
                {
                    //get current selection for variation
                    uint selectedVariationID = EditableSaniObject.SelectedVariationIDs[variationGroup.VariationGroupID];
                    //get selected variation item
                    MaterialVariationItem varItem = SaniManufacturerDBManager.GetMaterialVariationItem(selectedVariationID);
                    if (varItem == null)
                    {
                        button.Text = variationGroup.Description;
                    }
                    else
                    {
                        // The swatch is rendered at 60x60, scaled for DPI, then turned into a
                        // 32-pixel icon.
                        Size size = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
                        Image img = ImageRenderer.CreateMaterialImage(varItem.SaniMaterial.Material, size);
                        button.Icon = ImageRenderer.CreateIconFromImage(
                            img, DpiCompensateHelper.CompensateDpi(32), true);
                        button.Text = variationGroup.Description + "  [" + varItem.Description + "]";
                    }
                }

                this.Controls.Add(button);
            }
            return true;
        }

        /// <summary>
        /// Groups are not checked for repeats here. The label stays the bare description even when
        /// an item is chosen, and only the icon shows the chosen item's thumbnail.
        /// </summary>
        bool PopulateVariations(List<GeometryVariationGroup> variationGroups)
        {
            if (variationGroups.Count == 0)
            {
                return false;
            }

            AdvancedButton button = null;
            int tabOrder = 0;
            foreach (GeometryVariationGroup variationGroup in variationGroups)
            {
                button = CreateVariationButton();
                button.TabIndex = tabOrder++;

                button.Tag = variationGroup;
                button.Text = variationGroup.Description;

                button.Click += OnVariationButtonClick;

                if (EditableSaniObject.SelectedVariationIDs.ContainsKey(variationGroup.VariationGroupID))
                {
                    //get current selection for variation
                    uint selectedVariationID = EditableSaniObject.SelectedVariationIDs[variationGroup.VariationGroupID];
                    //get selected variation item
                    GeometryVariationItem varItem = SaniManufacturerDBManager.GetGeometryVariationItem(selectedVariationID);
                    Image image = CreateGeometryVariationItemImage(varItem);
                    if (image != null)
                    {
                        button.Icon = ImageRenderer.CreateIconFromImage(
                            image,
                            DpiCompensateHelper.CompensateDpi(32),
                            true);
                    }
                }

                this.Controls.Add(button);
            }
            return true;
        }

        /// <summary>
        /// Removes variation buttons
        /// </summary>
        void RemoveExistingButtons()
        {
            // The buttons are collected first, so removing them does not disturb the enumeration
            // of Controls. Every Button is removed, not only AdvancedButtons.
            List<Button> toRemove = new List<Button>();
            foreach (Control control in this.Controls)
            {
                Button button = control as Button;
                if (button != null)
                {
                    toRemove.Add(button);
                }
            }
            foreach (Button button in toRemove)
            {
                this.Controls.Remove(button);
                // The click handler is detached and the button disposed, because buttons are
                // created anew on every load or repair.
                button.Click -= OnVariationButtonClick;
                button.Dispose();
            }
        }

        /// <summary>
        /// Uses fixed colours and a 354x35 DPI-scaled size. Dock Top stacks the buttons above the
        /// list view, which fills the remaining space.
        /// </summary>
        AdvancedButton CreateVariationButton()
        {
            return new AdvancedButton
            {
                AdvancedMode = false,
                AutoCheck = false,
                BackColor = Color.FromArgb(233, 229, 224),
                BackColorGradient = Color.White,
                BorderStyleLeft = BorderStyles.NONE,
                BorderStyleRight = BorderStyles.NONE,
                DarkShadeColor = Color.FromArgb(168, 155, 140),
                ForeColorGradient = Color.FromArgb(233, 229, 224),
                Orientation = Orientation.Horizontal,
                Style = ButtonStyles.NORMAL,
                Dock = DockStyle.Top,
                Size = DpiCompensateHelper.CompensateDpi(new Size(354, 35)),
                UseVisualStyleBackColor = true
            };
        }

        /// <summary>
        /// Presses the first AdvancedButton in Controls. That is the first material group's button
        /// when material groups exist, else the first geometry button, else the series button. At
        /// least one button must exist, because OnVariationButtonClick reads the sender's Tag.
        /// </summary>
        void ResizeVariationItemList()
        {
            AdvancedButton varButton = null;
            foreach (Control control in this.Controls)
            {
                if (control is AdvancedButton)
                {
                    varButton = control as AdvancedButton;
                    break;
                }
            }
            OnVariationButtonClick(varButton, new EventArgs());
        }

        /// <summary>
        /// Presses the button, then fills the list according to the type of its Tag.
        /// m_SettingObjectFirstTime is false while the list fills, so a selection raised by marking
        /// the stored item does not start RefreshVariations and rebuild the buttons during the
        /// click.
        /// </summary>
        void OnVariationButtonClick(object sender, EventArgs e)
        {

            AdvancedButton button = sender as AdvancedButton;

            HandleVariationButtonClick(button);

            m_SettingObjectFirstTime = false;

            using (new WaitCursor())
            {
                MaterialVariationGroup mvg = button.Tag as MaterialVariationGroup;
                GeometryVariationGroup gvg = button.Tag as GeometryVariationGroup;
                List<SaniSeries> seriesList = button.Tag as List<SaniSeries>;
                try
                {
                    SaniManufacturerDBManager.OpenConnection();
                    if (mvg != null)
                    {
                        InitListViewMVG(mvg);
                    }
                    else if (gvg != null)
                    {
                        InitListViewGVG(gvg);
                    }
                    else if (seriesList != null)
                    {
                        InitListViewSeries(seriesList);
                    }
                }
                finally
                {
                    SaniManufacturerDBManager.CloseConnection();
                }
            }

            m_SettingObjectFirstTime = true;
        }

        /// <summary>
        /// Only restyles the buttons: the previous one goes back to NORMAL, the new one becomes
        /// PUSH, checked and bold, and every other AdvancedButton is unchecked and regular. The
        /// list is left as it is.
        /// </summary>
        private void HandleVariationButtonClick(AdvancedButton button)
        {
            if (button == null)
            {
                return;
            }

            if (SelectedVariationButton != null)
            {
                SelectedVariationButton.Style = ButtonStyles.NORMAL;
            }

            SelectedVariationButton = button;
            SelectedVariationButton.Style = ButtonStyles.PUSH;

            foreach (Control control in this.Controls)
            {
                AdvancedButton varButton = control as AdvancedButton;
                if (varButton != null)
                {
                    if (varButton == button)
                    {
                        varButton.Checked = true;
                        SetButtonFont(true, varButton);
                    }
                    else
                    {
                        varButton.Checked = false;
                        SetButtonFont(false, varButton);
                    }
                }
            }
        }

        #region Initialize Variation Lists

        /// <summary>
        /// Renders a new swatch for each material item. Each item's ImageIndex is the count of
        /// images at the moment its image was added, which matches its position only because the
        /// image list is cleared first.
        /// </summary>
        private void InitListViewMVG(MaterialVariationGroup mvg)
        {
            Size size = DpiCompensateHelper.CompensateDpi(new Size(60, 60));

            ResetIconSpacing();

            imageListVariationGroups.Images.Clear();
            imageListVariationGroups.ColorDepth = ColorDepth.Depth24Bit;
            imageListVariationGroups.ImageSize = size;
            imageListVariationGroups.TransparentColor = Color.Transparent;

            listViewVariationItems.BeginUpdate();

            listViewVariationItems.Items.Clear();

            listViewVariationItems.View = View.LargeIcon;

            listViewVariationItems.SmallImageList = imageListVariationGroups;
            listViewVariationItems.LargeImageList = imageListVariationGroups;

            listViewVariationItems.Items.Clear();

            listViewVariationItems.Sorting = SortOrder.Ascending;

            listViewVariationItems.Dock = DockStyle.Fill;

            listViewVariationItems.MultiSelect = false;

            ListViewItem selectedItem = null;

            //peek current selection for variation
            uint selectedVariationID = 0U;
            // With no stored choice the ID stays 0, so an item is marked only if its VariationID
            // is 0.
            if (EditableSaniObject.SelectedVariationIDs.ContainsKey(mvg.VariationGroupID))
            {
                selectedVariationID = EditableSaniObject.SelectedVariationIDs[mvg.VariationGroupID];
            }

            foreach (MaterialVariationItem variation in mvg.MaterialVariations)
            {
                Image imgX = ImageRenderer.CreateMaterialImage(variation.SaniMaterial.Material, size);
                ListViewItem listViewItem = new ListViewItem(variation.Description);
                imageListVariationGroups.Images.Add(imgX);
                listViewItem.ImageIndex = imageListVariationGroups.Images.Count - 1;
                listViewItem.Tag = variation;
                listViewVariationItems.Items.Add(listViewItem);

                if (variation.VariationID == selectedVariationID)
                {
                    // Marking the item can raise SelectedIndexChanged. OnListSelectionChanged then
                    // applies the same choice again unless SettingObject is true.
                    listViewItem.Selected = true;
                    selectedItem = listViewItem;
                }
            }

            listViewVariationItems.EndUpdate();

            if (selectedItem != null)
            {
                // The index is read after EndUpdate, by which time the ascending sort has placed
                // the item.
                listViewVariationItems.EnsureVisible(selectedItem.Index);
            }

        }


        /// <summary>
        /// Works like the material list but with thumbnails. An item without a thumbnail gets a
        /// blank bitmap so image indices stay in step with the items. Sorting and Dock are not set
        /// here, so they keep their earlier values.
        /// </summary>
        private void InitListViewGVG(GeometryVariationGroup gvg)
        {
            Size size = DpiCompensateHelper.CompensateDpi(new Size(60, 60));
            imageListVariationItems.ColorDepth = ColorDepth.Depth24Bit;
            imageListVariationItems.ImageSize = size;
            imageListVariationItems.TransparentColor = Color.Transparent;

            imageListVariationItems.Images.Clear();

            listViewVariationItems.BeginUpdate();

            listViewVariationItems.Items.Clear();

            listViewVariationItems.View = View.LargeIcon;

            listViewVariationItems.SmallImageList = imageListVariationItems;
            listViewVariationItems.LargeImageList = imageListVariationItems;

            listViewVariationItems.MultiSelect = false;

            ListViewItem selectedItem = null;

            //peek current selection for variation
            uint selectedVariationID = 0U;
            if (EditableSaniObject.SelectedVariationIDs.ContainsKey(gvg.VariationGroupID))
            {
                selectedVariationID = EditableSaniObject.SelectedVariationIDs[gvg.VariationGroupID];
            }

            foreach (GeometryVariationItem variation in gvg.GeometryVariations)
            {
                ListViewItem listViewItem = new ListViewItem(variation.Description);

                Image img = CreateGeometryVariationItemImage(variation);
                if (img == null)
                {
                    img = new System.Drawing.Bitmap(size.Width, size.Height);
                }
                imageListVariationItems.Images.Add(img);
                listViewItem.ImageIndex = imageListVariationItems.Images.Count - 1;

                listViewItem.Tag = variation;
                listViewVariationItems.Items.Add(listViewItem);

                if (variation.VariationID == selectedVariationID)
                {
                    listViewItem.Selected = true;
                    selectedItem = listViewItem;
                }
            }

            listViewVariationItems.EndUpdate();

            if (selectedItem != null)
            {
                listViewVariationItems.EnsureVisible(selectedItem.Index);
            }
        }

        #endregion

        #region Selection Handlers

        void OnListSelectionChanged(object sender, EventArgs e)
        {
            if (listViewVariationItems.SelectedItems.Count == 0)
            {
                return;
            }

            // Tile view means the series list, which is display-only. Clearing the selection
            // raises this handler again, and that call returns at the empty check above.
            if (listViewVariationItems.View == View.Tile)
            {
                listViewVariationItems.SelectedItems[0].Selected = false;
                return;
            }

            VariationGroup variationGroup = null;
            VariationItem variationItem = null;

            // Only the first selected item counts. The group comes from the pressed button's Tag,
            // so the button must belong to the same kind of group as the item.
            object tag = listViewVariationItems.SelectedItems[0].Tag;
            MaterialVariationItem mvi = tag as MaterialVariationItem;
            if (mvi != null)
            {
                variationGroup = SelectedVariationButton.Tag as MaterialVariationGroup;
                variationItem = mvi;
            }
            else
            {
                GeometryVariationItem gvi = tag as GeometryVariationItem;
                if (gvi != null)
                {
                    variationGroup = SelectedVariationButton.Tag as GeometryVariationGroup;
                    variationItem = gvi;
                }
                else
                {
                    return;
                }
            }

            using (new WaitCursor())
            {
                SetObjectVariation(variationGroup, variationItem);
            }

            // After a user's pick the buttons are rebuilt, because the chosen item can change
            // which attachment material groups exist. The rebuild is skipped while a button click
            // fills the list.
            if (m_SettingObjectFirstTime)
            {
                RefreshVariations();
            }
        }

        /// <summary>
        /// Returns at once while SettingObject is true. Otherwise it copies the item's list image
        /// into the button icon and labels the button "Group  [Item]". It then raises
        /// ChangeObjectVariation before SetVariation stores the item, so subscribers see the object
        /// with its previous choice.
        /// </summary>
        void SetObjectVariation(VariationGroup variationGroup, VariationItem variationItem)
        {
            if (SettingObject)
            {
                return;
            }
            //set thumb button's image to be selected variation
            Image image = listViewVariationItems.LargeImageList.Images[listViewVariationItems.SelectedItems[0].ImageIndex];
            SelectedVariationButton.Icon = ImageRenderer.CreateIconFromImage(image,
                DpiCompensateHelper.CompensateDpi(32),
                true);
            SelectedVariationButton.Text = variationGroup.Description + "  [" + variationItem.Description + "]";

            //set the selection on the object
            if (ChangeObjectVariation != null)
            {
                ChangeObjectVariation(this, variationGroup, variationItem);
                EditableSaniObject.SetVariation(variationGroup.VariationGroupID, variationItem);
            }
            else
            {
                EditableSaniObject.SetVariation(variationGroup.VariationGroupID, variationItem);
            }
        }

        /// <summary>
        /// Builds a new Font from the current one with only the style changed.
        /// </summary>
        private void SetButtonFont(bool status, Control button)
        {
            if (status)
            {
                button.Font = new Font(button.Font, FontStyle.Bold);
            }
            else
            {
                button.Font = new Font(button.Font, FontStyle.Regular);
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Applies the fixed icon spacing again on every repaint of the control.
            ResetIconSpacing();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The skin subscription from the constructor is removed only when disposing from
                // code.
                Priteza.Framework.Get.SkinManager.SkinThemeChanged -= SkinThemeChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates only the list view, docked Fill and wired to OnListSelectionChanged. The
        /// variation buttons are added at run time by PopulateVariations.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewVariationItems = new Priteza.Framework.Skin.Controls.ListViewEx();
            this.SuspendLayout();
            // 
            // listViewVariationItems
            // 
            this.listViewVariationItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewVariationItems.BottomTextMargin = 1;
            this.listViewVariationItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewVariationItems.HideSelectionAdvanced = true;
            this.listViewVariationItems.Location = new System.Drawing.Point(0, 0);
            this.listViewVariationItems.NAImg = null;
            this.listViewVariationItems.Name = "m_listViewVariationItems";
            this.listViewVariationItems.ShadowStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.listViewVariationItems.Size = new System.Drawing.Size(363, 750);
            this.listViewVariationItems.TabIndex = 2;
            this.listViewVariationItems.TopImageMargin = 1;
            this.listViewVariationItems.UseCompatibleStateImageBehavior = false;
            this.listViewVariationItems.SelectedIndexChanged += new System.EventHandler(this.OnListSelectionChanged);
            // 
            // SaniObjectVariationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewVariationItems);
            this.Name = "SaniObjectVariationControl";
            this.Size = new System.Drawing.Size(363, 750);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
