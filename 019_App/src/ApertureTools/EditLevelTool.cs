/*
 * Base tool for editing walls on an architect level view; it holds shared state and the virtual
 * hooks that drawing tools override. It keeps the current level, a cursor point that is refreshed
 * only by UpdateCursorPosition, and fields for moving walls and collecting cross points. Virtual
 * members such as IsEditAllowed, IsPointValid and IsMouseSnapAllowed, whose default follows the
 * RoomCommand snap setting, let subclasses change input handling. ClearData resets the level and
 * any pending move command.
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
using Priteza.Geom3D;
using App.Apertures;
using System;
using System.Windows.Forms;

namespace ApertureTools
{
	public class EditLevelTool : CommandTool
	{
		/// <summary>
		/// Filled by AddCrossPoint with the projected points that were found.
		/// </summary>
		private readonly Point2DCollection crossPoints = new Point2DCollection();
		private Point2D cursorPoint = Point2D.Zero;
		protected Level currentLevel;

		private bool wallMoving;

		private Vector2D firstDirection;

		private Vector2D secondDirection;

		private Command moveCommand;

		public override string InternalDescription
		{
			get
			{
				return "Edit Level Tool";
			}
		}
		public EditLevelTool(PritezaToolManager toolManager) : base(toolManager, true)
		{
			this.IsNeededDrawClosedRoom = false;
			base.Description = Priteza.LevelEditor.LevelStrings.EDIT_WALL;
			try
			{
				base.Cursor = Priteza.Framework.Get.SkinManager.GetCursorById("MoveArrow.cur");
			}
			catch (Exception f)
			{
                ErrorManager.Report("OldEditLevelTool::Constructor", "", f, "", true);
			}
		}
		public ArchitectLevelView LevelView
		{
			get
			{
				return base.View as ArchitectLevelView;
			}
		}
		public Level CurrentLevel
		{
			get
			{
                return this.currentLevel;
			}
			set
			{
                this.currentLevel = value;
			}
		}
		protected virtual bool IsRoomClosable
		{
			get;
		}
		private bool WallMovePerformed { get; set; }
		protected virtual bool IsPointValid(Point2D point)
		{
			return true;
		}
		protected virtual bool IsSelectionLocked
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Projects a point onto the line. For a straight wall the projection runs through the
		/// point along the face normal; for an arc wall it runs towards the arc centre. A point is
		/// added only when the two lines actually cross, that is, when the result is not NaN.
		/// </summary>
		private void AddCrossPoint(WallFace face, Line2D line, Point2D point)
		{
			Point2D wallArcCenterPoint = face.Wall.GetArcCenterPoint();
			Line2D crossLine = Point2D.IsNaN(wallArcCenterPoint) ? new Line2D(point, face.Normal) : new Line2D(point, wallArcCenterPoint);
			Point2D item = line.CalculateCrossPoint(crossLine);
			if (!Point2D.IsNaN(item))
			{
                this.crossPoints.Add(item);
			}
		}
		protected virtual bool IsConstrainedToAxis
		{
			get
			{
				return false;
			}
		}
		protected virtual bool IsMouseSnapAllowed
		{
			get
			{
				return RoomCommand.IsSnapEnabled();
			}
		}
		protected override void OnAbort()
		{
			// Any snap suspension is lifted on abort, so snapping is back in effect for the next
			// tool.
			RoomCommand.SetSnapSuspended(false);
			base.OnAbort();
		}
		public virtual void UpdateCursorPosition()
		{
            // The point is cached, so CursorPoint stays fixed until the next call, even if the
            // cursor moves.
            this.cursorPoint = base.ToolEventArgs.CursorPosition;
		}
		public Point2D CursorPoint
		{
			get
			{
                return this.cursorPoint;
			}
		}
		private Point2D StartPoint { get; set; }
		public override ToolModes Mode
		{
			get
			{
				return ToolModes.MoveWall;
			}
		}
		protected bool IsNeededDrawClosedRoom { get; set; }
		protected virtual bool IsEditAllowed
		{
			get
			{
				return true;
			}
		}
		public override Rectangle2D GetDrawingBounds()
		{
			return null;
		}
		protected override bool EnableSnapingContour
		{
			get
			{
				return false;
			}
		}
		public override void ClearData()
		{
			base.ClearData();
			this.CurrentLevel = null;
			this.moveCommand = null;
		}
		/// <summary>
		/// All three wall tests check the original, unsnapped cursor against the wall's ground
		/// shape.
		/// </summary>
		private bool IsWallNotUnderCursor(Wall wall)
		{
			return !wall.GetShapeOnGround().Contains(base.ToolEventArgs.OriginalCursorPosition);
		}
		private bool IsWallUnderCursor(Wall wall)
		{
			return wall.GetShapeOnGround().Contains(base.ToolEventArgs.OriginalCursorPosition);
		}
		private bool IsWallHit(Wall wall)
		{
			return wall.GetShapeOnGround().Contains(base.ToolEventArgs.OriginalCursorPosition);
		}
	}
}
