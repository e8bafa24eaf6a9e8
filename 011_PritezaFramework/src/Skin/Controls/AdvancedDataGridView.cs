/*
 * Data grid that recolors itself from the color schema on creation and on each skin theme change,
 * and colors each column header as its column is added.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedDataGridView : DataGridView
	{
		public AdvancedDataGridView()
		{
			OnSkinThemeChanged(null, null);
			// The subscription is skipped when no skin manager exists; the first styling pass does
			// not need one.
			if (Get.SkinManager != null)
			{
				Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Get.SkinManager != null)
			{
				Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
			}
			base.Dispose(disposing);
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			OnSkinThemeChanged();
		}

		private void OnSkinThemeChanged()
		{
			// Turned off so the header cell styles set below are used instead of visual styles.
			EnableHeadersVisualStyles = false;

			// Parent is still null in the constructor, so the first pass uses
			// PanelBackgroundColor. Later theme changes take the parent's color.
			System.Drawing.Color defaultBackgroundColor = Parent?.BackColor ?? ColorSchema.PanelBackgroundColor;

			ApplyDefaultRowStyles(DefaultCellStyle, defaultBackgroundColor);
			ApplyDefaultRowStyles(RowHeadersDefaultCellStyle, defaultBackgroundColor);
			ApplyDefaultRowStyles(RowsDefaultCellStyle, defaultBackgroundColor);

			BackgroundColor = defaultBackgroundColor;

			var tl = TopLeftHeaderCell;
			if (tl != null)
			{
				tl.Style.BackColor = ColorSchema.TabButtonBackColor;
				tl.Style.ForeColor = ColorSchema.FontColor;
			}
		}

		private void ApplyDefaultRowStyles(DataGridViewCellStyle style, System.Drawing.Color backColor)
		{
			style.ForeColor = ColorSchema.FontColor;
			style.BackColor = backColor;
			style.SelectionBackColor = ColorSchema.ActiveControlColor;
			style.SelectionForeColor = ColorSchema.FontColor;
		}

		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			base.OnColumnAdded(e);
			e.Column.HeaderCell.Style.BackColor = ColorSchema.TabButtonBackColor;
			e.Column.HeaderCell.Style.ForeColor = ColorSchema.FontColor;
		}
	}
}
