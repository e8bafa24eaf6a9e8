/*
 * Provides a selection tool for the projection lines of the current output elevation. Segments and
 * their endpoints are hit-tested with shapes whose size is divided by the view scale. The item
 * under the cursor is highlighted and is the target of the Split and Delete menu actions, which
 * are offered only on non-ceiling elevations. Each segment edit builds a fresh list and commits it
 * through SetElevationSegmentsCommand. On the ceiling elevation, a click in a small area beside
 * the first segment opens a numeric box for the height. That box lives in m_numericUpDownEx and is
 * closed by a value change, a new operation, an update or an abort.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Output;

namespace ApertureCommands
{
    public class ProjectionLineSelectTool : SelectTool
    {
		/// <summary>
		/// The menu items are created on first request and reused for every later menu.
		/// </summary>
		private ToolStripMenuItem m_menuItemSplit;
		private ToolStripMenuItem m_menuItemDelete;
		/// <summary>
		/// This is non-null only while a height edit box is on the view.
		/// </summary>
		private NumericUpDownEx m_numericUpDownEx;

		public ProjectionLineSelectTool(ToolManager toolManager) : base(toolManager)
		{
		}

		/// <summary>
		/// Hit testing uses the original cursor position rather than p.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return null;
			}
			object backgroundUnderPointInternal = GetBackgroundUnderPointInternal(currentOutputElevationData, ToolEventArgs.OriginalCursorPosition);
			if (backgroundUnderPointInternal != null)
			{
				return backgroundUnderPointInternal;
			}
			return base.GetBackgroundObject(p);
		}

		/// <summary>
		/// Segments are tested in list order, and the first hit wins. On non-ceiling elevations
		/// each segment's endpoints are checked before its body, so near a shared end the endpoint
		/// (radius 6/scale) beats the body (half-width 5/scale).
		/// </summary>
		private object GetBackgroundUnderPointInternal(OutputElevationData elevationData, Point2D controlPoint)
		{
			bool isBasement = IsBasement(elevationData);
			foreach (Segment2D segment in elevationData.Segments)
			{
				if (isBasement)
				{
					// Each segment is assumed to be a StreightLine2D, because the cast throws
					// otherwise.
					if (EndPointShape(((StreightLine2D)segment).P1).Contains(controlPoint))
					{
						return ((StreightLine2D)segment).P1;
					}
					if (EndPointShape(((StreightLine2D)segment).P2).Contains(controlPoint))
					{
						return ((StreightLine2D)segment).P2;
					}
				}
				if (SegmentShape(segment).Contains(controlPoint))
				{
					return segment;
				}
			}
			return null;
		}

		private bool IsBasement(OutputElevationData elevationData)
		{
			return elevationData != DraftElementManager.GetCeilingElevationData();
		}

		/// <summary>
		/// Returns null for any elevation other than the ceiling. At scale 2, top = P1.Y + 1.5 and
		/// bottomWidth = 5, so the rectangle starts at center.X - 15 and measures 30 by 5.
		/// </summary>
		private Rectangle2D GetCeillingDoubleClickArea(OutputElevationData elevationData)
		{
			if (elevationData != DraftElementManager.GetCeilingElevationData())
				return null;
			double top = ((StreightLine2D)elevationData.Segments[0]).P1.Y + 3 / (double)View.GetScale();
			double bottomWidth = 10 / (double)View.GetScale();
			return new Rectangle2D(elevationData.Segments[0].Center.X - 3 * bottomWidth, top, 6 * bottomWidth, bottomWidth);
		}

		private OutputElevationData GetCurrentOutputElevationData()
		{
			return DraftElementManager.GetCurrentOutputElevationData();
		}

		private Ellipse2D EndPointShape(Point2D endPoint)
		{
			// With a scale of 2, the radius is 3 model units, so the circle shrinks in model units
			// as the scale grows.
			double radius = 6 / View.GetScale();
			return new Ellipse2D(endPoint, radius);
		}

		/// <summary>
		/// Builds a band of total width 10/scale around the segment by offsetting both ends along
		/// the unit normal. For (0,0)-(10,0) at scale 1, the corners are (0,±5) and (10,±5).
		/// </summary>
		private GeneralPath SegmentShape(Segment2D seg)
		{
			Point2D start = seg.P1;
			Point2D end = seg.P2;
			Vector2D direction = new Vector2D(start, end);
			direction.Normalize();
			Vector2D v = direction.Normal();
			double halfWidth = 5 / View.GetScale();
			GeneralPath generalPath = new GeneralPath();
			generalPath.MoveTo(start + (v * halfWidth));
			generalPath.LineTo(start - (v * halfWidth));
			generalPath.LineTo(end - (v * halfWidth));
			generalPath.LineTo(end + (v * halfWidth));
			generalPath.ClosePath();
			return generalPath;
		}

		public override Rectangle2D GetDrawingBounds()
		{
			// Returning null means the tool contributes no drawing bounds.
			return null;
		}

		public override bool IsReadyForStartEdit(Point2D p)
		{
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return false;
			}
			return GetBackgroundUnderPointInternal(currentOutputElevationData, ToolEventArgs.OriginalCursorPosition) != null;
		}

		protected override bool OnMouseMove()
		{
			return true;
		}

		/// <summary>
		/// At most one highlight is drawn. An endpoint gets a circle and a segment gets a thick
		/// line. Otherwise the ceiling height text is drawn when the cursor is inside the ceiling
		/// click area.
		/// </summary>
		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return;
			}
			object backgroundUnderPointInternal = GetBackgroundUnderPointInternal(currentOutputElevationData, ToolEventArgs.OriginalCursorPosition);
			using (Pen pen = new Pen(ColorSchema.SelectedObjectColor, 4f))
			{
				if (backgroundUnderPointInternal is Point2D)
				{
					g.DrawEllipse(EndPointShape((Point2D)backgroundUnderPointInternal).GetBounds(), pen);
					return;
				}
				if (backgroundUnderPointInternal is Segment2D)
				{
					Segment2D segment2D = (Segment2D)backgroundUnderPointInternal;
					g.DrawLine(pen, ((StreightLine2D)segment2D).P1, ((StreightLine2D)segment2D).P2);
					return;
				}
				if (currentOutputElevationData == DraftElementManager.GetCeilingElevationData() &&
					GetCeillingDoubleClickArea(currentOutputElevationData).Contains(ToolEventArgs.OriginalCursorPosition))
				{
					((PritezaGraphic2D)g).DrawProjectionLineText(ControlPaint.Dark(ColorSchema.SelectedDimensionColor), currentOutputElevationData.Segments[0], ((StreightLine2D)currentOutputElevationData.Segments[0]).P1.Y, 0);
				}
			}
		}

		/// <summary>
		/// No menu is returned for the ceiling elevation or when nothing is under the cursor.
		/// Delete is offered only with two or more segments, so at least one segment always
		/// remains.
		/// </summary>
		protected override ToolStripItem[] GetMenuItems()
		{
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return null;
			}
			if (!IsBasement(currentOutputElevationData))
			{
				return null;
			}
			if (!IsReadyForStartEdit(ToolEventArgs.OriginalCursorPosition))
			{
				return null;
			}
			ToolStripMenuItem menuItemSplit = GetSplitMenuItem();
			if (currentOutputElevationData.Segments.Count < 2)
			{
				return new ToolStripItem[]
				{
					menuItemSplit
				};
			}
			return new ToolStripItem[]
			{
				menuItemSplit, 
				GetDeleteMenuItem()
			};
		}

		protected ToolStripMenuItem GetSplitMenuItem()
		{
			if (this.m_menuItemSplit == null)
			{
				this.m_menuItemSplit = new AdvancedToolStripMenuItem(CommandsStrings.SPLIT, null, new EventHandler(this.OnMenuSplit));
				this.m_menuItemSplit.Name = "m_menuItemSplit";
				this.m_menuItemSplit.AccessibleDescription = "SelectProjectionLineTool";
			}
			return this.m_menuItemSplit;
		}

		protected ToolStripMenuItem GetDeleteMenuItem()
		{
			if (this.m_menuItemDelete == null)
			{
				this.m_menuItemDelete = new AdvancedToolStripMenuItem(CommandsStrings.DELETE, null, new EventHandler(this.OnMenuDelete));
				this.m_menuItemDelete.Name = "m_menuItemDelete";
				this.m_menuItemDelete.AccessibleDescription = "SelectProjectionLineTool";
			}
			return this.m_menuItemDelete;
		}

		/// <summary>
		/// Only the first segment under the cursor is split, at its center, and all other segments
		/// are copied. For example, [S0, S1, S2] with S1 hit becomes [S0, S1a, S1b, S2].
		/// </summary>
		private void OnMenuSplit(object sender, EventArgs e)
		{
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return;
			}
			for (int i = 0; i < currentOutputElevationData.Segments.Count; i++)
			{
				Segment2D seg = currentOutputElevationData.Segments[i];
				if (SegmentShape(seg).Contains(ToolEventArgs.OriginalCursorPosition))
				{
					Segment2D firstHalf = new Segment2D(seg.P1, seg.Center);
					Segment2D secondHalf = new Segment2D(seg.Center, seg.P2);
					List<Segment2D> segments = new List<Segment2D>();
					for (int j = 0; j < i; j++)
					{
						segments.Add(new Segment2D(currentOutputElevationData.Segments[j]));
					}
					segments.Add(firstHalf);
					segments.Add(secondHalf);
					for (int k = i + 1; k < currentOutputElevationData.Segments.Count; k++)
					{
						segments.Add(new Segment2D(currentOutputElevationData.Segments[k]));
					}
					new SetElevationSegmentsCommand(currentOutputElevationData, segments).Invoke(true);
					((Control)View).Invalidate();
					return;
				}
			}
		}

		/// <summary>
		/// Deleting the first or last segment simply drops it. For a middle segment, the previous
		/// segment's P2 is moved to the projection of the next segment's P1 onto the previous line.
		/// </summary>
		private void OnMenuDelete(object sender, EventArgs e)
		{
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			if (currentOutputElevationData == null)
			{
				return;
			}
			List<Segment2D> segments = new List<Segment2D>();
			for (int i = 0; i < currentOutputElevationData.Segments.Count; i++)
			{
				Segment2D seg = currentOutputElevationData.Segments[i];
				if (SegmentShape(seg).Contains(ToolEventArgs.OriginalCursorPosition))
				{
					if (i == 0)
					{
						for (int j = 1; j < currentOutputElevationData.Segments.Count; j++)
						{
							segments.Add(new Segment2D(currentOutputElevationData.Segments[j]));
						}
					}
					else if (i == currentOutputElevationData.Segments.Count - 1)
					{
						for (int k = 0; k < currentOutputElevationData.Segments.Count - 1; k++)
						{
							segments.Add(new Segment2D(currentOutputElevationData.Segments[k]));
						}
					}
					else
					{
						// The loop stops before i - 1 because the previous segment is added
						// separately in modified form. For example, deleting S2 from [S0, S1, S2,
						// S3] adds S0, then the adjusted S1, then S3. If S1 is (0,0)-(5,0) and
						// S3.P1 is (8,3), S1.P2 becomes (8,0).
						for (int l = 0; l < i - 1; l++)
						{
							segments.Add(new Segment2D(currentOutputElevationData.Segments[l]));
						}
						Segment2D previous = new Segment2D(currentOutputElevationData.Segments[i - 1]);
						previous.P2 = new StreightLine2D(previous.P1, previous.P2).Project(currentOutputElevationData.Segments[i + 1].P1);
						segments.Add(previous);
						for (int m = i + 1; m < currentOutputElevationData.Segments.Count; m++)
						{
							segments.Add(new Segment2D(currentOutputElevationData.Segments[m]));
						}
					}
					new SetElevationSegmentsCommand(currentOutputElevationData, segments).Invoke(true);
					View.HardInvalidate();
					return;
				}
			}
		}

		protected override void OnStartOperation()
		{
			base.OnStartOperation();
			// A click while the box is open closes it without applying its value.
			if (this.m_numericUpDownEx != null)
			{
				this.EndEdditingProjectionLine();
				return;
			}
			// The box opens only while the ceiling elevation is current.
			OutputElevationData currentOutputElevationData = GetCurrentOutputElevationData();
			Rectangle2D ceillingDoubleClickArea = currentOutputElevationData == null ? null : GetCeillingDoubleClickArea(currentOutputElevationData);
			if (ceillingDoubleClickArea != null)
			{
				if (ceillingDoubleClickArea.Contains(ToolEventArgs.OriginalCursorPosition))
				{
					this.StartHeightEdit();
				}
			}
		}

		private void EndEdditingProjectionLine()
		{
			if (this.m_numericUpDownEx == null)
			{
				return;
			}
			// The handler is detached first, so SetNewElevationData is no longer called for this
			// box.
			this.m_numericUpDownEx.ValueChanged -= new EventHandler(this.SetNewElevationData);
			((Control)View).Controls.Remove(this.m_numericUpDownEx);
			if (this.m_numericUpDownEx != null)
			{
				((Component)this.m_numericUpDownEx).Dispose();
				this.m_numericUpDownEx = null;
			}
		}

		protected void StartHeightEdit()
		{
			// Any box already open is closed first, so only one exists at a time.
			this.EndEdditingProjectionLine();
			this.m_numericUpDownEx = new NumericUpDownEx();
			// The height range is from 0 to the current level's height.
			this.m_numericUpDownEx.Maximum = (decimal)Get.CurLevel.Height;
			this.m_numericUpDownEx.Minimum = 0;
			((Control)this.m_numericUpDownEx).Size = DpiCompensateHelper.CompensateDpi(new Size(64, 24));
			this.m_numericUpDownEx.VisibleButtons = false;
			this.m_numericUpDownEx.VisibleIncrementButton = true;
			this.m_numericUpDownEx.UseUnitsFromSettings = true;
			this.m_numericUpDownEx.VisibleUnit = true;
			this.m_numericUpDownEx.ValueChanged += new EventHandler(this.SetNewElevationData);
			((UserControl)this.m_numericUpDownEx).BorderStyle = BorderStyle.FixedSingle;
			this.MoveNumericUpDown();
			((Control)View).Controls.Add((Control)this.m_numericUpDownEx);
			// The initial value is the ceiling's first segment P1.Y.
			this.m_numericUpDownEx.Value = (decimal)((StreightLine2D)DraftElementManager.GetCeilingElevationData().Segments[0]).P1.Y;
			this.m_numericUpDownEx.FocusAndShowUnit();
			((Control)View).Invalidate();
		}

		/// <summary>
		/// Centers the box on the screen position of the ceiling's first segment center. A
		/// transformed point of (200,100) with a 64x24 box gives the location (168,88).
		/// </summary>
		private void MoveNumericUpDown()
		{
			OutputElevationData ceilingElevationData = DraftElementManager.GetCeilingElevationData();
			if (ceilingElevationData == null || ceilingElevationData.Segments.Count == 0)
			{
				return;
			}
			Point2D point2D = View.Transform(ceilingElevationData.Segments[0].Center);
			((Control)this.m_numericUpDownEx).Location = new Point((int)point2D.X - ((Control)this.m_numericUpDownEx).Width / 2, (int)point2D.Y - ((Control)this.m_numericUpDownEx).Height / 2);
		}

		/// <summary>
		/// An empty box closes with no change. Otherwise the value is applied only while the
		/// ceiling elevation is current. Sibling controls of the view are invalidated, then the box
		/// is closed, the tool updates and focus returns to the view.
		/// </summary>
		private void SetNewElevationData(object sender, EventArgs e)
		{
			this.m_numericUpDownEx = (sender as NumericUpDownEx);
			if (!this.m_numericUpDownEx.Empty)
			{
				double value = this.m_numericUpDownEx.GetValue();
				if (GetCurrentOutputElevationData() == DraftElementManager.GetCeilingElevationData())
				{
					// Despite its name, SetPageRotation sets the document's ceiling projection height.
					OutputPageCommands.SetPageRotation(value);
					// Only the view's siblings are repainted, and only when the parent holds more
					// than one control.
					if (((Control)View).Parent.Controls.Count > 1)
					{
						foreach (Control ctrl in ((Control)View).Parent.Controls)
						{
							if (ctrl != (Control)View)
							{
								ctrl.Invalidate();
							}
						}
					}
				}
				this.EndEdditingProjectionLine();
				this.PerformUpdate();
				((Control)View).Focus();
				return;
			}
			this.EndEdditingProjectionLine();
			((Control)View).Focus();
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// An update also closes any open height box, discarding its value.
			this.EndEdditingProjectionLine();
		}

		protected override void OnAbort()
		{
			base.OnAbort();
			// An abort also closes any open height box without applying it.
			this.EndEdditingProjectionLine();
		}
    }
}
