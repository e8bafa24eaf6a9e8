/*
 * Re-links an IDM cabinet's side connections to the cabinets beside it as one undoable command.
 * DoCommand first removes any link between the source and the Base cabinet that
 * GetConnectedCabinet reports on each side. It then scans the room objects at the source's global
 * mounting height and links each one whose opposite side box intersects the source's side box.
 * Every link or unlink is issued twice, once for each object's list, so the two objects' left and
 * right lists mirror each other. Sub-commands are run through InvokeWithUndo as they are built and
 * gathered in an UndoCumulativeCommand, and DoNothing is returned when none were needed.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    class ConnectSidesCommand : CabinetPlacementBase
    {
        /// <summary>
        /// The object whose sides are linked. A null value is allowed and makes DoCommand return
        /// DoNothing.
        /// </summary>
        private RoomObject sourceObject;

        public ConnectSidesCommand(RoomObject sourceObject) : base("Connect objects by sides")
        {
            this.sourceObject = sourceObject;
        }

        protected override Command  DoCommand()
        {
            // Only objects backed by IDMObjectData have side boxes and connection lists. A null
            // source or any other sanitary object type ends the command here.
            var idmObjectData = this.sourceObject?.SanitaryObject as IDMObjectData;
            if (idmObjectData == null)
            {
                return Command.DoNothing;
            }

            // Both side boxes are built with GlobalMatrix, so they share a coordinate space with
            // the other objects' boxes computed the same way below. If either box is null, nothing
            // is changed.
            BoundingBox rightSide = idmObjectData.IDMObject.GetBoundingBoxOfRightSide(sourceObject.GlobalMatrix);
            BoundingBox leftSide = idmObjectData.IDMObject.GetBoundingBoxOfLeftSide(sourceObject.GlobalMatrix);
            if (rightSide == null || leftSide == null) return Command.DoNothing;

            UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);


            var cabinetOnLeft = idmObjectData.IDMObject.GetConnectedCabinet(IDMTypeKeys.Base, true);
            // Unlinking needs both a cabinet from GetConnectedCabinet and a non-empty left list.
            // Both directions are removed so that neither object keeps a one-sided reference.
            // These commands run before the scan, so the Contains checks below test the lists as
            // the disconnects left them.
            if (cabinetOnLeft != null && idmObjectData.IDMObject.ConnectedToLeftSideObjects.Count > 0)
            {
                cumulativeCommand.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToLeftSideObjects, cabinetOnLeft).InvokeWithUndo(false));
                cumulativeCommand.Insert(new DisconnectObjectsCommand(cabinetOnLeft.ConnectedToRightSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
            }

            var cabinetOnRight = idmObjectData.IDMObject.GetConnectedCabinet(IDMTypeKeys.Base, false);
            if (cabinetOnRight != null && idmObjectData.IDMObject.ConnectedToRightSideObjects.Count > 0)
            {
                cumulativeCommand.Insert(new DisconnectObjectsCommand(idmObjectData.IDMObject.ConnectedToRightSideObjects, cabinetOnRight).InvokeWithUndo(false));
                cumulativeCommand.Insert(new DisconnectObjectsCommand(cabinetOnRight.ConnectedToLeftSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
            }

            // Candidates are only the objects that SanitaryPlacement reports at exactly the
            // source's global mounting height. The source itself comes back in this set, so it is
            // skipped.
            foreach (RoomObject roomObject in SanitaryPlacement.GetRoomObjectsAtHeight(sourceObject.GlobalMountingHeight))
            {
                if (sourceObject == roomObject)
                {
                    continue;
                }

                IDMObjectData otherObjectData = roomObject.SanitaryObject as IDMObjectData;
                var otherRightSide = otherObjectData.IDMObject.GetBoundingBoxOfRightSide(roomObject.GlobalMatrix);
                var otherLeftSide = otherObjectData.IDMObject.GetBoundingBoxOfLeftSide(roomObject.GlobalMatrix);
                if (otherRightSide == null || otherLeftSide == null) continue;

                // The source's right side is tested first. Because of the else, a neighbour whose
                // boxes touch both sides of the source is linked on the right only.
                if (rightSide.Intersects(otherLeftSide))
                {
                    // Each direction is checked separately, so a missing back-reference is added
                    // even when the forward one exists, and neither list ever gets a duplicate
                    // entry.
                    if (!idmObjectData.IDMObject.ConnectedToRightSideObjects.Contains(otherObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(idmObjectData.IDMObject.ConnectedToRightSideObjects, otherObjectData.IDMObject).InvokeWithUndo(false));
                    }

                    if (!otherObjectData.IDMObject.ConnectedToLeftSideObjects.Contains(idmObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(otherObjectData.IDMObject.ConnectedToLeftSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
                    }
                }
                else if (leftSide.Intersects(otherRightSide))
                {
                    if (!idmObjectData.IDMObject.ConnectedToLeftSideObjects.Contains(otherObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(idmObjectData.IDMObject.ConnectedToLeftSideObjects, otherObjectData.IDMObject).InvokeWithUndo(false));
                    }

                    if (!otherObjectData.IDMObject.ConnectedToRightSideObjects.Contains(idmObjectData.IDMObject))
                    {
                        cumulativeCommand.Insert(new ConnectObjectsCommand(otherObjectData.IDMObject.ConnectedToRightSideObjects, idmObjectData.IDMObject).InvokeWithUndo(false));
                    }
                }
            }

            // An empty cumulative command means the connections already matched the geometry. In
            // that case DoNothing is returned instead.
            return cumulativeCommand.Commands.Count > 0 ? cumulativeCommand : Command.DoNothing;
        }
    }
}
