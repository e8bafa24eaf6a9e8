/*
 * Sets a group's user Y distance, moves the group by the resulting shift of its connector, and
 * then rebuilds its generated parts with undo. When a rebuild happened, the group and its parent
 * locations are set up again and the rebuild and the Y restore are returned together in one
 * cumulative command. Otherwise only the command that restores the old Y distance is returned.
 */
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Sets the distance of a group along Y.
    /// </summary>
    internal class TranslateGroupYCommand : GroupCommandBase
    {
        private readonly GroupObject group;
        private readonly double opUserDistance;
        private readonly double userDistance;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        /// <param name="group">The Group object</param>
        /// <param name="userDistance">The new distance along Y</param>
        public TranslateGroupYCommand(string descriptionText, GroupObject group, double userDistance)
            : base(descriptionText)
        {
            this.group = group;
            // The old distance is captured at construction so that the inverse command can restore
            // it.
            opUserDistance = group.UserDistanceY;
            this.userDistance = userDistance;
        }

        protected override Command DoCommand()
        {
            Point3D opLoc = group.GlobalConnector.Location;
            group.UserDistanceY = userDistance;
            // Connector shift caused by the new Y distance, e.g. Y 100 to 250 gives (0, 150, 0),
            // applied to the whole group.
            Vector3D displaceVector = group.GlobalConnector.Location - opLoc;
            group.TranslateBy(displaceVector);
            if (group.Group != null)
            {
                SetupGroupLocation(group);
            }

            Command rebuildCommand = new RebuildGeneratedPartsCommand(group).InvokeWithUndo(true);
            ChangeManager.Invalidate(group, ChangeAspect.Position);
            var inner = new TranslateGroupYCommand(this.Description, group, opUserDistance);
            if (rebuildCommand != Command.DoNothing)
            {
                // The earlier location setup ran before the parts were regenerated, so it is
                // repeated once they have been rebuilt.
                group.SetupLocation(true);
                if (group.Group != null)
                {
                    SetupGroupLocation(group);
                }
                var cumulative = new UndoCumulativeCommand(this);
                cumulative.Add(rebuildCommand);
                cumulative.Add(inner);
                return cumulative;
            }
            return inner;
        }
    }
}
