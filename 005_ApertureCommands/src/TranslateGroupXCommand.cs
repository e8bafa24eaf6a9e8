/*
 * Sets a group's user X distance, moves the whole group by the resulting shift of its connector,
 * and rebuilds its generated parts with undo. When a rebuild happens, the backsplash room object
 * found in the group, if any, has its region recreated, and the rebuild and the X restore are
 * returned together in one cumulative command. Otherwise only the command that restores the old X
 * distance is returned.
 */
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Sets the distance of a group along X.
    /// </summary>
    internal class TranslateGroupXCommand : GroupCommandBase
    {
        private readonly GroupObject group;
        private readonly double opUserDistance;
        private readonly double userDistance;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        /// <param name="group">The Group object</param>
        /// <param name="userDistance">The new distance along X</param>
        public TranslateGroupXCommand(string descriptionText, GroupObject group, double userDistance)
            : base(descriptionText)
        {
            this.group = group;
            // The old distance is captured at construction so that the inverse command can restore
            // it.
            opUserDistance = group.UserDistanceX;
            this.userDistance = userDistance;
        }

        protected override Command DoCommand()
        {
            Point3D opLoc = group.GlobalConnector.Location;
            group.UserDistanceX = userDistance;
            // Setting UserDistanceX moves the connector; the difference, e.g. X 500 to 800 giving
            // (300, 0, 0), is then applied to the whole group.
            Vector3D displaceVector = group.GlobalConnector.Location - opLoc;
            group.TranslateBy(displaceVector);

            // A result of DoNothing means there was nothing to rebuild, and it selects the simple
            // return path below.
            Command rebuildCommand = new RebuildGeneratedPartsCommand(group).InvokeWithUndo(true);
            if (group.Group != null)
            {
                SetupGroupLocation(group.Group);
            }

            ChangeManager.Invalidate(group, ChangeAspect.Position);
            var inner = new TranslateGroupXCommand(this.Description, group, opUserDistance);
            if (rebuildCommand != Command.DoNothing)
            {
                var cumulative = new UndoCumulativeCommand(this);
                RoomObject backsplashObject = BacksplashCommand.FindBacksplashRoomObject(group);
                if (backsplashObject != null)
                {
                    // The backsplash region is recreated with BlankInvoke, so it is not added to
                    // the returned cumulative command.
                    new BacksplashCommand(CommandsStrings.CREATE_REGION, backsplashObject).BlankInvoke();
                }
                cumulative.Add(rebuildCommand);
                cumulative.Add(inner);
                return cumulative;
            }
            return inner;
        }
    }
}
