/*
 * Abstract WinForms base control for database filter panels. The constructor creates the component
 * container, applies the current skin's font color, then subscribes so that color is reapplied on
 * every skin theme change. Subclasses fill and read the filters and call FirePropertyChanged to
 * raise OnFilterChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Framework;

namespace Priteza.MiroTo.BasketBrowser.FilterControls
{
	public abstract class FiltersControl : System.Windows.Forms.UserControl
	{
		public FiltersControl()
		{
			InitializeComponent();

			// The color is set once here, because the handler only runs on later theme changes.
			FormatForSkins();
			Get.SkinManager.SkinThemeChanged += HandleSkinChanged;
		}

		#region + AllowSkinChanges method handlers +

		private void HandleSkinChanged(object sender, EventArgs e)
		{
			FormatForSkins();
		}

		private void FormatForSkins()
		{
			ForeColor = Framework.Skin.ColorSchema.FontColor;
		}

		#endregion

		/// <summary>
		/// The base version returns the current Height; subclasses may override it to report a
		/// different value.
		/// </summary>
		public virtual int GetHeight()
		{
			return Height;
		}

		public event Action OnFilterChanged;

		/// <summary>
		/// The null-conditional call makes raising the event do nothing when no listener is
		/// attached.
		/// </summary>
		protected void FirePropertyChanged() { OnFilterChanged?.Invoke(); }

		public abstract DatabaseTypes GetDatabaseType();

		public abstract IDatabaseFilters GetSelectedFilters(IDatabaseBrand dbBrand,IDatabaseSeries dbSeries, IDatabaseFilters databaseFilters, bool applyIDMObjectFilter);

		public abstract void FillFilters(List<IDatabaseObject> objects, IDatabaseBrand dbBrand, IDatabaseSeries dbSeries, IDatabaseFilters filter);

		public abstract void StopFiltersLoadingThread();


		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on explicit disposal, when disposing is true.
			if (disposing)
				if (this.components != null)
					this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		private IContainer components;
	}
}
