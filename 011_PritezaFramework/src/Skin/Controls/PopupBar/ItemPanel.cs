using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls.PopupBar
{
	/// <summary>
	/// Owner-drawn menu item that paints itself in layers: a coloured indent column, a separator
	/// strip, a blank text area, then either a hover frame or a dotted preselection frame, and
	/// finally the icon and the text. The mouse overrides only change ItemState and call
	/// Invalidate, so all visual changes happen in DoPaint.
	/// </summary>
	public class ItemPanel : System.Windows.Forms.Control
	{

		//editor data
		private System.Drawing.Icon image;
		/// <summary>
		/// Read only during painting; its setter does not call Invalidate, so a change appears at
		/// the next repaint.
		/// </summary>
		private bool preselected;
		private ImagePosition imagePosition;
		/// <summary>
		/// Zero means automatic: DoPaint then derives the indent from the icon width, or uses 60
		/// when there is no icon.
		/// </summary>
		private int separatorIndent = 0;
		private int indentWidth = 2;
		private int hoverIndent = 1;
		private int textIndent = 10;

		private System.Drawing.Color defaultBGIndetnColor = System.Drawing.Color.LightCyan;
		private System.Drawing.Color separatorColor = System.Drawing.Color.LightGray;
		private System.Drawing.Color blankAreaColor = System.Drawing.Color.White;
		private System.Drawing.Color overBGColor = System.Drawing.Color.Yellow;
		private System.Drawing.Color overBGGradColor = System.Drawing.Color.White;
		private System.Drawing.Color hoveredBackgroundColor = System.Drawing.Color.Gray;
		private System.Drawing.Color preselectionBorderColor = System.Drawing.Color.Gray;

		#region Implementation
		/// <summary>
		/// Written only by the mouse overrides and read by DoPaint and DrawHovered; ENTERED and
		/// DOWN select the hover drawing, any other value lets the preselection frame show.
		/// </summary>
		ItemState State;

		public ItemPanel()
		{
			// Each paint fills several overlapping shapes, so double buffering keeps the
			// intermediate layers from being seen.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}

		[
		Category("UI"),
		Browsable(true),
		Description("Defines an image which will be drawn.")
		]
		public System.Drawing.Icon Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
				Invalidate();
			}
		}

		[
		Browsable(true),
		Description("Determines preselected item which is highlighted during paint.")
		]
		public bool Preselected
		{
			get
			{
				return this.preselected;
			}
			set
			{
				this.preselected = value;
			}
		}

		[
		Browsable(true),
		Category("UI"),
		Description("Defines the position of the image.")
		]
		public ImagePosition ImagePosition
		{
			get
			{
				return this.imagePosition;
			}
			set
			{
				this.imagePosition = value;
				Invalidate();
			}
		}

		[
		Browsable(true),
		Category("UI"),
		Description("Defines the indent of the separator of the image and text parts.")
		]
		public int SeparatorIndent
		{
			get
			{
				return this.separatorIndent;
			}
			set
			{
				this.separatorIndent = value;
				Invalidate();
			}
		}

		[
		Description("Defines the width of the indent line."),
		Category("UI"),
		Browsable(true)
		]
		public int IndentWidth
		{
			get
			{
				return this.indentWidth;
			}
			set
			{
				this.indentWidth = value;
				Invalidate();
			}
		}

		[
		Browsable(true),
		Category("UI"),
		Description("Defines the hover border indent.")
		]
		public int HoverIndent
		{
			get
			{
				return this.hoverIndent;
			}
			set
			{
				this.hoverIndent = value;
				Invalidate();
			}
		}

		[
		Category("UI"),
		Browsable(true),
		Description("Defines the indent of the text from separate line.")
		]
		public int TextIndent
		{
			get
			{
				return this.textIndent;
			}
			set
			{
				this.textIndent = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		private ItemState ItemState
		{
			get
			{
				return this.State;
			}
			set
			{
				this.State = value;
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the color of the indent area in default state.")
		]
		public System.Drawing.Color IndentDefaultColor
		{
			get
			{
				return this.defaultBGIndetnColor;
			}
			set
			{
				this.defaultBGIndetnColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the color of the separator in default state.")
		]
		public System.Drawing.Color SeparatorColor
		{
			get
			{
				return this.separatorColor;
			}
			set
			{
				this.separatorColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the color of the separator in default state.")
		]
		public System.Drawing.Color BlankAreaColor
		{
			get
			{
				return this.blankAreaColor;
			}
			set
			{
				this.blankAreaColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the main color of hovered area.")
		]
		public System.Drawing.Color HoverColor1
		{
			get
			{
				return this.overBGColor;
			}
			set
			{
				this.overBGColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the additional color of hovered area.")
		]
		public System.Drawing.Color HoverColor2
		{
			get
			{
				return this.overBGGradColor;
			}
			set
			{
				this.overBGGradColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the color of hovered bounds.")
		]
		public System.Drawing.Color HoveredBoundsColor
		{
			get
			{
				return this.hoveredBackgroundColor;
			}
			set
			{
				this.hoveredBackgroundColor = value;
				Invalidate();
			}
		}

		[
		Category("Colors"),
		Browsable(true),
		Description("Defines the color of preselection bounds.")
		]
		public System.Drawing.Color PreselectionBorderColor
		{
			get
			{
				return this.preselectionBorderColor;
			}
			set
			{
				this.preselectionBorderColor = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Left empty so no background erase happens; DoPaint covers the full width itself with
		/// three adjacent bands.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DoPaint(e.Graphics);
		}


		/// <summary>
		/// Order matters: the three bands come first, the hover or preselection frame goes over
		/// them, and the icon and text are drawn last so they stay on top of the frame.
		/// </summary>
		private void DoPaint(Graphics g)
		{
			int indent = this.SeparatorIndent;
			if (indent == 0)
			{
				// Icon plus 20 percent of its width, in integer math: a 32-pixel icon gives 32 +
				// 640/100 = 32 + 6 = 38.
				if (Image != null) indent = Image.Width + 20 * Image.Width / 100;
				else indent = 60;
			}

			//default BG
			System.Drawing.SolidBrush defBGBrush = new SolidBrush(this.IndentDefaultColor);
			g.FillRectangle(defBGBrush, 0, 0, indent, Height);

			//separator
			System.Drawing.SolidBrush sepbrush = new SolidBrush(this.SeparatorColor);
			g.FillRectangle(sepbrush, indent, 0, this.IndentWidth, Height);

			//blank area
			System.Drawing.SolidBrush blankbrush = new SolidBrush(this.BlankAreaColor);
			g.FillRectangle(blankbrush, indent + IndentWidth, 0, Width - indent - IndentWidth, Height);

			// Hover wins over preselection, so a preselected item under the pointer shows only the
			// hover frame.
			if (ItemState == ItemState.ENTERED || ItemState == ItemState.DOWN)
			{
				//hovered
				DrawHovered(g);
			}
			else if (Preselected)
			{
				DrawPreselected(g);
			}

			//Draw image
			if (Image != null)
			{
				// Centres the icon in the indent column at its native size; with indent 38 and a
				// 32-pixel icon, x = 3.
				int x = (indent - Image.Width) / 2;
				int y = (Height - Image.Height) / 2;
				g.DrawIconUnstretched(Image, new Rectangle(x, y, Image.Width, Image.Height));
			}

			//Draw text
			if (Text.Length > 0)
			{
				SolidBrush textBrush = new SolidBrush(ForeColor);

				// Text begins after indent, separator and text indent; with the defaults and no
				// icon that is 60 + 2 + 10 = 72.
				float textstart = indent + IndentWidth + TextIndent;
				RectangleF r = new RectangleF(textstart, 0, Width - textstart, Height);


				// FitBlackBox lets glyphs overhang the layout rectangle; Near with Center puts the
				// text at the left edge and centred vertically.
				StringFormat strFormat = new StringFormat(StringFormatFlags.FitBlackBox);
				strFormat.Alignment = StringAlignment.Near;
				strFormat.LineAlignment = StringAlignment.Center;

				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				g.DrawString(Text, Font, textBrush, r, strFormat);
			}
		}

		/// <summary>
		/// Paints the hover look as two stacked gradients, a dividing line at mid-height and a
		/// rounded 1.5-pixel border. When pressed (DOWN) the second lower colour is HoverColor1
		/// lightened twice with Light, otherwise twice with LightLight, so the pressed lower half
		/// fades less toward white.
		/// </summary>
		private void DrawHovered(System.Drawing.Graphics g)
		{
			Color bgColor1 = HoverColor1;
			Color bgColor2 = ((ItemState == ItemState.DOWN) ?
				ControlPaint.Light(HoverColor1) :
				ControlPaint.LightLight(HoverColor1));

			bgColor2 = (ItemState == ItemState.DOWN) ? ControlPaint.Light(bgColor2) : ControlPaint.LightLight(bgColor2);
			Color lowLight = ControlPaint.Light(HoverColor1);
			Color bgColor4 = HoverColor2;

			// Halves split at Height/2; with Height 24 and HoverIndent 1 the upper half spans rows
			// 1 to 11 and the lower rows 12 to 22. Height must exceed 2 * HoverIndent + 1, since
			// LinearGradientBrush throws on a rectangle with zero height.
			System.Drawing.Rectangle upperRect = new Rectangle(HoverIndent, HoverIndent, Width - 2 * HoverIndent, Height / 2 - HoverIndent);
			System.Drawing.Rectangle bottomRect = new Rectangle(HoverIndent, Height / 2, Width - 2 * HoverIndent, Height / 2 - HoverIndent);
			System.Drawing.Drawing2D.LinearGradientBrush upperBrush = new
				System.Drawing.Drawing2D.LinearGradientBrush(upperRect, bgColor4, lowLight,
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			System.Drawing.Drawing2D.LinearGradientBrush bottomBrush = new
				System.Drawing.Drawing2D.LinearGradientBrush(bottomRect, bgColor1, bgColor2,
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			g.FillRectangle(bottomBrush, bottomRect);
			g.FillRectangle(upperBrush, upperRect);
			// Marks the join of the two gradients with a solid line in the main hover colour.
			g.DrawLine(new System.Drawing.Pen(HoverColor1), HoverIndent, Height / 2, Width - HoverIndent - 1, Height / 2);

			System.Drawing.Rectangle borderBouds = new Rectangle(HoverIndent, HoverIndent,
				Width - 2 * HoverIndent, Height - 2 * HoverIndent);

			System.Drawing.Pen borderPen = new System.Drawing.Pen(HoveredBoundsColor, 1.5f);
			// The pen's brush is replaced by a diagonal gradient, so the border shades from
			// HoveredBoundsColor to HoverColor1 instead of one flat colour.
			borderPen.Brush = new System.Drawing.Drawing2D.LinearGradientBrush(borderBouds,
				HoveredBoundsColor, HoverColor1, System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal);

			GraphicsPath path = GetRoundRectablePath(borderBouds, 5, 5);

			// Anti-aliasing is switched on only for the rounded path and restored afterwards so
			// the icon and text drawn later use the default mode.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.DrawPath(borderPen, path);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

		}

		/// <summary>
		/// Draws only a dotted one-pixel rounded outline, with no fill, inset by HoverIndent like
		/// the hover border.
		/// </summary>
		private void DrawPreselected(System.Drawing.Graphics g)
		{
			GraphicsPath path = GetRoundRectablePath(new Rectangle(HoverIndent, HoverIndent,
				this.Width - 2 * HoverIndent,
				this.Height - 2 * HoverIndent), 5, 5);

			Pen border = new Pen(this.PreselectionBorderColor);
			border.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			g.DrawPath(border, path);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
		}

		/// <summary>
		/// Builds a rounded outline clockwise from the top-left corner: each corner arc has a
		/// bounding box of longNess by deepNess, joined by the straight edges, and GraphicsPath
		/// links each segment to the previous one.
		/// </summary>
		private static GraphicsPath GetRoundRectablePath(Rectangle rect, int longNess, int deepNess)
		{
			Rectangle r1 = rect;


			GraphicsPath retPath = new GraphicsPath();
			Rectangle bounds = new Rectangle(r1.X, r1.Y, longNess, deepNess);
			retPath.AddArc(bounds, 180, 90);

			retPath.AddLine(r1.X + longNess, r1.Y, r1.Right - longNess, r1.Y);
			bounds = new Rectangle(r1.Right - longNess, r1.Top, longNess, deepNess);
			retPath.AddArc(bounds, -90, 90);

			retPath.AddLine(r1.Right, r1.Y + deepNess, r1.Right, r1.Bottom - deepNess);
			bounds = new Rectangle(r1.Right - longNess, r1.Bottom - deepNess, longNess, deepNess);
			retPath.AddArc(bounds, 0, 90);

			retPath.AddLine(r1.Right - longNess, r1.Bottom, r1.Left + longNess, r1.Bottom);
						bounds = new Rectangle(r1.Left, r1.Bottom - deepNess, longNess, deepNess);
						retPath.AddArc(bounds, 90, 90);

			// The final left edge ends at Top + deepNess - deepNess/2, which is Top + 3 for the
			// value 5 used by both callers.
			retPath.AddLine(r1.Left, r1.Bottom - deepNess, r1.Left, r1.Top + deepNess - deepNess / 2);
			return retPath;
		}

		/// <summary>
		/// Hover state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			this.ItemState = ItemState.ENTERED;
			Invalidate();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Out state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// OVER is the state used after the pointer leaves, so neither hover branch in DoPaint
			// applies.
			this.ItemState = ItemState.OVER;
			Invalidate();
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Down state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.ItemState = ItemState.DOWN;

			Invalidate();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Up state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The state after release depends on whether the control still holds mouse capture at
			// this point.
			this.ItemState = (Capture == true) ? ItemState.ENTERED : ItemState.OVER;

			Invalidate();
			base.OnMouseUp(e);
		}


		/// <summary>
		/// Text is drawn in DoPaint, so a text change needs a repaint.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}


		#endregion
	}


	/// <summary>
	/// Drop-down bar that shows a DropBarContainer under AssociatedControl when the pointer enters
	/// it, and hides it once a timer finds the pointer outside both. Controls added to the Controls
	/// list are moved into that container.
	/// </summary>
	public class PopupBar : System.ComponentModel.Component
	{
		#region Editor Data
		private System.Windows.Forms.Control associatedControl;
		private bool isVisible;
		private bool hideOnClick = true;
		private bool enablePopup = true;

		/// <summary>
		/// The window shown and hidden as the popup; controls from the Controls list are parented
		/// here.
		/// </summary>
		private DropBarContainer dropContainer = new DropBarContainer();
		private ControlsList controls = new ControlsList();
		/// <summary>
		/// Windows Forms timer, so Tick runs on the UI thread and can touch controls directly.
		/// </summary>
		private System.Windows.Forms.Timer visibilityTimer = new System.Windows.Forms.Timer();

		/// <summary>
		/// Constructor
		/// </summary>
		public PopupBar()
		{
			// These handlers keep the container's child controls in step with the Controls list.
			this.controls.OnAdd += new ControlsList.AddRemoveHandler(controls_OnAdd);
			this.controls.OnRemove += new ControlsList.AddRemoveHandler(controls_OnRemove);

			// The pointer is polled every 600 ms, so the popup can stay up for up to that long
			// after the pointer leaves.
			visibilityTimer.Interval = 600;
			visibilityTimer.Tick += new System.EventHandler(visibilityTimer_Tick);
		}

		[
		Browsable(true),
		Description("Determines whether popup bar hides after click on any child control.")
		]
		public bool HideOnClick
		{
			get
			{
				return this.hideOnClick;
			}
			set
			{
				this.hideOnClick = value;
			}
		}

		[
		Browsable(true),
		Description("Determines whether popup dialog is allowed.")
		]
		public bool EnablePopup
		{
			get
			{
				return this.enablePopup;
			}
			set
			{
				this.enablePopup = value;

				// Disabling while the popup is shown hides it at once.
				if (!this.enablePopup && this.isVisible && ((DropBarContainer)this.dropContainer).Visible)
				{
					this.HidePopupBar();
				}
			}
		}
		#endregion

		#region Implementation

		#region Private properties and methods
		[Browsable(false)]
		private DropBarContainer container
		{
			get
			{
				return this.dropContainer;
			}
		}

		[Browsable(false),
		]
		public ControlsList Controls
		{
			get
			{
				return this.controls;
			}
		}

		[
		Browsable(true),
		Description("Parent control which will be used as parent to raise events for pop-up operations (mouse events).")
		]
		public System.Windows.Forms.Control AssociatedControl
		{
			get
			{
				return this.associatedControl;
			}
			set
			{
				// A null value is ignored, so once set the associated control cannot be cleared.
				if (value == null)
				{
					return;
				}

				// Assigning the same control again returns early, which avoids subscribing its
				// MouseEnter handler twice.
				if ((object)value == (object)this.associatedControl)
				{
					return;
				}

				if (this.associatedControl != null)
				{
					// Detaches from the previous control so it no longer opens the popup.
					this.associatedControl.MouseEnter -= new System.EventHandler(parentControl_MouseEnter);
				}
				this.associatedControl = value;
				this.associatedControl.MouseEnter += new System.EventHandler(parentControl_MouseEnter);
			}
		}

		private void controls_OnAdd(Control control)
		{
			// A control without a parent is left out of the container; only controls that
			// currently have a parent are moved.
			if (control.Parent != null)
			{
				if (control.Parent.Controls.Contains(control))
				{
					control.Parent.Controls.Remove(control);
				}

				this.container.Controls.Add(control);
			}
		}

		/// <summary>
		/// Takes the control out of the container but does not give it back to any earlier parent.
		/// </summary>
		private void controls_OnRemove(Control control)
		{
			if (container.Controls.Contains(control))
			{
				container.Controls.Remove(control);
			}
		}

		private void parentControl_MouseEnter(object sender, System.EventArgs e)
		{

			if (!this.EnablePopup)
			{
				return;
			}

			if (this.isVisible && ((DropBarContainer)this.dropContainer).Visible)
			{
				return;
			}

			// A parent is needed to turn the control's location into screen coordinates.
			if (AssociatedControl.Parent == null)
			{
				return;
			}

			// Bottom-left corner of the associated control in screen coordinates; Location (10,
			// 20) with Height 25 gives parent point (10, 45), then converted to screen.
			System.Drawing.Point pT = AssociatedControl.Parent.PointToScreen(new Point(AssociatedControl.Location.X, AssociatedControl.Location.Y + AssociatedControl.Height));

			((DropBarContainer)dropContainer).Location = pT;
			((DropBarContainer)dropContainer).Show();
			// Both the flag and the container's Visible are checked elsewhere, so the flag is set
			// here along with Show.
			isVisible = true;
			// The timer runs only while the popup is open and is stopped when it hides.
			visibilityTimer.Start();

		}

		/// <summary>
		/// Hides the popup when the pointer is inside neither the popup nor the associated control.
		/// </summary>
		private void visibilityTimer_Tick(object sender, System.EventArgs e)
		{
			Rectangle container = ((DropBarContainer)dropContainer).Bounds;
			Rectangle associatedControl = AssociatedControl.Bounds;

			// Bounds is relative to the parent's client area; offsetting by the parent's screen
			// origin lets it be compared with MousePosition, which is in screen coordinates. With
			// origin (100, 200), bounds (10, 20, 80, 25) become (110, 220, 80, 25).
			associatedControl.Offset(AssociatedControl.Parent.PointToScreen(new System.Drawing.Point(0, 0)));

			if (((DropBarContainer)dropContainer).Visible
					&& isVisible
					&& !container.Contains(Control.MousePosition)
					&& !(associatedControl.Contains(System.Windows.Forms.Control.MousePosition)))
			{
				visibilityTimer.Stop();
				isVisible = false;
				((DropBarContainer)dropContainer).Hide();
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Stops polling and clears the flag even when the container is already hidden, so a later
		/// MouseEnter can show it again.
		/// </summary>
		public void HidePopupBar()
		{
			this.visibilityTimer.Stop();
			isVisible = false;

			if (((DropBarContainer)dropContainer).Visible)
			{
				((DropBarContainer)dropContainer).Hide();
			}
		}

		#endregion

		#endregion
	}
}
