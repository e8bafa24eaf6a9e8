/*
 * Base for tools that let the user draw an outline on a horizontal construction of the current
 * room. GetConnector picks the construction under the point, records it as TargetConstruction and
 * returns a copy of its connector aligned with it. OnAccept closes the drawn polygon and passes
 * its faces to the subclass's CreateApertures. Deactivation clears the target.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools.Create;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Geom2D;

namespace ApertureTools
{
    public abstract class DrawFreeHorizontalApertureTool : DrawConstructionTool
    {
		protected DrawFreeHorizontalApertureTool(Priteza.Framework.UI.Tools.PritezaToolManager manager) : base(manager) {}

		public override string InternalDescription
        {
            get { return "Draw Free Horizontal Aperture Tool"; }
        }

		protected Construction TargetConstruction { get; private set; }

		public override bool CanActivate
        {
            get
            {
                Room room = Get.CurRoom;
                return room != null && room.Murals.Count > 0;
            }
        }

        protected override void OnAccept()
        {
            base.OnAccept();
			// At least two segments and a target construction are needed; otherwise accepting
			// creates nothing.
			if (DrawingObject.Count < 2 || TargetConstruction == null)
				return;
            Point2D first = DrawingObject[0].StartPoint;
            Point2D last = DrawingObject[DrawingObject.Count - 1].EndPoint;
            // A closing edge is added only when the ends are more than one unit apart: a first
            // point of (0,0) and a last point of (0,0.5) give a squared distance of 0.25, so no
            // edge is added.
            if (first.DistanceSqr(last) > 1)
                DrawingObject.Faces.Add(new LightFace(last, first));
            CreateApertures(DrawingObject.Faces, TargetConstruction);
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
			TargetConstruction = null;
        }

		protected abstract void CreateApertures(LightFaceCollection faces, Construction construction);

        protected override AbstractConnector GetConnector(Point2D p)
        {
            MuralCollection column = Get.CurRoom.Murals;
			// Walks the murals from last to first, so where several murals overlap the point, the
			// last one in the collection wins.
			for (int i = column.Count - 1; i >= 0; i--)
			{
				Mural mural = column[i];
                if (mural is PipeShaftMural) continue;
				var naturalPlate = mural is NaturalPlate;
                // Pipe shafts and vertical murals are skipped, except natural plates.
                if (mural is VerticalMural && !naturalPlate) continue;
                // The point must lie inside the ground shape within 0.01, and the mural must be
                // IAperturable and have a bottom face.
                if (!mural.GetShapeOnGround().ApproximateContains(p, 0.01) || !(mural is IAperturable) ||
                    mural.BottomFace == null)
                    continue;
                TargetConstruction = column[i];
                AbstractConnector c = TargetConstruction.Connector.Copy();
                if (naturalPlate)
                {
					// For natural plates, the rotation is the global connector rotation minus the
					// angle computed for the copied connector.
					double localAngle = TargetConstruction.CalculateGlobalAngle(c);
					localAngle = TargetConstruction.GlobalConnector.RotationZ - localAngle;
                    c.RotationZ = localAngle;
					c.Location = TargetConstruction.Location;
                }
                else
                {
	                c.Location = TargetConstruction.Location;
	                c.RotationZ = TargetConstruction.Angle;
                }
                return c;
			}
            // Falls back to the room floor when no mural matches.
            if (Get.CurRoom.Floor.Area.ApproximateContains(p, 0.01))
            {
                TargetConstruction = Get.CurRoom.Floor;
                return Get.CurRoom.Floor.Connector.Copy();
            }
            return null;
        }
    }
}
