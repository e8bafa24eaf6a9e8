/*
 * Removes the drain object grouped with a sanitary fixture. DoCommand returns DoNothing when the
 * fixture has no group or no drain object is found. When the group has exactly two children, it is
 * ungrouped to its parent before the drain is removed. Both steps go into one
 * UndoCumulativeCommand. HasDrainObject exposes the same search to callers.
 */
using System;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Command;

namespace ApertureCommands {
    internal class ReleaseWaterCommand : RoomCommandBase3 {
        private readonly RoomObject roomObject;

        public ReleaseWaterCommand(RoomObject roomObject) : base(CommandsStrings.RELEASE_WATER) {
            this.roomObject = roomObject ?? throw new ArgumentNullException("roomObject");
        }

        protected override Command DoCommand() {
            var directCommand = new UndoCumulativeCommand(this);
            if (roomObject.Group == null) {
                return Command.DoNothing;
            }

            var objectPerTerra = FindDrainObject(roomObject);
            if (objectPerTerra == null) {
                return Command.DoNothing;
            }

            // The ungroup is inserted before the removal, so the removal happens after the group
            // has been ungrouped.
            if (roomObject.Group.Children.Count == 2) {
                directCommand.Insert(new UngroupToParentCommand(roomObject.Group).InvokeWithUndo(true));
            }

            directCommand.Insert(new RemoveRoomObjectCommand(objectPerTerra).InvokeWithUndo(true));
            return directCommand;
        }

        /// <summary>
        /// The drain is the first group member that has no sanitary object and a height within
        /// 1E-06 of zero. The center of its ground-shape bounds must also lie inside the fixture's
        /// ground shape. The search returns null when the fixture is null or not in a group.
        /// </summary>
        private static RoomObject FindDrainObject(RoomObject fixture) {
            if (fixture?.Group == null) {
                return null;
            }

            for (var i = 0; i < fixture.Group.RoomObjects.Count; i++) {
                var roomObject = fixture.Group.RoomObjects[i];
                if (roomObject.SanitaryObject == null && Math.Abs(roomObject.Height - 0.0) < 1E-06 &&
                    fixture.GetShapeOnGround().Contains(roomObject.GetShapeOnGround().GetBounds().Center)) {
                    return roomObject;
                }
            }

            return null;
        }

        internal static bool HasDrainObject(RoomObject fixture) {
            return FindDrainObject(fixture) != null;
        }
    }
}
