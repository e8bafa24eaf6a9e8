/*
 * Provides an owner-drawn Button used as a tab. It keeps a Checked state, lays out an optional
 * icon with centred text, and shows Description as a tooltip. Each paint runs in order: top border
 * line, background (transparent in advanced mode, otherwise an active fill when checked and no
 * BackgroundImage is set), a hover highlight for unchecked buttons under the cursor, the icon, the
 * text, and an optional left edge line. Mouse and enabled-state overrides invalidate so the hover
 * and disabled looks refresh. A click is recorded with UserInteractionAnalyzer and toggles Checked
 * when AutoCheck is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Diagnostics.Analyser;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for AdvancedTabButton.
	/// </summary>
	public class AdvancedTabButton : Button
	{
		/// <summary>
		/// Backing field for Checked. Every assignment through the property repaints the button and
		/// raises CheckedChanged.
		/// </summary>
		private bool		_checked=false;
		/// <summary>
		/// Must exist before Description is set, because the Description setter writes to it.
		/// </summary>
		private ToolTip		m_tooltip;
		private	Icon		m_icon;
		private Icon 		m_disabledIcon = null;
		/// <summary>
		/// A hidden, zero-size child label that serves only as storage for Description.
		/// </summary>
		private System.Windows.Forms.Label m_labelDescription;
		private bool		m_isAdvancedMode = false;
		/// <summary>
		/// The bold or regular copy of Font that DrawText created, kept so it can be disposed when
		/// it is replaced.
		/// </summary>
		private Font		m_styledFont = null;
        
		/// <summary>
		/// Chains to the parameterless constructor first, so the label and tooltip exist before
		/// Description is assigned. A panel name of Reports gives the Name tabButton_Reports.
		/// </summary>
		public AdvancedTabButton(string viewPanelName, string text) : this()
        {
            ViewPanelName = viewPanelName;
			Text = text;
			Description = text;
            Name = "tabButton_" + viewPanelName;
        }

		/// <summary>
		/// constructor
		/// </summary>
		public AdvancedTabButton()
		{
			// Double-buffered user painting with all drawing in WM_PAINT; Opaque is turned off.
			this.SetStyle(ControlStyles.DoubleBuffer|ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.Opaque, false);

			InitializeComponent();
			m_tooltip = new ToolTip();
			ReInitializeTooltip();
		}
		public bool Checked
		{
			get{return _checked;}
			set
			{
				// Invalidate followed by Update repaints synchronously, so CheckedChanged handlers
				// see the button already redrawn. The event fires on every assignment, even when
				// the value does not change.
				_checked=value;
				this.Invalidate(); 
				this.Update(); 
				if (CheckedChanged!= null) 
					CheckedChanged(this,new EventArgs());
			}
		}
        public bool AutoCheck
        {
            get;
            set;
        }
		public Icon Icon
		{
			get {return m_icon;}
			set
			{
				m_icon = value;
				this.Invalidate();
			}
		}
		public Icon DisabledIcon
		{
			get {return m_disabledIcon;}
			set
			{
				m_disabledIcon = value;
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// Flag like enable advanced mode is enable
		/// </summary>
		public bool AdvancedMode
		{
			get { return m_isAdvancedMode; }
			set { m_isAdvancedMode = value; Invalidate(); }
		}

		/// <summary>
		/// Description property
		/// </summary>
		public string Description
		{
			get { return m_labelDescription.Text; }
			set 
			{ 
				m_labelDescription.Text = value;
				m_tooltip.SetToolTip(this, value);
			}
		}

		/// <summary>
		/// Flag like mouse entering on button
		/// </summary>
		protected bool IsMouseEnter
		{
			get;
			set;
		}
		/// <summary>
		/// Default border color
		/// </summary>
		public Color LineStatusColor
		{
			get;
			set;
		}
		/// <summary>
		/// Active button border color
		/// </summary>
		public Color LineActiveStatusColor
		{
			get;
			set;
		}
		/// <summary>
		/// Active button background color
		/// </summary>
		public Color ActiveBackgroundColor
		{
			get;
			set;
		}
		/// <summary>
		/// Mouse over button background color
		/// </summary>
		public Color MouseOverBackgroundColor
		{
			get;
			set;
		}
		/// <summary>
		/// Mouse over button border color
		/// </summary>
		public Color MouseOverLineStatusColor
		{
			get;
			set;
		}
		/// <summary>
		/// Left vertical border color
		/// </summary>
		public Color LineStatusLeftColor
		{
			get;
			set;
		}
		/// <summary>
		/// Is primary level button
		/// </summary>
		public bool IsPrimary
		{
			get;
			set;
		}
		/// <summary>
		/// Is lowest level button
		/// </summary>
		public bool IsLowLevel
		{
			get;
			set;
		}

		public int TextOffset
		{
			get;
			set;
		}
		/// <summary>
		/// Flag to determine is transparent support OS have or not
		/// </summary>
		public static bool CanUseTranspansparentIcon
		{
			get
			{
				// True only on the Win32NT platform at version 5.1 or later. Version 4.x gives
				// false, 5.0 gives false through the minor check, 5.1 gives true, and 6.x gives
				// true.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT) 
					return false;

				Version version = Environment.OSVersion.Version;
				if (version.Major < 5) 
					return false;
				if (version.Major > 5)
					return true;
				if (version.Minor >= 1) 
					return true;
				return false;
			}
		}

		public string ViewPanelName
		{
			get;
			set;
		}

		public BorderStyles BorderStyleLeft
		{
			get;
			set;
		}

		public BorderStyles BorderStyleRight
		{
			get;
			set;
		}

		public bool IsLeft
		{
			get;
			set;
		}

		public bool IsRight
		{
			get;
			set;
		}

		/// <summary>
		/// Owner draw button
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
            Rectangle clientRectangle = ClientRectangle;
            Brush brushTmp = null;

            // The status line is drawn first, so the active and hover lines drawn later in the
            // same spot cover it.
            DrawBorderLine(e.Graphics, clientRectangle);
            if (AdvancedMode)
            {
                brushTmp = new SolidBrush(Color.Transparent);
                e.Graphics.FillRectangle(brushTmp, clientRectangle);
            }
            else
            {
                if (BackgroundImage == null)
                    DrawActiveBackground(e.Graphics, clientRectangle);
            }

            // Hover is decided from the current cursor position, not from IsMouseEnter, and
            // applies only to unchecked buttons.
            if (ClientRectangle.Contains(PointToClient(Control.MousePosition)))
            {
                using (SolidBrush brushMouseOver = new SolidBrush(MouseOverBackgroundColor))
                {
                    using (Pen penMouseOver = new Pen(MouseOverLineStatusColor,DpiCompensateHelper.CompensateDpi(2)))
                    {
                        if (!Checked)
                        {
                            e.Graphics.FillRectangle(brushMouseOver, clientRectangle);
                            e.Graphics.DrawLine(penMouseOver, clientRectangle.X, clientRectangle.Y + penMouseOver.Width / 2.0f, clientRectangle.X + Width, clientRectangle.Y + penMouseOver.Width / 2.0f);
                        }
                    }
                }
            }

            bool isBottomAlign = (TextAlign == ContentAlignment.BottomCenter || TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.BottomRight);
            Icon icon = Icon;
            // The disabled icon is used only when the button is disabled and one is set. Otherwise
            // the normal icon is drawn even when disabled.
            if (!Enabled && DisabledIcon != null)
            {
                icon = DisabledIcon;
            }
            Rectangle rect = clientRectangle;
            if (icon != null)
            {
                // Side layout, Height 40 and a 32 px icon: offset is 4 and the text box starts 36
                // px from the left. Bottom-aligned text fixes the offset at 6, so the text box
                // starts 38 px down instead.
                int offsetIcon = (Height - icon.Height) / 2;
                if (isBottomAlign)
                {
                    offsetIcon = 6;
                    rect.Y += icon.Height + offsetIcon;
                    rect.Height -= (icon.Height + offsetIcon);
                }
                else
                {
                    rect.X += icon.Width + offsetIcon;
                    rect.Width -= (icon.Width + offsetIcon);
                }

                
                // The icon is centred horizontally when there is no text or the text is
                // bottom-aligned. For example, Width 64 and a 32 px icon give x = 16. Otherwise
                // the left margin equals the vertical offset.
                int xOffset = offsetIcon;
                if (string.IsNullOrEmpty(Text) || isBottomAlign)
                {
                    xOffset = ((Width - icon.Width) / 2);

                }
                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.DrawIcon(icon, xOffset, offsetIcon);
                // Both settings are reset to Default rather than to their previous values, so the
                // text is drawn with default quality.
                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            }

            DrawText(e.Graphics, rect);

            // A line at x = 0 over the full height in LineStatusLeftColor, drawn last so it sits
            // above everything else.
            if (IsLeft)
            {
                using (Pen penLeft = new Pen(LineStatusLeftColor))
                {
                    e.Graphics.DrawLine(penLeft, 0, 0, 0, Height);
                }
            }

            // Only created in advanced mode.
            if (brushTmp != null)
                brushTmp.Dispose();
        }

        private void DrawBorderLine(Graphics graphics, Rectangle clientRectangle)
        {
            // The width is whatever DpiCompensateHelper.CompensateDpi(2) returns. The line is
            // offset by half that width so the stroke starts at the top edge.
            using (Pen penLine = new Pen(LineStatusColor, DpiCompensateHelper.CompensateDpi(2)))
            {
                graphics.DrawLine(penLine, clientRectangle.X, clientRectangle.Y + penLine.Width / 2.0f, clientRectangle.X + Width, clientRectangle.Y + penLine.Width / 2.0f);
            }
        }

        private void DrawActiveBackground(Graphics graphics, Rectangle clientRectangle)
        {
            using (SolidBrush brushActiveBackground = new SolidBrush(ActiveBackgroundColor))
            {
                using (Pen penActiveLine = new Pen(LineActiveStatusColor,DpiCompensateHelper.CompensateDpi(2)))
                {
                    // Nothing is drawn for an unchecked button; the status line from
                    // DrawBorderLine stays visible.
                    if (Checked)
                    {
                        graphics.FillRectangle(brushActiveBackground, clientRectangle);
                        graphics.DrawLine(penActiveLine, clientRectangle.X, clientRectangle.Y + penActiveLine.Width / 2.0f, clientRectangle.X + Width, clientRectangle.Y + penActiveLine.Width / 2.0f);
                    }
                }
            }
        }

        private void DrawText(Graphics graphics, Rectangle clientRectangle)
        {
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // When its style differs, Font is replaced with a bold or regular copy based on
            // Checked, so the text weight follows the checked state.
            FontStyle style = Checked ? FontStyle.Bold : FontStyle.Regular;
            if (Font.Style != style)
            {
                // The old styled font is disposed only after Font points to the new one, so Font
                // never refers to a disposed object. A font this class did not create is never
                // disposed here.
                Font previousFont = m_styledFont;
                m_styledFont = new Font(Font, style);
                Font = m_styledFont;
                if (previousFont != null)
                    previousFont.Dispose();
            }
            clientRectangle.X += TextOffset;
            int tmp = clientRectangle.Height;
            // The text band is capped at 24 px and centred vertically. A 40 px box becomes 24 px
            // high with Y moved down 8. Non-primary buttons go down 1 more pixel.
            clientRectangle.Height= Math.Min(24, clientRectangle.Height);
            clientRectangle.Y += (tmp - clientRectangle.Height) / 2;
            if (!IsPrimary)
            {
                clientRectangle.Y += 1;
            }

            Color foreColor = ForeColor;
            // Disabled text is always gray, whatever ForeColor is.
            if (!Enabled)
            {
                foreColor = Color.Gray;
            }
            SolidBrush brush = new SolidBrush(foreColor);
            graphics.DrawString(Text, Font, brush, clientRectangle, format);
            brush.Dispose();
        }


        private void ReInitializeTooltip()
        {
		    // Delays are in milliseconds. The tooltip falls back to Text when Description is
		    // empty.
		    m_tooltip.AutoPopDelay = 5000;
		    m_tooltip.InitialDelay = 800;
		    m_tooltip.ReshowDelay = 100;
		    m_tooltip.ShowAlways = true;
            if (string.IsNullOrEmpty(Description))
			    m_tooltip.SetToolTip(this, this.Text);

            else
                m_tooltip.SetToolTip(this, Description);
        }

		#region event handlers
        [Category("Action")]
		public event EventHandler CheckedChanged;
        [Category("Action")]
        public event EventHandler RightClick;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Raised after base handling, on right-button down only.
			if (e.Button == MouseButtons.Right && RightClick != null)
				this.RightClick(this, new EventArgs());
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.Invalidate();
		}

		/// <summary>
		/// On enter on button event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.IsMouseEnter = true;
			this.Invalidate();
			// The tooltip is reactivated only when Description is non-empty. OnMouseLeave
			// deactivates it, so with an empty Description it stays inactive after the first
			// leave.
			if (!string.IsNullOrEmpty(Description))
			{
				m_tooltip.ShowAlways = true;
				m_tooltip.Active = true;
				m_tooltip.SetToolTip(this, Description);
			}
		}

		/// <summary>
		/// On leave from button event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			m_tooltip.Active = false;
			base.OnMouseLeave(e);
			IsMouseEnter = false;
			this.Invalidate();
		}

		/// <summary>
		/// Enable/disable button event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			this.Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
            // Recorded before base.OnClick. Checked toggles after the Click handlers run, so those
            // handlers still see the old Checked value.
            UserInteractionAnalyzer.Instance.RecordTabButtonPress(this);
			base.OnClick(e);
			if (this.AutoCheck)
			{			
				this.Checked = !this.Checked;
			}
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Location = new System.Drawing.Point(0, 0);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(0, 0);
			this.m_labelDescription.TabIndex = 0;
			this.m_labelDescription.Visible = false;
			this.Controls.Add(this.m_labelDescription);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
