/*
 * Draws walls as a chain of clicks on a level: each click adds a wall from the previous end point
 * to the cursor, and a preview segment follows the mouse in between. AddWallTo records a
 * WallCreateCommand and restarts lastSegment at the new point. UpdatePreview stretches that
 * segment to the cursor. On accept or abort, FinishWalls deselects and joins the walls in one
 * command and invalidates the views. A typed double draws a wall of exactly that length towards
 * the cursor. Enter or the close-room menu item ends drawing when the last knot holds at most one
 * wall. Shift toggles snapping while it is held, and Control turns snapping off for the cursor
 * point.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Framework.UI.Graphics;
using System.Linq;
using System.Windows.Forms;

namespace ApertureTools
{
	public partial class DrawWallsTool : EditLevelTool
	{
		/// <summary>
		/// Preview segment whose P1 is the last placed end point (or the first click) and whose P2
		/// tracks the cursor; it is only meaningful once wallStarted is set.
		/// </summary>
		private Line2D lastSegment;

		/// <summary>
		/// Set by the first click; from then on, every valid click creates a wall.
		/// </summary>
		private bool wallStarted;

		/// <summary>
		/// When set, IsEditAllowed is false, which stops AddWallTo from creating walls and makes
		/// CanCloseRoom return false.
		/// </summary>
		private bool editBlocked;

		/// <summary>
		/// Keeps FinishWalls from running twice; it is cleared whenever a new wall is added.
		/// </summary>
		private bool wallsFinished;

		/// <summary>
		/// Context-menu items, built once by GetMenuItems and reused.
		/// </summary>
		private ToolStripItem[] menuItems;

		private ToolStripMenuItem closeRoomMenuItem;

		public override string InternalDescription
		{
			get
			{
				return "Draw Walls Tool";
			}
		}

		private bool autoCloseEnabled = true;
		public DrawWallsTool(PritezaToolManager toolManager) : base(toolManager)
		{
			base.Description = Priteza.LevelEditor.LevelStrings.DRAW_WALL;
			try
			{
				// A failure to load the cursor is reported, and construction continues.
				base.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("Cursor_120.cur");
			}
			catch (Exception f)
			{
				Priteza.Framework.Diagnostics.ErrorManager.Report("DrawWallsTool::Constructor", "", f, "", true);
			}
		}
		public bool AutoCloseEnabled
		{
			get
			{
				return this.autoCloseEnabled;
			}
			set
			{
				this.autoCloseEnabled = value;
			}
		}
		protected override bool IsRoomClosable
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Always false: a getter-only auto-property with no initializer keeps its default value.
		/// </summary>
		protected override bool IsSelectionLocked
		{
			get;
		}
		protected override bool IsMouseSnapAllowed
		{
			get
			{
				// Holding Control turns off snapping, so WallPoint falls back to the raw cursor
				// position.
				if (base.ToolEventArgs.Control)
				{
					return false;
				}
				return base.IsMouseSnapAllowed;
			}
		}
		protected override void OnAbort()
		{
			// Aborting still joins and finishes the walls drawn so far before the base abort runs.
			this.FinishWalls();
			base.OnAbort();
		}
		public override ToolModes Mode
		{
			get
			{
				return ToolModes.DrawWalls;
			}
		}
		protected override bool IsEditAllowed
		{
			get
			{
				return !this.editBlocked;
			}
		}
		/// <summary>
		/// True when the level has at least two knots, the last knot ends exactly one wall, and at
		/// least two knots are open ends. For example, a chain of three walls over knots K1 to K4
		/// has open ends K1 and K4, so the result is true.
		/// </summary>
		private bool CanCloseRoom()
		{
			if (this.editBlocked)
			{
				return false;
			}
			Level level = Priteza.Framework.Get.CurLevel;
			if (level == null || level.Knots.Count < 2)
			{
				return false;
			}
			if (level.Knots[level.Knots.Count - 1].Walls.Count != 1)
			{
				return false;
			}
			int openEndCount = 0;
			using (IEnumerator<WallKnot> enumerator = level.Knots.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current.Walls.Count == 1)
					{
						openEndCount++;
					}
				}
			}
			return openEndCount >= 2;
		}
		/// <summary>
		/// The level counts as closed when it has at least two knots and every knot joins two or
		/// more walls.
		/// </summary>
		private bool IsLevelClosed()
		{
			Level level = Priteza.Framework.Get.CurLevel;
			if (level == null || level.Knots.Count < 2)
			{
				return false;
			}
			foreach (WallKnot current in level.Knots)
			{
				if (current.Walls.Count < 2)
				{
					return false;
				}
			}
			return true;
		}
		protected override void OnAccept()
		{
			// The base accept runs first, then the walls are joined, the editor is refreshed, and
			// the current wall's drawing data is invalidated.
			base.OnAccept();
			this.FinishWalls();
			ApertureEditor2.Refresh();
			if (Priteza.Framework.Get.CurWall != null)
			{
				Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurWall, Priteza.Framework.ModuleCommunications.ChangeAspect.DrawingData);
			}
		}
		private void FinishWalls()
		{
			if (this.wallsFinished)
			{
				return;
			}
			// Nothing happens without a current wall; in that case the flag stays unset, so a
			// later call can try again.
			if (Priteza.Framework.Get.CurWall != null)
			{
				this.wallsFinished = true;
				// Deselect and join are invoked together as a single cumulative command.
				CumulativeCommand cumulativeCommand = new CumulativeCommand("!");
				cumulativeCommand.Add(new global::ApertureCommands.DeselectCommand(string.Empty));
				cumulativeCommand.Add(new global::ApertureCommands.JoinWallsCommand(string.Empty));
				cumulativeCommand.Considerable = false;
				cumulativeCommand.Invoke(true);
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurWall, ChangeAspect.FrameView);
				// Document drawing data is invalidated only when every knot joins at least two
				// walls, that is, when the outline is closed.
				if (DrawWallsTool.AreAllKnotsJoined(Priteza.Framework.Get.CurLevel))
				{
                    Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.Document, ChangeAspect.DrawingData);
				}
                // Runs the update for the invalidations above before the current wall is
                // invalidated for all aspects.
                Priteza.Framework.ModuleCommunications.ChangeManager.PerformUpdate();
                Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(Priteza.Framework.Get.CurWall, ChangeAspect.All);
			}
		}
		protected override bool IsConstrainedToAxis
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Only an arc-shaped wall can be clear: if the back face is not an arc, the result is
		/// false. Otherwise the result is true when the given arc crosses neither the back-face arc
		/// nor, if it is an arc, the front-face arc.
		/// </summary>
		private bool IsArcClearOfWall(Wall wall, Arc2D arc)
		{
			Arc2D arc2D = ((ConstructionFace)wall.BackFace).Shape as Arc2D;
			if (arc2D != null)
			{
				if (this.IntersectsArcs(arc, arc2D))
				{
					return false;
				}
				arc2D = (((ConstructionFace)wall.FrontFace).Shape as Arc2D);
				if (arc2D != null && this.IntersectsArcs(arc, arc2D))
				{
					return false;
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// A quick bounding-box test comes first. Crossings are then computed against the infinite
		/// line through the segment. A crossing counts only if it lies more than 0.01 from both
		/// segment ends, lies between them, and lies within the arc's sweep. For a segment from
		/// (0,0) to (10,0) and a crossing at (5,0), the vectors (5,0) and (-5,0) have a dot product
		/// of -25, so the point is between the ends.
		/// </summary>
		private bool IntersectsLineArc(Line2D line, Arc2D arc)
		{
			Rectangle2D bounds2D = arc.GetBounds2D();
			Point2D p = line.GetP1();
			Point2D p2 = line.GetP2();
			if (!this.BoundsOverlap(bounds2D, new Rectangle2D(p, p2)))
			{
				return false;
			}
			Point2D v = default(Point2D);
			Point2D v2 = default(Point2D);

            ShapeTools.CalculateIntersectionPointsArcWithLine(new StreightLine2D(line.GetP1(), line.GetP2()), arc, out v, out v2);
			if (v.IsNaN() && v2.IsNaN())
			{
				return false;
			}
			if (!v.Equals(p, 0.01) && !v.Equals(p2, 0.01))
			{
				Vector2D fromStart = new Vector2D(p, v);
				Vector2D fromEnd = new Vector2D(p2, v);
				if (fromStart * fromEnd <= 0.0 && this.IsPointOnArc(arc, v))
				{
					return true;
				}
			}
			if (!v2.Equals(p, 0.01) && !v2.Equals(p2, 0.01))
			{
				Vector2D fromStart = new Vector2D(p, v2);
				Vector2D fromEnd = new Vector2D(p2, v2);
				if (fromStart * fromEnd <= 0.0 && this.IsPointOnArc(arc, v2))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Bounding boxes are tested first. A crossing then counts only if it lies more than 0.01
		/// from the first arc's start point and lies within the sweep of both arcs.
		/// </summary>
		private bool IntersectsArcs(Arc2D first, Arc2D second)
		{
			Rectangle2D bounds2D = first.GetBounds2D();
			Rectangle2D bounds2D2 = second.GetBounds2D();
			if (!this.BoundsOverlap(bounds2D, bounds2D2))
			{
				return false;
			}
			Point2D p = first.GetStartPoint();
			Point2D p2 = first.GetStartPoint();
			Point2D p3 = first.GetStartPoint();
			Point2D p4 = first.GetStartPoint();
			Point2D v = default(Point2D);
			Point2D v2 = default(Point2D);

            ShapeTools.CalculateIntersectionPointsArc2D(first, second, out v, out v2);
			if (v.IsNaN() && v2.IsNaN())
			{
				return false;
			}
			if (!v.Equals(p, 0.01) && !v.Equals(p2, 0.01) && !v.Equals(p3, 0.01) && !v.Equals(p4, 0.01) && this.IsPointOnArc(first, v) && this.IsPointOnArc(second, v))
			{
				return true;
			}
			if (!v2.Equals(p, 0.01) && !v2.Equals(p2, 0.01) && !v2.Equals(p3, 0.01) && !v2.Equals(p4, 0.01) && this.IsPointOnArc(first, v2) && this.IsPointOnArc(second, v2))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// The test is strict: boxes that only touch do not overlap. For example, first.MaxX = 5
		/// and second.MinX = 5 gives false.
		/// </summary>
		private bool BoundsOverlap(Rectangle2D first, Rectangle2D second)
		{
			if (second.MinX >= first.MaxX)
			{
				return false;
			}
			if (second.MaxX <= first.MinX)
			{
				return false;
			}
			if (second.MinY >= first.MaxY)
			{
				return false;
			}
			if (second.MaxY <= first.MinY)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// The angle from the centre-to-start vector to the centre-to-point vector is taken in an
		/// order chosen by the sweep direction and converted to degrees to match Extent. The point
		/// is on the arc when that angle has the same sign as Extent and is smaller in size. For
		/// example, Extent 90 and an angle of 45 gives true.
		/// </summary>
		private bool IsPointOnArc(Arc2D arc, Point2D point)
		{
			Vector2D toPoint = new Vector2D(arc.Center, point);
			Vector2D toStart = new Vector2D(arc.Center, arc.GetStartPoint());
			double angle = ((arc.Extent > 0.0) ? (-toPoint.GetAngle(toStart)) : (toStart.GetAngle(toPoint))) * 180.0 / Math.PI;
			return angle * arc.Extent >= 0.0 && Math.Abs(angle) < Math.Abs(arc.Extent);
		}
		private bool IntersectsLines(Line2D first, Line2D second)
		{
			return new Segment2D(first).CrossedWith(new Segment2D(second), false);
		}
		public override Rectangle2D GetDrawingBounds()
		{
			return null;
		}
		/// <summary>
		/// Unlike IsLevelClosed, there is no minimum knot count, so a level with no knots returns
		/// true; a null level returns false.
		/// </summary>
		private static bool AreAllKnotsJoined(Priteza.Datamodel.Architect.Level level)
		{
			if (level == null)
			{
				return false;
			}
			using (IEnumerator<WallKnot> enumerator = level.Knots.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (enumerator.Current.Walls.Count < 2)
					{
						return false;
					}
				}
			}
			return true;
		}
		protected override bool OnSetData(object value, object type)
		{
			// Only double values are handled, as a wall length; returning true marks the value as
			// used.
			if (value is double)
			{
				ApplyInputValue((double)value);
				return true;
			}
			return false;
		}
        /// <summary>
        /// Makes Shift a momentary toggle: the first KeyDown flips snapping and KeyUp flips it
        /// back, so key repeat does not flip it again.
        /// </summary>
        private bool ShiftPressed { get; set; }
		protected override bool OnKeyDown(KeyEventArgs e)
		{
			if (base.ToolEventArgs.Control)
			{
                // With Control held, the preview is refreshed at once to show the unsnapped point.
                OnMouseMove();
			}
			if (!ShiftPressed)
			{
				if (e.Shift)
				{
					RoomCommand.SetSnapEnabled(!RoomCommand.IsSnapEnabled());
					this.UpdatePreview();
                    this.ShiftPressed = true;
				}
			}
			Keys keyCode = e.KeyCode;
			if (keyCode == Keys.Return)
			{
				Priteza.Datamodel.Architect.Level curLevel = Priteza.Framework.Get.CurLevel;
				// Enter ends drawing only when the last knot has at most one wall; this is the
				// same condition that enables the menu item.
				if (curLevel.Knots.Count > 0 && curLevel.Knots[curLevel.Knots.Count - 1].Walls.Count <= 1)
				{
					DrawWallsTool.CloseRoom();
				}
			}
			return base.OnKeyDown(e);
		}
		protected override bool OnKeyUp(KeyEventArgs e)
		{
            if (this.ShiftPressed)
			{
				RoomCommand.SetSnapEnabled(!RoomCommand.IsSnapEnabled());
				this.UpdatePreview();
                this.ShiftPressed = false;
			}
            // Releasing Control redraws the preview with snapping back in effect.
            if (e.KeyData == Keys.ControlKey)
			{
				this.UpdatePreview();
			}
			return base.OnKeyUp(e);
		}
		public override void ClearData()
		{
			base.ClearData();
			this.currentLevel = null;
		}
		private static void CloseRoom()
		{
			// Ends drawing by switching to the default tool type, then runs pending updates and
			// refreshes the editor.
			Priteza.Framework.Get.UIManager.SetDefaultToolType();
			ChangeManager.PerformUpdate();
			ApertureEditor2.Refresh();
		}
		protected override ToolStripItem[] GetMenuItems()
		{
			if (this.menuItems == null)
			{
                this.menuItems = this.CreateMenuItems();
			}
			return this.menuItems;
		}
		private ToolStripItem[] CreateMenuItems()
		{
			List<ToolStripItem> list = new List<ToolStripItem>();
            this.closeRoomMenuItem = new AdvancedToolStripMenuItem(CommandsStrings.CLOSE_ROOM, null, new EventHandler(DrawWallsTool.OnCloseRoomClick));
            this.closeRoomMenuItem.Name = "m_menuItemCloseRoom";
            this.closeRoomMenuItem.AccessibleDescription = "DrawWallsTool";
            this.closeRoomMenuItem.Image = base.GetImage("\\Menu\\CloseRoom.ico");
            // Watching the owner lets the item hook its drop-down's Opening event, so the enabled
            // state is worked out again each time the menu opens.
            this.closeRoomMenuItem.OwnerChanged += new EventHandler(this.OnMenuItemOwnerChanged);
            list.Add(this.closeRoomMenuItem);
			list.Add(base.CancelMenuItem);
			return list.ToArray();
		}
		protected virtual void OnMenuItemOwnerChanged(object sender, EventArgs args)
		{
            if (this.closeRoomMenuItem.Owner != null)
			{
                ToolStripDropDown toolStripDropDown = this.closeRoomMenuItem.Owner as ToolStripDropDown;
				if (toolStripDropDown != null)
				{
                    toolStripDropDown.Opening += new System.ComponentModel.CancelEventHandler(this.UpdateCloseRoomMenu);
				}
			}
		}
		protected virtual void UpdateCloseRoomMenu(object sender, System.ComponentModel.CancelEventArgs args)
		{
            Level curLevel = Priteza.Framework.Get.CurLevel;
			// Enabled when the level has knots and the last one holds zero or one wall.
			bool enabled = curLevel.Knots.Count > 0 && curLevel.Knots[curLevel.Knots.Count - 1].Walls.Count <= 1;
            this.closeRoomMenuItem.Enabled = enabled;
		}
		private static void OnCloseRoomClick(object sender, EventArgs args)
		{
			DrawWallsTool.CloseRoom();
		}
		private Point2D WallPoint
		{
			get
			{
				// Uses the snapped cursor position when snapping is allowed, and the raw position
				// otherwise.
				return this.IsMouseSnapAllowed ? base.ToolEventArgs.CursorPosition : base.ToolEventArgs.OriginalCursorPosition;
			}
		}

		protected override bool OnMouseMove()
		{
			this.UpdatePreview();
			return true;
		}

		/// <summary>
		/// The preview runs from the last wall end to the cursor.
		/// </summary>
		private void UpdatePreview()
		{
			this.UpdateCursorPosition();
			if (this.wallStarted)
			{
				// The start is kept and only the end moves to the cursor.
				this.lastSegment = new Line2D(this.lastSegment.GetP1(), this.WallPoint);
			}
			base.View.HardInvalidate();
		}

		protected override void OnEndOperation()
		{
			this.AddWallTo(this.WallPoint);
			base.OnEndOperation();
		}

		private void AddWallTo(Point2D point)
		{
			// A wall is created only after a first point, when editing is allowed and the point is
			// valid, and when the point is more than 1e-6 from the start, which rules out
			// zero-length walls.
			if (this.wallStarted && this.IsEditAllowed && this.IsPointValid(point) && !point.Equals(this.lastSegment.GetP1(), 1e-6))
			{
				this.AddCommand(new global::ApertureCommands.WallCreateCommand(this.Description, this.lastSegment.GetP1(), point));
				// A new wall makes FinishWalls run again on the next accept or abort.
				this.wallsFinished = false;
			}
			// Even when no wall is created, the chain restarts at this point.
			this.wallStarted = true;
			this.lastSegment = new Line2D(point, point);
		}

		/// <summary>
		/// Draws a wall of the given length from the last wall end towards the cursor.
		/// </summary>
		private void ApplyInputValue(double value)
		{
			// Ignored before the first point and for lengths of zero or less.
			if (!this.wallStarted || value <= 0.0)
			{
				return;
			}
			Vector2D direction = this.WallPoint - this.lastSegment.GetP1();
			// If the direction cannot be normalized, the input is dropped.
			if (!direction.Normalize())
			{
				return;
			}
			// This wraps the step like a click, but calls base.OnEndOperation so that this class's
			// override does not add a second wall at the cursor.
			this.OnStartOperation();
			// For example, a start of (0,0), a cursor at (3,4) and a value of 1000 give a
			// direction of (0.6,0.8) and an end point of (600,800).
			this.AddWallTo(this.lastSegment.GetP1() + direction * value);
			base.OnEndOperation();
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			// The preview is drawn only after the first point has been placed.
			if (this.wallStarted && this.lastSegment != null)
			{
				g.DrawShape(this.lastSegment, new Pen(Priteza.Framework.Skin.ColorSchema.CreateObjectPenColor));
			}
		}
	}
}
