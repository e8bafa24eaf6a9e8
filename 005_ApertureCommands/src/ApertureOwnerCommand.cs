/*
 * Makes an aperture's owning wall or mural the current object on its level, and returns an undo
 * command that puts the earlier current-object state back. Before the change it records the
 * current state. For a wall owner this is the level's current wall and the current face of the
 * rooms behind and in front of the aperture. For a mural owner it is the room's current mural and
 * current face. Owners of any other type produce no change. At undo time, the restore command
 * looks up the rooms again through the aperture's faces.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    internal class ApertureOwnerCommand : ApertureCommand
    {
        private readonly Aperture _aperture;

        internal ApertureOwnerCommand(Aperture aperture)
            : base("!")
        {
            _aperture = aperture;
        }

        protected override Command DoCommand()
        {
            Wall currentWall = null;
            Room backRoom = null;
            Room frontRoom = null;
            Mural currentMural = null;
            ConstructionFace backFace = null;
            ConstructionFace frontFace = null;

            var aperture = _aperture;
            var level = aperture.Level;
            var frontWall = aperture.FrontAperturableFace;
            var backWall = aperture.BackAperturableFace;

            // The rooms come from the aperture's back and front faces; either face may be missing,
            // leaving that room's saved face null.
            if (aperture.Owner is Wall)
            {
                currentWall = level.CurrentWall;
                if (backWall != null)
                {
                    backRoom = backWall.Room;
                }
                if (frontWall != null)
                {
                    frontRoom = frontWall.Room;
                }
                if (backRoom != null)
                {
                    backFace = backRoom.CurrentFace;
                }
                if (frontRoom != null)
                {
                    frontFace = frontRoom.CurrentFace;
                }
            }
            else if (aperture.Owner is Mural)
            {
                // For a mural owner, only one room exists, so its current face is kept in
                // backFace, and frontFace stays null.
                var room = ((Mural)aperture.Owner).Room;
                currentMural = room.CurrentMural;
                backFace = room.CurrentFace;
            }
            else
            {
                return DoNothing;
            }

            // State is saved before this call, because the call replaces the current wall or
            // mural.
            level.SetParentObjectAsCurrent(aperture);
            return new OwnerRestoreCommand(this, aperture, level, aperture.Owner, currentWall, currentMural, backFace, frontFace);
        }

        /// <summary>
        /// Undo command that writes the saved current wall, mural and faces back, choosing which
        /// fields to use by the owner type captured at construction.
        /// </summary>
        private class OwnerRestoreCommand : UndoCommand
        {
            private readonly Aperture _aperture;
            private readonly Level _level;
            private readonly Wall _wall;
            private readonly Mural _mural;
            private readonly ConstructionFace _backFace;
            private readonly ConstructionFace _frontFace;
            private readonly IAperturable _owner;

            public OwnerRestoreCommand(Command command, Aperture aperture, Level level, IAperturable owner,
                Wall wall, Mural mural, ConstructionFace backFace, ConstructionFace frontFace)
                : base(command)
            {
                _aperture = aperture;
                _level = level;
                _owner = owner;
                _wall = wall;
                _mural = mural;
                _backFace = backFace;
                _frontFace = frontFace;
                Considerable = false;
            }

            protected override Command DoCommand()
            {
                var frontWall = _aperture.FrontAperturableFace;
                var backWall = _aperture.BackAperturableFace;

                if (_owner is Wall)
                {
                    Room roomBack = null;
                    if (backWall != null)
                    {
                        roomBack = backWall.Room;
                    }

                    Room roomFront = null;
                    if (frontWall != null)
                    {
                        roomFront = frontWall.Room;
                    }

                    if (roomBack != null)
                    {
                        // Restores the room's own previously current face, which need not be the
                        // aperture's face.
                        roomBack.CurrentFace = _backFace;
                    }
                    if (roomFront != null)
                    {
                        roomFront.CurrentFace = _frontFace;
                    }
                    _level.CurrentWall = _wall;
                }
                else if (_owner is Mural)
                {
                    // Uses the owner mural's room, the same room whose state was saved.
                    var room = ((Mural)_owner).Room;
                    room.CurrentMural = _mural;
                    room.CurrentFace = _backFace;
                }

                // The redo comes from the base undo command built around the original command.
                return base.GetRedoCommand();
            }
        }
    }
}
