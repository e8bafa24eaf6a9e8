/*
 * Owner-draws a checked list with a flat themed check square on each row, the skin's check image
 * on checked items and a blended highlight on the selected row. When CheckItemOnClick is on, a
 * mouse press records whether the pointer lay outside the check strip of the selected item.
 * OnItemCheck then keeps that item's current state, so only presses on the square toggle it. The
 * check image is reloaded on each theme change.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedCheckedListBox : CheckedListBox
	{
		private Image m_imageCheckBox;

		private bool m_checkItemOnClick;
		private bool m_mouseIsDown;
		public AdvancedCheckedListBox()
		{
			OnSkinThemeChanged(null, null);
			DrawMode = DrawMode.OwnerDrawFixed;
			DoubleBuffered = true;
			BackColor = ColorSchema.ControlBackColor;
			BorderStyle = BorderStyle.None;
			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The pointer comes from Cursor.Position, not from the event arguments. With no
			// selected item the method returns before base.OnMouseDown, so MouseDown is not raised
			// and m_mouseIsDown keeps its last value.
			Point mousePos = this.PointToClient(Cursor.Position);

			int selectedIndex = SelectedIndex;

			if (selectedIndex < 0)
				return;

			Rectangle itemRect = GetItemRectangle(selectedIndex);
			// Narrows the row to its leftmost DPI-compensated 18 pixels, the check strip.
			// m_mouseIsDown is set true for presses outside that strip.
			itemRect.Width = DpiCompensateHelper.CompensateDpi(18);
			m_mouseIsDown = !itemRect.Contains(mousePos);

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_mouseIsDown = false;
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Also sets the base CheckOnClick, so the list toggles on the first click and OnItemCheck
		/// filters those toggles.
		/// </summary>
		public new bool CheckItemOnClick
		{
			get
			{
				return m_checkItemOnClick;
			}
			set
			{
				m_checkItemOnClick = value;
				CheckOnClick = value;
			}
		}

		protected override void OnItemCheck(ItemCheckEventArgs e)
		{
			if (CheckItemOnClick && m_mouseIsDown)
			{
				// Cancels the toggle by keeping the current value. Toggles made while the flag is
				// false go through; the flag is cleared on mouse up.
				e.NewValue = e.CurrentValue;
			}
			base.OnItemCheck(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to draw.
			if (e.Index == -1) return;

			bool bItemSelected = (e.State & DrawItemState.Selected) != 0;
			int ligneMargin = DpiCompensateHelper.CompensateDpi(2);

			if (bItemSelected)
			{
				using (SolidBrush mouseOverOutlookElements = new SolidBrush(ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f)))
					e.Graphics.FillRectangle(mouseOverOutlookElements, e.Bounds);
			}
			else
			{
				using (SolidBrush BackgroundColor = new SolidBrush(BackColor))
					e.Graphics.FillRectangle(BackgroundColor, e.Bounds);
			}
			Color textColor = Enabled
				? (ColorSchema.FontColor)
				: (ColorSchema.FontSecondaryColor);

			StringFormat sf = new StringFormat()
			{
				LineAlignment = StringAlignment.Center
			};

			// The text starts one row height plus the margin from the left edge, past the square.
			using (sf)
			using (Brush TextBrush = new SolidBrush((bItemSelected) ? ColorSchema.FontForBackgroundWithOpacityColor : (textColor)))
				e.Graphics.DrawString(Items[e.Index].ToString(), Font, 
					TextBrush, new Rectangle(e.Bounds.Height + ligneMargin, e.Bounds.Top, e.Bounds.Width - e.Bounds.Height, e.Bounds.Height), sf);

			Rectangle bounds = e.Bounds;
			Rectangle cbRect = GetCheckBoxRectangle(bounds);
			using (SolidBrush checkBoxBrush = new SolidBrush(Enabled ? ColorSchema.ButtonHoverColor : ColorSchema.InActiveTextColor))
				e.Graphics.FillRectangle(checkBoxBrush, cbRect);
			if (CheckedIndices.Contains(e.Index) && m_imageCheckBox != null)
			{
				// Scaling alpha to 0.3 fades the mark when the list is disabled.
				ColorMatrix colorMatrix = new ColorMatrix { Matrix33 = Enabled ? 1.0f : 0.3f };
				ImageAttributes imgAttr = new ImageAttributes();
				imgAttr.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default,
			   ColorAdjustType.Bitmap);

				e.Graphics.DrawImage(m_imageCheckBox, new Rectangle(cbRect.X + 1, cbRect.Y, cbRect.Width - DpiCompensateHelper.CompensateDpi(2), cbRect.Height - DpiCompensateHelper.CompensateDpi(2)),
						0, 0, m_imageCheckBox.Width, m_imageCheckBox.Height, GraphicsUnit.Pixel, imgAttr);
			}
		}

		public Rectangle GetCheckBoxRectangle(Rectangle rect)
		{
			int value = DpiCompensateHelper.CompensateDpi(2);
			// The square's side is the row height minus 2, inset 1 pixel vertically and 1 plus
			// CompensateDpi(2) horizontally. A 16-pixel row at Y 32 gives a 14 by 14 square at Y
			// 33.
			Rectangle cbRect = new Rectangle(new Point(rect.X + 1 + value, rect.Y+1), new Size(rect.Height - 2, rect.Height - 2));
			return cbRect;
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			m_imageCheckBox = Get.SkinManager.GetImageById("Main\\checkBox.png");
		}	
	}
}
