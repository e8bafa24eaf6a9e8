/*
 * Moves a room object's IDM equipment to a new location. When that IDM object is a worktop, it
 * also rebuilds the room object's connector from the worktop location. The undo entry is another
 * IdmLocationCommand holding the previous location, so undoing repeats the same steps with the old
 * point. The location aspect is invalidated last.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Sanitary.IDM.Helpers;
using Priteza.Geom3D;

namespace ApertureCommands
{
    public class IdmLocationCommand : PlacementCommand
    {
        private RoomObject roomObject;
        private Point3D location;

        public IdmLocationCommand(string description, RoomObject roomObject, Point3D point)
            : base(description)
        {
            this.roomObject = roomObject;
            this.location = point;
        }

        protected override Command DoCommand()
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);
            IDMEquipmentProxy idmEquipment = this.roomObject.SanitaryObject.GetIDMObjectData().IDMObject as IDMEquipmentProxy;
            // Must be built before the assignment below, because it captures the location being
            // replaced.
            command.Add(new IdmLocationCommand("Undo IDM Update Location", this.roomObject, idmEquipment.Location));

            idmEquipment.Location = this.location;

            AbstractConnector mainConnector = this.roomObject.Connector;
            // A grouped object takes the connector of the group's main room object, so the worktop
            // is aligned relative to the group.
            if (this.roomObject.Group != null)
                mainConnector = IDMUtils.GetMainRoomObjectOfGroup(this.roomObject.Group).Connector;
            IDMWorktopObject idmWorktop = this.roomObject.SanitaryObject.GetIDMObjectData().IDMObject as IDMWorktopObject;
            if (idmWorktop != null)
            {
                // A copy is aligned and then assigned, leaving the main connector itself
                // untouched.
                AbstractConnector connectorCopy = mainConnector.Copy();
                Point3D pl = new Point3D(0, -0, 0);
                pl += new Vector3D(idmWorktop.Location);
                DefaultConnector dc = new DefaultConnector() { Location = pl };
                AlignConnector(connectorCopy, dc, this.roomObject.GlobalConnector, this.roomObject.Connector.Location.Z);
                this.roomObject.Connector = connectorCopy;
            }

            ChangeManager.Invalidate(this.roomObject, ChangeAspect.Location);

            return command;
        }

        /// <summary>
        /// Maps element's location through connector's matrix to global coordinates and back to
        /// local, then puts elevation in as the local Z. The global X and Y go to globalConnector.
        /// Finally element's rotation is added and SanitaryPlacement aligns the two connectors'
        /// rotations.
        /// </summary>
        private static void AlignConnector(AbstractConnector connector, AbstractConnector element, AbstractConnector globalConnector, double elevation)
        {
            Point3D originGlobal = connector.Matrix.Transform(element.Location);
            Point3D originLocal = connector.Matrix.Inverse.Transform(originGlobal);
            connector.Location = new Point3D(originLocal.X, originLocal.Y, elevation);
            globalConnector.Location = new Point3D(originGlobal.X, originGlobal.Y, connector.Location.Z);
            connector.RotationZ += element.RotationZ;
            SanitaryPlacement.AlignConnectorRotation(connector, globalConnector);
        }
    }
}
