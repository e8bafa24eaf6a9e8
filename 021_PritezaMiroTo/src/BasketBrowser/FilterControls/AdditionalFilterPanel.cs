/*
 * Hosts the WPF filter chips inside a WinForms side-basket panel and keeps them in step with a
 * tile or sanitary filter set. OnAddDatabaseFilters turns each set field of the filters into an
 * AdditionalFilterItem, pushes the list into the hosted control and reports whether any chip
 * exists. GetHeight forwards to the control so the owner can size the panel. When the user clicks
 * a chip, the handler clears the matching field on the filter object, and for tiles on the
 * side-browser selection too, then raises OnFilterChanged with that filter.
 */
using System.ComponentModel;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using System.Windows.Forms;
using Priteza.Framework.Document.Selectors;
using System.Collections.ObjectModel;
using Priteza.Framework.Util;
using System.Windows;
using Priteza.Datamodel.Tiles;
using System.Drawing;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    /// <summary>
    /// Filter control for the side basket 
    /// </summary>
    public class AdditionalFilterPanel : UserControl
    {
        private readonly AdditionalFilterControl m_control;


        public delegate void FilterChangedHandler(IDatabaseFilters filters);


        public event FilterChangedHandler OnFilterChanged;


        public AdditionalFilterPanel()
        {
            InitializeComponent();
            // The WPF control goes into the designer-created ElementHost, so InitializeComponent
            // must run first.
            m_control = new AdditionalFilterControl();
            m_hostInfoPanel.Child = m_control;
            m_control.OnFilterChanged += M_control_OnFilterChanged;
        }

        /// <summary>
        /// Each field is matched against the item's stored object. Because that operand is typed
        /// object, a match holds only for the very instance OnAddDatabaseFilters put into the item.
        /// The checks are independent, so every field equal to it is cleared.
        /// </summary>
        private void M_control_OnFilterChanged(AdditionalFilterItem item)
        {
            IDatabaseFilters filter = item.Filter;
            if (filter is TileDatabaseFilters tileFilter)
            {
                if (tileFilter.UsageArea == item.ObjectToChange)
                {
                    // Tile fields are cleared both in the shared side-browser selector and in the
                    // filter object, so the two stay aligned.
                    TileFiltersSelector.Instance.SideBrowser.UsageArea = null;
                    tileFilter.UsageArea = null;
                }
                if (tileFilter.TileType == item.ObjectToChange)
                {
                    TileFiltersSelector.Instance.SideBrowser.TileType = null;
                    tileFilter.TileType = null;
                }
                if (tileFilter.Material == item.ObjectToChange)
                {
                    TileFiltersSelector.Instance.SideBrowser.Material = null;
                    tileFilter.Material = null;
                }
                if (tileFilter.Destination == item.ObjectToChange)
                {
                    TileFiltersSelector.Instance.SideBrowser.Destination = null;
                    tileFilter.Destination = null;
                }
                if (tileFilter.TileStyle == item.ObjectToChange)
                {
                    TileFiltersSelector.Instance.SideBrowser.TileStyle = null;
                    tileFilter.TileStyle = null;
                }
                // Thickness is a nullable double and cannot be matched by instance, so any item
                // whose stored object is a boxed double clears it.
                if (item.ObjectToChange is double?)
                {
                    TileFiltersSelector.Instance.SideBrowser.Thickness = null;
                    tileFilter.Thickness = null;
                }
            }
            else if (filter is SanitaryDatabaseFilters sanitaryFilter) 
            {
                // Sanitary ranges are cleared on the filter object only.
                if (sanitaryFilter.WidthRange == item.ObjectToChange)
                {
                    sanitaryFilter.WidthRange = null;
                }
                if (sanitaryFilter.HeightRange == item.ObjectToChange)
                {
                    sanitaryFilter.HeightRange = null;
                }
                if (sanitaryFilter.ThicknessRange == item.ObjectToChange)
                {
                    sanitaryFilter.ThicknessRange = null;
                }
            }
            // This is raised even when no field matched, and it carries the same filter instance.
            OnFilterChanged?.Invoke(filter);
        }



        internal int GetHeight(double width)
        {
            return m_control.GetHeight(width);
        }

        /// <summary>
        /// Loads the cancel image shared by every item.
        /// </summary>
        public void InitSkinResources()
        {
            AdditionalFilterItem.InitRes();
        }

        /// <summary>
        /// Builds one chip per non-null field in a fixed order: usage area, material, destination,
        /// tile type, style, thickness. Each chip stores the field's own value so a later click can
        /// find it. The method returns true when at least one chip was shown.
        /// </summary>
        internal bool OnAddDatabaseFilters(TileDatabaseFilters filters)
        {
            ObservableCollection<AdditionalFilterItem> items = new ObservableCollection<AdditionalFilterItem>();

            if (filters.UsageArea != null)
            {
                items.Add(new AdditionalFilterItem(filters, filters.UsageArea, filters.UsageArea.Name));
            }

            if (filters.Material != null)
            {
                items.Add(new AdditionalFilterItem(filters, filters.Material, filters.Material.Name));
            }

            if (filters.Destination != null)
            {
                items.Add(new AdditionalFilterItem(filters, filters.Destination, filters.Destination.Name));
            }

            if (filters.TileType != null)
            {
                items.Add(new AdditionalFilterItem(filters, filters.TileType, filters.TileType.Name));
            }

            if (filters.TileStyle != null)
            {
                items.Add(new AdditionalFilterItem(filters, filters.TileStyle, filters.TileStyle.Name));
            }
            
            if (filters.Thickness.HasValue) 
            { 
                // The label is the thickness formatted with the current culture.
                items.Add(new AdditionalFilterItem(filters, filters.Thickness, filters.Thickness.Value.ToString()));
            }

            m_control.Init(items);

            return items.Count > 0;
        }

        internal bool OnAddDatabaseFilters(SanitaryDatabaseFilters filters)
        {
            ObservableCollection<AdditionalFilterItem> items = new ObservableCollection<AdditionalFilterItem>();

            // The database comes from the filters, or from their series when the filters have
            // none.
            var db = filters.Database;
            if (db == null && filters.Series != null) 
                db = filters.Series.Database;
            // Without a database the chips are cleared and the method returns false.
            if (db == null) 
            {
                m_control.Init(items);
                return items.Count > 0;
            }
                
            // IDM databases get no range chips, so the panel shows empty for them.
            if (db.DatabaseType != SanitaryDatabaseTypes.IDM)
            {
                if (filters.WidthRange != null)
                {
                    // Each label puts the localized dimension name and a colon before the range's
                    // own text.
                    items.Add(new AdditionalFilterItem(filters, filters.WidthRange, FrameworkStrings.WIDTH + ": " + filters.WidthRange.ToString()));
                }

                if (filters.HeightRange != null)
                {
                    items.Add(new AdditionalFilterItem(filters, filters.HeightRange, FrameworkStrings.HEIGHT + ": " + filters.HeightRange.ToString()));
                }

                if (filters.ThicknessRange != null)
                {
                    items.Add(new AdditionalFilterItem(filters, filters.ThicknessRange, FrameworkStrings.THICKNESS + ": " + filters.ThicknessRange.ToString()));
                }
            }

            m_control.Init(items);

            return items.Count > 0;
        }

        
        /// <summary>
        /// Disposes the designer container along with the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> Required designer variable. </summary>
        private IContainer components;
        private System.Windows.Forms.Integration.ElementHost m_hostInfoPanel;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_hostInfoPanel = new System.Windows.Forms.Integration.ElementHost();
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // m_hostInfoPanel
            // 
            this.m_hostInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_hostInfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_hostInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.m_hostInfoPanel.Name = "m_hostInfoPanel";
            this.m_hostInfoPanel.Size = new System.Drawing.Size(300, 30);
            this.m_hostInfoPanel.TabIndex = 15;
            this.m_hostInfoPanel.Text = "elementHost1";
            this.m_hostInfoPanel.Child = null;
            // 
            // AdditionalFilterPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_hostInfoPanel);
            this.Name = "AdditionalFilterPanel";
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
