/*
 * Empties a room in one undoable step. Group objects, room objects, murals and finally the room's
 * regions are each removed, and every removal's undo is collected in an UndoCumulativeCommand. Two
 * flags shape the result. deleteImpacts decides whether Impact objects are removed. includeOutside
 * decides whether objects and murals whose ground shape lies outside the room outline are removed
 * as well. DoCommand applies this to EffectiveRoom, and BuildRoomCommand can be called directly
 * for any room.
 */
using System.Collections;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Impacts;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    public class RoomContentsCommand : PlacementCommand
    {
        /// <summary>
        /// When false, which the one-argument constructor uses, Impact room objects are left in
        /// place.
        /// </summary>
        private readonly bool deleteImpacts;
        /// <summary>
        /// When false, objects and murals whose ground shape does not intersect the room's area are
        /// kept.
        /// </summary>
        private readonly bool includeOutside;

        public RoomContentsCommand(string name)
            : this(name, false, true)
        {
        }

        public RoomContentsCommand(string name, bool deleteImpacts, bool includeOutside = true)
            : base(name)
        {
            this.deleteImpacts = deleteImpacts;
            this.includeOutside = includeOutside;
        }
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
                return Command.DoNothing;
            return this.BuildRoomCommand(EffectiveRoom);
        }

        public Command BuildRoomCommand(Room room)
        {
            if (room == null)
                return Command.DoNothing;

            // Every removal below is performed at once, and its undo is added here so the whole
            // operation reverts together.
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            // The room outline as an area, used only by the includeOutside filter.
            Area roomArea = new Area(room.GetGeneralPath());

            // The loops iterate over ArrayList copies because removals change the room's own
            // collections during iteration.
            foreach (GroupObject groupObject in new ArrayList(room.GroupObjects))
            {
                // Items whose Room is already null are skipped. This check repeats for room
                // objects and murals.
                if (groupObject.Room != null)
                {
                    command.Insert(new RemoveGroupCommand(groupObject).Perform());
                }
            }

            foreach (RoomObject roomObject in new ArrayList(room.RoomObjects))
            {
                if (roomObject.Room != null)
                {
                    if (!this.includeOutside)
                    {
                        Area shape = roomObject.GetShapeOnGround();
                        // An item with no ground shape is not filtered out, so it is removed.
                        if (shape != null && !roomArea.IntersectsArea(shape))
                        {
                            continue;
                        }
                    }

                    if (!(roomObject is Impact) || this.deleteImpacts)
                    {

                        if (roomObject.HasObjectLight())
                        {
                            var light = roomObject.GetRoomObjectLight();
                            // Room objects with an auto-created light are kept.
                            if (light != null && light.AutoCreated) 
                                continue;
                        }
                        command.Insert(this.CreateRemoveRoomObjectCommand(roomObject, false, -1, null, true, true));
                    }
                }
            }
            foreach (Mural mural in new ArrayList(room.Murals))
            {
                // Roof corner murals and pipe shaft murals are never removed.
                if (mural.Room != null && !(mural is RoofCornerMural) && !(mural is PipeShaftMural))
                {
                    if (!this.includeOutside)
                    {
                        Area shape = mural.GetShapeOnGround();
                        if (shape != null && !roomArea.IntersectsArea(shape))
                        {
                            continue;
                        }
                    }

                    command.Insert(this.CreateRemoveMuralCommand(mural, false));
                }
            }
            // Region deletion comes last, and its undo joins the cumulative command.
            command.Insert(new DeleteRegionsCommand(room).InvokeWithUndo(true));
            return command;
        }
    }
}
