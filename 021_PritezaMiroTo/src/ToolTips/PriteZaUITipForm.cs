/*
 * A borderless, semi-transparent tip window that shows a headline and optional detail text pushed
 * by the UI manager's tip-changed event, and hides when the text is empty. Layout runs in
 * OnUpdateControlsOnResize: m_isReadMore (toggled by the bottom button) and UITipMode decide which
 * labels are visible, then the height, the clip region and the label positions follow. In
 * PanelFormMode.FormMode, painting shows only a centred tip icon and the window sits near the
 * parent's top-right corner. In any other mode, painting draws the text icons and a grey outline.
 * The current mode is saved to ModuleProperties and restored in InitForm.
 */
using static Priteza.Framework.Get;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Priteza.MiroTo.ToolTips
{
	public class PriteZaUITipForm : PritezaPanelForm
	{
		/// <summary>
		/// Height of the tab strip below the body; the region, border and button height all derive
		/// from it.
		/// </summary>
		private int mArchButtonBarHeight = DpiCompensateHelper.CompensateDpi(10);

		/// <summary>
		/// Half the tab's width: the tab spans Width/2 minus this to Width/2 plus this, which is
		/// why the button is twice this wide.
		/// </summary>
		private int mArchButtonBarWidth = DpiCompensateHelper.CompensateDpi(24);

		/// <summary>
		/// Collapsed height, and also the side of the icon square used for painting and
		/// positioning; DPI-scaled once in the constructor.
		/// </summary>
		private readonly int m_closedFormHeight = 50;

		private Icon m_iconArrowDown;

		private Icon m_iconArrowDownEnabled;

		private Icon m_iconArrowUp;

		private Icon m_iconArrowUpEnabled;

		private Icon m_iconInfo;

		private Icon m_iconInfoWord;

		private Icon m_iconInfoWordEnabled;

		private Icon m_iconWarning;

		private Icon m_iconWarningEnabled;

		private Icon m_iconHelp;

		/// <summary>
		/// True while the detail text is expanded; it changes the height, the visible labels and
		/// the arrow icon.
		/// </summary>
		private bool m_isReadMore;

		private System.ComponentModel.IContainer components;

		private AdvancedButton m_buttonMore;

		private SpacedLabel m_labelHelp;

		private SpacedLabel m_labelTopText;

		private SpacedLabel m_labelMoreText;

		/// <summary>
		/// Back colour used outside PanelFormMode.ButtonMode; ResetBackColorInViewMode picks
		/// between this and ButtonViewBackColor.
		/// </summary>
		private Color FormViewBackColor { get; set; } = ColorSchema.ToolTipFormColor;


		private Color ButtonViewBackColor { get; set; } = ColorSchema.ToolTipFormColor;


		public PriteZaUITipForm()
		{
			InitializeComponent();
			// Tip text and mode arrive through UITipStateChanged from here on.
			Priteza.Framework.Get.UIManager.UITipChangedEvent += UITipStateChanged;
			EnabledButtonViewMode = true;
			// Scaled before any layout or painting reads it, since GetViewHeight and
			// GetFormLocation use the scaled value.
			m_closedFormHeight = DpiCompensateHelper.CompensateDpi(m_closedFormHeight);
		}

        private void InitializeComponent()
        {
            this.m_buttonMore = new AdvancedButton();
            this.m_labelHelp = new SpacedLabel();
            this.m_labelTopText = new SpacedLabel();
            this.m_labelMoreText = new SpacedLabel();
            this.SuspendLayout();
            // m_buttonMore
            this.m_buttonMore.AdvancedMode = false;
            this.m_buttonMore.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_buttonMore.AutoCheck = false;
            this.m_buttonMore.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonMore.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonMore.BorderStyleLeft = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonMore.BorderStyleRight = Priteza.Framework.Skin.Controls.BorderStyles.None;
            this.m_buttonMore.BottomColorGradient = System.Drawing.Color.Empty;
            this.m_buttonMore.Checked = false;
            this.m_buttonMore.DarkShadeColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(155)))), ((int)(((byte)(140)))));
            this.m_buttonMore.Description = "";
            this.m_buttonMore.DisabledIcon = null;
            this.m_buttonMore.ForeColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(229)))), ((int)(((byte)(224)))));
            this.m_buttonMore.Icon = null;
            this.m_buttonMore.IconMouseDown = null;
            this.m_buttonMore.IconMouseOver = null;
            this.m_buttonMore.IgnoreSkin = false;
            this.m_buttonMore.Location = new System.Drawing.Point(245, 90);
            this.m_buttonMore.Name = "m_buttonMore";
            this.m_buttonMore.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.m_buttonMore.ShowDialogIndicator = false;
            this.m_buttonMore.ShowSettingsIndicator = false;
            this.m_buttonMore.Size = new System.Drawing.Size(20, 16);
            this.m_buttonMore.Style = Priteza.Framework.Skin.Controls.ButtonStyles.SmoothSeparatedArrow;
            this.m_buttonMore.TabIndex = 4;
            this.m_buttonMore.Text = "V";
            this.m_buttonMore.TextAntiAlias = false;
            this.m_buttonMore.TextOffset = 0;
            this.m_buttonMore.UseVisualStyleBackColor = false;
            this.m_buttonMore.Click += new System.EventHandler(this.OnReadMoreButtonClick);
            // m_labelHelp
            this.m_labelHelp.AutoSize = true;
            this.m_labelHelp.Location = new System.Drawing.Point(192, 74);
            this.m_labelHelp.Margin = new System.Windows.Forms.Padding(16, 0, 24, 0);
            this.m_labelHelp.Name = "m_labelHelp";
            this.m_labelHelp.Size = new System.Drawing.Size(138, 15);
            this.m_labelHelp.TabIndex = 3;
            this.m_labelHelp.Text = "Open help topic (F1)";
            this.m_labelHelp.Click += new System.EventHandler(this.OnLabelHelpClick);
            this.m_labelHelp.MouseEnter += new System.EventHandler(this.OnLabelHelpMouseEnter);
            this.m_labelHelp.MouseLeave += new System.EventHandler(this.OnLabelHelpMouseLeave);
            // m_labelTopText
            this.m_labelTopText.AutoSize = false;
            this.m_labelTopText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.m_labelTopText.Location = new System.Drawing.Point(242, 0);
            this.m_labelTopText.Margin = new System.Windows.Forms.Padding(16, 0, 24, 0);
            this.m_labelTopText.Name = "m_labelTopText";
            this.m_labelTopText.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_labelTopText.Spacing = 3F;
            this.m_labelTopText.Size = new System.Drawing.Size(38, 17);
            this.m_labelTopText.TabIndex = 0;
            this.m_labelTopText.Text = "text";
            this.m_labelTopText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // m_labelMoreText
            this.m_labelMoreText.AutoSize = true;
            this.m_labelMoreText.Location = new System.Drawing.Point(242, 26);
            this.m_labelMoreText.Margin = new System.Windows.Forms.Padding(16, 0, 24, 0);
            this.m_labelMoreText.Name = "m_labelMoreText";
            this.m_labelMoreText.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.m_labelMoreText.Size = new System.Drawing.Size(34, 17);
            this.m_labelMoreText.Spacing = 3F;
            this.m_labelMoreText.TabIndex = 1;
            this.m_labelMoreText.Text = "text";
            this.m_labelMoreText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // PriteZaUITipForm
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(500, 108);
            this.Controls.Add(this.m_labelMoreText);
            this.Controls.Add(this.m_labelTopText);
            this.Controls.Add(this.m_labelHelp);
            this.Controls.Add(this.m_buttonMore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PriteZaUITipForm";
            this.Opacity = 0.6D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PriteZaUITipForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void InitForm()
		{
			base.InitForm();
			ResetBackColorInViewMode();
			m_buttonMore.Text = string.Empty;
			m_buttonMore.Icon = m_iconArrowDownEnabled;
			m_buttonMore.Size = new Size(mArchButtonBarWidth * 2, mArchButtonBarHeight + 2);
			// Centres the button on the bottom edge. If CompensateDpi leaves values unchanged, the
			// button is 48×12, and on a 500×108 form it lands at (226, 96).
			m_buttonMore.Location = new Point((base.Width - m_buttonMore.Width) / 2, base.Height - m_buttonMore.Height);
			m_buttonMore.BackColor = BackColor;
			m_labelMoreText.Spacing = DpiCompensateHelper.CompensateDpi(3);
			m_labelTopText.Spacing = DpiCompensateHelper.CompensateDpi(3);
			m_labelHelp.Text = ToolTipStrings.OPEN_HELP_TOPIC;
			Priteza.Framework.Get.UIManager.ViewModeChanged += OnSectionViewChanged;
			UpdateFontSizeByDpi();
			// Restores the mode saved by OnUpdateControlsOnResize and OnSwitchToButtonView.
			formMode = (ModuleProperties.Instance.PriteZaUITipFormFullSize ? PanelFormMode.FormMode : PanelFormMode.ButtonMode);
		}

		protected override void InitSkinResources()
		{
			base.InitSkinResources();
			FormViewBackColor = ColorSchema.ToolTipFormColor;
			ButtonViewBackColor = ColorSchema.ToolTipFormColor;
			ResetBackColorInViewMode();
			// The files ending in "_" become the button's normal icons, and the plain ones become
			// its mouse-over icons in OnUpdateControlsOnResize.
			m_iconArrowDown = Priteza.Framework.Get.SkinManager.GetIconById("Main\\ArrowDownTini.ico", 16);
			m_iconArrowDownEnabled = Priteza.Framework.Get.SkinManager.GetIconById("Main\\ArrowDownTini_.ico", 16);
			m_iconArrowUp = Priteza.Framework.Get.SkinManager.GetIconById("Main\\ArrowUpTini.ico", 16);
			m_iconArrowUpEnabled = Priteza.Framework.Get.SkinManager.GetIconById("Main\\ArrowUpTini_.ico", 16);
			m_iconHelp = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Help16.ico", 16);
			m_iconInfo = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Info16.ico", 16);
			m_iconInfoWord = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Info16.ico", 16);
			m_iconWarning = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Warning16.ico", 16);
			m_iconWarningEnabled = Priteza.Framework.Get.SkinManager.GetIconById("Main\\Warning16_.ico", 16);
		}

		/// <summary>
		/// Scales the two text labels by the ratio of the graphics DpiX to DeviceDpi. Any ratio
		/// below 1.01, including ratios under 1, leaves the fonts as they are. For example, 144/96
		/// = 1.5 turns a 10pt font into 15pt.
		/// </summary>
		private void UpdateFontSizeByDpi()
		{
            Graphics g = CreateGraphics();
            var dpiX = g.DpiX;
            double dpiMultipiler = dpiX / DeviceDpi;

            if (dpiMultipiler - 1 < 0.01)
                return;
 
            ResizeLabelFont(m_labelTopText, dpiMultipiler);
            ResizeLabelFont(m_labelMoreText, dpiMultipiler);
        }

		private void ResizeLabelFont(Label label, double dpiMultipiler)
		{
			// Builds a replacement font that keeps the family, style and unit and changes only the
			// size.
			label.Font = new Font(label.Font.FontFamily, (float)(label.Font.Size * dpiMultipiler), label.Font.Style, label.Font.Unit);
        }

        protected override void OnUpdateControlsOnResize()
		{
			m_buttonMore.Visible = true;
			base.OnUpdateControlsOnResize();
			ResetBackColorInViewMode();
			base.Opacity = 0.9;
			m_buttonMore.Visible = true;
			m_labelTopText.Visible = true;
			// The help link appears only when the tip is expanded and in info mode.
			m_labelHelp.Visible = (m_isReadMore && IsInfoMode);
			m_labelMoreText.Visible = m_isReadMore && !string.IsNullOrEmpty(m_labelMoreText.Text);
			// Height must be set before the region, because CreateViewRegion reads Height. The
			// visibility of m_labelMoreText must be set before this line, because GetViewHeight
			// reads it.
			base.Height = GetViewHeight();
			base.Region = new Region(CreateViewRegion());
			m_buttonMore.Icon = (m_isReadMore ? m_iconArrowUpEnabled : m_iconArrowDownEnabled);
			m_buttonMore.IconMouseOver = (m_isReadMore ? m_iconArrowUp : m_iconArrowDown);
			var labelHeight = m_labelTopText.GetHeight();
			var labelWidth = m_labelTopText.GetWidth();
			int labelX = (base.Width - labelWidth) / 2;
			m_labelTopText.Size = new Size(labelWidth, labelHeight);
			if (m_isReadMore)
			{
				m_labelTopText.Location = new Point(labelX, 0);
				// When expanded, the top label sits at y = 0, the detail text sits right under it,
				// and the help link sits just above the button.
				m_labelMoreText.Location = new Point(GetLabelX(m_labelMoreText), m_labelTopText.Location.Y + m_labelTopText.Height);
				m_labelHelp.Location = new Point(GetLabelX(m_labelHelp), m_buttonMore.Location.Y - m_labelHelp.Height);
			}
			else
			{
				// Collapsed, only the top label shows, pushed down a DPI-scaled 6 px.
				int top = DpiCompensateHelper.CompensateDpi(6);
				m_labelTopText.Location = new Point(labelX, top);
			}
			BringToFront();
			// Saves the mode so the next InitForm restores it.
			ModuleProperties.Instance.PriteZaUITipFormFullSize = formMode == PanelFormMode.FormMode;
		}

		protected override void OnSwitchToButtonView()
		{
			base.OnSwitchToButtonView();
			m_buttonMore.Visible = false;
			ModuleProperties.Instance.PriteZaUITipFormFullSize = formMode == PanelFormMode.FormMode;
		}

		/// <summary>
		/// Without a parent, returns the origin. In FormMode, the window is placed
		/// m_closedFormHeight left of the parent's right edge (less 6 px) and 6 px down. Example:
		/// parent client width 800, no scrollbar, value 50 gives x = 744, y = 6.
		/// </summary>
		protected override Point GetFormLocation()
		{
			if (base.ParentControl == null)
			{
				return new Point(0, 0);
			}
			if (formMode == PanelFormMode.FormMode)
			{
				int rightEdge = base.ParentControl.ClientSize.Width - 6;
				ViewPanelContainer viewPanelContainer = base.ParentControl as ViewPanelContainer;
				if (viewPanelContainer?.CurrentViewPanel != null && viewPanelContainer.CurrentViewPanel.Controls.Count > 0)
				{
					Control innerView = viewPanelContainer.CurrentViewPanel.GetInnerView();
					// When a filling inner view shows its vertical scrollbar, its client width is
					// used as the right edge, so the tip stays clear of the scrollbar.
					if (innerView != null && innerView.Dock == DockStyle.Fill && innerView is ScrollableControl scrollableControl && scrollableControl.VerticalScroll.Visible)
					{
						rightEdge = scrollableControl.ClientSize.Width;
					}
				}
				// The parent's location is added only when the owner is not the parent itself.
				int x = ((base.Owner != base.ParentControl) ? base.ParentControl.Location.X : 0);
				int y = ((base.Owner != base.ParentControl) ? base.ParentControl.Location.Y : 0);
				return new Point(x + rightEdge - m_closedFormHeight, y + 6);
			}
			return base.ParentControl.Location;
		}

		/// <summary>
		/// Collapsed returns m_closedFormHeight. Expanded adds, in order: the top label height plus
		/// spacing (or the help icon height, if larger), the detail label if visible, the help
		/// label in info mode, then the tab height plus 4. This reads m_iconHelp.Height, so
		/// InitSkinResources must have run first.
		/// </summary>
		private int GetViewHeight()
		{
			if (!m_isReadMore)
			{
				return m_closedFormHeight;
			}
			int height = Math.Max(m_labelTopText.Height + (int)m_labelTopText.Spacing, m_iconHelp.Height);
			height += (m_labelMoreText.Visible ? m_labelMoreText.Height : 0);
			if (IsInfoMode)
			{
				height += Math.Max(m_labelHelp.Height, m_labelHelp.Height);
			}
			height += mArchButtonBarHeight + DpiCompensateHelper.CompensateDpi(4);
			return height;
		}

		/// <summary>
		/// Outlines the full-width body down to bodyBottom, with a centred tab hanging below it to
		/// the bottom edge. Example: 500×108 with values 10 and 24 gives a body to y = 98 and a tab
		/// from x = 226 to 274.
		/// </summary>
		private GraphicsPath CreateViewRegion()
		{
			int bodyBottom = base.Height - mArchButtonBarHeight;
			GraphicsPath graphicsPath = new GraphicsPath();
			graphicsPath.AddLine(0, 0, base.Width, 0);
			graphicsPath.AddLine(base.Width, 0, base.Width, bodyBottom);
			graphicsPath.AddLine(base.Width, bodyBottom, base.Width / 2 + mArchButtonBarWidth, bodyBottom);
			graphicsPath.AddLine(base.Width / 2 + mArchButtonBarWidth, bodyBottom, base.Width / 2 + mArchButtonBarWidth, base.Height);
			graphicsPath.AddLine(base.Width / 2 + mArchButtonBarWidth, base.Height - 1, base.Width / 2 - mArchButtonBarWidth, base.Height - 1);
			graphicsPath.AddLine(base.Width / 2 - mArchButtonBarWidth, base.Height, base.Width / 2 - mArchButtonBarWidth, bodyBottom);
			graphicsPath.AddLine(base.Width / 2 - mArchButtonBarWidth, bodyBottom, 0, bodyBottom);
			graphicsPath.CloseFigure();
			return graphicsPath;
		}

		private void ResetBackColorInViewMode()
		{
			BackColor = ((formMode == PanelFormMode.ButtonMode) ? ButtonViewBackColor : FormViewBackColor);
		}

		private int GetLabelX(Label label)
		{
			return 16 + (ParentControl.Location.X - label.Width) / 2;
		}

		/// <summary>
		/// Hides on entering Section view mode; nothing here shows it again on leaving.
		/// </summary>
		private void OnSectionViewChanged(object sender, EventArgs e)
		{
			Priteza.Framework.UI.ViewModes viewMode = Priteza.Framework.Get.UIManager.ViewMode;
			if (viewMode == Priteza.Framework.UI.ViewModes.Section)
			{
				Hide();
			}
		}

		/// <summary>
		/// Because the tip shows without activation, this hands activation back to the owner and
		/// then repaints the tip on top.
		/// </summary>
		private void ActivateOwner()
		{
			if (base.Owner != null)
			{
				base.Owner.Activate();
			}
			BringToFront();
			Refresh();
		}

		protected override void OnResize(EventArgs e)
		{
			// Before the handle exists, only the base handling runs, so the labels and button are
			// not touched.
			if (!Created)
			{
				base.OnResize(e);
				return;
			}
			// Keeps the form at least as wide as the wider text label, then re-centres the button
			// on the new bottom edge.
			MinimumSize = new Size(Math.Max(m_labelTopText.Width, m_labelMoreText.Width), 0);
			m_buttonMore.Size = new Size(mArchButtonBarWidth * 2, mArchButtonBarHeight + 2);
			m_buttonMore.Location = new Point((base.Width - m_buttonMore.Width) / 2, base.Height - m_buttonMore.Height);
			base.OnResize(e);
		}

		private void OnReadMoreButtonClick(object sender, EventArgs e)
		{
			m_buttonMore.BringToFront();
			// Flips expansion and reruns the layout through the base OnResize overload.
			m_isReadMore = !m_isReadMore;
			base.OnResize();
		}

		private UITipModes UITipMode { get; set; }


		private void UITipStateChanged(UITipModes mode, string topText, string helpText)
		{
			// Ignores the call when there is no new text and nothing is currently shown.
			if (string.IsNullOrEmpty(topText) && string.IsNullOrEmpty(m_labelTopText.Text))
			{
                return;
            }
			m_labelTopText.Text = topText;
			m_labelMoreText.Text = helpText;
			UITipMode = mode;
			ChangeBackColorInViewMode(mode);
			// Empty text hides the tip. Otherwise the layout is redone, and the tip is shown with
			// its owner if it was hidden.
			if (string.IsNullOrEmpty(topText))
			{
				Hide();
			}
			else
			{
				OnResize();
				if (!base.Visible)
				{
					Show(base.Owner);
				}
			}
			ActivateOwner();
			BringToFront();
		}

		private void ChangeBackColorInViewMode(UITipModes mode)
		{
			switch (mode)
			{
			case UITipModes.InfoMessage:
				FormViewBackColor = ColorSchema.ToolTipFormColor;
				break;
			case UITipModes.Warning:
				FormViewBackColor = ColorSchema.ToolTipFormColor;
				break;
			}
		}

		/// <summary>
		/// Showing the tip never takes focus from the window the user is working in.
		/// </summary>
		protected override bool ShowWithoutActivation => true;


		private void OnLabelHelpMouseEnter(object sender, EventArgs e)
		{
			m_labelHelp.ForeColor = ColorSchema.ActiveControlColor;
		}

		private void OnLabelHelpMouseLeave(object sender, EventArgs e)
		{
			m_labelHelp.ForeColor = ColorSchema.TipTextColor;
		}

		private void OnLabelHelpClick(object sender, EventArgs e)
		{
			// Sends an F1 keystroke, so what opens is whatever the focused window does with F1.
			SendKeys.Send("{F1}");
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (formMode == PanelFormMode.FormMode)
			{
				DrawViewMode(e.Graphics);
				return;
			}
			// Outside FormMode, the mode icon is drawn left of the top label (4 px gap). The help
			// icon is drawn beside the help link only when the link is visible.
			if (GetIconById() != null && !string.IsNullOrEmpty(m_labelTopText.Text))
			{
				// Centres the icon vertically on the label after a 3 px offset. Example: label 20,
				// icon 16 gives y = 3 + 10 − 8 = 5.
				int y = DpiCompensateHelper.CompensateDpi(3) + m_labelTopText.GetHeight() / 2 - m_iconInfo.Height / 2;
				e.Graphics.DrawIcon(GetIconById(), new Rectangle(m_labelTopText.Location.X - m_iconInfo.Width - 4, y, m_iconInfo.Width, m_iconInfo.Height));
			}
			if (IsInfoMode && m_iconHelp != null && m_isReadMore)
			{
				e.Graphics.DrawIcon(m_iconHelp, new Rectangle(m_labelHelp.Location.X - m_iconHelp.Width - 2, m_labelHelp.Location.Y, m_iconHelp.Width, m_iconHelp.Height));
			}
			DrawGreyBorder(e.Graphics);
		}

		private bool IsInfoMode => UITipMode == UITipModes.InfoMessage;


		/// <summary>
		/// Warning mode selects the warning icons, and every other mode selects the info icons.
		/// isEnabled picks the second icon of each pair.
		/// </summary>
		private Icon GetIconById(bool isEnabled = false)
		{
			if (UITipMode == UITipModes.Warning)
			{
				if (!isEnabled)
				{
					return m_iconWarning;
				}
				return m_iconWarningEnabled;
			}
			if (!isEnabled)
			{
				return m_iconInfo;
			}
			return m_iconInfoWord;
		}

		private void DrawViewMode(Graphics g)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Centres the icon in an m_closedFormHeight square, using the alternate icon while the
			// mouse is over. Example: 50 and 16 give (17, 17).
			g.DrawIcon(GetIconById(IsMouseOver), new Rectangle((m_closedFormHeight - m_iconInfo.Width) / 2, (m_closedFormHeight - m_iconInfo.Height) / 2, m_iconInfo.Width, m_iconInfo.Height));
		}

		/// <summary>
		/// Traces the top edge and the bottom outline around the tab, drawn one or two pixels
		/// inside the region's bottom and right edges so the lines are not clipped away.
		/// </summary>
		private void DrawGreyBorder(Graphics g)
		{
			Pen gray = Pens.LightGray;
			int bodyBottom = base.Height - 1 - mArchButtonBarHeight;
			g.DrawLine(gray, 0, 0, base.Width, 0);
			g.DrawLine(gray, 0, bodyBottom, base.Width / 2 - mArchButtonBarWidth, bodyBottom);
			g.DrawLine(gray, base.Width / 2 - mArchButtonBarWidth, bodyBottom, base.Width / 2 - mArchButtonBarWidth, base.Height);
			g.DrawLine(gray, base.Width / 2 - mArchButtonBarWidth, base.Height - 2, base.Width / 2 + mArchButtonBarWidth, base.Height - 2);
			g.DrawLine(gray, base.Width / 2 + mArchButtonBarWidth - 1, base.Height, base.Width / 2 + mArchButtonBarWidth - 1, bodyBottom);
			g.DrawLine(gray, base.Width / 2 + mArchButtonBarWidth - 1, bodyBottom, base.Width, bodyBottom);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
