/*
 * Turns a drawn outline construction into a FreeOutlinedMural placed at a connector in the
 * effective room. On the first run the outline is shifted so its bounding box starts at the
 * origin, and its curves are approximated with arcs. The built mural and the shift are then cached
 * in fields, so a later run reuses both instead of rebuilding. Each run positions the mural from
 * the connector, adds it to the room as the current mural and returns a command that removes it
 * again.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Framework.Materials;
using Priteza.Datamodel.Architect;

namespace ApertureCommands
{
    public sealed class DrawOutlinedMuralCommand : MuralCommandBase2
    {
        private readonly OutlineConstruction construction;

        private readonly AbstractConnector connector;

        /// <summary>
        /// Null until the first run; afterwards it caches the built mural so a repeat run re-adds
        /// the same instance instead of building a new one.
        /// </summary>
        private FreeOutlinedMural mural;

        private Vector2D offset;

        public DrawOutlinedMuralCommand(OutlineConstruction construction, AbstractConnector connector)
            : base(CommandsStrings.DRAW_OUTLINED_FREE_MURAL)
        {
            if (construction == null)
            {
                throw new ArgumentNullException("construction");
            }
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            this.construction = construction;
            this.connector = connector;
        }

        protected override Command DoCommand()
        {
            var oldMural = EffectiveRoom.CurrentMural;

            var mural = this.mural;
            var outlinedConstruction = construction.CreateOutlineConstruction();
            outlinedConstruction.Invalidate();
            var dx = mural == null ? new Vector2D() : offset;

            if (mural == null)
            {
                var shapeBounds = construction.FacesShape.GetBounds();
                // The shift moves the bounding box's minimum corner to the origin: with MinX 150
                // and MinY -40, dx is (-150, 40).
                dx = new Vector2D(-shapeBounds.MinX, -shapeBounds.MinY);

                var outline = ShapeTools.GetSeparatedShapes(construction.FacesShape);
                var tr = AffineTransform.GetTranslateInstance(dx);
                foreach (ShapePart item in outline)
                {
                    item.ApplyTransformation(tr);
                }

                outline = ShapeTools.ApproximateCubicCurvesWithArcs(outline);
                // The same shift goes to the source faces and to the copy's faces by index, so
                // both lists must hold the same count and each source face shape must be a
                // ShapePart.
                for (int i = 0; i < construction.Faces.Count; i++)
                {
                    (construction.Faces[i].Shape as ShapePart).ApplyTransformation(tr);
                    outlinedConstruction.Faces[i].ApplyTransformation(tr);
                }

                mural = new FreeOutlinedMural(outlinedConstruction, outline);
                mural.Height = Get.PritezaSettings.CurrentUserSettings.DividerHeight;

                outlinedConstruction.JoinCornersWithArea = false;
                construction.JoinCornersWithArea = false;
                this.mural = mural;
                offset = dx;
            }

            // The offset is subtracted from the connector location so the moved outline still
            // appears where it was drawn; on redo the offset of the first run is reused.
            var outerLocation = connector.Location - new Vector3D(dx, 0);

            mural.Connector = connector;
            mural.GlobalConnector.RotationZ = mural.CalculateGlobalAngle(connector);
            // Rotation comes from the connector, and the offset-corrected location is mapped
            // through the connector's matrix.
            mural.GlobalConnector.Location = connector.Matrix.Transform(outerLocation);
            MaterialsHelper.SetMuralDefaultSurfaceMaterial(mural);

            EffectiveRoom.Murals.Add(mural);
            EffectiveRoom.Murals.Current = mural;
            Enumerator.RegisterNewInstance(mural);
            ChangeManager.Invalidate(mural, ChangeAspect.New);

            EffectiveRoom.SetParentFaceAsCurrent(mural);

            return new MuralRemoveCommand(this, mural, oldMural);
        }
    }
}
