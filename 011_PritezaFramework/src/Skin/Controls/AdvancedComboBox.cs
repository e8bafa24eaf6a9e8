/*
 * Combo box that owner-draws its items with an optional image supplied by a subclass and a blended
 * highlight, and overlays a flat drop-down button on its right edge. The button raises
 * BeforDropDown, whose handlers may set Handled to stop the list from opening. A selection change
 * or Enter raises ValueChanged through DataChanged, and committed selections are reported to the
 * user interaction analyzer. While the combo lacks focus, the mouse wheel is handed to an
 * enclosing scrollable PritezaTabPage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.UI;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedComboBox : ComboBox
	{
		private AdvancedButton m_buttonDropDown;

		private System.ComponentModel.Container components = null;

		public bool DrawText { get; set; } = true;

		public AdvancedComboBox()
		{
			// InitializeComponent must run first, because the theme handler writes the button's
			// icon and the button would still be null.
			InitializeComponent();
			DrawMode = DrawMode.OwnerDrawFixed;
			OnSkinThemeChanged(null, null);
			KeyDown += AdvancedComboBox_KeyDown;
			Get.SkinManager.SkinThemeChanged += OnSkinThemeChanged;
			this.SelectionChangeCommitted += AdvancedComboBox_SelectionChangeCommitted;
		}

		private void AdvancedComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			UserInteractionAnalyzer.Instance.RecordComboBoxItemChanged(this, this.SelectedItem?.ToString());
		}

		private void OnSkinThemeChanged(object sender, EventArgs e)
		{
			m_buttonDropDown.Icon = Get.SkinManager.GetIconById("Main\\comboDown.ico", 16);
		}

		public event HandledEventHandler BeforDropDown;

		protected override void OnDropDown(EventArgs e)
		{
			base.OnDropDown(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			PritezaTabPage k_TabPage = FindParentTabPage(Parent) as PritezaTabPage;
			// Applies only when an ancestor PritezaTabPage can scroll and focus is elsewhere.
			// Marking the event handled stops the default wheel handling from changing the
			// selection, and the page scrolls instead.
			if (k_TabPage != null && k_TabPage.HasScroll && !ContainsFocus)
			{
				HandledMouseEventArgs handledMouseEventArgs = e as HandledMouseEventArgs;
				if (handledMouseEventArgs != null)
				{
					handledMouseEventArgs.Handled = true;
				}

				k_TabPage.PritezaTabPage_MouseWheel(this, e);
				return;
			}
		}

		/// <summary>
		/// Walks up the Parent chain and returns null when no ancestor is a PritezaTabPage.
		/// </summary>
		private Control FindParentTabPage(Control ctl)
		{
			if (ctl == null)
			{
				return null;
			}
			if (ctl is PritezaTabPage)
			{
				return ctl;
			}
			return FindParentTabPage(ctl.Parent);
		}

		public event EventHandler ValueChanged;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Get.SkinManager.SkinThemeChanged -= OnSkinThemeChanged;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// After base handling of message 0x000F, and only while DropDownHeight is above 1,
			// paints a border in the control background color around the full bounds.
			if (m.Msg == 0x000F)
			{
				if (DropDownHeight > 1)
				{
					BackColor = ColorSchema.ControlBackColor;
					using (Graphics g = CreateGraphics())
					{
						Rectangle rect = new Rectangle(0, 0, Width, Height);
						ControlPaint.DrawBorder(g, rect, ColorSchema.ControlBackColor, ButtonBorderStyle.Solid);
					}
				}
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				Graphics g = e.Graphics;

				Color nullColor = Color.Empty;
				// Color.Empty marks a row that is not highlighted. For such rows the fill is
				// skipped, and only DrawBackground shows.
				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected ||
					(e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
				{
					nullColor = ColorSchema.GetActiveControlColorWithOpacity(BackColor, 0.5f);
				}
				using (Brush m_brush = new SolidBrush(nullColor))
				using (Brush m_foreBrush = new SolidBrush(e.ForeColor))
				{
					if (!nullColor.IsEmpty)
						g.FillRectangle(m_brush, e.Bounds);
					appendImageDrawing(e);
					if (DrawText)
					{
						// The text is shifted right by ItemTextShift, which leaves room for an
						// item image.
						RectangleF bounds = new RectangleF(e.Bounds.Left + ItemTextShift, e.Bounds.Top, (e.Bounds.Width - ItemTextShift), e.Bounds.Height);
						g.DrawString(Items[e.Index].ToString(), e.Font, m_foreBrush, bounds, StringFormat.GenericDefault);
					}
				}
			}
			e.DrawFocusRectangle();
		}

		private void appendImageDrawing(DrawItemEventArgs e)
		{
			Image img = GetItemImage(e);
			if (img == null)
			{
				return;
			}
			int left = e.Bounds.Left + ItemImageShift;
			// The width is clamped to the row minus ItemImageShift on each side, and the source
			// rectangle uses the same width, so a wide image is cropped rather than scaled. A
			// 32-pixel image in a 30-pixel row with shift 2 shows its left 26 columns.
			int width = Math.Min(img.Width, e.Bounds.Width - 2 * ItemImageShift);
			// Centers the image within ItemHeight from the row top, never above 0. A 12-pixel
			// image in a 16-pixel row at Y 20 lands at Y 22.
			Rectangle picBounds = new Rectangle(left, Math.Max(e.Bounds.Top + (ItemHeight - img.Height) / 2, 0), width, Math.Min(img.Height, Bounds.Height));
			e.Graphics.DrawImage(img, picBounds, new Rectangle(0, 0, picBounds.Width, img.Height), GraphicsUnit.Pixel);
		}

		public float ItemTextShift { get; set; }
		public int ItemImageShift { get; set; }

		/// <summary>
		/// Override to supply an image for each item. The default of null draws text only.
		/// </summary>
		protected virtual Image GetItemImage(DrawItemEventArgs e)
		{
			return null;
		}

		private void InitializeComponent()
		{
			this.m_buttonDropDown = new AdvancedButton();
			this.SuspendLayout();

			this.m_buttonDropDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_buttonDropDown.BackColor = System.Drawing.SystemColors.Control;
			this.m_buttonDropDown.Style = ButtonStyles.Flat;
			this.m_buttonDropDown.Location = new System.Drawing.Point(49, 1);
			this.m_buttonDropDown.Name = "m_buttonDropDown";
			this.m_buttonDropDown.Size = new System.Drawing.Size(20, 19);
			this.m_buttonDropDown.TabIndex = 0;
			this.m_buttonDropDown.TabStop = false;
			this.m_buttonDropDown.Text = "";
			this.m_buttonDropDown.Click += new System.EventHandler(this.m_buttonDropDown_Click);

			this.Controls.Add(m_buttonDropDown);
			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Font = Get.SkinManager.GetDefaultFont(8.25f, FontStyle.Regular);
			this.Name = "AdvancedComboBox";
			this.Size = new System.Drawing.Size(70, 21);
			this.ResumeLayout(false);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			OnLayoutChanged();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				OnLayoutChanged();
			}
		}

		public int ButtonWidth
		{
			get
			{
				return m_buttonDropDown.Width;
			}
		}

		/// <summary>
		/// Keeps the button DPI-compensated 18 pixels wide, 2 pixels shorter than the control, and
		/// flush right at Y 1. This replaces the designer size on every resize and whenever the
		/// control becomes visible.
		/// </summary>
		private void OnLayoutChanged()
		{
			m_buttonDropDown.Width = DpiCompensateHelper.CompensateDpi(18);
			m_buttonDropDown.Height = Height - 2;
			m_buttonDropDown.Location = new System.Drawing.Point(Width - m_buttonDropDown.Width, 1);
		}

		/// <summary>
		/// Because the base call is left out, MouseHover is never raised for this control.
		/// </summary>
		protected override void OnMouseHover(EventArgs e)
		{
		}

		private void m_buttonDropDown_Click(object sender, EventArgs e)
		{
			HandledEventArgs eargs = new HandledEventArgs();
			BeforDropDown?.Invoke(this, eargs);
			
			if (eargs.Handled)
				return;

			DropDownCombobox();
		}

		public void DropDownCombobox()
		{
			Focus();
			if (DropDownHeight > 1)
			{
				DroppedDown = true;
			}
		}

		public void SetValue(DoubleEx value)
		{
			// NaN shows as empty text. Other values are rounded to one decimal in the invariant
			// culture, so 3.14159 becomes "3.1".
			Text = double.IsNaN(value.Value) ? string.Empty : Math.Round(value.Value, 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
			Enabled = !value.ReadOnly;
		}

		public void SetValue(string text, bool readOnly)
		{
			Text = text;
			Enabled = !readOnly;
		}

		protected virtual void OnValueChanged()
		{
		}

		/// <summary>
		/// The virtual hook runs before ValueChanged, so subclasses react before subscribers do.
		/// </summary>
		private void DataChanged()
		{
			OnValueChanged();
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			DataChanged();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// base.OnKeyDown raises KeyDown first, so when the list is open the handler below
			// closes it before Enter raises ValueChanged and selects the text.
			if (e.KeyCode == Keys.Enter)
			{
				DataChanged();
				SelectAll();
			}
		}

		private void AdvancedComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Up and Down leave the list open for navigation. Any other key closes it and returns
			// focus to the control.
			if (!DroppedDown)
			{
				return;
			}

			Keys keys = e.KeyCode;
			switch (keys)
			{
				case Keys.Up:
				case Keys.Down:
					return;
			}
			DroppedDown = false;
			Focus();
		}
	}
}
