/*
 * Adds a prepared mural and everything it carries to the effective room, collecting the undo steps
 * in one UndoCumulativeCommand. The mural gets a copy of the connector and is bound to the room.
 * Its child room objects, nested murals and group objects are then added through their own
 * commands, and apertures missing from the current level are created. A mural already in the room
 * is only made current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    internal sealed class CreateMuralCommand : MuralCommandBase2
    {
        public CreateMuralCommand(Mural mural, AbstractConnector connector, bool select)
            : base(CommandsStrings.CREATE_MURAL)
        {
            if (mural == null)
            {
                throw new ArgumentNullException("mural");
            }
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }

            Mural = mural;
            Connector = connector;
            Select = select;
        }

        private Mural Mural { get; set; }

        private AbstractConnector Connector { get; set; }

        private bool Select { get; set; }

        protected override Command DoCommand()
        {
            if (Connector == null)
            {
                return Command.DoNothing;
            }
            if (EffectiveRoom == null)
            {
                return Command.DoNothing;
            }

            if (EffectiveRoom.Murals.Contains(Mural))
            {
                PlacementCommand.SetCurrentMural(Mural);
                return Command.DoNothing;
            }

            var current = EffectiveRoom.Murals.Current;
            EffectiveRoom.Murals.Add(Mural);
            // A copy is assigned so the mural and this command never share one connector object,
            // and a repeated run copies again from the unchanged original.
            Mural.Connector = Connector.Copy();
            ConnectorUtil.BindConnectorToTheRoom(Mural, Mural.Connector, EffectiveRoom, null);
            var result = new UndoCumulativeCommand(this);

            // Children are snapshotted into a new collection before the loop, and each is matched
            // as RoomObject first, then Mural, then GroupObject; any other element type is
            // skipped.
            foreach (var element in new RoomElementCollection(Mural.GetChildren().OfType<RoomElement>()))
            {
                var obj = element as RoomObject;
                if (obj != null)
                {
                    result.Insert(
                        new AddRoomObjectCommand(obj, obj.Connector.Copy(), false, null).Perform());
                }
                else
                {
                    var mural = element as Mural;
                    if (mural != null)
                    {
                        // Nested murals call DoCommand on a new instance directly, so their undo
                        // steps join this result; Select passes down, and the outer mural is made
                        // current after them.
                        result.Insert(new CreateMuralCommand(mural, mural.Connector.Copy(), Select).DoCommand());
                    }
                    else
                    {
                        var groupObject = element as GroupObject;
                        if (groupObject != null)
                        {
                            result.Insert(new AddGroupObjectCommand(groupObject, groupObject.Connector.Copy()).Perform());
                        }
                    }
                }
            }

            // The apertures are copied to a list so the loop walks a fixed set even if the
            // creation commands change Mural.Apertures; only those not yet on the current level
            // are created.
            foreach (var aperture in new List<Priteza.Datamodel.Architect.Apertures.Aperture>(Mural.Apertures))
            {
                if (!Get.CurLevel.Apertures.Contains(aperture))
                {
                    result.Insert(new CreateApertureCommand2(aperture, aperture.Owner, aperture.GetCreationPoint2D(), true).Execute());
                }
            }

            DataModelUpdator.UpdateAllConnectionsInCollection(Mural.AllSurfaces);
            if (Select)
            {
                PlacementCommand.SetCurrentMural(Mural);
            }

            Enumerator.RegisterNewInstance(Mural);
            ChangeManager.Invalidate(Mural, ChangeAspect.New);

            if (EffectiveRoom.Level.Walls.Selected.Count > 0)
            {
                result.Add(new DeselectCommand("").BuildCommand(EffectiveRoom.Level));
            }

            var sideFaceConnector = Mural.Connector as SideFaceConnector;
            var connectedFace = sideFaceConnector != null ? sideFaceConnector.Face : null;
            // The parent face is made current only when the mural hangs on a side face that is one
            // of this room's wall faces.
            if (connectedFace != null && EffectiveRoom.WallFaces.Contains(connectedFace))
            {
                EffectiveRoom.SetParentFaceAsCurrent(Mural);
            }

            result.Add(new MuralRemoveCommand(this, Mural, current));

            return result;
        }

    }
}
