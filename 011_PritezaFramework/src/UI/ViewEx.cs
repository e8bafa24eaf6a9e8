/*
 * Paints the view in two layers. The back layer is a white background plus an optional grid,
 * rendered into a control-sized bitmap that is kept between paints. The front layer is the
 * selection, the highlightings and the after-paint work, drawn straight onto the screen Graphics
 * on every paint. OnPaint decides how much of the bitmap to rebuild and then copies it to the
 * screen. Both layers share m_graphic2D, so its offset, Graphics and clip are set again before
 * each layer draws. An error in either layer is painted as red text and reported, and is not
 * rethrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.UI
{
	public class ViewEx : View
	{
		public virtual bool IsActive { get { return Visible; } }

		static bool EnableRenderingWithGraphics = true;
		/// <summary>
		/// Shared by every ViewEx and toggled with Ctrl+2; when false, a scroll repaint rebuilds
		/// the whole clip area instead of only the uncovered strips.
		/// </summary>
		static bool EnableDrawingWithOffsetsReusing = true;
		/// <summary>
		/// True when either dimension is zero or negative; painting stops there, since no bitmap of
		/// that size can be made.
		/// </summary>
		protected bool WasEmtySize { get { return (Width <= 0 || Height <= 0); } }

		private Bitmap bm;
		/// <summary>
		/// Counts paints since the last resize or scroll rebuild. On the paint where it is 1, the
		/// clip area's back layer is redrawn once more; from then on, paints only copy the buffer.
		/// </summary>
		private int PaintCounter;
		private bool IsInPaintEvent;
		private Point PreviousScrollPosition;

		protected virtual void DrawFrontLayer()
		{
			if (EnableDrawSelection)
				DrawSelection();

			m_graphic2D.DrawHighlightings();

			AfterPaint();
		}

		protected virtual bool EnableDrawSelection { get { return true; } }
		protected virtual void DrawSelection()
		{
			m_graphic2D.DrawSelection();
		}

		protected virtual void DrawBackLayer()
		{
			if (EnableDrawGrid)
				m_graphic2D.DrawGrid(GridDensity, GridOrigin, EnableEditGrid);
		}

		/// <summary>
		/// Renders the back layer for proposedArena, given in model coordinates, into bm,
		/// recreating bm at the current size when fullPaint is set. The Graphics handed to
		/// m_graphic2D is disposed when the using block ends, so callers must install another
		/// Graphics before drawing through it.
		/// </summary>
		void PreparageDrawingArea(bool fullPaint, Priteza.Geom2D.Shapes.Rectangle2D proposedArena)
		{
			if (WasEmtySize)
				return;

			if (fullPaint)
			{
				m_graphic2D.SetClipRectangle(null);
				if (bm != null)
					bm.Dispose();

				bm = new Bitmap(Width, Height);
			}

			if (bm == null)
				bm = new Bitmap(Width, Height);

			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bm))
			{
				m_graphic2D.Offset = new Priteza.Geom2D.Point2D(AutoScrollPosition.X, AutoScrollPosition.Y);
				m_graphic2D.Graphics = g;
				g.RenderingOrigin = m_graphic2D.TransformPoint(Priteza.Geom2D.Point2D.Zero);
				m_graphic2D.SetClipRectangle(proposedArena);

				Rectangle arena = GetSystemRectangle(proposedArena);

				g.SetClip(arena);
				g.FillRectangle(Brushes.White, arena);
				try
				{
					DrawBackLayer();
				}
				catch(Exception e)
				{
					DrawErrorMessage(g, e.Message);
					ErrorManager.Report("ViewEx::DrawBackLayer", "", e, "", true);
				}
			}
		}

		/// <summary>
		/// Dropping the buffer and raising WasResizeInvalidate makes the next paint rebuild the
		/// whole bitmap.
		/// </summary>
		protected void ResetBackLayerBuffer()
		{
			if (bm != null)
				bm.Dispose();

			bm = null;
			WasResizeInvalidate = true;
		}

		protected sealed override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected sealed override void OnPaint(PaintEventArgs e)
		{
			// Re-entrant paints are dropped: drawing can trigger another paint, and the shared
			// bitmap and m_graphic2D.Graphics are in use.
			if (IsInPaintEvent || IsPagePreviewDrawing)
				return;
			
			try
			{
                if (!IsActive)
                    return;
                
                if (WasEmtySize || double.IsNaN(GetScale()))
					return;

				IsInPaintEvent = true;

				m_graphic2D.Offset = new Priteza.Geom2D.Point2D(AutoScrollPosition.X, AutoScrollPosition.Y);
				
				var coveredArea = GetDrawingArea(e.ClipRectangle);

				// After a resize or buffer reset the whole bitmap is rebuilt and the scroll
				// position is forgotten; after a scroll only the exposed strips are redrawn.
				// Either way PaintCounter ends at 1, so the next ordinary paint redraws its clip
				// once.
				if (WasResizeInvalidate)
				{
					PreviousScrollPosition = Point.Empty;
					PreparageDrawingArea(true, coveredArea);
					PaintCounter = 0;
				}
				else if(WasScrollInvalidate)
				{
					foreach (Rectangle r in GetConsistentDrawingAreas(e.ClipRectangle))
					{
						coveredArea = GetDrawingArea(r);
						PreparageDrawingArea(false, coveredArea);
					}

					PaintCounter = 0;
					PreviousScrollPosition = AutoScrollPosition;
				}
				else if (PaintCounter == 1)
					PreparageDrawingArea(false, coveredArea);

				PaintCounter++;

				Rectangle R = e.ClipRectangle;
				
				if (bm != null)
					e.Graphics.DrawImageUnscaled(bm, 0, 0, R.Width, R.Height);
				
				//to revert changes from objects that drew front layer on backlayer surface
				m_graphic2D.Offset = new Priteza.Geom2D.Point2D(AutoScrollPosition.X, AutoScrollPosition.Y);
				// The bitmap Graphics from PreparageDrawingArea is already disposed here, so the
				// screen Graphics must be installed before the front layer draws.
				m_graphic2D.Graphics = e.Graphics;
				e.Graphics.RenderingOrigin = m_graphic2D.TransformPoint(Priteza.Geom2D.Point2D.Zero);
				m_graphic2D.SetClipRectangle(coveredArea);

				try
				{
					DrawFrontLayer();
				}
				catch (Exception ex)
				{
					DrawErrorMessage(e.Graphics, ex.Message);
					ErrorManager.Report("ViewEx::DrawFrontLayer", "", ex, "", true);
				}
			}
			catch(Exception ex)
			{
				DrawErrorMessage(e.Graphics, ex.Message);
				ErrorManager.Report("ViewEx::OnPaint", "", ex, "", true);
			}
			finally
			{
				WasResizeInvalidate = false;
				WasScrollInvalidate = false;
				IsInPaintEvent = false;
			}
		}

		/// <summary>
		/// Lists the client rectangles whose back layer must be redrawn after a scroll. The whole
		/// clip rectangle is returned unless reuse is on, both offsets changed, the previous
		/// position is known and the clip covers the client area. Example: going from (-10,-100) to
		/// (-30,-130) gives deltas -20 and -30. That yields a strip at x = Width-20, 20 wide and
		/// full height, and a strip at y = Height-30, 30 high and full width.
		/// </summary>
		System.Collections.Generic.List<Rectangle> GetConsistentDrawingAreas(Rectangle r)
		{
			if (!EnableDrawingWithOffsetsReusing)
				return new System.Collections.Generic.List<Rectangle>() { r };

			int xOffsetDelta = AutoScrollPosition.X - PreviousScrollPosition.X;
			int yOffsetDelta = AutoScrollPosition.Y - PreviousScrollPosition.Y;

			var rr = new System.Collections.Generic.List<Rectangle>();

			if (!EnableDrawingWithOffsetsReusing || xOffsetDelta == 0 || yOffsetDelta == 0 || PreviousScrollPosition == System.Drawing.Point.Empty || r.Size != this.ClientSize)
			{
				rr.Add(r);
				return rr;
			}

			if (xOffsetDelta != 0)
			{
				//частично скопировать
				if (xOffsetDelta > 0)
				{
					//требуется наращивание справа
					rr.Add(new Rectangle(0, 0, xOffsetDelta, this.ClientSize.Height));
				}
				else
				{
					//требуется наращивание слева
					rr.Add(new Rectangle(this.ClientSize.Width + xOffsetDelta, 0, -xOffsetDelta, this.ClientSize.Height));

				}
			}

			if (yOffsetDelta != 0)
			{
				if (yOffsetDelta > 0)
				{
					//треюуется наращивание снизу
					rr.Add(new Rectangle(0, 0, this.ClientSize.Width, yOffsetDelta));
				}
				else
				{
					//треюуется наращивание сверху
					rr.Add(new Rectangle(0, this.ClientSize.Height + yOffsetDelta, this.ClientSize.Width, -yOffsetDelta));
				}
			}

			return rr;
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// The modifier test is an exact match, so Ctrl+Shift+1 toggles nothing. The flags are
			// static, so the toggle affects every view.
			if (Control.ModifierKeys == (Keys.Control) && e.KeyCode == Keys.D1)
			{
				EnableRenderingWithGraphics = !EnableRenderingWithGraphics;
				HardInvalidate();
			}
			else if (Control.ModifierKeys == (Keys.Control) && e.KeyCode == Keys.D2)
			{
				EnableDrawingWithOffsetsReusing = !EnableDrawingWithOffsetsReusing;
				Invalidate();
			}
		}

		public sealed override void AfterPaint()
		{
			base.AfterPaint();
		}

		protected void DrawErrorMessage(System.Drawing.Graphics g, string message)
		{
			Font f = new Font("Arial", 14);
			g.DrawString(FrameworkStrings.ERROR + ": " + message, f, Brushes.Red, 0, 0);
			f.Dispose();
		}

		private Priteza.Geom2D.Shapes.Rectangle2D GetDrawingArea(Rectangle r)
		{
			// The clip is widened by one pixel on each side before conversion; a clip at (10,20)
			// of size 100x50 converts the corners (9,19) and (111,71).
			int delta = 1;
			
			Priteza.Geom2D.Point2D pt1 = m_graphic2D.TransformCursorPosition((float)(r.Left - delta), (float)(r.Top - delta));
			Priteza.Geom2D.Point2D pt2 = m_graphic2D.TransformCursorPosition((float)(r.Right + delta), (float)(r.Bottom + delta));

			return new Priteza.Geom2D.Shapes.Rectangle2D(pt1, pt2);
		}
	}
}
