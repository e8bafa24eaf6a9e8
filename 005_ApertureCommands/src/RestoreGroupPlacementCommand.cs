/*
 * Puts a group back where it was saved. It optionally restores a saved connector, giving each
 * child its own copy, then sets the location type, applies the saved rotation and translates the
 * group so that its global connector lands on the saved point. A change notice is sent at the end.
 */
using Priteza.Framework.Command;
using Priteza.Framework;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using CommonClasses;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.GroupObjects;
using System.Windows;
using Priteza.Framework.ModuleCommunications;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.UI;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Geom3D;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza_SD = System.Drawing;

namespace ApertureCommands
{
    sealed internal class RestoreGroupPlacementCommand : UndoCommand
    {
        readonly Priteza.Datamodel.Architect.GroupObjects.GroupObject groupObject;
        readonly double angle;
        readonly Point3D location;
        readonly AbstractConnector connector;
        readonly RoomElement.UserLocationTypes locationType;

        public RestoreGroupPlacementCommand(Command parent, Priteza.Datamodel.Architect.GroupObjects.GroupObject group, Point3D point, double rotation, AbstractConnector savedConnector, RoomElement.UserLocationTypes userLocationType):base(parent)
        {
            groupObject=group;
            angle=rotation;
            location = point;
            connector=savedConnector;
            locationType=userLocationType;
        }

        /// <summary>
        ///   Виконати дію
        /// </summary>
        /// <returns>Команда, що виконалась</returns>
        protected override Command DoCommand()
        {
            // With no saved connector, the group's and children's connectors are left as they are.
            if (connector != null)
            {
                groupObject.Connector=connector;
                foreach (RoomElement re in groupObject.Children)
                {
                    // Each child gets its own copy of the connector, set from that child's current
                    // Location and Angle, so the children do not share one connector object.
                    re.Connector=connector.Copy();
                    re.Connector.Location=re.Location;
                    re.Connector.RotationZ=re.Angle;
                }
            }

            // The order matters: location type, then rotation, then translation, because the
            // translation is measured after the rotation.
            groupObject.SetUserLocationType(locationType);
            groupObject.RotateBy(angle);

            
            // The shift is the vector from the connector's location after rotation to the saved
            // point, so the connector ends on that point.
            Priteza.Geom3D.Point3D curLoc = groupObject.GlobalConnector.Location;
            var translate=new Priteza.Geom3D.Vector3D(curLoc, location);
            groupObject.TranslateBy(translate);

            ChangeManager.Invalidate(groupObject, ChangeAspect.GO_TT);


            return base.DoCommand();
        }
    }

}
