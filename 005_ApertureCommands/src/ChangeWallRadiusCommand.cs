/*
 * Puts back the face objects a wall had before its radius changed, together with its radius, and
 * fixes every reference to those faces. DoCommand disconnects the current face surfaces, sets the
 * radius and swaps the saved faces into wall.Faces at the same positions. After wall.Update it
 * walks each room on the wall's level and replaces the outgoing faces in WallFaces, Faces and
 * CurrentWallFace. It then gives each saved room element its saved connector and marks the walls
 * at both knots as changed.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для установки радиуса стены
    /// </summary>
    internal class ChangeWallRadiusCommand : UndoCommand
    {
        /// <summary>
        /// The back face the wall had before the change; DoCommand swaps it in for the current back
        /// face.
        /// </summary>
        private WallFace oldBackFace;
        private WallFace oldFrontFace;
        private Wall wall;
        private double radius;
        /// <summary>
        /// Room elements paired with the side-face connectors they had; each pair is reapplied
        /// after the faces are swapped.
        /// </summary>
        private List<Tuple<RoomElement, SideFaceConnector>> relatives;

        public ChangeWallRadiusCommand(Command parent, double value, Wall aWall, WallFace oldBackFace, WallFace oldFrontFace, List<Tuple<RoomElement, SideFaceConnector>> relatives)
          : base(parent)
        {
            this.radius = value;
            this.oldBackFace = oldBackFace;
            this.oldFrontFace = oldFrontFace;
            this.wall = aWall;
            this.relatives = relatives;
        }

        protected override Command DoCommand()
        {
            this.wall.BackFace.Surface.DisconnectAll(true);
            this.wall.FrontFace.Surface.DisconnectAll(true);
            this.wall.Radius = this.radius;
            // The outgoing faces are captured before wall.Faces changes, because the room lists
            // below are searched for these objects.
            WallFace backFace = this.wall.BackFace;
            WallFace frontFace = this.wall.FrontFace;
            // Each saved face goes in at the index of the face it replaces, so the order of
            // wall.Faces stays the same.
            int index = this.wall.Faces.IndexOf(backFace);
            this.wall.Faces.RemoveAt(index);
            this.wall.Faces.Insert(index, this.oldBackFace);
            index = this.wall.Faces.IndexOf(frontFace);
            this.wall.Faces.RemoveAt(index);
            this.wall.Faces.Insert(index, this.oldFrontFace);
            this.wall.Update();
            foreach (Room room in this.wall.Level.Rooms)
            {
                // Whether this room's current face is the outgoing one is read first, because
                // after the swap the room no longer holds that face.
                bool wasFrontCurrent = room.CurrentWallFace == frontFace;
                int faceIndex = room.WallFaces.IndexOf(frontFace);
                // The position in Faces is taken before any change, so the incoming face can later
                // be put exactly where the outgoing one was.
                int oldFaceIndex = room.Faces.IndexOf(frontFace);
                if (faceIndex >= 0)
                {
                    room.WallFaces.RemoveAt(faceIndex);
                    room.WallFaces.Insert(faceIndex, this.wall.FrontFace);
                    this.wall.FrontFace.SetRoom(room);
                }
                // faceIndex now finds the incoming face if Faces already holds it; that copy is
                // removed so the face appears only once.
                faceIndex = room.Faces.IndexOf(this.wall.FrontFace);
                if (oldFaceIndex >= 0)
                {
                    if (faceIndex >= 0)
                    {
                        room.Faces.RemoveAt(faceIndex);
                        // Example: with Faces = [A, F', B, F], where F' is incoming at 1 and F
                        // outgoing at 3, removing index 1 shifts F to 2. oldFaceIndex drops from 3
                        // to 2, and F' replaces F, which gives [A, B, F'].
                        if (faceIndex < oldFaceIndex)
                        {
                            oldFaceIndex--;
                        }
                    }
                    room.Faces.RemoveAt(oldFaceIndex);
                    room.Faces.Insert(oldFaceIndex, this.wall.FrontFace);
                }
                if (wasFrontCurrent)
                {
                    room.CurrentWallFace = this.wall.FrontFace;
                }
                bool wasBackCurrent = room.CurrentWallFace == backFace;
                faceIndex = room.WallFaces.IndexOf(backFace);
                oldFaceIndex = room.Faces.IndexOf(backFace);
                if (faceIndex >= 0)
                {
                    room.WallFaces.RemoveAt(faceIndex);
                    room.WallFaces.Insert(faceIndex, this.wall.BackFace);
                    // Unlike the front face, the back face gets a room only while it has none, so
                    // the first matching room keeps it.
                    if (this.wall.BackFace.Room == null)
                    {
                        this.wall.BackFace.SetRoom(room);
                    }
                }
                faceIndex = room.Faces.IndexOf(this.wall.BackFace);
                if (oldFaceIndex >= 0)
                {
                    if (faceIndex >= 0)
                    {
                        room.Faces.RemoveAt(faceIndex);
                        if (faceIndex < oldFaceIndex)
                        {
                            oldFaceIndex--;
                        }
                    }
                    room.Faces.RemoveAt(oldFaceIndex);
                    room.Faces.Insert(oldFaceIndex, this.wall.BackFace);
                }
                if (wasBackCurrent)
                {
                    room.CurrentWallFace = this.wall.BackFace;
                }
            }
            // Connectors are reassigned only after the faces are in place in the wall and the
            // rooms.
            foreach (Tuple<RoomElement, SideFaceConnector> tuple in this.relatives)
            {
                tuple.Item1.Connector = tuple.Item2;
            }
            // Every wall at both ends is marked as changed, not just this one, because the faces
            // at the joints follow this wall's shape.
            ChangeManager.Invalidate(this.wall.StartKnot.Walls, ChangeAspect.ManyToManyRelations);
            ChangeManager.Invalidate(this.wall.EndKnot.Walls, ChangeAspect.ManyToManyRelations);
            return base.DoCommand();
        }
    }
}
