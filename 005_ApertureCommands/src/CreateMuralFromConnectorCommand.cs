/*
 * Adds a mural to the current room, attached to a connector, as an undoable command. When built
 * from a MuralContext and a local position, it finds the connector on the visible face at that
 * point and places the new mural there. When built from an existing mural and connector, it
 * attaches them without placement. The found connector and the created mural are cached in fields,
 * so re-running DoCommand reuses them.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class CreateMuralFromConnectorCommand : MuralCommandBase2
    {
        private readonly MuralContext muralContext;
        private readonly Point2D localPosition;
        private Mural createdMural;
        private AbstractConnector resolvedConnector;

        public CreateMuralFromConnectorCommand(MuralContext muralEditor, Point2D localPositionResult) : base(CommandsStrings.CREATE_MURAL)
        {
            muralContext = muralEditor;
            localPosition = localPositionResult;
        }

        public CreateMuralFromConnectorCommand(Mural mural, AbstractConnector connector) : base(CommandsStrings.CREATE_MURAL)
        {
            localPosition = Point2D.NaN;
            createdMural = mural;
            Connector = connector;
        }

        private AbstractConnector Connector { get; set; }

        protected override Command DoCommand()
        {
            // Once found, resolvedConnector takes priority, so a redo does not search the face
            // again.
            var abstractConnector = resolvedConnector ?? Connector;
            var room = EffectiveRoom;
            var currentMural = room.CurrentMural;
            if (abstractConnector == null)
            {
                // Without a stored connector, a visible face is needed for the search; with none,
                // the command does nothing.
                if (Get.CurrentVisibleFace == null)
                {
                    return Command.DoNothing;
                }
                abstractConnector = PlacementCommand.FindConnectorOnFace(Get.CurrentVisibleFace, localPosition, null);
                resolvedConnector = abstractConnector;
            }
            var mural = createdMural ?? muralContext.CreateMural();
            createdMural = mural;
            // Any selection of room objects, murals or groups is cleared by performing a selection
            // with an empty list.
            if (EffectiveRoom.RoomObjects.Selected.Count > 0 || EffectiveRoom.Murals.Selected.Count > 0 || EffectiveRoom.GroupObjects.Selected.Count > 0)
            {
                new SelectRoomElementsCommand(new List<RoomElement>()).Perform();
            }
            // NaN marks a mural with no connector yet. A mural that already has one keeps its
            // mounting height: it is read before the connector is replaced and placement runs, and
            // written back after both.
            var num = double.NaN;
            if (mural.Connector != null)
            {
                num = mural.MountingHeight;
            }
            mural.Connector = abstractConnector;
            MaterialsHelper.SetMuralDefaultSurfaceMaterial(mural);
            room.Murals.Add(mural);
            // Point2D.NaN, set by the mural-and-connector constructor, skips placement.
            if (!localPosition.IsNaN())
            {
                PlacementCommand.PlaceElementAt(mural, localPosition, true, null);
            }
            if (!double.IsNaN(num))
            {
                mural.MountingHeight = num;
            }
            room.CurrentMural = mural;
            Enumerator.RegisterNewInstance(mural);
            ChangeManager.Invalidate(mural, ChangeAspect.GeometryChange);
            return new MuralRemoveCommand(this, mural, currentMural);
        }
    }
}
