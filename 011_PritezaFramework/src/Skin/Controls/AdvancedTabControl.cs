/*
 * Draws a WinForms tab control entirely by hand. Each paint fills the client area, loads the skin
 * bitmaps once on the first runtime paint, then draws every tab header in index order. The first
 * tab's draw also paints the strip behind all headers, so later headers land on top of it. A
 * header is drawn as pressed when selected or as highlighted when the cursor is inside it, then
 * gets its page's icon or image and centred text. Mouse moves and mouse leave repaint the control
 * so the hover highlight follows the pointer, while Alignment and Style pick which bitmaps load
 * and how the strip is filled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.VisualBasic;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// A custom TabControl that allows for drawn TabItem buttons.
    /// </summary>
    public class AdvancedTabControl : TabControl
    {
        #region private member variables
        private System.ComponentModel.Container components;
        private Color our_back_color_up = Color.FromArgb(180, 180, 180);
        private Color our_fore_color_up = Color.White;
        private Color our_back_color_down = Color.FromArgb(233, 229, 224);
        private Color our_fore_color_down = Color.White;
        private bool our_left_border = false;
        private bool our_left_activeLine = false;
        private AdvancedTabControlStyle our_style;
        /// <summary>
        /// Stays null until the Font getter first runs, which then caches base.Font in it.
        /// </summary>
        private Font our_font = null;
        private bool our_bSetOrabold = false;
        /// <summary>
        /// Set on mouse enter and cleared on mouse leave through the mcf property.
        /// </summary>
        private bool our_mcf;
        /// <summary>
        /// Cleared after the first runtime paint loads the skin bitmaps and never set back, so
        /// changing Alignment or Style later keeps the bitmaps picked at that first paint.
        /// </summary>
        private bool needRefreshImages = true;

        #endregion

        #region public member variables

        /// <summary>
        /// Drawing colours, each starting from the ColorSchema value read at construction; changing
        /// one shows at the next repaint.
        /// </summary>
        public Color LineStatusColor { get; set; } = ColorSchema.HeaderSeparatorColor;
        public Color LineActiveStatusColor { get; set; } = ColorSchema.ActiveControlColor;
        public Color ActiveBackgroundColor { get; set; } = ColorSchema.TabButtonSelectedBackColor;
        public Color MouseOverBackgroundColor { get; set; } = ColorSchema.TabHoverDown;
        public Color MouseOverLineStatusColor { get; set; } = ColorSchema.TabHoverUp;
        public Color TabButtonBackColor { get; set; } = ColorSchema.TabButtonBackColor;
        public Color TextColor { get; set; } = ColorSchema.FontColor;
        public Color ControlColor { get; set; } = ColorSchema.PanelBackgroundColor;

        /// <summary>
        /// When false, painting stops after the background fill, so no headers, icons or text
        /// appear.
        /// </summary>
        public bool DrawTabItemButton { get; set; } = true;


        #endregion
        #region methods
        /// <summary>
        /// Default constructor
        /// </summary>

 
        public AdvancedTabControl()
        {
            // Owner drawing together with UserPaint below means OnPaint and DrawMe do all the
            // drawing; ResizeRedraw makes the whole control repaint whenever its size changes.
            DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;

            //Enable hot tracking
            HotTrack = true;

            //Styles to reduce flicker

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            //Initialize member variables

            InitControl();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // components is created in InitControl during construction; it is only disposed on an
            // explicit Dispose, not on the finalizer path where disposing is false.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public Color ForeColorGradientSelected
        {
            get
            {
                return our_back_color_up;
            }
            set
            {
                our_back_color_up = value;
            }
        }

        public Color BackColorGradientSelected
        {
            get
            {
                return our_fore_color_up;
            }
            set
            {
                our_fore_color_up = value;
            }
        }

        public Color ForeColorGradient
        {
            get
            {
                return our_back_color_down;
            }
            set
            {
                our_back_color_down = value;
            }
        }

        public Color BackColorGradient
        {
            get
            {
                return our_fore_color_down;
            }
            set
            {
                our_fore_color_down = value;
            }
        }

        public bool LeftBorder
        {
            get
            {
                return our_left_border;
            }
            set
            {
                our_left_border = value;
            }
        }
        public bool LeftActiveLine
        {
            get
            {
                return our_left_activeLine;
            }
            set
            {
                our_left_activeLine = value;
            }
        }
        public AdvancedTabControlStyle Style
        {
            get
            {
                return our_style;
            }
            set
            {
                // When Alignment is Left or Right at the moment of setting, Bitmap is stored
                // whatever value is passed; setting Style before Alignment keeps the value given.
                our_style = (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right) ? AdvancedTabControlStyle.Bitmap : value; 
            }
        }

        /// <summary>
        /// Initalize defaults for a few variables
        /// </summary>

        private void InitControl()
        {
            components = new System.ComponentModel.Container();
        }




        /// <summary>
        /// Paint the client area of the tab control
        /// </summary>

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Runs after the base paint so the custom drawing covers whatever the base drew.
            DrawMe(e.Graphics);
        }

        /// <summary>
        /// Paint the client area of the tab control
        /// </summary>
        /// <param name="graphics">Graphics object to paint on</param>

        private void DrawMe(Graphics graphics)
        {

            // A hidden control draws nothing and, on this path, does not load the bitmaps either.
            if (!this.Visible)
            {
                return;
            }

            //Fill in the background color


            using (Brush brush = new SolidBrush(ControlColor))
            {
                // Clears the whole client area, including the page area below the headers, to
                // ControlColor before any header is drawn.
                graphics.FillRectangle(brush, this.ClientRectangle);
            }

            //Only load the image on runtime

            if (!this.DesignMode && needRefreshImages)
            {
                //Set up the images used to draw the TabItem buttons.
                LoadBackgroundImages();
                // Designer paints never load bitmaps, so there ItemBackgroundImagePressed stays
                // null and the selected tab is drawn like any other tab.
                needRefreshImages = false;

            }

            //Iterate through and draw the TabItem buttons
            if (DrawTabItemButton)
            {
                for (int i = 0; i < TabCount; i++)
                {
                    // Index order matters: DrawTab paints the shared background strip while
                    // drawing index 0, before any header.
                    DrawTab(graphics, TabPages[i], i);
                }

            }
        }
        #endregion
        #region Load Images
        private Image ItemBackgroundImage { get; set; }

        private Image ItemBackgroundImagePressed { get; set; }

        private Image ItemBackgroundImagePressedLeft { get; set; }

        private Image ItemBackgroundImagePressedRight { get; set; }


        /// <summary>
        /// Side alignment is checked first, so Left and Right tabs use the side bitmaps whatever
        /// Style holds; otherwise Style picks between the bitmap set and the normal set.
        /// </summary>
        private void LoadBackgroundImages()
        {

            if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
            {
                LoadImageRightLeft();
            }
            else if (this.Style == AdvancedTabControlStyle.Bitmap)
            {
                LoadImageBitmap();
            }
            else
            {
                LoadImageNormal();
            }
        }


        private void LoadImageBitmap()
        {


            // Draw tab background
            ItemBackgroundImage = Get.SkinManager.GetImageById("Controls\\secTabButton_BG.bmp");
            // Loads the tiled strip bitmap and the pressed set; for bottom tabs all four are then
            // mirrored top to bottom, which is what Rotate180FlipX amounts to.
            ItemBackgroundImagePressed = Get.SkinManager.GetImageById("Controls\\secTabButtonPressed_BG.bmp");

            ItemBackgroundImagePressedLeft = Get.SkinManager.GetImageById("Controls\\secTabButtonL.bmp");
            ItemBackgroundImagePressedRight = Get.SkinManager.GetImageById("Controls\\secTabButtonR.bmp");

            if (this.Alignment == TabAlignment.Bottom)
            {
                RotateImagesFlip(RotateFlipType.Rotate180FlipX);
            }
        }

        private void LoadImageNormal()
        {
            // The normal set loads no strip bitmap, so ItemBackgroundImage stays null and
            // DrawBackground falls back to a solid TabButtonBackColor fill.
            ItemBackgroundImagePressed = Get.SkinManager.GetImageById("Controls\\tabButtonPressed_BG.bmp");

            ItemBackgroundImagePressedLeft = Get.SkinManager.GetImageById("Controls\\tabButtonL.bmp");
            ItemBackgroundImagePressedRight = Get.SkinManager.GetImageById("Controls\\tabButtonR.bmp");

            if (this.Alignment == TabAlignment.Bottom)
            {
                RotateImagesFlip(RotateFlipType.Rotate180FlipX);
            }
        }

        private void LoadImageRightLeft()
        {
            // Side bitmaps are used as loaded; this path never rotates them.
            ItemBackgroundImage = Get.SkinManager.GetImageById("Controls\\sideTabButton_BG.bmp");
            ItemBackgroundImagePressed = Get.SkinManager.GetImageById("Controls\\sideTabButtonPressed_BG.bmp");

            ItemBackgroundImagePressedLeft = Get.SkinManager.GetImageById("Controls\\sideTabButtonT.bmp");
            ItemBackgroundImagePressedRight = Get.SkinManager.GetImageById("Controls\\sideTabButtonB.bmp");
        }

        private void RotateImagesFlip(RotateFlipType vType)
        {
            // The strip bitmap may be null here, since LoadImageNormal never sets it.
            if (ItemBackgroundImage != null)
            {
                ItemBackgroundImage = (Image)ItemBackgroundImage.Clone();
                ItemBackgroundImage.RotateFlip(vType);
            }

            // Each image is cloned before RotateFlip because RotateFlip changes an image in place;
            // the rotated copy replaces the property and the instance returned by GetImageById
            // keeps its orientation.
            ItemBackgroundImagePressed = (Image)ItemBackgroundImagePressed.Clone();
            ItemBackgroundImagePressed.RotateFlip(vType);

            ItemBackgroundImagePressedLeft = (Image)ItemBackgroundImagePressedLeft.Clone();
            ItemBackgroundImagePressedLeft.RotateFlip(vType);

            ItemBackgroundImagePressedRight = (Image)ItemBackgroundImagePressedRight.Clone();
            ItemBackgroundImagePressedRight.RotateFlip(vType);

        }

        #endregion
        #region DrawTab
        private void DrawTab(Graphics graphics, TabPage page, int index)
        {



            //Get the tab rectangle
            Rectangle rect = this.GetTabRect(index);
            int padding = 0;

            //Draw the background

            rect.X -= 2;
            // Widens the tab rect by 2 pixels on each side: a tab at X 10, width 80 becomes X 8,
            // width 84, and this widened rect is used for the fills, icon and text.
            rect.Width += 4;

            RectangleF txtRect = rect;


            // The strip behind all headers is drawn only for the first tab, so every later header
            // is painted over it.
            if (index == 0)
            {
                DrawBackground(graphics, rect, padding);
            }

            //Determine whether or not the tab is selected


            bool selected = this.SelectedIndex == index;

            if (DesignMode)
            {
                // Design-time outline so the header bounds are visible without the skin bitmaps.
                graphics.DrawRectangle(Pens.DarkGray, rect);
            }
            //Draw the button

             if (selected && ItemBackgroundImagePressed != null)
            {
                // The pressed bitmap only decides whether this branch runs; the selection itself
                // is drawn with solid colours by DrawPressedTab.
                DrawPressedTab(graphics, rect);
            }
            else if ( rect.Contains(  this.PointToClient(System.Windows.Forms.Cursor.Position)))
            {
                // Hover branch: the cursor position is turned into client coordinates and tested
                // against the widened rect; the accent pen is 2 pixels scaled for DPI.
                int margin = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(2);
                using (SolidBrush  brush2 = new SolidBrush(this.MouseOverBackgroundColor))   
                {
                  using (Pen borderPen = new Pen(this.MouseOverLineStatusColor, margin))
                    {
                     
                        // The hover fill is one DPI-scaled pixel shorter than the pressed fill.
                        rect.Height -= Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(1);

                        graphics.FillRectangle(brush2, rect);

                         
                        if (LeftActiveLine)
                        {
                            // A pen line is centred on its path, so moving it margin/2 inward
                            // keeps the whole width inside the tab: with margin 2 the line sits at
                            // X+1 and covers X to X+2.
                            graphics.DrawLine(borderPen, rect.X + margin / 2, rect.Y, rect.X + margin / 2, rect.Y + rect.Height);
                  
                        }
                        else
                        {
                            // Without LeftActiveLine the accent runs along the top edge instead of
                            // the left edge.
                            graphics.DrawLine(borderPen, rect.X, rect.Y, rect.X + rect.Width, rect.Y);
                        }
                 
                    }
                }

            }
            // Only AdvancedTabPage pages carry an icon or image; other TabPage types get neither
            // and show text only.
            Priteza.Framework.Skin.Controls.AdvancedTabPage tePage = GetControl(index) as Priteza.Framework.Skin.Controls.AdvancedTabPage;
            Icon Icon = null;

            if (tePage != null)
            {
                Icon = tePage.Icon ;
            }

            Image Image = null;
            if (tePage != null)
            {
                Image = tePage.Image;
            }

            string Text = GetControl(index).Text;
            
            // An icon takes precedence over an image when a page has both.
            if (Icon != null)
            {
                // Draw the icon
                int padding2 = (int)((rect.Height - Icon.Height) / 2);
                // padding2 centres the icon vertically and is reused as its left margin, and the
                // text starts after icon plus margin: a height of 30 and a 16-pixel icon give
                // padding2 7, so the text rect moves 23 pixels right.
                txtRect.X += (Icon.Width + padding2);

                txtRect.Width -= (Icon.Width + padding2);

                int textPlacement = padding2;

                // With no text the icon is centred across the tab instead: width 84 and icon width
                // 16 give textPlacement 34.
                if (string.IsNullOrEmpty(Text))
                    textPlacement = (int) ((rect.Width - Icon.Width) / 2);


                // High quality is set only for the icon; both modes are reset to Default
                // afterwards so later drawing with this Graphics uses the defaults.
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                graphics.DrawIcon(Icon, rect.Left + textPlacement, rect.Top + padding2);

                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            }
            else if (Image != null)
            {
                // Draw the image
                int padding2 = (int)((rect.Height - Image.Height) / 2);
                txtRect.X += (Image.Width + padding2);
                txtRect.Width -= (Image.Width + padding2);

                int textPlacement = padding2;
                if (string.IsNullOrEmpty(Text))
                    textPlacement = (int)((rect.Width - Image.Width) / 2);

                // The image is drawn at its own pixel size, following the same centring rules as
                // the icon.
                graphics.DrawImageUnscaled(Image, rect.Left + textPlacement, rect.Top + padding2);
            }

            if (this.Alignment == TabAlignment.Left)
            {
                // Left-aligned tabs move the text 9 more pixels right and shrink its width to
                // match.
                txtRect.X = txtRect.X + 9;
                txtRect.Width = txtRect.Width - 9;
            }

            //Draw the text
            DrawHeaderText(graphics, page, txtRect, selected);

            //Draw the left border if necessary

            if (LeftBorder)
            {
                // Drawn once per tab, each time at the same place: a 2-pixel line down the whole
                // left edge of the client area.
                using (Pen Pen = new Pen(this.LineStatusColor, 2))
                {
                    graphics.DrawLine(Pen, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Left, this.ClientRectangle.Bottom);
                }

            }
        }
        #endregion
        #region DrawBackground
        private void DrawBackground(Graphics graphics, Rectangle rect, int padding)
        {
            // For side tabs, fills the tab column from the top to the bottom of the client area in
            // bands one strip-bitmap high; the bands use the colour, and the bitmap only supplies
            // the band height.
            if ((this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
                && ItemBackgroundImage != null)
            {
                int top = this.ClientRectangle.Top;
                while (top < (this.ClientRectangle.Top + this.ClientRectangle.Height))
                {
                    using (Brush brush = new SolidBrush(this.TabButtonBackColor))
                    {
                        graphics.FillRectangle(brush, rect.Left, top, rect.Width, this.ItemBackgroundImage.Height);
                    }
                    top += this.ItemBackgroundImage.Height;
                }

            }
            else if (this.Style == AdvancedTabControlStyle.Bitmap && this.ItemBackgroundImage != null)
            {
                // Bitmap style tiles the strip bitmap across the full width at the height of one
                // header, starting at the client's left edge; the last tile may extend past the
                // right edge.
                int left = this.ClientRectangle.Left;
                while (left < (this.ClientRectangle.Left + this.ClientRectangle.Width))
                {
                    graphics.DrawImage(this.ItemBackgroundImage, left, rect.Top, this.ItemBackgroundImage.Width, rect.Height);
                    left += this.ItemBackgroundImage.Width;
                }

            }
            else
            {
                // Otherwise a solid fill covers the full width for all header rows from the top: a
                // header height of 30 with 2 rows fills 60 pixels.
                using (Brush brush = new SolidBrush(this.TabButtonBackColor))
                {
                    graphics.FillRectangle(brush, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, rect.Height * this.RowCount);
                }




            }
        }

        private void DrawSurroundBorder(Graphics graphics, int top)
        {
            // Draws a white frame from the given top down to the bottom of the client area.
            graphics.DrawLine(Pens.White, this.ClientRectangle.Left, top, this.ClientRectangle.Right, top);
            graphics.DrawLine(Pens.White, this.ClientRectangle.Left, top, this.ClientRectangle.Left, this.ClientRectangle.Bottom);
            // Right and Bottom are exclusive, hence the -1 so the bottom and right lines fall on
            // the last visible row and column.
            graphics.DrawLine(Pens.White, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
            graphics.DrawLine(Pens.White, this.ClientRectangle.Right - 1, top, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom);

        }
        #endregion
        #region DrawPressedTab
        private void DrawPressedTab(Graphics graphics, Rectangle rect)
        {

            // Fills the whole widened rect with ActiveBackgroundColor, at full height unlike the
            // hover fill, then draws the active accent.
            using (System.Drawing.SolidBrush brush2 = new System.Drawing.SolidBrush(ActiveBackgroundColor))
            {
                int margin = Priteza.Framework.Util.DpiCompensateHelper.CompensateDpi(2);
                using (System.Drawing.Pen borderPen = new Pen(this.LineActiveStatusColor, margin))
                {
                     
                  
                    graphics.FillRectangle(brush2, rect);

                    if (LeftActiveLine)
                    {


                        // Uses the same inward half-pen offset as the hover line, with the active
                        // colour.
                        graphics.DrawLine(borderPen, rect.X + margin / 2, rect.Y, rect.X + margin / 2, rect.Y + rect.Height);

                    }
                    else
                    { 
                        graphics.DrawLine(borderPen, rect.X, rect.Y, rect.X + rect.Width, rect.Y);
                    }
                }
            }
        }

        #endregion
        #region DrawHeaderText
        private void DrawHeaderText(Graphics graphics, TabPage page, RectangleF rect, bool selected)
        {
            // Centres the text both ways inside the rect passed in, which DrawTab has already
            // moved past any icon or image.
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            Font Font = this.Font;

            bool bBoldSet = false;

            // The selected header is always bold; BoldFont makes every header bold.
            if (BoldFont|| selected)
            {
                Font =new Font(this.Font, FontStyle.Bold);
                bBoldSet = true;
            }
             
            using (SolidBrush brush = new SolidBrush(this.TextColor))
            {
                graphics.DrawString(page.Text, Font, brush, rect, format);
            }

            // Only the bold font created here is disposed; the font the Font property returns is
            // left alone.
            if (bBoldSet)
            {
                Font.Dispose(); 
            }

        }
        #endregion
        #region Overrides of events that cause repaints

        public Font Font
        {
            get
            {
                // Once cached, later changes to the base font are no longer seen; setting null
                // makes the next read cache base.Font again.
                if (our_font == null)
                {
                    our_font = base.Font; 
                }
                return our_font;
            }
            set
            {
                our_font = value;
            }
        }

        /// <summary>
        /// Read only by DrawHeaderText, so a change takes effect at the next repaint.
        /// </summary>
        public bool BoldFont
        {
            get
            {
                return our_bSetOrabold;
            }

            set
            {
                our_bSetOrabold = value;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Only records that the pointer is over the control; entering does not repaint.
            mcf = true;
        }
        /// <summary>
        /// Override mouse leave
        /// </summary>
        /// <param name="e">See MSDN help</param>

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mcf = false;
            // Repaints so a hover highlight is cleared, since DrawTab tests the live cursor
            // position, which is now outside every tab.
            this.Invalidate();
        }

        /// <summary>
        /// Override mouse move
        /// </summary>
        /// <param name="e">See MSDN help</param>

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The base OnMouseMove is called so MouseMove subscribers are raised. The Invalidate
            // call redraws the hover highlight on every move.
            base.OnMouseMove(e);
            this.Invalidate();
        }

        protected bool mcf
        {
            get
            {
                return our_mcf;
            }
            set
            {
                our_mcf = value;
            }
        }
        #endregion


    } //End of Class AdvancedTabControl

}
