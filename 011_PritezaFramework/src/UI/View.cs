using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document;
using Priteza.Framework.Forms;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.Util;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Framework.UI
{
	public class View : ScrollableControl, IView, IOnDocumentClosedListener
	{
		public static readonly double DEFAULT_MARGIN = 10;
		public static readonly double DEFAULT_MARGIN_SCALE = DpiCompensateHelper.CompensateDpi(0.05);

		private const string BaseGraphicSettingsCategory = "Base graphic settings";

		protected const double StandardGridDensityMm = 100d;
		protected const double StandardGridDensityInches = 101.6;

		private readonly Label m_labelCorner;
		private Priteza.Framework.UI.Tools.Selection m_selection;
		private bool m_setCornerLocation;
		private Rectangle2D m_mercenaryArea;
		private bool m_autoScale;
		private double m_gridDensity;
		private double? m_viewSize;
		private IList BestViewSizesMetric;
		private IList BestViewSizesInch;
		private ToolManager toolManager;
		protected bool orthipedCopyState;
		private Point dragPos;
		private Point m_panPosition;
		private bool m_scrollContent;
		private bool? m_pixelMode;
		private Graphic2D m_graphic = new Graphic2D();
		private bool m_enableDrawGrid = true;
		private bool m_onFirstVisible = true;
		private Priteza.Geom2D.Point2D m_gridOrigin = Priteza.Geom2D.Point2D.Zero;
		private bool centeringView = true;
		private uint toolSnapDistance = 20u;
		private Priteza.Geom2D.Point2D m_localCursorPosition = Priteza.Geom2D.Point2D.Zero;
		private Rectangle2D m_prevBounds = new Rectangle2D(0d, 0d, 1d, 1d);
		private bool onInvalidating = true;
		protected Point lastMousePoint = Point.Empty;

		public View()
		{
			m_labelCorner = new Label
			{
				Name = "m_labelCorner"
			};

			this.m_labelCorner.Size = new System.Drawing.Size(0, 0);
			this.Controls.Add(this.m_labelCorner);

			this.m_labelCorner.LocationChanged += OnLabelCornerLocationChanged;

			this.BackColor = Color.White;

			InitializeBestViewSizes();

			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			area = new Rectangle2D();

			this.AutoScale = false;
			this.AutoScroll = true;
			this.CenteringView = true;
			this.IsInvertedCoordSystem = true;

			ToolManager = new DefaultToolManager(this, null, null);

			OnDocumentClosedProxyListener<View>.Register(this);
		}

		private void OnLabelCornerLocationChanged(object sender, EventArgs e)
		{
			if (m_setCornerLocation)
			{
				this.Invalidate();
			}
		}

		#region Events and handlers

		public event ScaleHandler ScaleChanged;

		public event Action AdjustScrollbars;

		public event BeforScaleHandler BeforeScaleChanged;

		public event ScrollBarsVisibilityHandler ScrollBarsVisibilityChanged;

		public event UpdateToolBarHandler UpdateToolBarEvent;
		#endregion Events and handlers

		/// <summary>
		/// Set/get grid color
		/// </summary>
		[Category(BaseGraphicSettingsCategory)]
		public Color GridColor
		{
			get
			{
				return m_graphic2D.GridColor;
			}
			set
			{
				m_graphic2D.GridColor = value;
			}
		}

		#region Public methods
		/// <summary>
		/// Clears all view`s data.
		/// </summary>
		public virtual void ClearData()
		{
		}

		public void SaveImageToFile(string filename)
		{
			ViewProperties viewProp = GetViewPropeties();

			Rectangle2D selectedArea = GetSelectedObjectArea();

			double imageScale = 1;

			// The bitmap is sized to the selected area at scale 1, one pixel per model unit. The
			// area must be non-null with positive size, or Bitmap construction fails.
			using (Bitmap image = new Bitmap(
				(int)(selectedArea.Width * imageScale), (int)(selectedArea.Height * imageScale)))
			{
				using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(image))
				{
					// Magenta fills the background wherever no content is drawn.
					gr.Clear(Color.Magenta);

					SetScale(imageScale);
					SetScale(imageScale);

					Priteza.Geom2D.Point2D center = selectedArea.Center;

					// Scrolls so that the centre of the selection sits at the centre of the
					// bitmap. This uses the same arithmetic as MoveViewToPosition, but with half
					// the bitmap size in place of the client size.
					RectangularShape bounds = (RectangularShape)area.GetBounds2D();

					double areax = bounds.MinX;
					double areay = bounds.MinY;

					double selAreaWidth2 = selectedArea.Width / 2 * imageScale;
					double selAreaHeight2 = selectedArea.Height / 2 * imageScale;

					double l = ((center.Y - areay) * scale) - selAreaHeight2;

					if (IsInvertedCoordSystem)
					{
						l = ((area.Height - (center.Y - areay)) * scale) - selAreaHeight2;
					}

					AutoScrollPosition = new Point((int)Math.Round(((center.X -
							areax) * scale) - selAreaWidth2), (int)Math.Round(l));

					this.m_graphic2D.Offset = new Priteza.Geom2D.Point2D(AutoScrollPosition.X,
						AutoScrollPosition.Y);
					this.m_graphic2D.Graphics = gr;

					gr.RenderingOrigin = this.m_graphic2D.
						TransformPoint(Priteza.Geom2D.Point2D.Zero);

					m_graphic2D.SetClipRectangle(selectedArea);
					Rectangle clipBounds = GetSystemRectangle(selectedArea);
					gr.SetClip(clipBounds);

					bool oldValue = EnableDrawGrid;
					EnableDrawGrid = false;
					
					PritezaGraphic2D vg = m_graphic2D as PritezaGraphic2D;

					if (vg != null)
					{
						vg.DrawTilesOutline = false;
					}

					Region curRegion = Get.CurRegion;
					Region newRegion = null;
					// find any other region
					foreach (Surface surface in Get.CurRoom.AllSurfaces)
					{
						foreach (VisibleRegion vr in ((ContainerRegion)surface.MainRegion).RegionsInHiererhy.OfType<VisibleRegion>())
						{
							if (vr != curRegion)
							{
								newRegion = vr;
								break;
							}
						}
						if (newRegion != null)
						{
							break;
						}
					}
					Get.CurRegion = newRegion;

					DrawContent();

					EnableDrawGrid = oldValue;
					if (vg != null)
					{
						vg.DrawTilesOutline = true;
					}
					Get.CurRegion = curRegion;
					image.Save(filename);
				}
			}
			// Restores the scale, area, offset, grid and print state saved at the start, because
			// the export changed them on the live view.
			SetViewProperties(viewProp);
		}

		public Graphic2D GetGraphics()
		{
			return m_graphic2D;
		}

		protected Graphic2D m_graphic2D
		{
			get { return m_graphic; }
			set { m_graphic = value; }
		}
		#endregion Public methods

		public Priteza.Framework.UI.Tools.Selection Selection
		{
			get { return m_selection ?? (m_selection = InitializeSelection()); }
		}
		protected virtual Selection InitializeSelection()
		{
			return new Selection();
		}

		protected void CorrectScrollers(Rectangle2D rect = null)
		{
			WasResizeInvalidate = true;
			// MercenaryArea may be the stored field itself, so Add here can enlarge the caller's
			// rectangle in place.
			Rectangle2D devArea = MercenaryArea;

			if (rect != null && devArea != null)
			{
				devArea.Add(rect);
			}

			Point scroll = this.AutoScrollPosition;

			if (CenteringView && devArea != null)
			{
				localCursorPosition = new Priteza.Geom2D.Point2D(devArea.X + (devArea.Width / 2),
					devArea.Y + (devArea.Height / 2));

				localCursorPosition = new Priteza.Geom2D.Point2D(Math.Round(localCursorPosition.X),
					Math.Round(localCursorPosition.Y));
			}

			// The visible area is the client size in model units, centred on localCursorPosition
			// and then grown to include devArea. Example: 800 px at scale 0.16 gives 5000 model
			// units across.
			double width = (this.ClientRectangle.Width / scale);
			double height = (this.ClientRectangle.Height / scale);

			Rectangle2D newRect = new Rectangle2D(localCursorPosition.X - (width / 2), localCursorPosition.Y -
				(height / 2), width, height);

			area = newRect;

			if (devArea != null)
			{
				area.Add(devArea);
			}

			int wTemp = (int)(area.Width * scale);
			int hTemp = (int)(area.Height * scale);

			// If the content spills past the edge while the scrollbar is still hidden, the
			// scrollbar that is about to appear takes up client space. Subtracting its thickness
			// stops a second scrollbar from being triggered by the first one.
			if (!HorizontalScroll.Visible && wTemp + scroll.X + 1 > this.Width)
			{
				wTemp -= SystemInformation.HorizontalScrollBarHeight;
			}
			if (!VerticalScroll.Visible && hTemp + scroll.Y + 1 > this.Height)
			{
				hTemp -= SystemInformation.VerticalScrollBarWidth;
			}

			Point labelLocation;

			// AutoScrollPosition(and Left, Top) is limited by [-32767;32767]
			if (AutoScrollPosition.X + wTemp > 32767 || AutoScrollPosition.Y + hTemp > 32767)
			{
				// AutoScrollPosition can only move about 32767 pixels per step, so the corner
				// label and scroll position advance in steps of that size. Example: wTemp of 70000
				// gives 2 steps, reaching 32767 and then 65534 before the final corner is placed
				// below.
				int maxDistance = Math.Max(wTemp, hTemp);

				int iterations = maxDistance / 32767;

				for (int i = 1; i <= iterations; i++)
				{
					m_labelCorner.Location = new Point(
						Math.Min(32767 * i + AutoScrollPosition.X, wTemp + AutoScrollPosition.X),
						Math.Min(32767 * i + AutoScrollPosition.Y, hTemp + AutoScrollPosition.Y));

					AutoScrollPosition = new Point(Math.Min(32767 * i, wTemp), Math.Min(32767 * i, hTemp));
				}

				scroll = AutoScrollPosition;
			}

			// The corner label is an empty control placed at the bottom-right of the content, and
			// its location sets the scrollable size of the control. The -1 keeps it inside that
			// extent.
			labelLocation = new Point(wTemp + scroll.X - 1, hTemp + scroll.Y - 1);

			try
			{
				// The flag stays set only while the label is moved here, so
				// OnLabelCornerLocationChanged repaints for this move and ignores other label
				// moves. The finally block clears it even if CheckScrollers throws.
				m_setCornerLocation = true;
				CheckScrollers(labelLocation);
				m_labelCorner.Location = labelLocation;
			}
			finally
			{
				m_setCornerLocation = false;
			}

			this.Invalidate();
		}

		private void CheckScrollers(Point lp)
		{
			// Each scrollbar is first tested against the full client size. Once one is shown it
			// takes space from the other direction, so the other is tested again against the
			// reduced size.
			bool hScroller = lp.X > Width;
			bool vScroller = lp.Y > Height;

			if (hScroller)
			{
				vScroller = lp.Y > Height - SystemInformation.HorizontalScrollBarHeight;
			}

			if (vScroller)
			{
				hScroller = lp.X > Width - SystemInformation.HorizontalScrollBarHeight;
			}

			if (ScrollBarsVisibilityChanged != null)
				ScrollBarsVisibilityChanged.Invoke(hScroller, vScroller);
		}

		/// <summary>
		/// Gets/sets visible area.
		/// </summary>
		protected Rectangle2D area
		{
			get
			{
				return m_graphic2D.Area;
			}
			set
			{
				m_graphic2D.Area = value;
			}
		}

		public Rectangle2D GetArea()
		{
			return m_graphic2D.Area;
		}

		/// <summary>
		/// Gets scale.
		/// </summary>
		protected double scale
		{
			get
			{
				return m_graphic2D.Scale;
			}
		}

		public double GetScale()
		{
			return m_graphic2D.Scale;
		}

		#region inner graphics methods
		public virtual double InnerGraphicsScale
		{
			get { return m_graphic2D.InnerScale; }
			set { m_graphic2D.InnerScale = value; }
		}

		protected void SetScale(double scale, Rectangle2D rect = null, bool scalable = true)
		{
			if (BeforeScaleChanged != null)
			{
				BeforeScaleChanged.Invoke(scale);
			}
			m_graphic2D.Scale = scale;
			// Scrollers are recomputed for the new scale before any auto-scale recentring, so
			// MoveViewToPosition works on the updated area.
			CorrectScrollers(rect);

			Rectangle2D devArea = MercenaryArea;

			if (rect != null && devArea != null)
			{
				devArea.Add(rect);
			}

			if (devArea != null && AutoScale)
			{
				MoveViewToPosition(new Priteza.Geom2D.Point2D(devArea.CenterX, devArea.CenterY));
			}

			if (ScaleChanged != null)
			{
				ScaleChanged.Invoke();
			}

			if (scalable)
			{
				OnScale();
			}
		}


		public bool IsHScrollVisible(double scale)
		{
			Rectangle2D mercenaryArea = m_mercenaryArea;

			if (mercenaryArea == null)
			{
				mercenaryArea = MercenaryArea;
				if (mercenaryArea == null)
				{
					return false;
				}
			}
			// Uses the stored area if there is one, otherwise the overridable MercenaryArea. With
			// neither, no scrollbar is reported.
			return ((int)(mercenaryArea.Width * scale) > Width);
		}

		public bool IsVScrollVisible(double scale)
		{
			Rectangle2D mercenaryArea = m_mercenaryArea;

			if (mercenaryArea == null)
			{
				mercenaryArea = MercenaryArea;
				if (mercenaryArea == null)
				{
					return false;
				}
			}

			return ((int)(mercenaryArea.Height * scale) > Height);
		}

		/// <summary>
		/// This method is called whenever the scale has been changed.
		/// </summary>
		protected virtual void OnScale()
		{
			ToolManager.ActiveTool.PerformUpdate();
		}

		/// <summary>
		/// Gets/sets whether grid is drawn or not.
		/// </summary>
		public virtual bool EnableDrawGrid
		{
			get { return m_enableDrawGrid; }
			set
			{
				m_enableDrawGrid = value;
			}
		}

		public virtual bool EnableEditGrid
		{
			get
			{
				return false;
			}
		}
		#endregion inner graphics methods

		/// <summary>
		/// Gets or sets whether tools capture is mandatory
		/// </summary>
		public bool MandatoryCapture { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			this.m_graphic2D.Offset = new Priteza.Geom2D.Point2D(AutoScrollPosition.X, AutoScrollPosition.Y);

			this.m_graphic2D.Graphics = e.Graphics;
			e.Graphics.RenderingOrigin = this.m_graphic2D.TransformPoint(Priteza.Geom2D.Point2D.Zero);


			if (EnableDrawGrid)
			{
				this.m_graphic2D.DrawGrid(GridDensity, GridOrigin, EnableEditGrid);
			}

			if (ToolManager.ActiveTool is DrawConstructionTool)
			{
				DrawCursor();
			}
		}

		private void DrawCursor()
		{
			Color color = Color.Black;

			Priteza.Geom2D.Point2D p = ToolManager.ToolEventArgs.CursorPosition;

			if (p != ToolManager.ToolEventArgs.OriginalCursorPosition)
			{
				color = Color.Green;
			}

			// The cursor marker is 8 pixels square at any zoom. It turns green when the cursor was
			// snapped away from the raw position.
			double size = 8d / scale;
			m_graphic2D.DrawShape(new Rectangle2D(p.X - size / 2, p.Y - size / 2, size, size), new Pen(color), null);
		}

		/// <summary>
		/// This function performs the view specific DXF generation functionality.
		/// </summary>
		public void Draw(Graphic2D graphic2D)
		{
			Draw(graphic2D, null);
		}

		public void Draw(Graphic2D graphic2D, object obj)
		{
			// Swaps in the target graphics and hides the grid for this draw only. The finally
			// block always restores both, even when drawing fails and the error is reported.
			Graphic2D oldGraphic2D = this.m_graphic2D;
			this.m_graphic2D = graphic2D;

			bool oldValue = EnableDrawGrid;
			EnableDrawGrid = false;

			try
			{
				if (obj == null)
				{
					DrawContent();
				}
				else
				{
					DrawObject(obj);
				}
			}
			catch (Exception ex)
			{
				ErrorManager.Report("View::Draw(Graphic2D)", "Error drawing view to DXF format", ex, "", true);
			}
			finally
			{
				this.m_graphic2D = oldGraphic2D;
				EnableDrawGrid = oldValue;
			}
		}

		protected virtual void DrawObject(object obj)
		{

		}

		/// <summary>
		/// Sets specified scale.
		/// Scroll bars are set to visible(if it is required).
		/// </summary>
		protected void SetAndAdjustScale(double scale)
		{
			if (PixelMode)
			{
				SetScale(scale);
			}
			else
			{
				SetViewSize(scale);
			}

			AdjustFormScrollbars(true);
			AdjustScrollbars?.Invoke();

			WasResizeInvalidate = true;
		}

		/// <summary>
		/// The zoom in function.  The user may use the zoom in toolbar or any of 
		/// the other zoom in functions available throughout the system. This function
		/// allows users to zoom in closer to their drawing.
		/// </summary>
		public void ZoomIn()
		{
			Priteza.Geom2D.Point2D p = this.m_graphic2D.TransformCursorPosition(this.ClientRectangle.Right / 2f, this.ClientRectangle.Bottom / 2f);

			if (PixelMode)
			{
				SetAndAdjustScale(GetNearestZoomInStep());
			}
			else
			{
				SetAndAdjustScale(GetNearestZoomOutStep());
			}

			MoveViewToPosition(p);

			AdjustScrollbars?.Invoke();
		}

		/// <summary>
		/// The zoom out function.  The user may use the zoom out toolbar or any of 
		/// the other zoom out functions available throughout the system. This function
		/// allows users to see more of their drawing in a reduced display.
		/// </summary>
		public void ZoomOut()
		{
			Priteza.Geom2D.Point2D p = this.m_graphic2D.TransformCursorPosition(this.ClientRectangle.Right / 2f, this.ClientRectangle.Bottom / 2f);

			if (PixelMode)
			{
				SetAndAdjustScale(GetNearestZoomOutStep());
			}
			else
			{
				SetAndAdjustScale(GetNearestZoomInStep());
			}

			MoveViewToPosition(p);

			AdjustScrollbars?.Invoke();
		}

		/// <summary>
		/// The zoom in function.  The user may use the zoom in toolbar or any of 
		/// the other zoom in functions available throughout the system. This function
		/// allows users to zoom in closer to their drawing.
		/// </summary>
		public void ZoomIn(Priteza.Geom2D.Point2D p)
		{
			ZoomIn();
			MoveViewToPosition(p);
			AdjustScrollbars?.Invoke();
		}

		/// <summary>
		/// The zoom out function.  The user may use the zoom out toolbar or any of 
		/// the other zoom out functions available throughout the system. This function
		/// allows users to see more of their drawing in a reduced display.
		/// </summary>
		public void ZoomOut(Priteza.Geom2D.Point2D p)
		{
			ZoomOut();
			MoveViewToPosition(p);
			AdjustScrollbars?.Invoke();
		}

		/// <summary>
		/// This method draws tools on graphic2D.
		/// </summary>
		public virtual void AfterPaint()
		{
			ToolManager.ActiveTool.Draw(m_graphic2D);
			ToolManager.ActiveTool.AfterDraw(m_graphic2D);

			if (!Selection.IsEmpty())
			{
				 m_graphic2D.DrawSelectedArea(
					Selection.Area, true, true);
			}
		}

		/// <summary>
		/// The zoom to rectangle function.  Given a valid rectangle parameter, the
		/// control will zoom to a maximum scale where the whole rectangle can still
		/// fit int the view.  If the rectangle is too small for maximum scale, zoom
		/// level remains at current scale.
		/// </summary>
		public void ZoomToRectangle(Rectangle2D rect)
		{
			double scale = GetScale(rect);

			if (PixelMode)
			{
				SetScale(scale);
			}
			else
			{
				// Converts the fitting scale back into a view width, because outside pixel mode
				// zoom is stored as a width.
				double viewSize = (double)(Width / scale);

				if (IsImperialSystem())
				{
					// In imperial units the view width is rounded down to a whole multiple of
					// UnitConverter.UNIT_SYSTEM_COEFFICIENT.
					viewSize = Math.Floor(viewSize / UnitConverter.UNIT_SYSTEM_COEFFICIENT) * UnitConverter.UNIT_SYSTEM_COEFFICIENT;
				}

				SetViewSize(viewSize, rect);
			}

			MoveViewToPosition(new Priteza.Geom2D.Point2D(rect.CenterX, rect.CenterY));

			AdjustScrollbars?.Invoke();
		}

		/// <summary>
		/// Gets scale, calculated on the basis of rectangle`s width or height(which calculated scale is less)
		/// </summary>
		protected double GetScale(Rectangle2D rect)
		{
			double wRect = rect.Width;
			double hRect = rect.Height;

			if (wRect == 0)
			{
				wRect = ClientRectangle.Width;
			}

			if (hRect == 0)
			{
				hRect = ClientRectangle.Height;
			}

			// When the rectangle is smaller than the client area and the scrollbar is hidden, 17
			// pixels are kept back so that a scrollbar appearing later still leaves the rectangle
			// fitting. A zero width or height falls back to the client size, which gives a scale
			// of 1 along that axis.
			int width = ClientRectangle.Width > wRect && !HorizontalScroll.Visible ?
				(int)(ClientRectangle.Width) - 17 : ClientRectangle.Width;
			int height = ClientRectangle.Height > hRect && !VerticalScroll.Visible ?
				(int)(ClientRectangle.Height) - 17 : ClientRectangle.Height;

			double scaleW = width / wRect;
			double scaleH = height / hRect;

			return Math.Min(scaleW, scaleH);
		}

		/// <summary>
		/// Centers the canvas on p.
		/// </summary>
		protected void MoveViewToPosition(Priteza.Geom2D.Point2D p)
		{
			RectangularShape bounds = (RectangularShape)area.GetBounds2D();

			double areax = bounds.MinX;
			double areay = bounds.MinY;

			double selAreaWidth2 = ((ClientRectangle.Width) / (double)2);
			double selAreaHeight2 = ((ClientRectangle.Height) / (double)2);

			// Computes the scroll offset that places model point p at the client centre. With an
			// inverted Y axis, the distance is measured from the top of the area.
			// AutoScrollPosition is set to positive values here.
			double l = ((p.Y - areay) * scale) - selAreaHeight2;

			if (IsInvertedCoordSystem)
			{
				l = ((area.Height - (p.Y - areay)) * scale) - selAreaHeight2;
			}

			AutoScrollPosition = new Point((int)Math.Round(((p.X - areax) * scale) - selAreaWidth2),
				(int)Math.Round(l));
		}

		#region APS1-3
		/// <summary>
		/// Moves content to specified value.
		/// </summary>
		protected void MoveView(int dx, int dy)
		{
			Point pos = AutoScrollPosition;

			pos.X += dx;
			pos.Y += dy;

			if (pos != AutoScrollPosition)
			{
				SetDisplayRectLocation(pos.X, pos.Y);

				WasScrollInvalidate = true;
				AdjustFormScrollbars(true);
				AdjustScrollbars?.Invoke();
				OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, pos.X));
			}
		}

		/// <summary>
		/// Moves view
		/// </summary>
		public void ScrollView(int dx, int dy)
		{
			MoveView(dx, dy);
		}

		/// <summary>
		/// Moves content to specified postion.
		/// </summary>
		public void SetScrollPosition(int x, int y)
		{
			Point pos = new Point(-x, -y);

			if (pos != AutoScrollPosition)
			{
				SetDisplayRectLocation(pos.X, pos.Y);

				WasScrollInvalidate = true;
				AdjustFormScrollbars(true);
				AdjustScrollbars?.Invoke();
				OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, pos.X));
			}
		}
		#endregion APS1-3

		public virtual Rectangle2D MercenaryArea
		{
			get
			{
				return m_mercenaryArea;
			}
		}

		public virtual void UpdateMercenaryArea()
		{
		}

		/// <summary>
		/// Stores the extent that the scroll bars cover.
		/// </summary>
		protected void UpdateMercenaryAreaOfScrollBars(Rectangle2D area)
		{
			m_mercenaryArea = area;
		}

		/// <summary>
		/// Fits drawing size to view.
		/// </summary>
		public void FitToAll()
		{
			if (!Visible)
			{
				return;
			}
			// The scroll position is reset before fitting, so the bounds are measured from the
			// content origin.
			AutoScrollPosition = new Point(0, 0);

			Rectangle2D bounds = m_mercenaryArea ?? MercenaryArea;

			if (bounds != null)
			{
				ZoomToRectangle(bounds);
			}
			else
			{
				if (IsImperialSystem())
				{
					// default value 240 inch  = 609.6 cm
					SetAndAdjustScale(Unit.ConvertInchToMilimetre(240d));
				}
				else
				{
					SetAndAdjustScale(5000);
				}
			}
		}

		/// <summary>
		/// Fits drawing width to view.
		/// </summary>
		public void FitToWidth()
		{
			Rectangle2D bounds = MercenaryArea;

			if (bounds == null)
			{
				return;
			}

			// Collapses the height to 0.1 around the vertical middle, so GetScale is limited only
			// by the width. This changes the rectangle returned by MercenaryArea.
			bounds.Y += bounds.Height / 2;
			bounds.Height = 0.1;

			ZoomToRectangle(bounds);
		}

		/// <summary>
		/// Fits drawing height to view.
		/// </summary>
		public void FitToHeight()
		{
			Rectangle2D bounds = MercenaryArea;

			if (bounds == null)
			{
				return;
			}

			// Collapses the width to 0.1 around the horizontal middle, so only the height limits
			// the scale.
			bounds.X += bounds.Width / 2;
			bounds.Width = 0.1;

			ZoomToRectangle(bounds);
		}

		/// <summary>
		/// Gets/sets autoscroll.
		/// </summary>
		public override bool AutoScroll
		{
			get
			{
				return base.AutoScroll;
			}
			set
			{
				base.AutoScroll = value;

				// The corner label sets the scroll extent, so it is shown only while autoscroll is
				// on.
				m_labelCorner.Visible = value;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// The first time the control is shown, the visible area is reset and centred on the
			// middle of the client area in model units, before the scrollers are sized.
			if (m_onFirstVisible)
			{
				m_onFirstVisible = false;
				area = new Rectangle2D();

				// set local cursor position to center of view
				localCursorPosition =
						this.m_graphic2D.TransformCursorPosition(Width / 2f, Height / 2f);

				localCursorPosition = new Priteza.Geom2D.Point2D(Math.Round(localCursorPosition.X),
					Math.Round(localCursorPosition.Y));

				// The rendering hook is attached only on the first time the control becomes
				// visible, so it is added once per instance. Where WPF does not exist (Mono) a
				// 16 ms WinForms timer stands in for the render loop, as in AdvancedScrollBar.
				try { SubscribeToRenderLoop(); }
				catch (Exception ex) when (ex is TypeLoadException || ex is System.IO.FileNotFoundException)
				{
					new Timer { Interval = 16, Enabled = true }.Tick += OnCompositionTargetRendering;
				}

				CorrectScrollers();
			}
		}

		private void SubscribeToRenderLoop()
		{
			System.Windows.Media.CompositionTarget.Rendering += OnCompositionTargetRendering;
		}

		/// <summary>
		/// Enables/disables inverted coordinate system.
		/// </summary>
		public bool IsInvertedCoordSystem
		{
			get
			{
				return this.m_graphic2D.Inverted;
			}

			set
			{
				this.m_graphic2D.Inverted = value;
			}
		}

		/// <summary>
		/// Sets whether content is auto scaled or not.
		/// </summary>
		public bool AutoScale
		{
			get
			{
				return m_autoScale;
			}

			set
			{
				m_autoScale = value;
				AutoScroll = false;
			}
		}

		public virtual bool EnableScale
		{
			get
			{
				return !AutoScale;
			}
		}

		/// <summary>
		/// Redraws content.
		/// </summary>
		public void Resize()
		{
			if (AutoScale)
			{
				FitToAll();
				return;
			}
			CorrectScrollers();
		}

		protected bool IsImperialSystem()
		{
			return (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial);
		}

		/// <summary>
		/// Gets/sets grid density.
		/// </summary>
		public virtual double GridDensity
		{
			get
			{
				// A density of 0 means not set yet and falls back to the standard density for the
				// current unit system. This means 0 can never be kept as a density.
				if (m_gridDensity.CompareTo(0) == 0)
				{
					m_gridDensity = IsImperialSystem() ? StandardGridDensityInches : StandardGridDensityMm;
				}

				return m_gridDensity;
			}

			set
			{
				m_gridDensity = value;
			}
		}

		/// <summary>
		/// Gets/sets grid origin.
		/// </summary>
		public Priteza.Geom2D.Point2D GridOrigin
		{
			get
			{
				return m_gridOrigin;
			}

			set
			{
				m_gridOrigin = value;
			}
		}

		public virtual Priteza.Geom2D.Point2D GetGridOrigin(Priteza.Geom2D.Point2D p)
		{
			return GridOrigin;
		}

		public virtual void SetGridOrigin(Priteza.Geom2D.Point2D p)
		{
			GridOrigin = p;
		}

		/// <summary>
		/// Gets/sets centering view.
		/// </summary>
		public bool CenteringView
		{
			get
			{
				return centeringView;
			}

			set
			{
				centeringView = value;
			}
		}

		/// <summary>
		/// Gets ToolSnapDistance.
		/// </summary>
		public uint ToolSnapDistance
		{
			get { return toolSnapDistance; }
			set { toolSnapDistance = value; }
		}

		/// <summary>
		/// Sets mouse pointer position.
		/// </summary>
		/// <param name="p">Point in View coordinates.</param>
		public void SetMousePointerPosition(Priteza.Geom2D.Point2D p)
		{
			p = this.m_graphic2D.Transform(p);

			// Converts a model point to client pixels and then to screen coordinates, truncating
			// to whole pixels.
			Cursor.Position = PointToScreen(new Point((int)p.X, (int)p.Y));
		}

		/// <summary>
		/// Gets/sets local cursor position.
		/// </summary>
		protected Priteza.Geom2D.Point2D localCursorPosition
		{
			get { return m_localCursorPosition; }
			set { m_localCursorPosition = value; }
		}

		/// <summary>
		/// Gets view size
		/// </summary>
		public double GetViewSize()
		{
			// In pixel mode the view size is the scale itself. Otherwise it is the visible width
			// in model units.
			return PixelMode ? scale : Width / scale;
		}

		/// <summary>
		/// Sets view size to a given value (in mm)
		/// </summary>
		public void SetViewSize(double? value, Rectangle2D rect = null, bool scale = true)
		{
			if (value == null)
			{
				return;
			}

			WasResizeInvalidate = true;

			m_viewSize = value;

			// The view width is clamped to the first and last BestViewSizes entries, so those
			// lists must be sorted in ascending order. Example: 50 mm becomes 100 for metric.
			if (m_viewSize < MinViewSize)
			{
				m_viewSize = MinViewSize;
			}

			if (m_viewSize > MaxViewSize)
			{
				m_viewSize = MaxViewSize;
			}

			// Scale in pixels per model unit is the client width divided by the view width.
			// Example: 1000 px over 5000 gives 0.2.
			SetScale(Width / (double)m_viewSize, rect, scale);
		}

		protected override void OnResize(EventArgs e)
		{
			if (PixelMode)
			{
				if (AutoScale)
				{
					FitToAll();
				}

				SetScale(scale);
			}
			else
			{
				// With no stored view size yet, a default view width is used: 5000 in metric, or
				// 240 inches converted to millimetres in imperial. Resizing keeps the view width
				// and not the scale.
				if (m_viewSize == null)
				{
					if (IsImperialSystem())
					{
						m_viewSize = Unit.ConvertInchToMilimetre(240d);
					}
					else
					{
						m_viewSize = 5000d;
					}
				}
				SetViewSize(m_viewSize);
			}
			base.OnResize(e);
		}

		/// <summary>
		/// Gets best view sizes for specified measurement system.
		/// </summary>
		public virtual IList BestViewSizes
		{
			get
			{
				return IsImperialSystem() ? BestViewSizesInch : BestViewSizesMetric;
			}
		}

		private void InitializeBestViewSizes()
		{
			BestViewSizesMetric = new List<double>()
																															{
																																100, 500, 1000, 1750, 2500, 3500, 5000, 7500, 10000, 20000, 50000
																															};

			BestViewSizesInch = new List<double>();
			//default values for Inches
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(4));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(12));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(48));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(72));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(96));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(120));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(180));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(240));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(300));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(480));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(960));
			BestViewSizesInch.Add(Unit.ConvertInchToMilimetre(2400));
		}

		public virtual double MinViewSize
		{
			get
			{
				return (double)(BestViewSizes[0]);
			}
		}

		public virtual double MaxViewSize
		{
			get
			{
				return (double)(BestViewSizes[BestViewSizes.Count - 1]);
			}
		}

		/// <summary>
		/// Gets nearest increase scale level
		/// </summary>
		/// <returns>Nearest increase scale value</returns>
		private double GetNearestZoomInStep()
		{
			double difference = Math.Abs((double)BestViewSizes[0] - GetViewSize());

			int foundIndex = 0;

			for (int i = 1; i < BestViewSizes.Count; ++i)
			{
				double tempDifference = Math.Abs((double)BestViewSizes[i] - GetViewSize());

				if (tempDifference < difference)
				{
					difference = tempDifference;
					foundIndex = i;
				}
			}

			if (foundIndex != BestViewSizes.Count - 1)
			{
				++foundIndex;
			}

			return (double)(BestViewSizes[foundIndex]);
		}

		/// <summary>
		/// Gets nearest decrease scale value
		/// </summary>
		/// <returns>Nearest decrease scale value</returns>
		private double GetNearestZoomOutStep()
		{
			double difference = Math.Abs((double)BestViewSizes[0] - GetViewSize());

			int foundIndex = 0;

			for (int i = 1; i < BestViewSizes.Count; ++i)
			{
				double tempDifference = Math.Abs((double)BestViewSizes[i] - GetViewSize());

				if (tempDifference < difference)
				{
					difference = tempDifference;
					foundIndex = i;
				}
			}

			if (foundIndex != 0)
			{
				--foundIndex;
			}

			return (double)(BestViewSizes[foundIndex]);
		}
		#region Printpreview with moved picture
		/// <summary>
		/// This function is just for invalidate form after moving of view
		/// </summary>
		public void Invalidate(Rectangle2D rect)
		{
			if (rect == null)
			{
				Invalidate();
				m_prevBounds = null;
				return;
			}
			if (m_prevBounds == null)
			{
				Invalidate();
			}
			else
			{
				Invalidate(MergeRects(GetSystemRectangle(m_prevBounds), GetSystemRectangle(rect)));
			}
			// Keeps the previous drawing bounds so the next call also repaints where the tool used
			// to be. A null rect forces a full repaint and clears that history.
			m_prevBounds = rect.Clone();
		}

		protected bool WasResizeInvalidate { get; set; }

		protected bool WasScrollInvalidate { get; set; }

		protected Rectangle GetSystemRectangle(Rectangle2D rect)
		{
			int dir = 1;
			if (IsInvertedCoordSystem)
			{
				dir = -1;
			}

			// Converts a model rectangle to client pixels, padded by 1 pixel on the low side and 3
			// on the high side so that edge strokes are included. With an inverted Y axis the
			// vertical padding is flipped. Min and Max normalise the corners.
			int l = (int)m_graphic2D.TransformX(rect.X) - 1;
			int t = (int)m_graphic2D.TransformY(rect.Y) - dir;
			int r = (int)m_graphic2D.TransformX(rect.X + rect.Width) + 3;
			int b = (int)m_graphic2D.TransformY(rect.Y + rect.Height) + (3 * dir);

			int x = Math.Min(l, r);
			int w = Math.Max(l, r);
			int y = Math.Min(t, b);
			int h = Math.Max(t, b);

			return (new Rectangle(x, y, w - x, h - y));
		}

		static Rectangle MergeRects(Rectangle r1, Rectangle r2)
		{
			int l = Math.Min(r1.Left, r2.Left);
			int r = Math.Max(r1.Right, r2.Right);
			int t = Math.Min(r1.Top, r2.Top);
			int b = Math.Max(r1.Bottom, r2.Bottom);
			return new Rectangle(l, t, r - l, b - t);
		}

		#endregion

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == (int)WinMessages.WM_VSCROLL ||
				m.Msg == (int)WinMessages.WM_HSCROLL)
			{
				WasScrollInvalidate = true;
				if (FullInvalidatingOnScrolling)
				{
					Invalidate();
				}
			}

			base.WndProc(ref m);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			try
			{
				// Invalidation is held off while the wheel is handled, so the several scroll and
				// scale changes do not each raise Invalidated. The finally block turns it back on
				// and repaints once.
				onInvalidating = false;
				if (this.ToolManager.ActiveTool.ProcessesMouseWheel)
				{
					ToolEventArgs arg = createEvent();
					arg.Delta = e.Delta;
					this.ToolManager.PrimeToolEventArgs(arg);
					this.ToolManager.OnMouseWheel();

					Invalidate(this.ToolManager.ActiveTool.GetDrawingBounds());
					if (this.ToolManager.InnerTool != null)
					{
						Invalidate(this.ToolManager.InnerTool.GetDrawingBounds());
					}
					this.Update();
				}
				else
				{
					if (EnableScale)
					{
						Point oldMouseXY = e.Location;
						double oldScale = scale;
						Point oldScLoc = new Point(oldMouseXY.X - this.DisplayRectangle.Location.X,
								oldMouseXY.Y - this.DisplayRectangle.Location.Y);

						if (PixelMode)
						{
							// In pixel mode the wheel changes the scale directly by 0.1 per notch,
							// regardless of the size of Delta.
							SetScale(scale - 0.1 * Math.Sign(e.Delta));
						}
						else
						{
							double vs = GetViewSize();
							// Outside pixel mode, each wheel notch changes the view width by 15
							// percent. Example: 5000 becomes 4250 when zooming in. The new scale
							// is not pushed to OnScale here; the clamping in SetViewSize still
							// applies.
							SetViewSize(vs - (vs * 0.15 * Math.Sign(e.Delta)), null, false);
						}

						// Zoom is kept anchored at the mouse. The point under the cursor is scaled
						// by the ratio of the new scale to the old one, and the display rectangle
						// is moved so that point stays under the cursor. Example: a point 200 px
						// from the content origin, with the scale doubled, moves the origin to the
						// cursor position minus 400.
						double difSc = scale / oldScale;
						Point nDRLoc =
							new Point((int)(oldScLoc.X * difSc),
								(int)(oldScLoc.Y * difSc));

						SetDisplayRectLocation(oldMouseXY.X - nDRLoc.X, oldMouseXY.Y - nDRLoc.Y);

						WasScrollInvalidate = true;
						AdjustFormScrollbars(true);
						AdjustScrollbars?.Invoke();
					}
					else
					{
						WasScrollInvalidate = true;
						if (FullInvalidatingOnScrolling)
						{
							Invalidate();
						}

						base.OnMouseWheel(e);
					}
				}
			}
			finally
			{
				onInvalidating = true;
				Invalidate();
			}
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!onInvalidating)
			{
				return;
			}

			base.OnInvalidated(e);
		}

		public override bool PreProcessMessage(ref Message m)
		{
			// Key-down messages are sent straight to WndProc and reported as handled. This lets
			// the view get arrow and other navigation keys before the form uses them for focus
			// moves.
			if (m.Msg == (int)WinMessages.WM_KEYDOWN)
			{
				WndProc(ref m);
				return true;
			}

			return base.PreProcessMessage(ref m);
		}

		public void HardInvalidate()
		{
			WasScrollInvalidate = true;
			Invalidate();
		}

		public void HardInvalidate(Rectangle2D rect)
		{
			WasScrollInvalidate = true;
			Rectangle rPrev = (m_prevBounds != null) ? GetSystemRectangle(m_prevBounds) : Rectangle.Empty;
			Rectangle rCur = (rect != null) ? GetSystemRectangle(rect) : Rectangle.Empty;
			Invalidate(MergeRects(rPrev, rCur));
			// After this, m_prevBounds is an empty rectangle and not null, so the next
			// Invalidate(Rectangle2D) merges with it instead of repainting everything.
			m_prevBounds = (rect != null) ? rect.Clone() : Rectangle2D.Empty;
		}

		public GraphicQuality GraphicQuality
		{
			get
			{
				return this.m_graphic2D.Quality;
			}
			set
			{
				this.m_graphic2D.Quality = value;
			}
		}

		protected virtual bool FullInvalidatingOnScrolling
		{
			get
			{
				return false;
			}
		}

		public event ModifyingObjectHandler ModifyingObjectEvent;

		public void PerformModifyingObjectEvent()
		{
			if (this.ModifyingObjectEvent != null)
				this.ModifyingObjectEvent();
		}

		/// <summary>
		/// Gets/sets tool manager.
		/// </summary>
		public ToolManager ToolManager
		{
			get
			{
				return toolManager;
			}

			set
			{
				if (toolManager != null)
				{
					toolManager.Dispose();
				}
				// The previous manager is disposed before being replaced, and the new one always
				// starts on the Select tool. A null value throws on that call.
				toolManager = value as ToolManager;
				toolManager.SetActiveTool(ToolTypes.Select);
			}
		}

		/// <summary>
		/// This function returns the arguments of this instance.
		/// </summary>
		/// <param name="doubleClick">True if the OnDoubleClick method was called, False otherwise.</param>
		/// <returns>The tool event args</returns>
		private ToolEventArgs createEvent(bool doubleClick = false)
		{
			Priteza.Geom2D.Point2D pos = this.m_graphic2D.TransformCursorPosition(PointToClient(MousePosition));

			bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
			bool alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
			bool ctrl = (ModifierKeys & Keys.Control) == Keys.Control;

			ToolEventArgs ev = new ToolEventArgs(pos, MouseButtons, ctrl, alt, shift, 0) { DoubleClick = doubleClick };
			return ev;
		}

		/// <summary>
		/// This function receives the arguments of the MouseDown event for this class.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			dragPos = new Point(e.X, e.Y);

			lastMousePoint = Point.Empty;

			// Records whether the layers control was visible when the press started.
			this.orthipedCopyState = CommonForms.DrawingLayersControl.
												Visible;

			// need explicit focus capture to get the drag and drop events
			Focus();

			base.OnMouseDown(e);

			// Each tool call first updates the cursor arguments through OnMouseMove, so the tools
			// see the current position and modifier keys.
			this.ToolManager.PrimeToolEventArgs(createEvent());
			this.ToolManager.ProcessMouseUpEvent();
		}

		/// <summary>
		/// This function receives the arguments of the MouseUp event for this class.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			lastMousePoint = Point.Empty;

			base.OnMouseUp(e);

			if (MandatoryCapture)
			{
				Capture = true;
			}

			// Without capture the release is not treated as the end of a press on this view, so
			// the tools are not notified.
			if (!Capture)
			{
				return;
			}

			if (Get.UIManager.ExplorerActivated())
			{
				Get.UIManager.ExplorerMode = ExplorerModeStates.SwitchedOff;
			}

			else if (Get.UIManager.ExplorerMode == ExplorerModeStates.SwitchedOff)
			{
				Get.UIManager.ExplorerMode = ExplorerModeStates.Off;
			}

			Get.UIManager.SingleElementMode = false;

			this.ToolManager.PrimeToolEventArgs(createEvent());
			this.ToolManager.ProcessMouseDownEvent();

			Invalidate();
		}

		/// <summary>
		/// This function receives the arguments of the MouseMove event for this class.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			//Reduce movement notification for scrolling.
			if (Capture && (ToolManager.ActiveTool is PanTool || ToolManager.InnerTool is PanTool))
			{
				m_panPosition = new Point(e.X, e.Y);
				m_scrollContent = true;
			}
			else
			{
				ToolManager.PrimeToolEventArgs(createEvent());

				if (ToolManager.InvalidateByMouseMove())
				{
					Invalidate(this.ToolManager.ActiveTool.GetDrawingBounds());
					if (this.ToolManager.InnerTool != null)
					{
						Invalidate(this.ToolManager.InnerTool.GetDrawingBounds());
					}
					this.Update();
				}
			}
		}

		///<summary>
		/// Moves the view by the pending pan offset on each rendering frame.
		/// </summary>
		private void OnCompositionTargetRendering(object sender, EventArgs e)
		{
			// Uses the pending pan position and then makes it the new drag origin, so each frame
			// scrolls only by the movement since the last frame.
			if (m_scrollContent)
			{
				m_scrollContent = false;
				WasScrollInvalidate = true;
				var t = m_panPosition;
				MoveView(t.X - dragPos.X, t.Y - dragPos.Y);
				dragPos = new Point(t.X, t.Y);
			}
		}

		/// <summary>
		/// Handles the DragOver event for this class.
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			ToolEventArgs toolEv = ToolManager.ToolEventArgs;
			// Drag-over reuses the last tool cursor position and buttons as a synthetic mouse
			// move, so tools follow the drag. These are the stored tool coordinates, not the drag
			// event's screen point.
			MouseEventArgs evMouse = new MouseEventArgs(toolEv.MouseButton, 1, (int)toolEv.CursorPosition.X,
				(int)toolEv.CursorPosition.Y, toolEv.Delta);

			OnMouseMove(evMouse);

			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// This function receives the arguments of the MouseDoubleClick event for this class.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);

			ToolEventArgs ev = createEvent(true);

			this.ToolManager.PrimeToolEventArgs(ev);
			this.ToolManager.ProcessLeftMouseClick();
		}

		/// <summary>
		/// This function receives the arguments of the KeyDown event for this class.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			switch (e.KeyCode)
			{
				case Keys.Add:
				case Keys.Oemplus:
					if (e.Control && EnableScale)
					{
						ZoomIn();
					}
					break;

				case Keys.Subtract:
				case Keys.OemMinus:
					if (e.Control && EnableScale)
					{
						ZoomOut();
					}
					break;

				case Keys.D0:
				case Keys.NumPad0:
					if (e.Control && EnableScale)
					{
						FitToAll();
					}

					break;

				case Keys.D9:
				case Keys.NumPad9:
					if (e.Control && EnableScale)
					{
						ZoomToSelectedObject();
					}
					break;

				case Keys.Return:
					if (Get.CurRoom != null && Get.CurRoom.GetSelectedElements().Count == 0)
					{
						this.ToolManager.SwitchEditingMode();
					}
					break;
			}

			// pressed Shift 			
			// pressed Alt
			// pressed Control
			bool shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
			bool alt = (ModifierKeys & Keys.Alt) == Keys.Alt;
			bool control = (ModifierKeys & Keys.Control) == Keys.Control;

			this.ToolManager.ToolEventArgs.SetKeys(shift, control, alt);

			if (this.ToolManager.PerformKeyDown(e))
			{
				Invalidate();
			}
		}

		/// <summary>
		/// This function receives the OnKeyUp event for this control.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			// Refreshes the cursor arguments so the tool sees the modifier state after the key is
			// released.
			this.ToolManager.PrimeToolEventArgs(createEvent());
			if (this.ToolManager.PerformKeyUp(e))
			{
				Invalidate();
			}
		}

		/// <summary>
		/// This method transforms point from view coordinates to screen coordinates.
		/// </summary>
		public Priteza.Geom2D.Point2D Transform(Priteza.Geom2D.Point2D p)
		{
			return this.m_graphic2D.Transform(p);
		}

		/// <summary>
		/// Transforms visible rectangle to View coordinates.
		/// </summary>
		public System.Drawing.RectangleF Transform(Rectangle2D rect)
		{
			return m_graphic2D.Transform(rect);
		}

		/// <summary>
		/// This method transforms rectangle from view coordinates to visible coordinates.
		/// </summary>
		public Rectangle2D Transform(System.Drawing.RectangleF rect)
		{
			return m_graphic2D.Transform(rect);
		}

		/// <summary>
		/// Transforms cursor position from view coordinates to model coordinates.
		/// </summary>
		public Priteza.Geom2D.Point2D TransformCursorPosition(int x, int y)
		{
			return m_graphic2D.TransformCursorPosition((float)x, (float)y);
		}

		public Priteza.Geom2D.Point2D TransformCursorPosition(Priteza.Geom2D.Point2D point)
		{
			// The point is truncated to whole pixels before being transformed.
			return m_graphic2D.TransformCursorPosition((float)(int)point.X, (float)(int)point.Y);
		}

		/// <summary>
		/// Performs UpdateToolBarEvent
		/// </summary>
		public void PerformUpdateToolBar()
		{
			if (UpdateToolBarEvent != null)
				UpdateToolBarEvent();
		}

		/// <summary>
		/// Returns the area of bounds of all selected objects.
		/// </summary>
		/// <returns>Area of selected object.</returns>
		protected virtual Rectangle2D GetSelectedObjectArea()
		{
			return null;
		}

		/// <summary>
		/// Adjusts the zoom to the bounds of currently selected objects.
		/// </summary>
		public void ZoomToSelectedObject()
		{
			TransformObjectTool transformer = ToolManager.ActiveTool as TransformObjectTool;

			Rectangle2D area = transformer == null ? GetSelectedObjectArea() : transformer.GetModifiedObjectBounds();

			if (area == null)
			{
				area = MercenaryArea;
			}

			if (area != null)
			{
				Rectangle2D modifiedArea = area.Clone();
				modifiedArea.Scale(DEFAULT_MARGIN_SCALE);
				ZoomToRectangle(modifiedArea);
			}
		}

		public double GetDefaultFloorMargin()
		{
			return 20d;
		}

		/// <summary>
		/// Gets/Sets rotate angle
		/// </summary>
		public double RotateViewAngle
		{
			get
			{
				return m_graphic2D.Angle;
			}

			set
			{
				m_graphic2D.Angle = value;
			}
		}

		public double SnapDistance
		{
			get
			{
				// The snap radius is 20 device pixels, adjusted for DPI, expressed in model units.
				// It shrinks as the zoom increases.
				return DpiCompensateHelper.CompensateDpi(20) / (GetScale() * InnerGraphicsScale);
			}
		}

		/// <summary>
		/// Depends on current layout. 
		/// For Print preview subclasses of this class may return true 
		/// </summary>
		protected virtual bool PixelMode
		{
			get
			{
				return m_pixelMode ?? false;
			}
		}

		#region printing

		/// <summary>
		/// Draws printable content. "Print" button, NOT tab in printer dialog "Preview" button
		/// </summary>
		/// <param name="graphics">Graphics with printer dpi resolution</param>
		/// <param name="bounds">Printed bounds in pixels</param>
		/// <param name="scale">
		/// This parameter can be specified, and it would mean "Print with scale ..."
		/// Scale parameter has default value NaN and in this case this method will calculate scale itself
		/// (to include all content, and to provide scale as close to 1:1 as possible)
		/// </param>
		/// <param name="setClip">True to use bounds as a printing area, else - content could be "clipped"</param>
		/// <param name="clipBounds">Usable only if setClip is true. 
		/// Make sense if setClip is true and clipBounds is specified - this method will calculate scale 
		/// using "bounds", and draw content using "clipBounds" as a printing area</param>
		public void Draw(System.Drawing.Graphics graphics, Rectangle bounds, ref double scale, bool setClip = true, Rectangle clipBounds = default(Rectangle))
		{
			ViewProperties vp = GetViewPropeties();
			SetOnForPageViewMode();
			// This static flag is shared by all views while a page is drawn.
			IsPagePreviewDrawing = true;

			try
			{
				SetPrintPreviewMatrix(graphics, bounds, ref scale, setClip, clipBounds);

				DrawContent(graphics);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("View::Draw", "", ex, "", true);
			}
			finally
			{
				IsPagePreviewDrawing = false;
				m_graphic2D.Graphics = null;
				// Restores the saved view properties whether drawing succeeded or not, and leaves
				// print-preview mode off.
				AfterDrawingPrintPreview(vp);
			}
		}

		protected static bool IsPagePreviewDrawing { get; set; }

		protected virtual ViewProperties GetViewPropeties()
		{
			return new ViewProperties(m_graphic2D.Scale,
																m_graphic2D.UnitScale,
																m_graphic2D.Offset,
																m_graphic2D.Area,
																m_graphic2D.ClipRectangle,
																m_graphic2D.Angle,
																EnableDrawGrid,
																GridDensity,
																status);
		}

		protected virtual void SetViewProperties(ViewProperties properties)
		{
			Clip((RectangleF)properties.ClipRectangle);
			SetScale(properties.Scale);
			area = properties.Area;
			m_graphic2D.Offset = properties.Offset;
			m_graphic2D.Angle = properties.Angle;
			EnableDrawGrid = properties.EnableDrawGrid;
			GridDensity = properties.GridDensity;
			m_graphic2D.UnitScale = properties.UnitScale;
			status = properties.PrintPreviewMode;
		}

		protected void SetOnForPageViewMode()
		{
			status = true;
		}

		#region printing

		protected virtual void BeforeDrawingPreview(ViewProperties viewProperties)
		{
			EnableDrawGrid = viewProperties.EnableDrawGrid;
			GridDensity = viewProperties.GridDensity;
			status = viewProperties.PrintPreviewMode;
		}

		protected virtual void AfterDrawingPrintPreview(ViewProperties viewProp)
		{
			SetViewProperties(viewProp);
			status = false;
		}

		#endregion

		public void Draw(System.Drawing.Graphics graphics, ViewProperties properties, Priteza.Geom2D.Point2D p, out System.Drawing.Drawing2D.Matrix m)
		{
			ViewProperties vp = GetViewPropeties();
			BeforeDrawingPreview(properties);
			RectangleF oldClip = RectangleF.Empty;
			try
			{
				// The caller's clip is saved and restored, because drawing replaces it with the
				// form's clip rectangle.
				oldClip = graphics.ClipBounds;
				SetCurrentPrintPreviewMatrix(graphics, properties, p, out m);

				DrawContent(graphics);
			}
			catch (Exception ex)
			{
				ErrorManager.Report("View::Draw", "", ex, "", true);
				m = null;
			}
			finally
			{
				m_graphic2D.Graphics = null;
				AfterDrawingPrintPreview(vp);
				graphics.SetClip(oldClip);
			}
		}

		protected void SetPrintPreviewMatrix(System.Drawing.Graphics printingGraphics, Rectangle marginBounds, ref double scale, bool needClip, Rectangle clipBounds)
		{
			// GDI+ printer graphics work in hundredths of an inch. Scaling the translation by
			// DPI/100 moves it into printer pixels, to match PageUnit = Pixel set below. Example:
			// at 600 DPI the factor is 6.
			float resolutionScaleX = printingGraphics.DpiX / 100f;
			float resolutionScaleY = printingGraphics.DpiY / 100f;
			// print at printer resolution
			using (Matrix m = new Matrix(
				printingGraphics.Transform.Elements[0], printingGraphics.Transform.Elements[1],
				printingGraphics.Transform.Elements[2], printingGraphics.Transform.Elements[3],
				printingGraphics.Transform.Elements[4] * resolutionScaleX,
				printingGraphics.Transform.Elements[5] * resolutionScaleY))
			{
				printingGraphics.Transform = m;
			}

			UpdateMercenaryArea();
			BaseDraftElementTool.Scale = scale;
			Rectangle2D devArea = MercenaryArea;

			if (devArea == null)
			{
				return;
			}

			Rectangle2D printArea = devArea.Clone();
			double prtScaleW;
			double prtScaleH;

			// A NaN scale means fit: the largest scale at which the content fits the margins.
			// Otherwise the scale is content-to-paper, converted to pixels through DPI per 25.4
			// mm. Example: scale 0.02 at 600 DPI gives about 0.47 px per unit. The chosen value is
			// written back through ref.
			if (double.IsNaN(scale))
			{
				prtScaleW = marginBounds.Width / printArea.Width;
				prtScaleH = marginBounds.Height / printArea.Height;
			}
			else
			{
				prtScaleW = scale * printingGraphics.DpiX / 25.4;
				prtScaleH = scale * printingGraphics.DpiY / 25.4;
			}

			scale = Math.Min(prtScaleW, prtScaleH);
			printingGraphics.PageUnit = GraphicsUnit.Pixel;

			m_graphic2D.Graphics = printingGraphics;

			m_graphic2D.Scale = scale;

			RectangleF vs = m_graphic2D.Transform(printArea);

			// Centres the content in the margins but never starts before the top-left margin, so
			// content too large for the page is anchored there and clipped on the other side.
			m_graphic2D.Offset = new Priteza.Geom2D.Point2D(Math.Max(marginBounds.X + marginBounds.Width / 2 - vs.Width / 2f, marginBounds.X),
				Math.Max(marginBounds.Y + marginBounds.Height / 2 - vs.Height / 2f, marginBounds.Y));

			m_graphic2D.Area = printArea;

			if (needClip)
			{
				if (clipBounds.Width == 0 || clipBounds.Height == 0)
				{
					clipBounds = marginBounds;
				}

				// The clip is inset by 1 pixel on each side.
				m_graphic2D.Graphics.SetClip(new RectangleF(clipBounds.X + 1,
					clipBounds.Y + 1, clipBounds.Width - 2, clipBounds.Height - 2), CombineMode.Intersect);
			}
		}

		/// <summary>
		/// Printing and PrintPreview
		/// </summary>
		protected void SetCurrentPrintPreviewMatrix(System.Drawing.Graphics graphics, ViewProperties basicVPOfPrintForm, Priteza.Geom2D.Point2D correctOffset, out System.Drawing.Drawing2D.Matrix matrix)
		{
			UpdateMercenaryArea();

			m_graphic2D.Graphics = graphics;
			m_graphic2D.Scale = basicVPOfPrintForm.Scale;

			Rectangle2D devArea = MercenaryArea;

			matrix = null;
			if (devArea == null)
			{
				return;
			}
			Rectangle2D drawingBounds = devArea.Clone();
			m_graphic2D.Area = drawingBounds;
			m_graphic2D.Angle = basicVPOfPrintForm.Angle;

			m_graphic2D.Offset = Priteza.Geom2D.Point2D.Zero;
			m_graphic2D.UnitScale = basicVPOfPrintForm.UnitScale;
			RectangleF r = m_graphic2D.Transform(drawingBounds);
			// Finds the pixel centre of the content with a zero offset, then shifts the offset so
			// that centre lands on correctOffset. The returned matrix lets the caller map the same
			// placement.
			double x = r.X + r.Width / 2f;
			double y = r.Y + r.Height / 2f;

			m_graphic2D.Offset = new Priteza.Geom2D.Point2D(
				correctOffset.X - x,
				this.IsInvertedCoordSystem ?
				correctOffset.Y - y :
			correctOffset.Y - y);

			matrix = m_graphic2D.GetMatrix();

			RectangleF tmp = (RectangleF)basicVPOfPrintForm.ClipRectangle;
			
				this.Clip( new RectangleF(tmp.X + 1, tmp.Y + 1, tmp.Width - 2, tmp.Height - 2));
		
		}

		private RectangleF GetCorrectContentBounds(Rectangle2D area)
		{
			Area correctContBounds = new Area(area);
			RectangleF tempContBounds = (RectangleF)correctContBounds.CreateTransformedArea(new AffineTransform(m_graphic2D.GetMatrix())).GetBounds();

			// Content bounds smaller than 400 pixels, or the DPI-adjusted 400 in preview mode, are
			// widened around their centre to that minimum.
			float correctContMinSize = status ? DpiCompensateHelper.CompensateDpi(400) : 400;

			//Width correction of content in view mode
			float widthDifferense = correctContMinSize - tempContBounds.Width;

			if (widthDifferense > 0)
			{
				tempContBounds.X -= widthDifferense / 2;
				tempContBounds.Width = correctContMinSize;
			}
			//Height correction of content in view mode
			float heightDifferense = correctContMinSize - tempContBounds.Height;

			if (heightDifferense > 0)
			{
				tempContBounds.Y -= heightDifferense / 2;
				tempContBounds.Height = correctContMinSize;
			}

			return tempContBounds;
		}

		private void Clip(RectangleF r)
		{
			if (m_graphic2D.Graphics != null)
			{
				try
				{
					m_graphic2D.Graphics.SetClip(r);
				}
				catch (Exception e)
				{
					ErrorManager.Report("Priteza::Draw", "Error in Graphics.SetClip()", e, "", true);
				}
			}
		}

		#endregion

		/// <summary>
		/// This function allows the subclasses to draw content.
		/// </summary>
		public virtual void DrawContent()
		{
		}

		public virtual void DrawContent(System.Drawing.Graphics g)
		{
			DrawContent();
		}

		/// <summary>
		/// This function allows the subclasses to change the UnitScale value. The unit scale is 
		/// the ammount that an item has to be scaled by if it is greater than the MercenaryArea.
		/// </summary>
		public virtual void SetUnitScale()
		{
			Rectangle2D bounds = MercenaryArea;

			// With no content bounds the unit scale is 1. Otherwise it is the scale that fits
			// those bounds in the client area.
			m_graphic2D.UnitScale = bounds == null ? 1 : GetScale(bounds);
		}

		/// <summary>
		/// Gets UnitScale.
		/// </summary>
		public double UnitScale
		{
			get
			{
				return m_graphic2D.UnitScale;
			}
		}

		/// <summary>
		/// Gets/sets print preview mode of the graphics.
		/// </summary>
		protected bool status
		{
			get
			{
				return m_graphic2D.PrintPreviewMode;
			}
			set
			{
				m_graphic2D.PrintPreviewMode = value;
			}
		}

		public void UpdateToolEventArgs()
		{
			this.ToolManager.PrimeToolEventArgs(createEvent());
		}

		public Priteza.Framework.UI.Tools.IToolManager GetToolManager()
		{
				return ToolManager;
		}

		#region IOnDocumentClosedListener Members
		public void OnDocumentClosed()
		{
			ClearData();
		}
		#endregion
	}
}
