/*
 * Shows one checkable item per dimension category in a popup panel and stores each toggle in the
 * output dimension settings for the current associated mode. Each item carries its
 * GeneralDimensionTypes flag in Tag, so UpdateControls can loop over m_items and set Enabled and
 * Checked from the available and visible flag sets. A user toggle runs the item's handler, which
 * passes the flag and new state to ChangeActiveDimensionTypeItems. That method stores the setting
 * and then regenerates or redraws the dimensions. m_nonEvent silences the handlers while
 * UpdateControls sets Checked values itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;

namespace Priteza.Framework.Skin.Controls.DrawingLayers
{
    /// <summary>
    /// This control displays the checkboxes of the active Items within the Dimensions layer's properties. 
    /// </summary>
    public class DimensionCategoriesControl : DrawingLayerSettingsControl
    {
        #region Fields

        /// <summary>
        /// Set while UpdateControls writes Checked values, so the CheckedChanged handlers return
        /// without storing anything; it is separate from the base class's private flag of the same
        /// name.
        /// </summary>
        private bool m_nonEvent;

        #region ComponentDesigner generated

        private System.ComponentModel.IContainer components;
        private AdvancedItemControl m_itemWalls;
        private AdvancedItemControl m_itemApertures;
        private AdvancedItemControl m_itemGroups;
        private AdvancedItemControl m_itemControlMurals;
        private AdvancedItemControl m_itemSanitary;
        private SeparatedGroupBox m_groupBoxMain;

        #endregion ComponentDesigner generated

        /// <summary>
        /// Items walked by UpdateControls; InitializeItems fills it, and its order has no effect on
        /// where the items appear on screen.
        /// </summary>
        private readonly List<AdvancedItemControl> m_items = new List<AdvancedItemControl>();

        #endregion Fields

        #region Constructors

        public DimensionCategoriesControl()
        {
            InitializeComponent();
            // InitializeItems must come after InitializeComponent, because it writes Tags on the
            // items that InitializeComponent creates.
            InitializeItems();            
        }


        #endregion Constructors

        #region Methods

        private void InitializeItems()
        {
            // Store the associated dimension type values in the Tag property.
            m_itemSanitary.Tag = GeneralDimensionTypes.RoomObjects;
            m_itemApertures.Tag = GeneralDimensionTypes.Apertures;
            m_itemGroups.Tag = GeneralDimensionTypes.RoomElementGroups;
            m_itemControlMurals.Tag = GeneralDimensionTypes.Murals;
            m_itemWalls.Tag = GeneralDimensionTypes.Walls;

            m_items.Add(m_itemWalls);
            m_items.Add(m_itemApertures);
            m_items.Add(m_itemGroups);
            m_items.Add(m_itemControlMurals);
            m_items.Add(m_itemSanitary);
        }

        /// <summary>
        /// The base class calls this on first load and again on each skin theme change, so the item
        /// images are read again for the new theme.
        /// </summary>
        protected override void InitSkinResources()
        {
            base.InitSkinResources();

            m_itemControlMurals.Image = Get.SkinManager.GetImageById("WPFControls\\Mural.png");
            m_itemSanitary.Image = Get.SkinManager.GetImageById("WPFControls\\dbSani.png");
            m_itemGroups.Image = Get.SkinManager.GetImageById("WPFControls\\room_elements.png");
            m_itemApertures.Image = Get.SkinManager.GetImageById("WPFControls\\Doors and Windows.png");
            m_itemWalls.Image = Get.SkinManager.GetImageById("WPFControls\\ST-room-S.png");
        }

        /// <summary>
        /// The mode that UpdateControls last read; ChangeActiveDimensionTypeItems uses its work
        /// mode category and view mode as the key for the stored settings.
        /// </summary>
        protected AssociatedMode AssociatedMode
        { get; set; }

        /// <summary>
        /// When no dimension type is available, the base class's SetShowButton hides the button
        /// that would open this panel.
        /// </summary>
        protected override bool EnabledShowProperties()
        {
            return DraftElementManager.GetAvailableDimensionTypes() != GeneralDimensionTypes.None;
        }

        protected override void UpdateControls()
        {
            base.UpdateControls();

            m_nonEvent = true;

            // Read again on each Show, so toggles made while the panel is open apply to the mode
            // that was current when it opened.
            this.AssociatedMode = DraftElementManager.GetAssociatedMode();

            var availableDimensionTypes = DraftElementManager.GetAvailableDimensionTypes(this.AssociatedMode);
            var visibleDimensionTypes = DraftElementManager.GetCurrentDimensionTypes(this.AssociatedMode);

            foreach (var item in m_items)
            {
                // An item without a Tag has no flag to test, so it is disabled and unchecked.
                if(item.Tag == null)
                {
                    item.Enabled = false;
                    item.Checked = false;
                    continue;
                }

                var itemTag = (GeneralDimensionTypes)item.Tag;

                // An item is enabled only if every bit of its flag is in the available set; for
                // example, with available = Walls | Apertures, the Walls and Apertures items are
                // enabled and the other three are disabled.
                item.Enabled = (availableDimensionTypes & itemTag) == itemTag;
                // A disabled item is never shown checked, even when its flag is in the visible
                // set.
                item.Checked = item.Enabled && (visibleDimensionTypes & itemTag) == itemTag;
            }

            m_nonEvent = false;
        }

        /// <summary>
        /// Ignores the change until an associated mode has been read. Otherwise it stores the state
        /// for that mode's category and view. In output mode it then auto-creates dimensions; in
        /// any other mode it reapplies the view's dimensions and forces a full repaint of the
        /// active view.
        /// </summary>
        private void ChangeActiveDimensionTypeItems(GeneralDimensionTypes dimensionType, bool state)
        {
            if (this.AssociatedMode == null)
            {
                return;
            }

            OutputPagesDimensionSettings.SetActive(this.AssociatedMode.WorkModeCategory, this.AssociatedMode.ViewMode, dimensionType, state);

            if (PritezaView.OutputMode)
            {
                DraftElementManager.Commander.AutocreateDimensions(this.AssociatedMode);
            }
            else
            {
                DraftElementManager.SetViewDimensions((WorkModeCategory)this.AssociatedMode.WorkModeCategory,
                                                      (ViewModes)this.AssociatedMode.ViewMode);
                var pritezaView = Get.UIManager.GetActiveView();

                if (pritezaView != null)
                {
                    pritezaView.HardInvalidate();
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Each of the five handlers ignores changes raised during UpdateControls; otherwise it
        /// forwards its own item's flag and new checked state.
        /// </summary>
        private void m_buttonSanitary_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            this.ChangeActiveDimensionTypeItems(GeneralDimensionTypes.RoomObjects, m_itemSanitary.Checked);
            m_nonEvent = false;
        }

        private void m_buttonControlMurals_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            this.ChangeActiveDimensionTypeItems(GeneralDimensionTypes.Murals, m_itemControlMurals.Checked);
            m_nonEvent = false;
        }

        private void m_buttonGroups_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            this.ChangeActiveDimensionTypeItems(GeneralDimensionTypes.RoomElementGroups, m_itemGroups.Checked);
            m_nonEvent = false;
        }

        private void m_buttonApertures_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            this.ChangeActiveDimensionTypeItems(GeneralDimensionTypes.Apertures, m_itemApertures.Checked);
            m_nonEvent = false;
        }

        private void m_buttonWalls_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonEvent)
                return;
            this.ChangeActiveDimensionTypeItems(GeneralDimensionTypes.Walls, m_itemWalls.Checked);
            m_nonEvent = false;
        }        

        #endregion Event Handlers

        #region ComponentDesigner generated methods

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_groupBoxMain = new Priteza.Framework.Skin.Controls.SeparatedGroupBox(this.components);
            this.m_itemWalls = new AdvancedItemControl();
            this.m_itemApertures = new AdvancedItemControl();
            this.m_itemGroups = new AdvancedItemControl();
            this.m_itemControlMurals = new AdvancedItemControl();
            this.m_itemSanitary = new AdvancedItemControl();
            this.m_groupBoxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.m_groupBoxMain.BackColor = System.Drawing.SystemColors.Control;
            this.m_groupBoxMain.BottomBorderImage = null;
            this.m_groupBoxMain.BottomBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            this.m_groupBoxMain.Controls.Add(this.m_itemWalls);
            this.m_groupBoxMain.Controls.Add(this.m_itemApertures);
            this.m_groupBoxMain.Controls.Add(this.m_itemGroups);
            this.m_groupBoxMain.Controls.Add(this.m_itemControlMurals);
            this.m_groupBoxMain.Controls.Add(this.m_itemSanitary);
            this.m_groupBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBoxMain.DrawLeftLine = true;
            this.m_groupBoxMain.Location = new System.Drawing.Point(0, 0);
            this.m_groupBoxMain.Name = "m_groupBoxMain";
            this.m_groupBoxMain.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.m_groupBoxMain.Size = new System.Drawing.Size(200, 220);
            this.m_groupBoxMain.TabIndex = 0;
            this.m_groupBoxMain.TabStop = false;
            this.m_groupBoxMain.TopBorderImage = null;
            this.m_groupBoxMain.TopBorderType = Priteza.Framework.Skin.Controls.SeparatedGroupBoxBorderTypes.Single;
            // 
            // m_itemWalls
            // 
            this.m_itemWalls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_itemWalls.Checked = false;
            this.m_itemWalls.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemWalls.Icon = null;
            this.m_itemWalls.Location = new System.Drawing.Point(0, 160);
            this.m_itemWalls.Name = "m_itemWalls";
            this.m_itemWalls.Size = new System.Drawing.Size(200, 40);
            this.m_itemWalls.TabIndex = 4;
            this.m_itemWalls.Text = "Wall";
            this.m_itemWalls.VisibleSettingsButton = false;
            this.m_itemWalls.CheckedChanged += new System.EventHandler(this.m_buttonWalls_CheckedChanged);
            // 
            // m_itemApertures
            // 
            this.m_itemApertures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_itemApertures.Checked = false;
            this.m_itemApertures.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemApertures.Icon = null;
            this.m_itemApertures.Location = new System.Drawing.Point(0, 120);
            this.m_itemApertures.Name = "m_itemApertures";
            this.m_itemApertures.Size = new System.Drawing.Size(200, 40);
            this.m_itemApertures.TabIndex = 3;
            this.m_itemApertures.Text = "Door / Window";
            this.m_itemApertures.VisibleSettingsButton = false;
            this.m_itemApertures.CheckedChanged += new System.EventHandler(this.m_buttonApertures_CheckedChanged);
            // 
            // m_itemGroups
            // 
            this.m_itemGroups.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_itemGroups.Checked = false;
            this.m_itemGroups.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemGroups.Icon = null;
            this.m_itemGroups.Location = new System.Drawing.Point(0, 80);
            this.m_itemGroups.Name = "m_itemGroups";
            this.m_itemGroups.Size = new System.Drawing.Size(200, 40);
            this.m_itemGroups.TabIndex = 2;
            this.m_itemGroups.Text = "Group";
            this.m_itemGroups.VisibleSettingsButton = false;
            this.m_itemGroups.CheckedChanged += new System.EventHandler(this.m_buttonGroups_CheckedChanged);
            // 
            // m_itemControlMurals
            // 
            this.m_itemControlMurals.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_itemControlMurals.Checked = false;
            this.m_itemControlMurals.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemControlMurals.Icon = null;
            this.m_itemControlMurals.Location = new System.Drawing.Point(0, 40);
            this.m_itemControlMurals.Name = "m_itemControlMurals";
            this.m_itemControlMurals.Size = new System.Drawing.Size(200, 40);
            this.m_itemControlMurals.TabIndex = 1;
            this.m_itemControlMurals.Text = "Mural";
            this.m_itemControlMurals.VisibleSettingsButton = false;
            this.m_itemControlMurals.CheckedChanged += new System.EventHandler(this.m_buttonControlMurals_CheckedChanged);
            // 
            // m_itemSanitary
            // 
            this.m_itemSanitary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.m_itemSanitary.Checked = false;
            this.m_itemSanitary.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_itemSanitary.Icon = null;
            this.m_itemSanitary.Location = new System.Drawing.Point(0, 0);
            this.m_itemSanitary.Name = "m_itemSanitary";
            this.m_itemSanitary.Size = new System.Drawing.Size(200, 40);
            this.m_itemSanitary.TabIndex = 0;
            this.m_itemSanitary.Text = "Sanitary";
            this.m_itemSanitary.VisibleSettingsButton = false;
            this.m_itemSanitary.CheckedChanged += new System.EventHandler(this.m_buttonSanitary_CheckedChanged);
            // 
            // DimensionCategoriesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_groupBoxMain);
            this.Name = "DimensionCategoriesControl";
            this.Size = new System.Drawing.Size(200, 220);
            this.m_groupBoxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion Methods
    }
}
