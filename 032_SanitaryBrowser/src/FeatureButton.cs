/*
 * Draws a custom-painted button that shows its own text, an optional second text and an optional
 * icon, and tints its background for the checked, hovered and warning states. The public
 * properties and mouse handlers only store state and call Invalidate, so each change leads to a
 * repaint. The static helpers do the drawing. DrawButton and DrawGradientButton lay down the
 * background fill first, then the warning overlay, then the icon, then the texts. DrawTexts splits
 * the client area into a left column for Text and a right column for the second text, placed to
 * the right of the icon.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using System.ComponentModel;
using System.Drawing.Drawing2D;
namespace SanitaryBrowser {
    public class FeatureButton : Button {
        Icon buttonIcon;
        bool isChecked;
        bool isHighlighted;
        string buttonText;
        bool isHovered;
        IContainer components;
        public IDMFeature Feature { get; set; }
        public IDMOption SelectedIDMOption { get; set; }
        public bool DrawLightRedBaground { get; set; }
        public FeatureButton() {
            // DoubleBuffer plus AllPaintingInWmPaint stop flicker, because the whole surface is
            // repainted in one pass. UserPaint means the control draws itself instead of leaving
            // it to the system.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, false);
            InitializeComponent();
        }
        protected override void OnBackColorChanged(EventArgs e) {
            base.OnBackColorChanged(e);
        }
        /// <summary>
        /// Layers are drawn in order, each over the last. Checked takes priority over hovered, so a
        /// checked button under the mouse still shows the checked colour. The warning tint is
        /// applied on top of whichever fill was chosen.
        /// </summary>
        static void DrawButton(Graphics graphics, ButtonBase button, bool isChecked, bool isHovered, Icon icon, string text, bool drawWarning = false) {
            Rectangle bounds = button.ClientRectangle;
            FillBackground(graphics, bounds, Color.Transparent);
            if (isChecked) {
                FillBackground(graphics, bounds, ColorSchema.ButtonCheckedColor);
            } else if (isHovered) {
                FillBackground(graphics, bounds, ColorSchema.ButtonHoverColor);
            }
            // The warning overlay is translucent, so the checked or hover colour still shows
            // through it.
            if (drawWarning) {
                DrawWarningBackground(graphics, button);
            }
            var textBounds = bounds;
            DrawIcon(graphics, button, icon);
            DrawTexts(graphics, button, textBounds, text, icon != null);
        }
        static void DrawGradientButton(Graphics graphics, ButtonBase button, bool topToBottom, Color startColor, Color endColor, Icon icon, string text, bool drawWarning) {
            Rectangle bounds = button.ClientRectangle;
            FillGradient(graphics, bounds, startColor, endColor, topToBottom);
            var textBounds = bounds;
            // This fill is drawn after the gradient, so the final background is the hover colour
            // over the gradient.
            FillBackground(graphics, bounds, ColorSchema.ButtonHoverColor);
            if (drawWarning) {
                DrawWarningBackground(graphics, button);
            }
            DrawIcon(graphics, button, icon);
            DrawTexts(graphics, button, textBounds, text, icon != null);
            DrawFocusRectangle(graphics, button);
            DrawBorder(graphics, button);
        }
        static void DrawFocusRectangle(Graphics graphics, Control control) {
            Color color = Color.DarkGray;
            if (control.Focused) {
                Rectangle bounds = control.ClientRectangle;
                // DrawRectangle outlines width+1 by height+1 pixels, which is why one extra pixel
                // is subtracted. On a 100x30 client area the dotted box starts at (3,3), is 93x23,
                // and covers x 3..96, leaving 3 clear pixels on every side.
                int inset = 3;
                bounds.X += inset;
                bounds.Y += inset;
                bounds.Width -= ((inset * 2) + 1);
                bounds.Height -= ((inset * 2) + 1);
                using (Pen pen = new Pen(color)) {
                    pen.DashStyle = DashStyle.Dot;
                    graphics.DrawRectangle(pen, bounds);
                }
            }
        }
        static void DrawBorder(Graphics graphics, Control control) {
            Color color = ColorSchema.ActiveControlColor;
            Rectangle bounds = control.ClientRectangle;
            // Same arithmetic with a 1 pixel inset. A 100 pixel wide control gets an outline on x
            // 1..98.
            int inset = 1;
            bounds.X += inset;
            bounds.Y += inset;
            bounds.Width -= ((inset * 2) + 1);
            bounds.Height -= ((inset * 2) + 1);
            using (Pen pen = new Pen(color)) {
                graphics.DrawRectangle(pen, bounds);
            }
        }
        static void DrawWarningBackground(Graphics graphics, Control control) {
            Rectangle bounds = control.ClientRectangle;
            // An alpha of 100 out of 255 makes this light red fill partly transparent.
            FillBackground(graphics, bounds, Color.FromArgb(100, 235, 160, 160));
        }
        static void DrawTexts(Graphics graphics, ButtonBase button, Rectangle bounds, string secondText, bool hasIcon) {
            // Anti-aliased ClearType rendering is switched on only for bold fonts. The settings
            // stay on the Graphics object after the method returns.
            if (button.Font.Bold) {
                graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }
            StringFormat leftFormat = new StringFormat();
            leftFormat.HotkeyPrefix = HotkeyPrefix.Show;
            // The left column is right-aligned and the right column is left-aligned, so the two
            // texts meet near the centre gap. Both trim with an ellipsis and show the & hotkey
            // underline.
            leftFormat.Alignment = StringAlignment.Far;
            leftFormat.LineAlignment = StringAlignment.Center;
            leftFormat.Trimming = StringTrimming.EllipsisCharacter;
            StringFormat rightFormat = new StringFormat();
            rightFormat.HotkeyPrefix = HotkeyPrefix.Show;
            rightFormat.Alignment = StringAlignment.Near;
            rightFormat.LineAlignment = StringAlignment.Center;
            rightFormat.Trimming = StringTrimming.EllipsisCharacter;
            // Moves the text one pixel down for vertical centring.
            bounds.Y += 1;
            Rectangle leftBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width / 2, bounds.Height);
            // For example, take a 200x30 area and CompensateDpi(10) as 10. The left column is x
            // 0..99 and rightStart is 110. With an icon, the right column starts at 110+30=140 and
            // is 110-30=80 wide. This matches DrawIcon, which places the icon at half width plus
            // the same offset.
            int rightStart = ((bounds.Width / 2) + DpiCompensateHelper.CompensateDpi(10));
            int iconOffset = 0;
            if (hasIcon) {
                iconOffset = bounds.Height;
            }
            Rectangle rightBounds = new Rectangle(rightStart + iconOffset, bounds.Y, rightStart - bounds.Height, bounds.Height);
            using (SolidBrush brush = new SolidBrush(ColorSchema.FontColor)) {
                DrawText(graphics, button.Text, button.Font, brush, leftBounds, leftFormat);
                if (!String.IsNullOrEmpty(secondText)) {
                    DrawText(graphics, secondText, button.Font, brush, rightBounds, rightFormat);
                }
            }
            leftFormat.Dispose();
            rightFormat.Dispose();
        }
        static void DrawText(Graphics graphics, string text, Font font, Brush brush, Rectangle bounds, StringFormat format) {
            // When the wrapped text is taller than its box, the box grows by the overflow and
            // moves up by the same amount, so the bottom edge stays put. For example, a 40 pixel
            // measurement in a 30 pixel box makes the box 40 high and moves it up 10.
            SizeF size = graphics.MeasureString(text, font, bounds.Width);
            if (size.Height > bounds.Height) {
                int overflow = (int)size.Height - bounds.Height;
                bounds.Height += overflow;
                bounds.Y -= overflow;
            }
            graphics.DrawString(text, font, brush, bounds, format);
        }
        static void FillBackground(Graphics graphics, Rectangle bounds, Color color) {
            using (Brush brush = new SolidBrush(color)) {
                graphics.FillRectangle(brush, bounds);
            }
        }
        static void FillGradient(Graphics graphics, Rectangle bounds, Color startColor, Color endColor, bool topToBottom) {
            // When topToBottom is false the two colours are swapped, so the vertical gradient runs
            // from endColor at the top.
            Brush brush = topToBottom ? new LinearGradientBrush(bounds, startColor, endColor, LinearGradientMode.Vertical) : new LinearGradientBrush(bounds, endColor, startColor, LinearGradientMode.Vertical);
            graphics.FillRectangle(brush, bounds);
            brush.Dispose();
        }
        static void DrawIcon(Graphics graphics, Control control, Icon icon) {
            if (icon == null) {
                return ;
            }
            // High-quality modes are used only for the icon. Afterwards they are set back to
            // Default and None, not to the values they had before the call.
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.DrawIcon(icon, (control.Width / 2) + DpiCompensateHelper.CompensateDpi(10), DpiCompensateHelper.CompensateDpi(1));
            graphics.CompositingQuality = CompositingQuality.Default;
            graphics.SmoothingMode = SmoothingMode.None;
        }
        public Icon ButtonIcon {
            get { return buttonIcon; }
            set
            {
                buttonIcon = value;
                this.Invalidate();
            }
        }
        public bool IsChecked {
            get { return isChecked; }
            set
            {
                isChecked = value;
                this.Invalidate();
            }
        }
        public bool IsHighlighted {
            get { return isHighlighted; }
            set
            {
                isHighlighted = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Unlike the other state properties this setter does not invalidate; the mouse enter and
        /// leave handlers repaint after setting it.
        /// </summary>
        protected bool IsHovered {
            get { return isHovered; }
            set { isHovered = value; }
        }
        public string ButtonText {
            get { return buttonText; }
            set
            {
                buttonText = value;
                this.Invalidate();
            }
        }
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            // Repaints after a click so the new checked or hover look shows right away.
            this.Invalidate();
        }
        protected override void OnMouseEnter(EventArgs e) {
            base.OnMouseEnter(e);
            IsHovered = true;
            this.Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            IsHovered = false;
            this.Invalidate();
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
