/*
 * A WinForms filter panel for the custom sanitary database, built around a single button.
 * GetSelectedFilters builds a SanitaryDatabaseFilters from the chosen brand, series and incoming
 * filters, re-entering itself on the UI thread when needed. FillFilters finds the IDM combination
 * filter that matches the reference filter object and shows its name on the button. Clicking the
 * button positions the shared object-variation form next to the main form and shows it. The
 * panel's height follows the button's bottom edge.
 */
using Priteza.Datamodel.Database;
using Priteza.Datamodel.IDM;
using Priteza.Framework;
using Priteza.Framework.DB.IDM;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.SanitaryObjects;
using System.Drawing;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Priteza.Datamodel.IDM;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
    public class IDMCustomFiltersPanel : FiltersControl
	{
		/// <summary>
		/// Owned by the panel and released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private AdvancedButton m_filterButton;

		public IDMCustomFiltersPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The constructor does not load the button icon; this sets it from the skin manager.
		/// </summary>
		public void InitSkinResources()
		{
			this.m_filterButton.Icon = Get.SkinManager.GetIconById("Main\\arrow_ri_2.ico", 16);
		}
		
		public override int GetHeight()
		{
			// The margin below the button goes through DpiCompensateHelper so it scales with the
			// display DPI.
			return m_filterButton.Bottom + DpiCompensateHelper.CompensateDpi(10);
		}
		
		public override Priteza.Datamodel.Priteza.Datamodel.Database.DatabaseTypes GetDatabaseType()
		{
			return DatabaseTypes.Sanitary_Custom;
		}

		public override IDatabaseFilters GetSelectedFilters(IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters databaseFilters, bool applyIDMObjectFilter = false)
		{
			if (InvokeRequired)
                return (IDatabaseFilters)Invoke(new Func<IDatabaseFilters>(() => GetSelectedFilters(dbBrand, dbSeries, databaseFilters, false)));

            // Database and series stay null when the brand or series is neither the sanitary nor
            // the kitchen type.
            ISanitaryDatabase database = null;
            if (dbBrand is SanitaryDatabaseBrand sanitaryBrand)
                database = sanitaryBrand.Database;
            if (dbBrand is KitchenDatabaseBrand kitchenBrand)
                database = kitchenBrand.Database;

            ISanitarySeries series = null;
            if (dbSeries is SanitaryDatabaseSeries sanitarySeries)
                series = sanitarySeries.Series;
            if (dbSeries is KitchenDatabaseSeries kitchenSeries)
                series = kitchenSeries.Series;

            // The object filter and search text carry over only from a SanitaryDatabaseFilters;
            // any other filter type leaves both null.
            IDMCombinationObjectFilter idmObjectFilter = null;
            string searchText = null;
            if (databaseFilters is SanitaryDatabaseFilters filters)
            {
                idmObjectFilter = filters.IDMObjectFilter;
                searchText = filters.SearchText;
            }

            SanitaryDatabaseFilters filter = new SanitaryDatabaseFilters
            {
                Name = FrameworkStrings.CUSTOM_FILTERS,
                Database = database,
                Series = series,
                IDMObjectFilter = idmObjectFilter,
                SearchText = searchText
            };

            // Tags the result with the same type that GetDatabaseType reports.
            filter.SetDBType(DatabaseTypes.Sanitary_Custom);

            return filter;
		}

		public override void FillFilters(List<IDatabaseObject> objects, IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters filter)
		{
            // The objects, brand, series and filter arguments are not used; the selection depends
            // only on the reference filter object, and nothing changes when it or its IDM data is
            // missing.
            IDMObjectData objectData = KitchenDatabaseManager.RefFilterObject?.GetIDMObjectData();
            if (objectData == null)
                return;

            IDMCombinationObjectFilter selectedFilter = null;
            List<IDMCombinationObjectFilter> idmFilters = IDMCombinationFilters.GetObjectFilters(objectData.IDMObject.BaseType);
            // The last match wins, skipping Other filters and the ALL entry; with no match the
            // button keeps its previous text.
            foreach (var idmFilter in idmFilters)
            {
                if (!idmFilter.Other &&
                    (idmFilter.Name != FrameworkStrings.ALL) &&
                    idmFilter.IsCorrespondingFilters(objectData.IDMObject))
                    selectedFilter = idmFilter;
            }

            // The matching runs on the calling thread; only the button update is marshalled, with
            // BeginInvoke so the caller does not wait for it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    if (selectedFilter != null)
                        m_filterButton.Text = selectedFilter.Name;
                    m_filterButton.Invalidate();
                }));
                return;
            }

            if (selectedFilter != null)
                m_filterButton.Text = selectedFilter.Name;
            m_filterButton.Invalidate();
        }

		public override void StopFiltersLoadingThread()
		{
		}
		
		private void m_filterButton_Click(object sender, EventArgs e)
		{
            // In consultation mode the form opens to the right of this panel's width; otherwise it
            // opens at the browser panel's location. Either offset is added to the main form's
            // screen position.
            var location = Get.UIManager.ConsultationMode ? new Point(Width, 0) : ModuleImpl.MainForm.BrowserPanel.Location;
            var pos = ModuleImpl.MainForm.Bounds.Location;
            SystemDialogController.Instance.IDMObjectVariationForm.Location = new Point(pos.X + location.X, pos.Y + location.Y);
            // Init runs on every click, so a form that is already visible is refreshed with the
            // current reference object.
            SystemDialogController.Instance.IDMObjectVariationForm.Init(KitchenDatabaseManager.RefFilterObject);

            if (!SystemDialogController.Instance.IDMObjectVariationForm.Visible)
                SystemDialogController.Instance.IDMObjectVariationForm.Show(this);
        }

		/// <summary>
		/// Highlights the button text while the mouse is over it; OnMouseLeave restores the normal
		/// font colour.
		/// </summary>
		private void OnMouseEnter(object sender, EventArgs e)
		{
			AdvancedButton button = sender as AdvancedButton;
			if (button != null)
				button.ForeColor = ColorSchema.ActiveControlColor;
		}

		private void OnMouseLeave(object sender, EventArgs e)
		{
			AdvancedButton button = sender as AdvancedButton;
			if (button != null)
				button.ForeColor = ColorSchema.FontColor;
		}

		internal void ApplyCustomFont()
		{
			this.m_filterButton.Font = new Font(Get.SkinManager.CustomFontFamily, 11);
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary>
		/// The button text set here shows until FillFilters puts in a matching filter name.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_filterButton = new AdvancedButton();
			this.SuspendLayout();
			// 
			// m_filterButton
			// 
			this.m_filterButton.AdvancedMode = false;
			this.m_filterButton.AutoCheck = false;
			this.m_filterButton.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_filterButton.BackColorGradient = System.Drawing.Color.White;
			this.m_filterButton.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_filterButton.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
			this.m_filterButton.BottomColorGradient = System.Drawing.Color.Empty;
			this.m_filterButton.Checked = false;
			this.m_filterButton.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
			this.m_filterButton.Description = "";
			this.m_filterButton.DisabledIcon = null;
			this.m_filterButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_filterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.m_filterButton.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
			this.m_filterButton.Icon = null;
			this.m_filterButton.IconMouseDown = null;
			this.m_filterButton.IconMouseOver = null;
			this.m_filterButton.IgnoreSkin = false;
			this.m_filterButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_filterButton.Location = new System.Drawing.Point(10, 10);
			this.m_filterButton.Name = "m_filterButton";
			this.m_filterButton.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.m_filterButton.OneLine = true;
			this.m_filterButton.ShowDialogIndicator = false;
			this.m_filterButton.ShowSettingsIndicator = false;
			this.m_filterButton.Size = new System.Drawing.Size(100, 32);
			this.m_filterButton.Style = Priteza.Framework.Skin.Controls.ButtonStyles.Classic;
			this.m_filterButton.TabIndex = 1;
			this.m_filterButton.Text = "With doors";
			this.m_filterButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_filterButton.TextAntiAlias = true;
			this.m_filterButton.TextOffset = 0;
			this.m_filterButton.UseMnemonic = false;
			this.m_filterButton.UseVisualStyleBackColor = false;
			this.m_filterButton.Click += new System.EventHandler(this.m_filterButton_Click);
			this.m_filterButton.MouseEnter += new System.EventHandler(this.OnMouseEnter);
			this.m_filterButton.MouseLeave += new System.EventHandler(this.OnMouseLeave);
			// 
			// IDMCustomFiltersPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.m_filterButton);
			this.MinimumSize = new System.Drawing.Size(140, 0);
			this.Name = "IDMCustomFiltersPanel";
			this.Size = new System.Drawing.Size(1260, 58);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
