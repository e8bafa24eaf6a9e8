/*
 * Creates a vertical free mural spanning the given faces and hangs it on the room's current
 * visible face, as an undoable command. The mural's shapes are built and normalized only on the
 * first run and kept in createdMural. Each run makes a new SideFaceConnector and recomputes the
 * global location and rotation from it.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
	public class CreateVerticalMuralCommand : MuralCommandBase2
	{
		private VerticalFreeMural createdMural;

		/// <summary>
		/// The combined area of these faces supplies both the mural's shapes and the bounds used to
		/// place it.
		/// </summary>
		private LightFaceCollection facesToFill;

		public CreateVerticalMuralCommand(string text, LightFaceCollection facesToFill) : base(text)
		{
			this.facesToFill = facesToFill;
		}

		protected override Command DoCommand()
		{
			ConstructionFace currentVisibleFace = this.EffectiveRoom.CurrentVisibleFace;
			Room room = this.EffectiveRoom;
			Mural currentMural = room.CurrentMural;
			VerticalFreeMural verticalFreeMural = this.createdMural;
			SideFaceConnector sideFaceConnector = new SideFaceConnector(currentVisibleFace);
			// The minimum corner of the faces' 2D bounds gives the mural's origin. Its X and Y go
			// to 3D X and Z with a depth of 0, so a corner of (0.5, 1.2) becomes the local point
			// (0.5, 0, 1.2) before the connector matrix maps it to global space.
			RectangularShape rectangularShape = (RectangularShape)this.facesToFill.GetArea().GetBounds();
			double minY = rectangularShape.MinY;
			double minX = rectangularShape.MinX;
			VerticalFreeMural verticalFreeMural2 = verticalFreeMural;
			if (verticalFreeMural2 == null)
			{
				List<Shape> shapes = FacesHelper.PrepareFacesShapes(this.facesToFill);
				FacesHelper.NormalizeShapes(shapes);
				verticalFreeMural2 = new VerticalFreeMural(shapes, false);
				this.createdMural = verticalFreeMural2;
			}
			verticalFreeMural2.Connector = sideFaceConnector;
			verticalFreeMural2.GlobalConnector.Location = verticalFreeMural2.LocalConnectorMatrix.Transform(new Point3D(minX, 0.0, minY));
			verticalFreeMural2.GlobalConnector.RotationZ = verticalFreeMural2.CalculateGlobalAngle(sideFaceConnector);
			MaterialsHelper.SetMuralDefaultSurfaceMaterial(verticalFreeMural2);
			room.Murals.Add(verticalFreeMural2);
			room.CurrentMural = verticalFreeMural2;
			Enumerator.RegisterNewInstance(verticalFreeMural2);
			ChangeManager.Invalidate(verticalFreeMural2, ChangeAspect.GeometryChange);
			// The returned command removes this mural and restores the mural that was current
			// before.
			return new MuralRemoveCommand(this, verticalFreeMural2, currentMural);
		}
	}
}
