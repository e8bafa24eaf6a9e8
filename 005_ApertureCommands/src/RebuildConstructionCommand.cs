/*
 * Rebuilds a mural's faces from a LightConstruction of itself and writes them back. Surfaces are
 * disconnected first, and the old faces and a clone of the construction are kept for the returned
 * command. Old faces that are no longer among the mural's faces afterwards are invalidated for
 * trimming.
 */
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal sealed class RebuildConstructionCommand : MuralCommandBase2
    {
        private readonly Mural mural;

        public RebuildConstructionCommand(Mural mural)
            : base("!")
        {
            this.mural = mural;
            Considerable = false;
        }

        protected override Command DoCommand()
        {
            foreach (var face in mural.Faces)
            {
                face.Surface.DisconnectAll(true);
            }
            var oldFaces = mural.Faces.GetAsCollection();
            var construction = LightConstruction.From(mural);
            var oldConstruction = construction.Clone();
            // The location is saved and restored around the identity transform, so that call
            // leaves the construction where it was.
            var actualCenter = construction.Location;
            construction.ApplyTransformation(new AffineTransform(), true);
            construction.Location = actualCenter;
            // Original indices are matched against the old faces before the construction is
            // written back to the mural.
            FacesHelper.ApplyOriginalIndices(construction, oldFaces);
            construction.SetTo(mural, true);
            ChangeManager.Invalidate(mural, ChangeAspect.Geometry);
            foreach (var face2 in oldFaces)
            {
                if (!mural.Faces.Contains(face2))
                {
                    ChangeManager.Invalidate(face2, ChangeAspect.Trim);
                }
            }
            return new LightConstructionSetCommand(this, oldFaces, oldConstruction);
        }
    }
}
