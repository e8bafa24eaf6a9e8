/*
 * Holds the state for drawing a chain of lights: a chain line whose first point anchors the bounds
 * rectangle and the snapped cursor, and a room object built from a sanitary object that is drawn
 * as a preview at the cursor. Whether Shift is held switches the cursor between its raw position
 * and the position computed from the chain start. Pressing or releasing Shift re-runs the
 * mouse-move handling and invalidates the view, so the preview updates without moving the mouse.
 * Deactivating clears the chain line, the preview object and the start-from-current-light flag.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureTools
{
	public class CreateChainLightsTool : PlaceObjectTool
	{
		public CreateChainLightsTool(PritezaToolManager manager) : base(manager, null, true)
		{
			
		}

		public override string InternalDescription
		{
			get { return "Create Chain Lights Tool"; }
		}

		public override ToolModes Mode
		{
			get { return ToolModes.Create; }
		}

		private Priteza.Datamodel.Architect.Lights.LightTypes lightType = Priteza.Datamodel.Architect.Lights.LightTypes.SlidingChainType;
		public Priteza.Datamodel.Architect.Lights.LightTypes LightType
		{ 
			get { return lightType; }
			// Choosing a light type also turns off clipboard creation; that flag is static, so
			// this affects every instance of the tool.
			set
		{ 
			CreateFromClipboard = false;
			lightType = value;
		}
		}

		internal const double DefaultSize = 100.0;
	
		private System.Drawing.Image imageChainLight;
		private System.Drawing.Image imageChainObjectLight;
		private System.Drawing.Image imageChainDownLightLight;

		/// <summary>
		/// Stays null until CreateObjectLights finds a sanitary object; DrawPreview draws nothing
		/// while it is null.
		/// </summary>
		protected RoomObject CurrentRoomObject { get; private set; }        
        
		protected bool StartFromCurrentLight { get; set; }
		
		internal static bool CreateFromClipboard { get; set; }
		
		public override bool CanActivate
		{
			get { return Priteza.Framework.Get.Document != null; }
		}

		protected IChainLine ChainLine { get; set; }

		protected virtual bool AllowsDragStart
		{
			get { return true; }
		}

		protected virtual bool HasChainLine
		{
			get { return ChainLine != null; }
		}

		protected virtual bool IsFreeDrawing
		{
			// Free drawing is the state with Shift released.
			get { return !ToolEventArgs.Shift; }
		}

		/// <summary>
		/// Latches the Shift state so that key auto-repeat refreshes the tool only on the first
		/// press.
		/// </summary>
		private bool ShiftPressed { get; set; }

		public override bool CustomDragDropProcessing { get { return true; } }

		protected virtual Point2D GetCurrentLightLocation()
		{
			return Get.CurLight.Location2D;
		}
		
		protected virtual void SetChainLineFromData(LightContainerData data)
		{
			ChainLine = data.ChainLine;
		}

		/// <summary>
		/// With StartFromCurrentLight set, the current light must be a RoomObjectLight or the cast
		/// throws; otherwise the selector's current room object supplies the sanitary object.
		/// </summary>
		private void CreateObjectLights()
		{
			ISanitary SO = StartFromCurrentLight
				? ((Priteza.Datamodel.Architect.Lights.RoomObjectLight)Get.CurLight).RoomObject.SanitaryObject
				: Get.SaniSelector.CurrentRoomObject.SanitaryObject;

			if (SO != null)
			{
				// The DefaultConnector lets DrawPreview place the object by setting its global
				// location directly.
				CurrentRoomObject = new RoomObject(SO, true)
				{
					Connector = new DefaultConnector()
				};
			}
		}

		/// <summary>
		/// Returns null both when the clipboard is empty and when it holds something other than
		/// LightContainerData.
		/// </summary>
		protected LightContainerData GetClipboardLightContainer()
		{
			IClipboardData data = Priteza.Framework.Clipboard.Clipboard.GetData();
			if (data == null)
				return null;
			return data.Object as LightContainerData;
		}
		
		protected Rectangle2D GetChainBounds()
		{
			if (ChainLine == null)
				return null;

			// The rectangle spans from the chain start to the live cursor, giving the area the
			// rubber band covers.
			return new Rectangle2D(ChainLine.P1, ToolEventArgs.CursorPosition);
		}
		
		protected virtual Point2D GetSnappedCursorPosition()
		{
			if (!IsFreeDrawing)
			{
				return ToolEventArgs.CursorPosition;
			}
			// This branch reads ChainLine.P1, so ChainLine must already be set whenever Shift is
			// released.
			return ConstructOrthogonale(ChainLine.P1, ToolEventArgs.CursorPosition);
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			ChainLine = null;
			CurrentRoomObject = null;
			StartFromCurrentLight = false;
		}

		protected override bool OnKeyDown(KeyEventArgs e)
		{
			if (!ShiftPressed && e.Shift)
			{
				UpdateCurrentTool();
				ShiftPressed = true;
			}
			return base.OnKeyDown(e);
		}
		
		protected override bool OnKeyUp(KeyEventArgs e)
		{
			// Any key release while the latch is set refreshes the tool and clears the latch, even
			// if the released key is not Shift.
			if (ShiftPressed)
			{
				UpdateCurrentTool();
				ShiftPressed = false;
			}
			return base.OnKeyUp(e);
		}

		private void UpdateCurrentTool()
		{
			OnMouseMove();
			View.Invalidate();
		}

		protected override Line2DCollection GetObjectSnapLines()
		{
			// Returns an empty collection, so placing never snaps to object lines.
			return new Line2DCollection();
		}

		/// <summary>
		/// Labels the distance at the segment midpoint along the normalized direction; for (0,0) to
		/// (200,0) the midpoint is (100,0). The horisontal flag picks which of the two text slots
		/// gets the converted distance, and its negation is passed as the final argument.
		/// </summary>
		internal static void DrawDimension(Graphic2D g, System.Drawing.Brush brush, Point2D firstPoint, Point2D secondPoint, bool horisontal)
		{
			Point2D middle = (Point2D.GetMiddlePoint(firstPoint, secondPoint));
			string text = PritezaGraphic2D.Convert(firstPoint.Distance(secondPoint));
			Vector2D dir = new Vector2D(firstPoint, secondPoint);
			dir.Normalize();
			PritezaGraphic2D.DrawDimensionLabel(g, 10, Get.SkinManager.Skin.DefaultFontFamily.Name, brush, dir,
				middle, horisontal? text : String.Empty, horisontal ? String.Empty : text, false, 0, !horisontal);
		}
		#region Draw

		protected virtual void DrawPreview(Graphic2D g, Point2D p)
		{
			if (CurrentRoomObject == null) return;
			// Centres the footprint on p and puts the object's top at the level height: width 60,
			// thickness 40 and p (100,100) give the corner (70,80).
			CurrentRoomObject.GlobalConnector.Location = new Point3D(p.X - CurrentRoomObject.Width / 2, p.Y - CurrentRoomObject.Thickness / 2, Get.CurLevel.Height - CurrentRoomObject.Height);
			Shape shape = CurrentRoomObject.GetMatrix2D().CreateTransformedShape(CurrentRoomObject.Segments);
			// At Ugly quality the shape is drawn with smoothing; every other quality uses the
			// plain draw call.
			if (g.Quality == GraphicQuality.Ugly)
			{
				g.DrawShapeSmooth(shape, fPen.Value, null);
			}
			else
			{
				g.DrawShape(shape, fPen.Value, null);
}
		}

		#endregion
	}
}
