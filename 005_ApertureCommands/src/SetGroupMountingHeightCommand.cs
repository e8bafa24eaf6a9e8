/*
 * Changes a group's user mounting height and moves its whole contents by the resulting shift of
 * the group's connector. Child groups are moved through MoveChildren and then have their locations
 * recomputed; other children are moved directly. When the group contains a supports or
 * installation-wall fixture, its ceiling-filler room objects are invalidated with undo. The
 * returned command restores the height captured at construction and is wrapped with those
 * invalidations when there are any.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Represents a command that sets the ceiling distance of a group.
    /// </summary>
    internal class SetGroupMountingHeightCommand : GroupCommandBase
    {
        private readonly GroupObject group;
        private readonly double userDistance;
        /// <summary>
        /// Captured in the constructor, so the undo restores the height as it was when this command
        /// was created, not when it ran.
        /// </summary>
        private readonly double opUserDistance;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        /// <param name="group">The Group object</param>
        /// <param name="userDistance">The distance of the group to the ceiling</param>
        public SetGroupMountingHeightCommand(string descriptionText, GroupObject group, double userDistance)
            : base(descriptionText)
        {
            this.group = group;
            this.userDistance = userDistance;
            opUserDistance = group.UserMountingHeight;
        }

        /// <summary>
        /// Performs the command, that is the change in the Ceiling distance.
        /// </summary>
        /// <returns>The command that can be undone and redone.</returns>
        protected override Command DoCommand()
        {
            // The displacement is the connector's position after the height change minus its
            // position before, e.g. Z 2000 to 2100 gives (0, 0, 100).
            Point3D opLoc = group.GlobalConnector.Location;
            group.UserMountingHeight = userDistance;
            Vector3D displaceVector = group.GlobalConnector.Location - opLoc;

            // Only direct children are iterated; deeper levels are reached through MoveChildren on
            // child groups.
            foreach (RoomElement child in group.Children)
            {
                if (child is GroupObject childGroup)
                {
                    MoveChildren(childGroup, displaceVector);
                    childGroup.SetupLocation(true);
                }
                else child.GlobalConnector.Location += displaceVector;
            }

            // Sink relevant Mural Fillings while sinking parent hanging sanitary fixtures
            var sanitaryFixture = CabinetPlacementBase.FindSanitaryRoomObject(group, null);
            // Created only when a filler is actually found, so a plain group returns the inverse
            // command without a wrapper.
            UndoCumulativeCommand metricSinkCumulative = null;
            if (sanitaryFixture != null)
            {
                var idmObject = sanitaryFixture.SanitaryObject.GetIDMObjectData().IDMObject;
                // Only these three base types have their ceiling-filler children invalidated.
                if (idmObject.BaseType == IDMTypeKeys.InstallationWall
                    || idmObject.BaseType == IDMTypeKeys.Supports
                    || idmObject.BaseType == IDMTypeKeys.InInstallationWall)
                {
                    foreach (IDMObject obj in idmObject.Children)
                    {
                        if (obj is IDMCeilingFiller)
                        {
                            // A filler with no matching room object in the current room is
                            // skipped.
                            RoomObject nestedObj = CabinetPlacementBase.FindRoomObjectForIdm(this.EffectiveRoom, obj);
                            if (nestedObj != null)
                            {
                                if (metricSinkCumulative == null)
                                {
                                    metricSinkCumulative = new UndoCumulativeCommand(this);
                                }
                                metricSinkCumulative.Add(new CabinetPlacementBase.InvalidateObjectCommand(nestedObj).InvokeWithUndo(true));
                            }
                        }
                    }
                }
            }

            // The group and its parent are set up only after all children have moved, so their
            // locations reflect the new positions.
            group.SetupLocation(true);
            if (group.Group != null)
            {
                SetupGroupLocation(group);
            }

            ChangeManager.Invalidate(group, ChangeAspect.Position);
            var inner = new SetGroupMountingHeightCommand(this.Description, group, opUserDistance);
            if (metricSinkCumulative != null)
            {
                // The inverse height command is inserted into the cumulative command that already
                // holds the filler invalidations.
                metricSinkCumulative.Insert(inner);
                return metricSinkCumulative;
            }
            return inner;
        }
    }
}
