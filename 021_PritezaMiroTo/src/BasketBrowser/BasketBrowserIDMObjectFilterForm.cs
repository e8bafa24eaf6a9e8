/*
 * Shows a WPF list of IDM object filters and series inside a borderless pop-up form through an
 * ElementHost, and relays the list's events to the form's own subscribers. Callers hand over the
 * series list with ApplySeries before InitSeries, which builds the series view from it; Init
 * builds the filter view instead. Both initializers take the height the list reports, fall back to
 * 600 when it is under 10, and then cap it. Series chosen in the list are remembered so an undo
 * can rebuild the same series view. The form hides itself on Escape or when it or its host loses
 * focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.Util;
using WPFControls.Basket;

namespace Priteza.MiroTo.BasketBrowser
{
    /// <summary>
    /// Basket browser IDMObjectFilter form
    /// </summary>
    public class BasketBrowserIDMObjectFilterForm : Form
    {
        public delegate void SelectionChangedDelegate(IDMCombinationObjectFilter idmObjectFilter, IDatabaseSeries sanitarySeries);

        public delegate void TabChangedDelegate(IDMTypeKeys typeKey);
        /// <summary>
        /// Series list given by ApplySeries and read only by InitSeries; it stays null until
        /// ApplySeries runs.
        /// </summary>
        private List<IDBCommonProperties> m_selection;
        /// <summary>
        /// Last series chosen in the list or passed to InitSeries, used to rebuild the series view
        /// on undo.
        /// </summary>
        private IDBCommonProperties m_selectedSeries;
        /// <summary>
        /// The WPF list is created with the form, so it already exists when the constructor
        /// attaches it to the host and subscribes to its events.
        /// </summary>
        private IDMObjectFilterSelectorListControl m_idmObjectFilterSelectorListControl = new IDMObjectFilterSelectorListControl();
        private IContainer m_components;

        private ElementHost m_dbSelElementHost;

        public BasketBrowserIDMObjectFilterForm()
        {
            InitializeComponent();

            // The designer code leaves the host's Child null, so the list only appears once it is
            // set here.
            m_dbSelElementHost.Child = m_idmObjectFilterSelectorListControl;
            m_idmObjectFilterSelectorListControl.SelectionChanged += OnIDMObjectFilterChanged;
            m_idmObjectFilterSelectorListControl.SeriesSelectionChanged += OnSeriesChanged;
            m_idmObjectFilterSelectorListControl.SeriesDoubleClick += M_idmObjectFilterSelectorListControl_SeriesDoubleClick;
            m_idmObjectFilterSelectorListControl.TabChanged += M_idmObjectFilterSelectorListControl_TabChanged;
            m_idmObjectFilterSelectorListControl.UndoButtonClick += M_idmObjectFilterSelectorListControl_UndoButtonClick;
            // Focus lost by the host also hides the pop-up, matching the form's own OnLostFocus.
            m_dbSelElementHost.LostFocus += M_dbSelElementHost_LostFocus;
        }

        private void M_idmObjectFilterSelectorListControl_UndoButtonClick(object sender, EventArgs e)
        {
            // Undo rebuilds the series view from the stored series list and the last chosen
            // series, dropping any change made in the list since then.
            InitSeries(m_selectedSeries);            
        }

        private void M_idmObjectFilterSelectorListControl_TabChanged(IDMTypeKeys typeKey)
        {
            TabChanged?.Invoke(typeKey);
        }
        public event TabChangedDelegate TabChanged;
        private void OnIDMObjectFilterChanged(IDMCombinationObjectFilter idmObjectFilter)
        {
            // Filter changes carry no series, so subscribers always get null as the second
            // argument.
            SelectionChanged?.Invoke(idmObjectFilter, null);
        }
        public event SelectionChangedDelegate SelectionChanged;
        public event BasketBrandSeriesList.SelectionChangedDelegate SeriesSelectionChanged;
        private void OnSeriesChanged(IDBCommonProperties sanitarySeries)
        {
            // Stored before the event is raised, so a later undo rebuilds the view around this
            // series.
            m_selectedSeries = sanitarySeries;
            SeriesSelectionChanged?.Invoke(sanitarySeries);
        }

        private void M_idmObjectFilterSelectorListControl_SeriesDoubleClick(IDBCommonProperties basketItem)
        {
            // Only a kitchen series wrapping a sanitary type-key series raises TabChanged, with
            // its TypeKey cast to IDMTypeKeys; any other double-clicked item is ignored.
            if (basketItem is KitchenDatabaseSeries kitchenDatabaseSeries)
            {
                if (kitchenDatabaseSeries?.Series is IDMSanitaryTypeKeySeries sanitaryTypeKeySeries)
                {
                    TabChanged?.Invoke((IDMTypeKeys)sanitaryTypeKeySeries.TypeKey);
                }
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Hide();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }


        private void M_dbSelElementHost_LostFocus(object sender, EventArgs e)
        {
            Form form = this.FindForm(); if (form != null) form.Hide();
        }

        /// <summary>
        /// Initializes the control
        /// </summary>
        /// <param name="idmObjectFilters">The list of all filters</param>
        /// <param name="selected">Selected item</param>
        public void Init(List<IDMCombinationObjectFilter> idmObjectFilters, IDMTypeKeys typeKey, IDMCombinationObjectFilter selected)
        {
            // The list returns the height its content needs; a value under 10 is treated as
            // unusable and replaced by 600.
            Height = m_idmObjectFilterSelectorListControl.Init(idmObjectFilters, typeKey, selected);
            if (Height < 10)
            {
                Height = 600;
            }
            // The limit is the height of the screen holding this form, e.g. at Y=300 on a
            // 1080-high screen a requested 900 becomes 780; the list's buttons are resized only
            // when such clipping happens.
            var maxHeight = Screen.GetBounds(this).Height;

            if (Location.Y + Height > maxHeight)
            {
                Height = maxHeight - Location.Y;
                m_idmObjectFilterSelectorListControl.UpdateButtonsHeight(Height);
            }
        }

        public void InitSeries(IDBCommonProperties selectedSeries)
        {
            m_selectedSeries = selectedSeries;
            // Passes the list as last given by ApplySeries, so ApplySeries has to run first for
            // the view to show the current series.
            Height = m_idmObjectFilterSelectorListControl.InitSeries(m_selection, selectedSeries);
            if (Height < 10)
            {
                Height = 600;
            }
            // Capped at a DPI-scaled 1050 rather than at the screen, and the form's position is
            // not taken into account here.
            if (Height > DpiCompensateHelper.CompensateDpi(1050))
            {
                Height = DpiCompensateHelper.CompensateDpi(1050);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Hide();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }




        /// <summary>
        /// Only the reference is kept; InitSeries reads it later.
        /// </summary>
        internal void ApplySeries(List<IDBCommonProperties> basketItems)
        {
            m_selection = basketItems;
        }

        /// <summary>
        /// Release all resources used by this form.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_components != null) m_components.Dispose();
            base.Dispose(disposing);
        }

        #region UI Shiz
        private void InitializeComponent()
        {
            this.m_dbSelElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // m_dbSelElementHost
            // 
            this.m_dbSelElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dbSelElementHost.Location = new System.Drawing.Point(0, 0);
            this.m_dbSelElementHost.Name = "m_dbSelElementHost";
            this.m_dbSelElementHost.Size = new System.Drawing.Size(300, 1040);
            this.m_dbSelElementHost.TabIndex = 1;
            this.m_dbSelElementHost.Text = "elementHost1";
            this.m_dbSelElementHost.Child = null;
            // 
            // BasketBrowserIDMObjectFilterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(300, 1040);
            this.ControlBox = false;
            this.Controls.Add(this.m_dbSelElementHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasketBrowserIDMObjectFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Basket Browser IDMObjectFilter Form";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
