/*
 * List box that owner-draws each item as plain text over the control background, with a blended
 * highlight for selected items.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedListBox : ListBox
	{
		private readonly int itemHeight = 15;
		/// <summary>
		/// The left text margin, computed once when the control is created.
		/// </summary>
		private readonly int ligneMargin = DpiCompensateHelper.CompensateDpi(2);
		public AdvancedListBox()
		{
			DrawMode = DrawMode.OwnerDrawVariable;
			DoubleBuffered = true;
			BackColor = ColorSchema.ControlBackColor;
			BorderStyle = BorderStyle.None;
			// Row height is the DPI-compensated 15 pixels.
			ItemHeight = DpiCompensateHelper.CompensateDpi(itemHeight);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// A negative index means there is no item to paint.
			if (e.Index < 0) return;

			bool itemSelected = (e.State & DrawItemState.Selected) != 0;

			if (itemSelected)
			{
				using (SolidBrush mouseOverOutlookElements = new SolidBrush(ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f)))
					e.Graphics.FillRectangle(mouseOverOutlookElements, e.Bounds);
			}
			else
			{
				using (SolidBrush mouseOverOutlookElements = new SolidBrush(ColorSchema.ControlBackColor))
					e.Graphics.FillRectangle(mouseOverOutlookElements, e.Bounds);
			}

			// The text is drawn at the row top, shifted right by the margin.
			using (Brush TextBrush = new SolidBrush((itemSelected) ? (ColorSchema.FontForBackgroundWithOpacityColor) : (ColorSchema.FontColor)))
				e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, TextBrush, e.Bounds.Left + ligneMargin, e.Bounds.Top);
		}
	}
}
