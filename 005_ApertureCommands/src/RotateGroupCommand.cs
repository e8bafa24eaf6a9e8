using DralaVan;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Command that rotates the specified group.
    /// </summary>
    internal class RotateGroupCommand : GroupCommandBase
    {
        private readonly GroupObject group;
        private readonly double rotationAngle;
        private readonly Point3D rotationCenter = Point3D.NaN;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        /// <param name="group">The Group object</param>
        /// <param name="angle">The target angle of the group</param>
        public RotateGroupCommand(string descriptionText, GroupObject group, double angle)
            : base(descriptionText)
        {
            this.group = group;
            rotationAngle = angle;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="descriptionText">Description of the action</param>
        /// <param name="group">The Group object</param>
        /// <param name="rotationAngle">The angle of rotation</param>
        /// <param name="point">The center of the rotation</param>
        private RotateGroupCommand(string descriptionText, GroupObject group, double rotationAngle, Point3D point)
            : this(descriptionText, group, rotationAngle)
        {
            rotationCenter = point;
        }

        protected override Command DoCommand()
        {
            double opAngle = group.Angle;
            // Without an explicit centre the constructor angle is a target, so only the difference
            // to the current angle is applied, e.g. target 90, current 30 rotates by 60.
            double angle = rotationAngle - opAngle;

            Point3D point = rotationCenter;
            if (point.IsNaN())
            {
                RectangularShape rectShape = group.GetShapeOnGround().GetBounds();
                // Default pivot is the centre of the ground footprint, kept at the connector
                // height.
                point = new Point3D(rectShape.Center, group.GlobalConnector.Location.Z);
            }
            else
            {
                // With an explicit centre, as used by the undo command, the angle is a relative
                // rotation.
                angle = rotationAngle;
            }
            group.RotateBy(angle, point);

            if (group.Group != null) SetupGroupLocation(group);

            ChangeManager.Invalidate(group, ChangeAspect.View2D);

            // Undo rotates back by the same amount around the same point, so rotation and undo
            // stay exact inverses.
            return new RotateGroupCommand(this.Description, group, -angle, point);
        }
    }
}
