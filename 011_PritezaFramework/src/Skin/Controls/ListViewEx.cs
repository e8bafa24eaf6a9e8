/*
 * A ListView that paints its own items in large-icon view without groups: each item's image is
 * centred above its text, and selected items get a coloured outline. In Details, Tile or grouped
 * views, and after a font change until the next invalidation, it turns UserPaint off and lets the
 * native control paint. The indices selected last are remembered, so when HideSelectionAdvanced is
 * false their outline stays after the selection is cleared, and hovering over them draws no hover
 * border. WndProc can suppress painting through BlockPaint and raises Scroll and
 * NonclientAreaMouseLeave from native messages. Icon spacing is sent to the native control, and
 * the selection colour follows ColorSchema until Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Priteza.Framework.Skin;
using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class ListViewEx :ListView
	{
		/// <summary>
		/// Used for WM_VSCROLL and LVM_SETICONSPACING; the window handle is passed as an int.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern int SendMessage(int hWnd,  // handle to destination window 
			int Msg,  // message 
			int wParam,  // first message parameter 
            IntPtr lParam // second message parameter 
			);

		/// <summary>
		/// Win32 message numbers compared against Message.Msg in WndProc.
		/// </summary>
		private const int WM_HSCROLL = 276;
		private const int WM_VSCROLL = 277;
		private const int WM_PAINT = 15;
		private const int WM_ERASEBKGND = 20;
		private const uint WM_MOUSEWHEEL = 522u;
		private const int WM_NCMOUSELEAVE = 674;
		private const int LVM_FIRST = 4096;
		private const int LVM_SETICONSPACING = 4149; //http://msdn.microsoft.com/en-us/library/bb761176(v=vs.85).aspx

		/// <summary>
		/// Copy of SelectedIndices taken on every non-empty selection change. It is kept when the
		/// selection becomes empty and is cleared only by ClearSelection; OnPaint and
		/// IsPreviouslySelected read it.
		/// </summary>
		private System.Array m_lastSelectedIndices = null;
    
		/// <summary>
		/// Item that last got a hover border, so moving within one item does not redraw the border
		/// on every mouse move.
		/// </summary>
		private ListViewItem m_hoveredItem;
		/// <summary>
		/// Set by OnFontChanged and consumed by OnInvalidated to switch user painting back on.
		/// </summary>
		private bool m_fontChanged;
	    private bool m_hideSelectionAdvanced = true;
        public ListViewEx()
        {
            SetStyle(ControlStyles.DoubleBuffer,true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            // Fallback image that DrawItem uses for items without a usable LargeImageList entry.
            NAImg = Get.SkinManager.GetImageById(@"\ImageListView\NA_big.jpg");
            ForeColor = ColorSchema.FontColor;
		    Font = Get.SkinManager.DefaultFont;
            // Static event subscription keeps this control reachable from ColorSchema until
            // Dispose unsubscribes it.
            ColorSchema.ActiveColorChanged += OnActiveColorChanged;
		}

        public bool HideSelectionAdvanced
        {
            get { return m_hideSelectionAdvanced; }
            set { m_hideSelectionAdvanced = value; } 
        }
        
        /// <summary>
        /// Forgets only the remembered indices; the control's own selection is left as is.
        /// </summary>
        public void ClearSelection()
        {
            m_lastSelectedIndices = null;
        }
        //OnPaint event, color for each item 

		#region OnPaint
        protected override void OnPaint(PaintEventArgs e)
		{
            // These layouts are painted natively: UserPaint is switched off once, and the GetStyle
            // check avoids repeating the SetStyle calls on later paints.
            if (Groups.Count > 0 || View == View.Details || View == View.Tile)
            {
                if (GetStyle(ControlStyles.UserPaint))
                {
                      SetStyle(ControlStyles.AllPaintingInWmPaint, false);
                      SetStyle(ControlStyles.UserPaint, false);
                }
				
                DoubleBuffered = true;
                base.OnPaint(e);
                return;
            }

            Graphics g = e.Graphics;
            Rectangle clip = e.ClipRectangle;

			// Unselected items are drawn first and selected ones after, so selection outlines lie
			// on top.
			foreach (ListViewItem item in Items)
			{
				if (!item.Selected)
				{
                    DrawItem(g, item, clip, false);
				}

			}

            // With nothing selected, the remembered items are drawn as selected; an index no
            // longer below Items.Count is skipped, e.g. remembered index 5 when only 3 items
            // remain.
            if (SelectedItems.Count == 0 && !HideSelectionAdvanced && m_lastSelectedIndices != null)
            {
                try
                {
                    foreach (var i in m_lastSelectedIndices)
                    {
                        if (Items.Count <= (int) i) continue;
    			
                        DrawItem(g, Items[(int)i], clip, true);
                    }
                }
                catch { }
            }
            else
            {
                foreach (ListViewItem selectedListViewItem in SelectedItems)
                {
                    DrawItem(g, selectedListViewItem, clip, true);
                }
            }
		}

        /// <summary>
        /// Refresh repaints the whole control first, which erases any earlier hover border, and
        /// then the border is drawn around the item; selected items get none.
        /// </summary>
        private void DrawHoverBorder(Graphics g, ListViewItem item)
        {
            if (item != null && !item.Selected)
            {
                this.Refresh();
                ControlPaint.DrawBorder(g,
                    item.Bounds,
                    HoverColor, ButtonBorderStyle.Solid);
               
            }
        }

        private void DrawItem(Graphics g, ListViewItem item, Rectangle clip, bool hasSelection)
        {
            // When several items are selected, the focus flag is cleared on the item being drawn.
            if (item.Focused && SelectedItems.Count > 1)
            {
                item.Focused = false;
            }

            Rectangle itemRect = item.Bounds;

            // Items outside the area being repainted, or with negative size, are not drawn.
            if (!itemRect.IntersectsWith(clip)) 
            {
                return;
            }
            if (itemRect.Width < 0 || itemRect.Height < 0)
                return;
            bool hasText = item.Text.Trim().Length != 0;
            Image img = null;
            // Uses the item's LargeImageList image when its index is in range, otherwise NAImg.
            if(item.ImageIndex != -1 && this.LargeImageList != null && item.ImageIndex < this.LargeImageList.Images.Count)
            {
                img = this.LargeImageList.Images[item.ImageIndex];
            }
            if(img == null)
            {
                img = this.NAImg;
            }
            if(img != null)
            {
                // Centres the image horizontally: a 100-pixel-wide item with a 64-pixel image gets
                // an x offset of 18; vertically it sits TopImageMargin + 2 below the item's top.
                Point imgPoint = new Point((itemRect.Width - img.Width) / 2 + itemRect.X, this.TopImageMargin+ itemRect.Y+2);
                g.DrawImageUnscaled(img, imgPoint.X, imgPoint.Y);
            }

            if (hasText)
            {
                int textIndent = 0; //if you want to have some margin to left
                int rightMargin = 0;
                Rectangle textRect;
                if (img == null)
                {
                    textRect = itemRect;
                }
                else
                {
                    // The text area starts 2 pixels below the image and ends BottomTextMargin
                    // above the item's bottom, e.g. item Y 0, Bottom 120, margins 3 and 1, image
                    // height 64: top 69, height 52.
                    textRect = new Rectangle(itemRect.X + textIndent,
                        itemRect.Y + this.TopImageMargin + img.Height + 2,
                        itemRect.Width - textIndent - rightMargin,
                        itemRect.Bottom - itemRect.Y - this.TopImageMargin - img.Height - this.BottomTextMargin);
                }
                // Clears the text area with the background so old text does not show through.
                var backBrush = new SolidBrush(this.BackColor);
				g.FillRectangle(backBrush, textRect);

                // Wrapped text, line-limited and ellipsised by GDI+, is used when wrapping is
                // allowed or exactly one item is selected and this is it; otherwise GDI draws a
                // single line.
                if (AllowTextWrapping || (hasSelection && SelectedItems.Count == 1))
                {
                    System.Drawing.Brush b = new SolidBrush(this.ForeColor);
					g.FillRectangle(backBrush, textRect);
	                StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Center;
                    f.FormatFlags = StringFormatFlags.LineLimit;
                    f.Trimming = StringTrimming.EllipsisCharacter;
                    g.DrawString(item.Text, item.Font, b, textRect, f);
                }
                else
                {
                    
                    string text = item.Text;
                    if (text.Contains("\n"))
                    {
						// Newlines become spaces so the text renders as one line.
						text = text.Replace('\n', ' ');
                    }
                    // Trims the height only when enough is left: with compensated values of 12 and
                    // 10, a 52-pixel area becomes 40, but a 20-pixel area stays 20 because 8 is
                    // not above 10.
                    int maxHeight = textRect.Height - DpiCompensateHelper.CompensateDpi(12);
                    if (maxHeight > DpiCompensateHelper.CompensateDpi(10))
                    {
						textRect = new Rectangle(textRect.Location, new Size(textRect.Width, maxHeight));
                    }

					TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;

					TextRenderer.DrawText(g, text, item.Font, textRect, ForeColor, flags);
                }
            }

            if (hasSelection)
            {
                // Outline uses a compensated 2-pixel pen, inset by a compensated 1 pixel from the
                // item bounds.
                using (Pen selectedItemPen = new Pen(SelectedItemBackColor, DpiCompensateHelper.CompensateDpi(2)))
                {
                    g.DrawRectangle(selectedItemPen,
                        itemRect.X + DpiCompensateHelper.CompensateDpi(1), itemRect.Y + DpiCompensateHelper.CompensateDpi(1),
                        itemRect.Width - DpiCompensateHelper.CompensateDpi(1), itemRect.Height - DpiCompensateHelper.CompensateDpi(1));
                }
            }
		}
		#endregion

        internal void SetDoubleBuffer(bool value)
        {
            SetStyle(ControlStyles.DoubleBuffer, value);
        }

        #region Scroll
		/// <summary>
		/// Scrolls the list one line up or down, as the arrow of its vertical scroll bar does.
		/// </summary>
		public void SendLVScrollKeyEvent(bool up)
		{
			const int SB_LINEUP = 0;
			const int SB_LINEDOWN = 1;
			SendMessage((int)this.Handle, WM_VSCROLL, up ? SB_LINEUP : SB_LINEDOWN, IntPtr.Zero);
		}

		public event EventHandler Scroll;

        protected void RaiseScroll()
		{
			if (Scroll != null)
			{
				Scroll(this, EventArgs.Empty);
			}
		}
		#endregion
		#region NonclientAreaMouseLeave
        public event EventHandler NonclientAreaMouseLeave;

        protected void RaiseNonclientAreaMouseLeave()
        {
            if (NonclientAreaMouseLeave != null)
            {
                NonclientAreaMouseLeave(this, EventArgs.Empty);
            }
        }
		#endregion
        public bool BlockPaint { get; set; }
        /// <summary>
        /// WM_PAINT and WM_ERASEBKGND are dropped while BlockPaint is true, so neither painting nor
        /// background erasing happens; the other events are raised only after the base control has
        /// handled the message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
		        if(m.Msg == WM_PAINT || m.Msg == WM_ERASEBKGND)
		        {
			        if(BlockPaint)
			        {
				        return;
			        }
		        }
		        base.WndProc(ref m);
		        if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL)
		        {
			        RaiseScroll();
		        }
		        if (m.Msg == WM_MOUSEWHEEL)
		        {
			        RaiseScroll();
		        }
		        if (m.Msg == WM_NCMOUSELEAVE)
		        {
			        RaiseNonclientAreaMouseLeave();
		        }
            }
            catch { }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);

            // An empty selection keeps the remembered indices so OnPaint can still outline them,
            // and only unfocuses the first remembered item if its index is still valid.
            if (SelectedIndices.Count == 0)
            {
                if (m_lastSelectedIndices != null && m_lastSelectedIndices.Length > 0)
                {
                    if (Items.Count >(int)m_lastSelectedIndices.GetValue(0))
                        Items[(int)m_lastSelectedIndices.GetValue(0)].Focused = false;
                }
            }
            else
            {
                // A non-empty selection replaces the remembered indices with a fresh int array of
                // its size.
                m_lastSelectedIndices =Array.CreateInstance(typeof(int), SelectedIndices.Count);
			    SelectedIndices.CopyTo(m_lastSelectedIndices, 0);
			}

    try
    {
        // Unselected items get the control's BackColor back, undoing the LightGray set in OnLeave.
        foreach (ListViewItem item in Items)
        {
            if (item.Selected == false)
                item.BackColor = this.BackColor;
        }
    }
    catch { }

            // Repaints so the outlines match the new selection.
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A mouse press turns hover highlighting back on.
            DissableDrawHighlightHovered = false;
        }

        public bool DissableDrawHighlightHovered { get; set; }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (DissableDrawHighlightHovered)
            {
                return;
            }

            // Hover borders are drawn outside the paint cycle on a temporary Graphics, which is
            // disposed at the end.
            Graphics g = this.CreateGraphics();
            ListViewItem item = this.GetItemAt(e.X, e.Y);
            // A border is drawn only on entering a different item that is neither selected nor
            // remembered.
            if (item != null && !item.Selected && !IsPreviouslySelected(item.Index) && !ReferenceEquals(item, m_hoveredItem))
            {
                DrawHoverBorder(g, item);
                m_hoveredItem = item;
            }
            
            // Leaving all items forgets the hovered one, and Refresh erases its border.
            if (item == null && m_hoveredItem != null)
            {
                m_hoveredItem = null;
                Refresh();
            }
            
            g.Dispose();
        }

        /// <summary>
        /// Returns false whenever HideSelectionAdvanced is true, matching OnPaint, which draws
        /// remembered items only when it is false; otherwise it scans the remembered indices
        /// linearly.
        /// </summary>
        private bool IsPreviouslySelected(int index)
        {
            if (m_lastSelectedIndices == null || m_lastSelectedIndices.Length == 0)
            {
                return false;
            }
            if (HideSelectionAdvanced)
            {
                return false;
            }
            for (int i = 0; i < m_lastSelectedIndices.Length; i++)
            {
                if (index == (int) m_lastSelectedIndices.GetValue(i))
                {
                    return true;
                }
            }
            return false;
        }


		#region OnFontChanged
        /// <summary>
        /// After a font change the native control paints until the next invalidation.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            SetStyle(ControlStyles.AllPaintingInWmPaint, false);
            SetStyle(ControlStyles.UserPaint, false);
            m_fontChanged = true;
        }
		#endregion

		#region OnInvalidated


        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            // User painting comes back only without groups; OnPaint switches it off again for
            // Details or Tile.
            if (m_fontChanged && Groups.Count == 0)
            {
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.UserPaint, true);
                m_fontChanged = false;
            }
        }


		#endregion

        /// <summary>
        /// Hides ListView.View: user painting is on only for LargeIcon without groups, and native
        /// painting is used for every other view; setting View through a ListView reference skips
        /// this.
        /// </summary>
        public new View View
        {
            get
            {
                return base.View;
            }
            set
            {
                base.View = value;
                bool flag = false;
                if (value == View.LargeIcon  && Groups.Count == 0)
                {
                    flag = true;
                }
                SetStyle(ControlStyles.AllPaintingInWmPaint, flag);
                SetStyle(ControlStyles.UserPaint, flag);
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }	

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                UpdateOnVisible();
            }
        }

        /// <summary>
        /// Also forgets the hovered item so it does not refer to a removed item.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            m_hoveredItem = null;
        }

        private void UpdateOnVisible()
        {
        }

		public void SetLargeImageSize(Size size)
		{
			// If either side is over a compensated 256, both are replaced, so 300x100 becomes
			// 256x256.
			if (size.Width > DpiCompensateHelper.CompensateDpi(256) || size.Height > DpiCompensateHelper.CompensateDpi(256))
				size = new Size(DpiCompensateHelper.CompensateDpi(256), DpiCompensateHelper.CompensateDpi(256));

			if (this.LargeImageList != null)
			{
				this.LargeImageList.ImageSize = size;
			}

			// Spacing depends on image size, so it is recomputed after each change.
			this.SetDefaultIconSpacing();
		}

        public void SetDefaultIconSpacing()
        {
            SetIconSpacing(30,20);
        }

        /// <summary>
        /// Spacing is the image size plus compensated margins, taken from LargeImageList, else
        /// SmallImageList; with neither list nothing is sent.
        /// </summary>
        public void SetIconSpacing(int xSpace, int ySpace)
        {
			Size size = Size.Empty;
	        if (this.LargeImageList != null)
	        {
		        size = this.LargeImageList.ImageSize;
	        }
	        else
	        {
                if (this.SmallImageList != null)
                {
                    size = this.SmallImageList.ImageSize;
                }
                else
                {
                    return;
                }
	        }

            xSpace = size.Width + DpiCompensateHelper.CompensateDpi(xSpace);
            // Vertical spacing also reserves a compensated 10 plus the font size in whole points
            // for the label; if compensation returned its argument, a 64x64 image with 30, 20 and
            // a 9-point font would give 94 by 103.
            ySpace = size.Height + DpiCompensateHelper.CompensateDpi(ySpace) + DpiCompensateHelper.CompensateDpi(10) + DpiCompensateHelper.CompensateDpi((int)Font.Size);
			// Packs height into the high word and width into the low word of lParam, as
			// LVM_SETICONSPACING expects.
			int xSpace_ySpace = (ySpace << 16) + (xSpace & 0xffff);
			SendMessage((int)this.Handle, LVM_SETICONSPACING, 0, (IntPtr)xSpace_ySpace);
			this.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // On leaving the control, selected items get a LightGray BackColor;
            // OnSelectedIndexChanged later resets only the unselected ones.
            if(SelectedItems.Count > 0)
            {
                foreach (object o in SelectedItems)
                {
                    ((System.Windows.Forms.ListViewItem)o).BackColor = Color.LightGray;
                }
            }
        }

		#region properties

		#region NAImage
        private Image m_naImage;
        public Image NAImg
        {
            get { return m_naImage; }
            set { m_naImage = value; }
        }
		#endregion
		#region topImageMargin
		/// <summary>
		/// Pixel margins that DrawItem uses without DPI compensation.
		/// </summary>
		private int m_topImageMargin = 3;
        public int TopImageMargin
        {
            get { return m_topImageMargin; }
            set { m_topImageMargin = value; Invalidate(); }
		}
        #endregion
        #region BottomTextMargin
        private int m_bottomTextMargin = 1;
        public int BottomTextMargin
        {
            get { return m_bottomTextMargin; }
            set { m_bottomTextMargin = value; Invalidate(); }
        }
		#endregion
        #region ShadowWidth
        private int m_shadowWidth = 4;
        public int ShadowWidth
        {
            get { return m_shadowWidth; }
            set { m_shadowWidth = value; Invalidate(); }
        }
		#endregion
        #region ShadowHeight
        private int m_shadowHeight = 4;
        public int ShadowHeight
        {
            get { return m_shadowHeight; }
            set { m_shadowHeight = value; Invalidate(); }
		}
        #endregion
        #region ShadowStartColor
        private Color m_shadowStartColor = Color.FromArgb(100, 100, 100);
        public Color ShadowStartColor
        {
            get { return m_shadowStartColor; }
            set { m_shadowStartColor = value; Invalidate(); }
		}
        #endregion
        #region SelectedItemBackColor
        /// <summary>
        /// Starts from ColorSchema's active colour and is updated by OnActiveColorChanged.
        /// </summary>
        private Color m_selectedItemBackColor = ColorSchema.ActiveControlColor;
        public Color SelectedItemBackColor { 
			get 
			{ 
				return m_selectedItemBackColor; 
			} 
			set 
			{ 
				m_selectedItemBackColor = value; 
				Invalidate(); 
			} 
		}
		#endregion

        /// <summary>
        /// When true, DrawItem always uses the wrapped GDI+ text path.
        /// </summary>
        public bool AllowTextWrapping { get; set; }

        #region SelectedItemTextColor
        private Color m_selectedItemTextColor = ColorSchema.FontColor;
        public Color SelectedItemTextColor { get { return m_selectedItemTextColor; } set { m_selectedItemTextColor = value; Invalidate(); } }
		#endregion

        #region HoverColor
        private Color m_hoverColor = ColorSchema.ListViewHoverColor;
        public Color HoverColor 
		{ 
			get 
			{ 
				return m_hoverColor; 
			} 
			set 
			{ 
				m_hoverColor = value; 
				Invalidate(); 
			} 
		}
		#endregion

        #region GradientLightenPercentage
        private int m_gradientLightenPercentage = 50;
        public int GradientLightenPercentage
        {
            get { return m_gradientLightenPercentage; }
            set { m_gradientLightenPercentage = value; Invalidate(); }
        }
		#endregion
		#endregion

        /// <summary>
        /// Updates the field without invalidating, so the new colour shows at the next paint.
        /// </summary>
        private void OnActiveColorChanged(object s, EventArgs e)
        {
            m_selectedItemBackColor = ColorSchema.ActiveControlColor;
        }   

        /// <summary>
        /// Unsubscribes from the static event only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ColorSchema.ActiveColorChanged -= OnActiveColorChanged;
            }
            base.Dispose(disposing);
        }
	} //class
} //namespace
