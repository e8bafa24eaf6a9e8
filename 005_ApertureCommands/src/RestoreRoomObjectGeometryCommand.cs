/*
 * Replaces every mesh of one room object with the mesh data of another, then hands off normal
 * recalculation. Each Geometry3D of the current object is paired by index with the source's
 * geometry, and the coordinates, texture coordinates, normals and indexes are copied across.
 * Layers and material are then invalidated. A RecalculateNormalsCommand is returned that reuses
 * the normals radius of the command obtained from the base class.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// A command for changing a room object geometry
    /// </summary>
    public class RestoreRoomObjectGeometryCommand : UndoCommand
    {
        private readonly RoomObject currentRoomObject;
        private readonly RoomObject sourceRoomObject;

        /// <summary>
        /// Creates a command for geometry transformation.
        /// </summary>
        /// <param name="sourceRoomObject">The room object holding the geometry to restore.</param>
        /// <param name="currentRoomObject">The room object whose geometry is replaced.</param>
        public RestoreRoomObjectGeometryCommand(Command command, RoomObject sourceRoomObject, RoomObject currentRoomObject)
            : base(command)
        {
            // Only the current object is null-checked. The source is dereferenced in DoCommand.
            this.currentRoomObject = currentRoomObject ?? throw new System.ArgumentNullException("currentRoomObject");
            this.sourceRoomObject = sourceRoomObject;
        }

        protected override Command DoCommand()
        {
            System.Collections.Generic.List<Geometry3D> currentGeometries = this.currentRoomObject.Object3D.GetGeometries();
            System.Collections.Generic.List<Geometry3D> sourceGeometries = this.sourceRoomObject.Object3D.GetGeometries();
            // The index runs over the current object's geometries, so the source needs at least as
            // many. Each entry must be an IndexedFaceSet, or the cast throws InvalidCastException.
            for (int i = 0; i < currentGeometries.Count; i++)
            {
                this.CopyGeometry((IndexedFaceSet)currentGeometries[i], (IndexedFaceSet)sourceGeometries[i]);
            }

            ChangeManager.Invalidate(this.currentRoomObject, ChangeAspect.Layers);
            ChangeManager.Invalidate(this.currentRoomObject, ChangeAspect.Material);
            // The command supplied by the base class must be a RecalculateNormalsCommand, or this
            // cast throws.
            var normalsCommand = (RecalculateNormalsCommand)base.__n088a59980ed98694be5dd180();
            System.Nullable<double> normalsRadius = normalsCommand.normalsRadius;
            // A set radius is passed on. When it is null, the one-argument constructor is used.
            if (normalsRadius is double radius)
            {
                return new RecalculateNormalsCommand(this.currentRoomObject, radius);
            }
            else
            {
                return new RecalculateNormalsCommand(this.currentRoomObject);
            }
        }

        private void CopyGeometry(IndexedFaceSet target, IndexedFaceSet source)
        {
            // Indexes are set last, after the coordinate, texture and normal arrays they refer to.
            target.SetCoords(source.Coords);
            target.SetTexCoords(source.TexCoords);
            target.SetNormals(source.Normals);
            target.SetIndexes(source.Indexes);
        }
    }
}
