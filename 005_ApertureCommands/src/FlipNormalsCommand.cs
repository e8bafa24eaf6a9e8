/*
 * Reverses the face orientation of a room object's 3D geometry. DoCommand marks the object's 3D
 * data invalid and flips the faces of each geometry, which it casts to IndexedFaceSet. It then
 * reports a geometry change to ChangeManager.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands {
    public class FlipNormalsCommand : RoomCommandBase3 {
        private readonly RoomObject roomObject;

        public FlipNormalsCommand(RoomObject roomObject) : base(CommandsStrings.RECALCULATE_OBJECT_NORMALS) {
            if (roomObject == null) {
                throw new ArgumentNullException("roomObject");
            }

            this.roomObject = roomObject;
        }

        protected override Command DoCommand() {
            if (roomObject != null) {
                roomObject.InvalidateObject3D();
                foreach (var geometry3D in roomObject.Object3D.GetGeometries()) {
                    ((IndexedFaceSet)geometry3D).FlipFaces();
                }

                ChangeManager.Invalidate(roomObject, ChangeAspect.Geometry);
            }

            // The returned undo is another flip of the same object, because flipping twice
            // restores the original orientation.
            return new FlipNormalsCommand(roomObject);
        }
    }
}
