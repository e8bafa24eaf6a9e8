/*
 * Two commands that put an existing group object into the effective room. AddGroupObjectCommand
 * takes a group and a connector, binds the group and each direct member to the room through copies
 * of that connector, and adds missing lights for member room objects. InsertGroupCommand uses a
 * given connector or finds one on the visible face at a point, optionally places the group there,
 * and re-anchors every member returned by GetAllSubgroupsChildren. Both turn each member's stored
 * position, read as an offset in the group's frame, into room coordinates, restore the current
 * region after a LuxElement update, and return a RemoveGroupCommand for the group.
 */
using System;
using System.Linq;

namespace ApertureCommands
{
    /// <summary>
    /// Null arguments are rejected at construction, and DoCommand adds the group at most once.
    /// </summary>
    internal sealed class AddGroupObjectCommand : GroupCommandBase
    {
        public AddGroupObjectCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            if (connector == null)
            {
                throw new ArgumentNullException("connector");
            }
            this.Group = group;
            this.Connector = connector;
        }

        private Priteza.Datamodel.Architect.GroupObjects.GroupObject Group { get; set; }

        private Priteza.Datamodel.Architect.Connectors.AbstractConnector Connector { get; set; }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            if (this.EffectiveRoom == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            // A group already in the room is not re-added or re-anchored; it is only made the
            // current group.
            if (this.EffectiveRoom.GroupObjects.Contains(this.Group))
            {
                PlacementCommand.SetCurrentGroup(this.Group);
                return Priteza.Framework.Command.Command.DoNothing;
            }
            // Saved so it can be put back after the LuxElement update below.
            Priteza.Datamodel.Regions.Region curRegion = Priteza.Framework.Get.CurRegion;
            _ = this.EffectiveRoom.GroupObjects.Current;
            this.EffectiveRoom.GroupObjects.Add(this.Group);
            // The group gets its own copy of the connector and each member below gets a separate
            // copy, so no two elements share one connector object.
            this.Group.SetConnectorSilent(this.Connector.Copy());
            foreach (Priteza.Datamodel.Architect.RoomElement element in this.Group.Children.OfType<Priteza.Datamodel.Architect.RoomElement>())
            {
                // The member's global location is read before its connector is replaced and is
                // treated as an offset from the group origin.
                Priteza.Geom3D.Vector3D vector3D = new Priteza.Geom3D.Vector3D(element.GlobalConnector.Location);
                element.Connector = this.Connector.Copy();
                element.SetUserLocationType(this.Group.UserLocationType);
                element.Connector.UserOriginType = this.Group.Connector.UserOriginType;
                // The XY offset is turned by the group's RotationZ, converted from degrees to
                // radians, and added to the group location with Z kept; e.g. offset (10, 0, 5)
                // with the group at (100, 200, 0) turned 180 degrees gives (90, 200, 5), and the
                // member's own rotation grows by 180.
                Priteza.Geom2D.Vector2D vector2D = new Priteza.Geom2D.Vector2D(vector3D.X, vector3D.Y).Rotate(this.Group.GlobalConnector.RotationZ * 3.141592653589793 / 180.0);
                element.GlobalConnector.Location = this.Group.GlobalConnector.Location + new Priteza.Geom3D.Vector3D(vector2D, vector3D.Z);
                element.GlobalConnector.RotationZ += this.Group.GlobalConnector.RotationZ;
            }
            if (this.Group is Priteza.Datamodel.Architect.GroupObjects.LuxElement)
            {
                this.Group.Update();
                Priteza.Framework.Get.CurRegion = curRegion;
            }
            // Binding runs after all members are repositioned, first for the group and then for
            // each direct member.
            Priteza.Datamodel.Architect.Connectors.ConnectorUtil.BindConnectorToTheRoom(this.Group, this.Group.Connector, this.EffectiveRoom, null);
            foreach (Priteza.Datamodel.Architect.RoomElement roomElement in this.Group.Children.OfType<Priteza.Datamodel.Architect.RoomElement>())
            {
                Priteza.Datamodel.Architect.Connectors.ConnectorUtil.BindConnectorToTheRoom(roomElement, roomElement.Connector, this.EffectiveRoom, null);
            }
            PlacementCommand.SetCurrentGroup(this.Group);
            this.Group.SetupLocation(true);
            Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(this.Group);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(this.Group, Priteza.Framework.ModuleCommunications.ChangeAspect.LocationSize);
            // A light is created only for room objects that have an object light and no matching
            // light in the document yet, so a light is never added twice for the same object.
            foreach (Priteza.Datamodel.Architect.RoomObject ro in this.Group.RoomObjects)
            {
                if (ro.HasObjectLight() && Priteza.Datamodel.Architect.Lights.RoomObjectLight.GetRoomObjectLight(this.EffectiveRoom.Document.Lights, ro) == null)
                {
                    this.EffectiveRoom.Document.Lights.Add(ro.CreateRoomObjectLight());
                }
            }
            // Only a side-face connector whose face is one of this room's wall faces makes that
            // face current.
            Priteza.Datamodel.Architect.Connectors.SideFaceConnector sideFaceConnector = this.Group.Connector as Priteza.Datamodel.Architect.Connectors.SideFaceConnector;
            Priteza.Datamodel.Architect.ConstructionFace constructionFace = ((sideFaceConnector != null) ? sideFaceConnector.Face : null);
            if (constructionFace != null && this.EffectiveRoom.WallFaces.Contains(constructionFace))
            {
                this.EffectiveRoom.SetParentFaceAsCurrent(this.Group);
            }
            // The returned command removes the group again.
            return new RemoveGroupCommand(this.Group);
        }
    }
    /// <summary>
    /// Both constructors reset the group's ID when the command is built, before DoCommand runs.
    /// </summary>
    internal class InsertGroupCommand : GroupCommandBase
    {
        private readonly Priteza.Geom2D.Point2D point;
        private readonly bool connect;
        private readonly Priteza.Datamodel.Architect.Connectors.AbstractConnector connector;
        private readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject group;

        public InsertGroupCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Geom2D.Point2D point, bool connect) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
        {
            this.point = point;
            this.connect = connect;
            this.group = group;
            Priteza.Datamodel.Architect.Enumerator.ResetID(group);
        }

        public InsertGroupCommand(Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Priteza.Datamodel.Architect.Connectors.AbstractConnector connector, Priteza.Geom2D.Point2D point) : base(DralaVan.CommandsStrings.CREATE_GROUP_OBJECT)
        {
            this.point = point;
            // With an explicit connector the group is always placed with connect false.
            this.connect = false;
            this.group = group;
            this.connector = connector;
            Priteza.Datamodel.Architect.Enumerator.ResetID(group);
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            Priteza.Datamodel.Architect.Room room = this.EffectiveRoom;
            if (room == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            Priteza.Datamodel.Regions.Region curRegion = Priteza.Framework.Get.CurRegion;
            // An explicit connector wins; otherwise one is looked up on the current visible face
            // at the point.
            Priteza.Datamodel.Architect.Connectors.AbstractConnector abstractConnector = ((this.connector != null) ? this.connector : PlacementCommand.FindConnectorOnFace(Priteza.Framework.Get.CurrentVisibleFace, this.point, null));
            this.group.Connector = abstractConnector;
            // A NaN point skips placement, and the group keeps its existing global position.
            if (!Priteza.Geom2D.Point2D.IsNaN(this.point))
            {
                PlacementCommand.PlaceElementAt(this.group, this.point, this.connect, null);
            }
            // Same offset-and-rotate step as in AddGroupObjectCommand, but over
            // GetAllSubgroupsChildren; each member's local connector location is then recomputed
            // from its new global location through the inverse of its local connector matrix, and
            // its rotation is taken from Angle.
            foreach (Priteza.Datamodel.Architect.RoomElement element in this.group.GetAllSubgroupsChildren())
            {
                Priteza.Geom3D.Vector3D vector3D = new Priteza.Geom3D.Vector3D(element.GlobalConnector.Location);
                element.Connector = abstractConnector.Copy();
                element.SetUserLocationType(this.group.UserLocationType);
                element.Connector.UserOriginType = this.group.Connector.UserOriginType;
                Priteza.Geom2D.Vector2D vector2D = new Priteza.Geom2D.Vector2D(vector3D.X, vector3D.Y).Rotate(this.group.GlobalConnector.RotationZ * 3.141592653589793 / 180.0);
                element.GlobalConnector.Location = this.group.GlobalConnector.Location + new Priteza.Geom3D.Vector3D(vector2D, vector3D.Z);
                element.GlobalConnector.RotationZ += this.group.GlobalConnector.RotationZ;
                element.Connector.Location = element.LocalConnectorMatrix.Inverse.Transform(element.GlobalConnector.Location);
                element.Connector.RotationZ = element.Angle;
                Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject = element as Priteza.Datamodel.Architect.GroupObjects.GroupObject;
                if (groupObject != null)
                {
                    // Group members re-run their own location setup after their connector changes.
                    groupObject.SetupLocation(true);
                }
                element.InvalidateLocation();
            }
            room.GroupObjects.Add(this.group);
            this.ApplyGroupSettings(this.group);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(this.group, Priteza.Framework.ModuleCommunications.ChangeAspect.LocationSize);
            // When the group holds an aperture, the first one becomes the current aperture.
            Priteza.Datamodel.Architect.Apertures.Aperture aperture = CreateGroupCommand2.FindFirstAperture(this.group);
            if (aperture != null)
            {
                Priteza.Framework.Get.CurAperture = aperture;
            }
            Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(this.group);
            // Same LuxElement update and region restore as in AddGroupObjectCommand.
            if (this.group is Priteza.Datamodel.Architect.GroupObjects.LuxElement)
            {
                this.group.Update();
                Priteza.Framework.Get.CurRegion = curRegion;
            }
            return new RemoveGroupCommand(this.group);
        }
    }
}
