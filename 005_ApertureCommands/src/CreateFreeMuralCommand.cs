/*
 * Builds a free-form mural from a collection of light faces, adds it to the effective room and
 * attaches it to the given connector. The constructor drops near-empty faces. DoCommand shifts the
 * faces so their bounding box starts at the origin, creates the mural on the first run and reuses
 * it on later runs, and positions it. The returned MuralRemoveCommand receives the mural that was
 * current before, so the current mural can be restored.
 */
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

namespace ApertureCommands
{
	public sealed class CreateFreeMuralCommand : MuralCommandBase2
	{
		/// <summary>
		/// Null until the first DoCommand. Later calls reuse this instance instead of building a
		/// new mural from the faces.
		/// </summary>
		private FreeMural freeMural;
		private LightFaceCollection shapeTransformer;
		private AbstractConnector connector;

		public CreateFreeMuralCommand(string description, LightFaceCollection transformer, AbstractConnector connector) : base(description)
		{
			this.shapeTransformer = transformer;
			RemoveEmptyFaces(this.shapeTransformer);
			this.connector = connector;
		}
		/// <summary>
		/// Removes faces whose squared length is below 1e-5. The i-- after RemoveAt makes the
		/// element that shifted into slot i get checked too; for example, removing index 2 of 5
		/// moves old index 3 to index 2.
		/// </summary>
		private static void RemoveEmptyFaces(LightFaceCollection transformer)
		{
			for (var i = 0; i < transformer.Count; i++)
			{
				if (transformer[i].LengthSqr < 1e-5)
				{
					transformer.RemoveAt(i);
					i--;
				}
			}
		}

		protected override Command DoCommand()
		{
			var temporaryShape = shapeTransformer.GetArea();
			var bounds = temporaryShape.GetBounds();
			// Moves the area's bounding-box corner to the origin, so bounds min (120, 40) gives
			// translation (-120, -40). The untranslated minimum stays in bounds and becomes the
			// mural's location, so the shape keeps its world position.
			var translation = new Vector2D(-bounds.MinX, -bounds.MinY);

			foreach (var face in shapeTransformer)
			{
				face.MoveFace(translation);
			}

			var currentMural = EffectiveRoom.CurrentMural;
			var mural = freeMural;

			if (null == mural)
			{
				mural = new FreeMural(FacesHelper.PrepareFacesShapes(shapeTransformer), false);
				freeMural = mural;
			}
			else
			{
				// On reuse, the location comes from the connector, and only the width and height
				// of the current bounds are kept.
				bounds = new Rectangle2D(this.connector.Location.X, this.connector.Location.Y, bounds.Width, bounds.Height);
			}

			mural.Connector = this.connector;
			mural.Location = new Priteza.Geom3D.Point3D(bounds.MinX, bounds.MinY, 0.0);
			mural.GlobalConnector.RotationZ = mural.CalculateGlobalAngle(this.connector);

			MaterialsHelper.SetMuralDefaultSurfaceMaterial(mural);

			EffectiveRoom.Murals.Add(mural);

			mural.Height = Get.PritezaSettings.CurrentUserSettings.FreeMuralHeight;

			EffectiveRoom.Murals.Current = mural;
			Enumerator.RegisterNewInstance(mural);
			ChangeManager.Invalidate(mural, ChangeAspect.Shape);

			EffectiveRoom.SetParentFaceAsCurrent(mural);
			// currentMural was read before Murals.Current was reassigned, so it holds the
			// previously current mural.
			return new MuralRemoveCommand(this, mural, currentMural);
		}
	}
}
