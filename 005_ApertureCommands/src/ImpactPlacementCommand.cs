/*
 * Places one impact object at a clicked point in the current room, with its type taken from the
 * impact selector. DoCommand builds the impact once per command instance, attaches it to the
 * connector found at the point, offsets and mounts it, registers it and makes it the current room
 * object. The returned command deselects any selected walls and holds a RoomObjectRemoveCommand
 * given the impact and the previously current room object.
 */
namespace ApertureCommands
{
    public class ImpactPlacementCommand : NamedCommand
    {
        private Priteza.Geom2D.Point2D insertPoint;
        /// <summary>
        /// Built on first execution and reused on later ones, so every run of this command instance
        /// places the same impact object.
        /// </summary>
        private Priteza.Datamodel.Architect.Impacts.Impact cachedImpact;

        public ImpactPlacementCommand(string title, Priteza.Geom2D.Point2D point) : base(title)
        {
            this.insertPoint = point;
        }

        protected override Priteza.Framework.Command.Command DoCommand()
        {
            // With no selected impact type, whether null or empty, nothing is placed.
            if (Priteza.Framework.Get.ImpactSelector.CurrentType == null || Priteza.Framework.Get.ImpactSelector.CurrentType == "")
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            Priteza.Datamodel.Architect.Room room = this.EffectiveRoom;
            if (room == null)
            {
                return Priteza.Framework.Command.Command.DoNothing;
            }
            if (this.cachedImpact == null)
            {
                this.cachedImpact = Priteza.Framework.UI.Auxiliary.ImpactConstructor.Construct(Priteza.Framework.Get.ImpactSelector.CurrentType);
            }
            Priteza.Datamodel.Architect.Impacts.Impact impact = this.cachedImpact;
            // The connector found here sets the impact's rotation and, further down, chooses its
            // mounting rule.
            Priteza.Datamodel.Architect.Connectors.AbstractConnector abstractConnector = PlacementCommand.FindConnectorAt(this.insertPoint, 0.0);
            impact.Connector = abstractConnector;
            impact.GlobalConnector.Location = new Priteza.Geom3D.Point3D(this.insertPoint, 0.0);
            impact.GlobalConnector.RotationZ = impact.CalculateGlobalAngle(abstractConnector);
            room.RoomObjects.Add(impact);
            // The previous current object is kept so the returned remove command receives it along
            // with the impact.
            Priteza.Datamodel.Architect.RoomObject current = room.RoomObjects.Current;
            room.RoomObjects.Current = impact;
            Priteza.Geom3D.Point3D location = impact.Location;
            // Moves Location back by half the size on each axis; for example a location of (100,
            // 50) with width 20 and height 10 becomes (90, 45).
            impact.Location = new Priteza.Geom3D.Point3D(location.X - impact.Width / 2.0, location.Y - impact.Height / 2.0, 0.0);
            // On a top face the impact sits at height 0; otherwise it gets its default mounting
            // height and is pulled back by half its thickness, e.g. thickness 8 gives DistanceY
            // -4.
            if (abstractConnector is Priteza.Datamodel.Architect.Connectors.TopFaceConnector)
            {
                impact.MountingHeight = 0.0;
            }
            else
            {
                impact.MountingHeight = impact.GetDefaultMountingHeight();
                impact.DistanceY = -impact.Thickness / 2.0;
            }
            Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(impact);
            Priteza.Framework.ModuleCommunications.ChangeManager.Invalidate(impact, Priteza.Framework.ModuleCommunications.ChangeAspect.LocationSize);
            Priteza.Framework.Command.UndoCumulativeCommand undoCumulativeCommand = new Priteza.Framework.Command.UndoCumulativeCommand(this);
            // Wall deselection is added only when walls are selected, and is built as a command so
            // it becomes part of the returned cumulative command.
            if (this.EffectiveRoom.Level.Walls.Selected.Count > 0)
            {
                undoCumulativeCommand.Add(new DeselectCommand("").BuildCommand(this.EffectiveRoom.Level));
            }
            this.EffectiveRoom.SetParentFaceAsCurrent(impact);
            Priteza.Framework.Get.SaniSelector.LayoutManager.NeedFullUpdate = true;
            undoCumulativeCommand.Add(new RoomObjectRemoveCommand(this, impact, current));
            return undoCumulativeCommand;
        }
    }
}
