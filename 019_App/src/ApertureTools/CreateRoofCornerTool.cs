/*
 * Places a roof corner mural in a corner of the current room. Activation builds a temporary mural
 * of the static MuralType with a DefaultConnector. Each mouse move, when objects are drawn before
 * placing, attaches that mural to the corner connector nearest the cursor and raises it so its top
 * meets the room height. Draw previews the mural only once it has a real connector. Ending the
 * operation runs a create command with a fresh mural and the temporary mural's connector, and
 * deactivation detaches the temporary mural.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Matrix = System.Drawing.Drawing2D.Matrix;

namespace ApertureTools
{
    public class CreateRoofCornerTool : PlaceObjectTool
    {
        public CreateRoofCornerTool(PritezaToolManager manager)
            : base(manager, "PlaceRoofBevel.cur", false)
        {
        }

        public override string InternalDescription
        {
            get { return "Create Roof Corner Tool"; }
        }

        public override ToolModes Mode
        {
            get { return ToolModes.Create; }
        }

        protected override Line2DCollection GetObjectSnapLines()
        {
            return new Line2DCollection();
        }

        public override bool CanActivate
        {
            // The tool can be activated only while there is a current wall.
            get { return Get.CurWall != null; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // The as-cast yields null when MuralType builds some other mural; TempMural is then
            // left unset, and mouse move and Draw skip their work.
            RoofCornerMural mural = new global::ApertureCommands.MuralContext(MuralType).CreateMural() as RoofCornerMural;

            if (mural != null)
            {
                TempMural = mural;
                TempMural.Connector = new DefaultConnector();
            }
        }

        protected override object GetBackgroundObject(Point2D p)
        {
            Level level = Get.CurLevel;
            if (level == null) return null;
            // Returns the first wall of the current level whose ground shape contains the original
            // cursor position; the p argument is not used.
            return level.Walls.FirstOrDefault(wall => wall.GetShapeOnGround().Contains(ToolEventArgs.OriginalCursorPosition));
        }

        public override Rectangle2D GetDrawingBounds()
        {
            return null;
        }

        private RoofCornerMural TempMural { get; set; }

        protected override bool OnMouseMove()
        {
            bool result = base.OnMouseMove();
            if (!PritezaToolManager.DrawObjectBeforePlacing)
                return result;
			if (TempMural == null)
				return result;
            // The connector is cleared first, so if no corner is found it stays null and
            // OnEndOperation creates nothing.
            TempMural.Connector = null;
            Point2D p = ToolEventArgs.OriginalCursorPosition;
            AbstractConnector connector = global::ApertureCommands.PlacementCommand.FindCornerConnector(Get.CurRoom, p, true);
			if (connector != null)
            {
                WallFace face = (WallFace) ((CornerConnector) connector).Face;
                double roofAngle = face.Wall.Angle;
                // The height offset that puts the mural's top at the ceiling: a room height of
                // 250, a mural height of 30 and a connector at Z 0 give 220.
                double deltaZ = Get.CurRoom.Height - TempMural.Height - connector.Location.Z;

                // Special case for walls whose angle is within one degree of 180.
                if (Math.Abs(roofAngle - 180) < 1)
                {
	                Point2D p1 = face.GlobalStartPoint;
	                Line2D line = new Line2D(p1, face.GlobalEndPoint);
	                Point2D proj = line.GetProjection(p);
	                
	                // A negative dot product means the cursor projects behind the face's start
	                // point. The mural is then attached to the side of the next face in the room
	                // at that face's far end (X equal to its length).
	                if (face.GlobalDirection * new Vector2D(p1, proj) < 0)
                    {
	                    WallFace wallFace = face.NextInRoom;
						connector = new SideFaceConnector(wallFace);
                        TempMural.Connector = connector;
                        TempMural.Location = new Point3D(wallFace.Length, 0, deltaZ);
                        connector.UserOriginType = UserConnectorOriginTypes.CornerInnerUpFace;
                        TempMural.UpdateBaseShape();
                        return true;
                    }
                }
                // In every other case the corner connector itself is lifted by the offset and
                // copied into the mural's global properties.
                connector.Location += deltaZ * Vector3D.OrtZ;
                TempMural.SetGlobalProperties(connector);
                TempMural.Connector = connector;
                TempMural.UpdateBaseShape();
            }
            return true;
        }

        protected override void OnEndOperation()
        {
            // Without a connector nothing is created, and base.OnEndOperation is not called
            // either.
            if (TempMural.Connector == null)
                return;
            // A new mural is built from MuralType for the command; TempMural remains the tool's
            // preview object.
            Command command = new global::ApertureCommands.CreateMuralFromConnectorCommand(new global::ApertureCommands.MuralContext(MuralType).CreateMural(), TempMural.Connector);
            command.Invoke(true);
            base.OnEndOperation();
        }

        protected override Shape GetObjectShape()
        {
            return TempMural.GetShapeOnGround();
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            if (TempMural == null) return;
            TempMural.Connector = null;
            TempMural = null;
        }

        public override void Draw(Graphic2D g)
        {
            base.Draw(g);
            if (!PritezaToolManager.DrawObjectBeforePlacing) return;
            if (TempMural?.Connector == null)
                return;
            // The DefaultConnector set on activation means no corner has been found yet, so there
            // is nothing to preview.
            if (TempMural.Connector is DefaultConnector) return;
            Shape shape = TempMural.GetMatrix2D().CreateTransformedShape(TempMural.Shape);
            g.DrawShape(shape, fPen.Value, fBrush.Value);
            if (g is PritezaGraphic2D graphic)
                graphic.DrawDistances(TempMural, true);
        }

		/// <summary>
		/// Static, so all instances share it; it is read on activation and again when the mural is
		/// created.
		/// </summary>
		public static CreateMuralType MuralType { get; set; } = CreateMuralType.RoofCorner;
    }
}
