/*
 * Hosts one AdvancedToolBar in a floating frame with a caption strip, a close button and a 3D
 * border. The constructor links the toolbar back through its Frame property and adds it as a
 * child. The caption text brightens while the mouse is over the frame. Dragging from the caption
 * moves the frame, clamped inside the parent form. When Resizable is set, a press within 4 pixels
 * of an edge resizes instead: CheckEdges picks the edge on plain moves, Resize applies it on
 * captured moves, and OnMouseUp clears it. SetFrameBounds turns sizes meant for the toolbar into
 * frame bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Priteza.Framework.Util;

namespace Priteza.Framework.Skin.Controls
{
	public class AdvancedToolBarFrame : System.Windows.Forms.UserControl
	{
		#region Private Fields

		private Container components;
        private AdvancedButton m_buttonClose;
        private AdvancedToolBar m_toolBar;
        /// <summary>
        /// Chooses the caption text brush in OnPaint; it is set and cleared by the mouse enter and
        /// leave handlers.
        /// </summary>
        private bool m_mouseInSide;
        /// <summary>
        /// A value other than None makes a captured move resize instead of move.
        /// </summary>
        private ControlEdges m_edge;
        /// <summary>
        /// Drag anchor in client coordinates, taken on each uncaptured move; captured moves
        /// subtract it to get dx and dy.
        /// </summary>
        private Point m_mouseLocation;
        private int m_CaptionHeight = 20;

		#endregion //Private Fields

		#region Constructors
        
        /// <summary>
        /// The DPI resize and UpdateResources must come after InitializeComponent, because the
        /// close button is only created there.
        /// </summary>
        public AdvancedToolBarFrame(AdvancedToolBar toolBar)
		{
            m_toolBar = toolBar;
            m_toolBar.Frame = this;

            Controls.Add(m_toolBar);
			InitializeComponent();
            if (Util.DpiCompensateHelper.GetDpiFactor() != 1) m_buttonClose.Size = Util.DpiCompensateHelper.CompensateDpi(new Size(16, 16));

            UpdateResources();
	        SetStyle(ControlStyles.ResizeRedraw, true);
            Get.SkinManager.SkinThemeChanged += SkinManager_SkinThemeChanged;
        }

        private void SkinManager_SkinThemeChanged(object sender, EventArgs e)
        {
            UpdateResources();
        }

        /// <summary>
        /// Runs again on each skin theme change, so the close icon follows the current theme.
        /// </summary>
        private void UpdateResources()
        {
            m_buttonClose.Icon = Get.SkinManager.GetIconById(@"Main\CloseBar.ico", (16));
       }

        public bool Resizable { get; set; }

		#endregion //Constructors
		#region Public Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}


		#endregion //Public Methods
		#region Private Methods

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (AdvancedToolBarFrame));
            this.m_buttonClose = new AdvancedButton();
			this.SuspendLayout();
			// 
			// m_buttonClose
			// 
            this.m_buttonClose.AdvancedMode = true;
            this.m_buttonClose.AutoCheck = false;
            this.m_buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClose.BackColorGradient = System.Drawing.Color.White;
            this.m_buttonClose.Checked = false;
            this.m_buttonClose.DarkShadeColor = System.Drawing.Color.FromArgb(((System.Byte) (168)), ((System.Byte) (155)), ((System.Byte) (140)));
            this.m_buttonClose.Description = "Close";
            this.m_buttonClose.DisabledIcon = null;
            this.m_buttonClose.ForeColorGradient = System.Drawing.Color.FromArgb(((System.Byte) (233)), ((System.Byte) (229)), ((System.Byte) (224)));
            this.m_buttonClose.Location = new System.Drawing.Point(200, 2);
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size(16, 16);
            this.m_buttonClose.TabIndex = 0;
            this.m_buttonClose.TextOffset = 0;
            this.m_buttonClose.Style = ButtonStyles.Standard;
            this.m_buttonClose.Click += new System.EventHandler(this.OnClose_Click);
            this.Controls.Add(this.m_buttonClose);
			this.Name = "AdvancedToolBarFrame";
			this.Size = new System.Drawing.Size(544, 200);
			this.ResumeLayout(false);
		}

		#endregion

        /// <summary>
        /// The setter stores the raw value and the getter scales it on each read, so painting,
        /// dragging, SetFrameBounds and ClientRectangle all see the DPI-adjusted height.
        /// </summary>
        public int CaptionHeight { get { return Util.DpiCompensateHelper.CompensateDpi(m_CaptionHeight); } protected set { m_CaptionHeight = value; } }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint (e);
            // Uses the inherited rectangle, not the narrower ClientRectangle declared below, so
            // the fill and border cover the whole control.
            Rectangle r = base.ClientRectangle;
            using (Brush controlFillBrush = new SolidBrush(ColorSchema.PanelBackgroundColor))
            {
                using (Brush captionFillBrush = new SolidBrush(ColorSchema.SplitterBackColor))
                {
                    using (Brush focusTextBrush = new SolidBrush(ColorSchema.FontSecondaryColor))
                    {
                        using (Brush inFocusTextBrush = new SolidBrush(ColorSchema.FontColor))
                        {
                            e.Graphics.FillRectangle(controlFillBrush, r);
                            Rectangle captionRect = r;
                            captionRect.Height = CaptionHeight;
                            e.Graphics.FillRectangle(captionFillBrush, captionRect);
                            Rectangle textRect = captionRect;
                            textRect.X += 5;
                            textRect.Y += 4;
                            e.Graphics.DrawString(Text, Font, m_mouseInSide ? inFocusTextBrush : focusTextBrush, textRect);
                            CommonGraphicMethods.Draw3DBorder(e.Graphics, r, 0, ColorSchema.PanelBackgroundColor, ColorSchema.SplitterBackColor);
                        }
                    }
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            m_mouseInSide = true;
            // Update after Invalidate repaints at once, so the caption color switches immediately.
            Invalidate();
            Update();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_mouseInSide = false;
            Invalidate();
            Update();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            BringToFront();
        }

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
            m_edge = ControlEdges.None;
		}

        protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
		
			if (Capture)
			{
				int dx = e.X - m_mouseLocation.X;
				int dy = e.Y - m_mouseLocation.Y;

				//resize
				if (Resizable && m_edge != ControlEdges.None)
				{
						// The Resize overload below turns the edge into position and size offsets
						// and moves the anchor where needed.
						Resize(dx, dy, e.Location);

					return;
				}
				
				//move
                int newX = GetMovedX(dx);
                int newY = GetMovedY(dy);

                // The frame moves only when the anchor lies within the caption height, so pressing
                // in the body does not drag it.
                if (m_mouseLocation.Y <= this.CaptionHeight)
                    Location = new Point(newX, newY);

				// e.X - dx equals the old anchor, so the anchor stays fixed and the grab point
				// keeps its offset while the frame moves under the cursor.
				m_mouseLocation = new Point(e.X - dx, e.Y - dy);
			}
			else
			{
				CheckEdges(e.X, e.Y);
				m_mouseLocation = new Point(e.X, e.Y);
			}
		}

        /// <summary>
        /// Keeps the top at 0 or more. If the moved bottom would pass the parent form's height, the
        /// frame is pinned with its bottom at that height, or at 0 when it is taller than the form.
        /// </summary>
        private int GetMovedY(int dy)
	    {
            int result = Top + dy;
            if (result < 0)
                return 0;
	        int bottom = Bottom + dy;
            if (ParentForm !=null && bottom > ParentForm.Height)
	        {
                int newY = ParentForm.Height - Height;
                if (newY <= 0)
                    return 0;
                return newY;
	             
	        }
	        return result;
	    }

	    /// <summary>
	    /// Example: Left 300, Width 200, dx 50 and a parent form width of 520 give Right + dx =
	    /// 550, which is over 520, so the result is 320 instead of 350.
	    /// </summary>
	    private int GetMovedX(int dx)
        {
	        int result = Left + dx;
            if (result < 0)
                return 0;
	        int right = Right + dx;
            if (ParentForm != null && right > ParentForm.Width)
            {
                int newX = ParentForm.Width - Width;
                if (newX <= 0)
                    return 0;
                return newX;
            }
         
            return result;
	    }

	    /// <summary>
	    /// Corners win over sides. Example with a 200 by 100 frame: (198, 50) gives Right, (198,
	    /// 98) gives BottomRight, and (100, 50) gives None with the default cursor.
	    /// </summary>
	    private void CheckEdges(int x, int y)
		{
            if (!Resizable)
                return;

		    int border = 4;
			if (x < border)
			{
                if (y < border)
                {
                    Cursor = Cursors.SizeNWSE;
                    m_edge = ControlEdges.TopLeft;
                }
                else if (y > Height - border)
                {
                    Cursor = Cursors.SizeNESW;
                    m_edge = ControlEdges.BottomLeft;
                }
                else
                {
                    Cursor = Cursors.SizeWE;
                    m_edge = ControlEdges.Left;
                }
			}
			else if (x > Width - border)
			{
                if (y < border)
                {
                    Cursor = Cursors.SizeNESW;
                    m_edge = ControlEdges.TopRight;
                }
                else if (y > Height - border)
                {
                    Cursor = Cursors.SizeNWSE;
                    m_edge = ControlEdges.BottomRight;
                }
                else
                {
                    Cursor = Cursors.SizeWE;
                    m_edge = ControlEdges.Right;
                }
			}
            else
            {
                
                if (y < border)
                {
                    Cursor = Cursors.SizeNS;
                    m_edge = ControlEdges.Top;
                }
                else if (y > Height - border) 
                {
                    Cursor = Cursors.SizeNS;
                    m_edge = ControlEdges.Bottom;
                }
                else
                {
                    Cursor = Cursors.Default;
                    m_edge = ControlEdges.None;
                }
            }
		}

        /// <summary>
        /// Left and top edges shift the position by the mouse delta and change the size by its
        /// negative; for example, Left with dx = -10 moves the frame 10 left and widens it by 10.
        /// Right and bottom edges only change the size and reset the anchor on that axis, because
        /// the origin stays put and the next delta must be measured from the new edge.
        /// </summary>
        private void Resize(int dx, int dy, Point newMouseLocation)
		{
			switch (m_edge)
			{
				case ControlEdges.TopLeft:
                    Resize(dx, dy, -dx, -dy);
				break;
                case ControlEdges.TopRight:
                    Resize(0, dy, dx, -dy);
                m_mouseLocation = new Point(newMouseLocation.X, m_mouseLocation.Y);
				break;
                case ControlEdges.BottomLeft:
                    Resize(dx, 0, -dx, dy);
                    m_mouseLocation = new Point(m_mouseLocation.X, newMouseLocation.Y);
				break;
				case ControlEdges.Left:
                    Resize(dx, 0, -dx, 0);
                    m_mouseLocation = new Point(m_mouseLocation.X, newMouseLocation.Y);
				break;
                case ControlEdges.BottomRight:
                    Resize(0, 0, dx, dy);
                    m_mouseLocation = new Point(Width, Height);
				break;
                case ControlEdges.Right:
                    Resize(0, 0, dx, 0);
                    m_mouseLocation = new Point(Width, newMouseLocation.Y);
				break;
				case ControlEdges.Top:
                    Resize(0, dy, 0, -dy);
                    m_mouseLocation = new Point(newMouseLocation.X, m_mouseLocation.Y);
                break;
				case ControlEdges.Bottom:
                    Resize(0, 0, 0, dy);
                    m_mouseLocation = new Point(newMouseLocation.X, Height);
                break;
            }

		}

        /// <summary>
        /// Adds the change and the constants 2 and 3 to the toolbar's current size and keeps the
        /// result at MinimumSize or above. When a dimension is held at the minimum, its position
        /// offset is dropped so the opposite edge does not slide. Example: toolbar width 100,
        /// change -80, minimum 50 gives 22, which is raised to 50, so left becomes 0.
        /// </summary>
        private void Resize(int left, int top, int width, int height)
        {
            int newWidth = Math.Max(m_toolBar.Width + width + 2, MinimumSize.Width);
            int newHeight = Math.Max(m_toolBar.Height + 3 + height, MinimumSize.Height);
            left = newWidth == MinimumSize.Width ? 0 : left;
            top = newHeight == MinimumSize.Height ? 0 : top;
            m_toolBar.SetBounds(Left + left, Top + top, newWidth, newHeight);
        }

        protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
            // Keeps the close button 18 scaled pixels from the right edge; a 544-wide frame puts
            // it at 526 when CompensateDpi(18) returns 18.
            m_buttonClose.Left = Width - DpiCompensateHelper.CompensateDpi(18);
		}

        /// <summary>
        /// Adds 3 on each side to the width, and 3 plus the caption to the height; 200 by 100 with
        /// CaptionHeight 20 becomes 206 by 123. Parts not flagged in specified keep their current
        /// values, and the result is applied with BoundsSpecified.All.
        /// </summary>
        internal void SetFrameBounds(int x, int y, int width, int height, BoundsSpecified specified)
        {
            int sizeBorderY = 3;
            bool setSized = (specified & BoundsSpecified.Size) == BoundsSpecified.Size;
            bool setLocation = (specified & BoundsSpecified.Location) == BoundsSpecified.Location;

            int newX = ((specified & BoundsSpecified.Location) == BoundsSpecified.Location) ? x : Location.X;
            int newY = setLocation ? y : Location.Y;
            int newWidth = setSized ? width + sizeBorderY * 2 : Width;
            int newHeight = setSized ? height + sizeBorderY + CaptionHeight  : Height;

            SetBoundsCore(newX, newY, newWidth, newHeight, BoundsSpecified.All);
        }

        private void OnClose_Click(object sender, EventArgs e)
        {
            m_toolBar.Hide();
            m_toolBar.UnregistrUpdates();
        }

        /// <summary>
        /// Refreshes the frame after each move, and the current edition's main form too when there
        /// is one.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Refresh();

            if (Get.EditionManager.CurrentEdtion?.MainForm != null)
                Get.EditionManager.CurrentEdtion.MainForm.Refresh();
        }

        /// <summary>
        /// Hides the base property, so only code typed as AdvancedToolBarFrame sees it. A 544 by
        /// 200 frame with a 20-pixel caption gives (4, 22, 536, 174).
        /// </summary>
        public new Rectangle ClientRectangle // all the clients draw in this rectangle
        {
            get
            {
                int border = 4;

                Rectangle preResult = base.ClientRectangle;
                return new Rectangle(preResult.X + border, preResult.Y + border / 2 + CaptionHeight, preResult.Width - border * 2, preResult.Height - border * 3 / 2 - CaptionHeight);
            }
        }
		#region Public Enums
		/// <summary>
		/// CheckEdges sets this and Resize switches on it.
		/// </summary>
		public enum ControlEdges
		{
			None,
			Top,
			Left,
			Bottom,
			Right,
			TopLeft,
            TopRight,
			BottomLeft,
			BottomRight,
		}

		#endregion

		#endregion //Private Methods

    }
}
