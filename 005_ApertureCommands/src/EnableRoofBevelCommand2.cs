/*
 * Switches a wall's roof bevel on, sets its angle and mounting height, and marks the bevel's 3D
 * data as changed.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Undo команда для включения ската крыши на стене с установкой угла и высоты монтажа
    /// </summary>
    internal class EnableRoofBevelCommand2 : UndoCommand
    {
        private Wall wall;
        private double angle;
        private double mountingHeight;

        public EnableRoofBevelCommand2(Command parent, Wall wall, double angle, double mountingHeight)
          : base(parent)
        {
            this.wall = wall;
            this.angle = angle;
            this.mountingHeight = mountingHeight;
        }

        protected override Command DoCommand()
        {
            // If the bevel has no room face yet, pending updates are performed first, before any
            // bevel property is set.
            if (this.wall.RoofBevel.RoomFace == null)
            {
                ChangeManager.PerformUpdate();
            }
            this.wall.RoofBevel.IsAvailable = true;
            this.wall.RoofBevel.Angle = this.angle;
            this.wall.RoofBevel.MountingHeight = this.mountingHeight;
            // The bevel is marked as changed once, after all three properties are set.
            RoofBevelCommandBase.InvalidateRoofBevel(this.wall.RoofBevel, ChangeAspect.Render3DData);
            return base.DoCommand();
        }
    }
}
