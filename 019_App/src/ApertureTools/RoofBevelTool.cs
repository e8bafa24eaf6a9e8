/*
 * Places a roof bevel on a wall at the clicked point. While the mouse moves, it previews the bevel
 * only for a straight wall that has no round neighbour and no bevel yet. To do so it switches the
 * wall's bevel on for a moment with default settings, takes its bottom face projected to plan, and
 * then switches it off again.
 */
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Linq;
using Rectangle2D = Priteza.Geom2D.Shapes.Rectangle2D;

namespace ApertureTools
{
	public class RoofBevelTool : PlaceObjectTool
	{
		public override string InternalDescription
		{
			get
			{
				return $"Create RoofBevel Tool";
			}
		}

		public RoofBevelTool(PritezaToolManager manager)
			: base(manager, "PlaceRoofBevel.cur", false)
		{
		}

		protected override void OnEndOperation()
		{
			// Uses the raw cursor position, so the bevel is created where the user clicked even if
			// the cursor was snapped.
			ApertureEditor2.CreateRoofBevel(ToolEventArgs.OriginalCursorPosition);
			base.OnEndOperation();
		}

		/// <summary>
		/// Returns the first wall on the current level whose ground shape contains the cursor; the
		/// point argument is not used, ToolEventArgs.OriginalCursorPosition is tested instead.
		/// </summary>
		protected override object GetBackgroundObject(Point2D p)
		{
			var level = Get.CurLevel;
			if (level == null)
				return null;
			return level.Walls.FirstOrDefault(x => BackgroundObject(x));
		}

		/// <summary>
		/// Hit-tests the wall's ground outline against the unsnapped cursor position.
		/// </summary>
		private bool BackgroundObject(Wall wall)
		{
			return (wall as RoomElement).GetShapeOnGround().Contains(ToolEventArgs.OriginalCursorPosition);
		}

		public override bool CanActivate =>
			Get.CurWall != null;

		public override Rectangle2D GetDrawingBounds()
		{
			return null;
		}

		private Shape PreviewShape { get; set; }

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);

			if (PritezaToolManager.DrawObjectBeforePlacing && PreviewShape != null)
				g.DrawShape(PreviewShape, new Pen(Color.Black), Brushes.LightCyan);
		}				

		protected override Line2DCollection GetObjectSnapLines()
		{
			return new Line2DCollection();
		}

		/// <summary>
		/// Always returns true. The preview is cleared first, so it stays empty when the cursor is
		/// off a wall, the wall is curved, a neighbour is round, or a bevel already exists.
		/// </summary>
		protected override bool OnMouseMove()
		{
			base.OnMouseMove();

			if (PritezaToolManager.DrawObjectBeforePlacing)
			{
				PreviewShape = null;
				var wall = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition);
				if (wall == null)
					return true;
				var val = wall as Wall;

				if (!double.IsNaN(val.Radius))
					return true;

				if (val.HasNeighborRoundWalls())
					return true;

				if (val.RoofBevel.IsAvailable)
					return true;

				// Sets temporary defaults for the preview: a 45° angle (π/4) and a mounting height
				// of 0.6 of the wall height, so a 3000-high wall gives 1800. The cap surfaces are
				// rebuilt so the bottom face reflects these values.
				val.RoofBevel.IsAvailable = true;
				val.RoofBevel.Angle = System.Math.PI / 4;
				val.RoofBevel.MountingHeight = val.Height * 0.6;
				val.RoofBevel.UpdateCapSurfaces(true);

				PreviewShape = val.Connector.Plane.Project2(val.RoofBevel.BottomFace.Surface);

				// Switching the bevel off again leaves the wall without a bevel until
				// OnEndOperation creates the real one.
				val.RoofBevel.IsAvailable = false;
			}

			return true;
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			// Clearing the preview keeps an old outline from being drawn when the tool is next
			// used.
			PreviewShape = null;
		}
	}
}
