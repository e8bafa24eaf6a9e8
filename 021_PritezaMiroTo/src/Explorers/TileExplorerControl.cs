/*
 * Hosts the WPF tile list in a Windows Forms explorer panel, with a sort-and-search bar above it.
 * InitColtrol fills the bar with twelve sort criteria and preselects the one saved in the current
 * user's settings. After that, picking a criterion saves it back to those settings and re-sorts
 * the list, and typed search text goes to the list's search. Both list calls go through
 * m_tWPFControl, so they are skipped while it is null. UpdateDataOnShow refreshes the bar's
 * language.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using WPFControls.Controls;
using WPFControls.Explorers;
using WPFControls.Explorers.TilesExplorer;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;

namespace Priteza.MiroTo.Explorers
{
    /// <summary>
    /// Provides tiles control
    /// </summary>
    public partial class TileExplorerControl :ExplorerControlHolder<WPFControls.Explorers.TilesExplorer.TileListControl>, IExplorer
    {
        private System.ComponentModel.IContainer components;
        private SortExplorerControl sortExplorerControl1;

        public TileExplorerControl()
        { 
            InitializeComponent();
            // These handlers are subscribed right after InitializeComponent, because the bar is
            // created there and would be null any earlier.
            sortExplorerControl1.SortModeChanged += new SortExplorerControl.SortModeChangedHandler(OnSortModeChanged);
            sortExplorerControl1.SearchTextChanged += new SortExplorerControl.SearchTextChangedHandler(sortExplorerControl1_FilterPaneVisibilityChanged);
        }

        public override void InitColtrol()
        {
            base.InitColtrol();

            sortExplorerControl1.IsGroupingButtonVisible = false;
            List<object> value = new List<object>();
            // Each entry pairs a label, given as a lambda rather than a fixed string, with its
            // TileSortingTypes value in Tag. OnSortModeChanged reads that Tag back.
            value.Add(new TranslatedStringObject(() => FrameworkStrings.ORDER_NUMBER) { Tag = TileSortingTypes.OrderNumber });
            value.Add(new TranslatedStringObject(() => ControlsStrings.TILE_FILTER_DESTINATION) { Tag = TileSortingTypes.Destination });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.TYPE) { Tag = TileSortingTypes.Type });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.WIDTH) { Tag = TileSortingTypes.Width });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.HEIGHT) { Tag = TileSortingTypes.Height });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.THICKNESS) { Tag = TileSortingTypes.Thickness });
            value.Add(new TranslatedStringObject(() => ControlsStrings.TILE_FILTER_FORMAT) { Tag = TileSortingTypes.Shape });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.COLOR) { Tag = TileSortingTypes.Color });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.MATERIAL) { Tag = TileSortingTypes.Material });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.PRICE) { Tag = TileSortingTypes.Price });
            value.Add(new TranslatedStringObject(() => ControlsStrings.TILE_FILTER_USAGE_AREA) { Tag = TileSortingTypes.UsageArea });
            value.Add(new TranslatedStringObject(() => FrameworkStrings.DESCRIPTION) { Tag = TileSortingTypes.Description });
            // Maps the saved default to its position in the list above, so the case indexes must
            // follow the order of the Add calls. For example, Color gives 7, which is the eighth
            // entry added. A value that matches no case leaves -1, and that is passed on
            // unchanged.
            int selectedIndex = -1;
            switch (Get.PritezaSettings.CurrentUserSettings.DefaultTileSortingType)
            {
                case TileSortingTypes.OrderNumber:
                    selectedIndex = 0;
                    break;
                case TileSortingTypes.Destination:
                    selectedIndex = 1;
                    break;
                case TileSortingTypes.Type:
                    selectedIndex = 2;
                    break;
                case TileSortingTypes.Width:
                    selectedIndex = 3;
                    break;
                case TileSortingTypes.Height:
                    selectedIndex = 4;
                    break;
                case TileSortingTypes.Thickness:
                    selectedIndex = 5;
                    break;
                case TileSortingTypes.Shape:
                    selectedIndex = 6;
                    break;
                case TileSortingTypes.Color:
                    selectedIndex = 7;
                    break;
                case TileSortingTypes.Material:
                    selectedIndex = 8;
                    break;
                case TileSortingTypes.Price:
                    selectedIndex = 9;
                    break;
                case TileSortingTypes.UsageArea:
                    selectedIndex = 10;
                    break;
                case TileSortingTypes.Description:
                    selectedIndex = 11;
                    break;
            }
            sortExplorerControl1.AttachSortingModel(value, selectedIndex);
            // Sending the bar to the back of the z-order makes WinForms dock it first, so it keeps
            // the top strip ahead of sibling controls.
            sortExplorerControl1.SendToBack();
        }

        /// <summary>
        /// Called when the panel is shown, so the bar's text follows the current language.
        /// </summary>
        internal void UpdateDataOnShow()
        {
            sortExplorerControl1.InitializeLanguage();
        }

        /// <summary>
        /// The chosen order is stored as the default, which the list's search also uses.
        /// </summary>
        private void OnSortModeChanged(object sorting)
        {
            // The cast holds because every item attached in InitColtrol is a
            // TranslatedStringObject tagged with a TileSortingTypes value. The setting is saved
            // even when the list control is null.
            var sortingType = (TileSortingTypes)((TranslatedStringObject)sorting).Tag;
            Get.PritezaSettings.CurrentUserSettings.DefaultTileSortingType = sortingType;
            m_tWPFControl?.Sort(sortingType);
        }

        private void sortExplorerControl1_FilterPaneVisibilityChanged(string searchText)
        {
            m_tWPFControl?.Search(searchText);
        }

        /// <summary>
        /// Identifies this panel as the tiles explorer.
        /// </summary>
        public ExplorerType Type
        {
            get { return ExplorerType.Tiles; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            sortExplorerControl1 = new SortExplorerControl();
            this.SuspendLayout();
            sortExplorerControl1.Dock = DockStyle.Top;
            sortExplorerControl1.Location = new Point(0, 0);
            sortExplorerControl1.Name = "sortExplorerControl1";
            sortExplorerControl1.Size = new Size(221, 30);
            sortExplorerControl1.TabIndex = 0;
            this.Controls.Add(sortExplorerControl1);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "TileExplorerControl";
            this.Size = new Size(221, 471);
            this.ResumeLayout(false);
            this.BackColor = Color.White;
        }
    }
}
