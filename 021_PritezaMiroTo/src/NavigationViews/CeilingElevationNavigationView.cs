/*
 * Draws a ceiling elevation for the current room at unit scale 1. The back layer frames a
 * rectangle whose width is the length of the first ceiling elevation segment and whose height is
 * the room height. MercenaryArea pads that same rectangle. In output mode, the front layer draws a
 * highlighted projection line over that segment. Any change to OutputElevationData redraws the
 * whole view, and leaving the control asks the active tool to update.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.MiroTo.NavigationViews
{
	public class CeilingElevationNavigationView : BaseNavigationView
	{
		public CeilingElevationNavigationView()
		{
			// The output elevations' projection line tools: the select tool splits, deletes and sets the
			// height of the ceiling line, and hands a drag on to the edit tool.
			var snappingTool = new ApertureCommands.EditProjectionLineTool(null);
			this.ToolManager = new DefaultToolManager(this, new ApertureCommands.ProjectionLineSelectTool(null), snappingTool);
			this.Graphic2D.Inverted = true;

		}

		public override void SetUnitScale()
		{
			this.Graphic2D.UnitScale = 1;
		}

		protected override void DrawBackLayer()
		{
			// The scale is set before the base layer draws, so everything in this pass uses 1.
			SetUnitScale();
			base.DrawBackLayer();
			// Wall area
			Room curRoom = Get.CurRoom;
			// With no current room nothing is framed, because boundaryRectangle would be empty
			// anyway.
			if (curRoom != null)
			{
				using (Pen pen = new Pen(Graphic2D.WallBorderColor))
				{
					Graphic2D.DrawRectangle2D(pen, boundaryRectangle);
				}
			}
		}

		/// <summary>
		/// The width is the P1 to P2 distance of segment 0, and the height is room.Height. For
		/// example, a segment from (0,0) to (300,400) with a room height of 250 gives 500 by 250.
		/// This needs at least one segment whenever a room exists.
		/// </summary>
		private Rectangle2D boundaryRectangle
		{
			get
			{
				Room room = Get.CurRoom;
				if (room == null)
				{
					return Rectangle2D.Empty;
				}
				else
				{
					Segment2D seg = DraftElementManager.GetCeilingElevationData().Segments[0];
					return new Rectangle2D(seg.P1.Distance(seg.P2), room.Height);
				}
			}
		}


		#region IDGNavigationView Members

		public override Framework.UI.ViewModes RepresentedViewMode
		{
			get { return Framework.UI.ViewModes.Ceiling; }
		}

		public override Rectangle2D MercenaryArea
		{
			get
			{
				// With no room this starts from Rectangle2D.Empty. Enlarge is given 200 on both
				// axes.
				Rectangle2D area = this.boundaryRectangle;
				double extra = 200;
				area.Enlarge(extra, extra);
				return area;
			}
		}

		#endregion

		#region IModuleMessageListener Members

		public override ViewRefreshTypes GetRefreshType(object obj, ChangeAspect aspect)
		{
			if (obj is OutputElevationData)
			{
				return ViewRefreshTypes.View;
			}
			return base.GetRefreshType(obj, aspect);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			//Erase snapping line.
			if (this.ToolManager.ActiveTool != null)
			{
				// The client area's screen rectangle is built so the active tool updates only when
				// the cursor is really outside it. MouseLeave can also fire while the cursor is
				// over a child control.
				var p = this.PointToScreen(System.Drawing.Point.Empty);
				var r = new System.Drawing.Rectangle(p.X, p.Y, ClientRectangle.Width, ClientRectangle.Height);
				if (!r.Contains(System.Windows.Forms.Control.MousePosition))
				{
					this.ToolManager.ActiveTool.PerformUpdate();
				}
			}
		}

		#endregion
		protected override void DrawFrontLayer()
		{
			base.DrawFrontLayer();
			// Segment 0 is read again here, so output mode needs it too, even without a room.
			if (Framework.UI.PritezaView.OutputMode)
			{
				Segment2D seg = DraftElementManager.GetCeilingElevationData().Segments[0];
				Color color = Framework.Skin.ColorSchema.SelectedObjectColor;
				using (Pen pen = new Pen(color, 3))
				{
					Graphic2D.DrawLine(pen, seg.P1, seg.P2);
					// Both knots share the -X direction. The P2 knot gets true and the P1 knot
					// gets false.
					Vector2D dirVector = -Vector2D.OrtX;
					Graphic2D.DrawProjectionLineKnot(color, seg.P2, string.Empty, true, dirVector);
					Graphic2D.DrawProjectionLineKnot(color, seg.P1, string.Empty, false, dirVector);
				}

				Graphic2D.DrawProjectionLineText(color, seg, seg.P1.Y, 0);
			}


		}
	}
}
