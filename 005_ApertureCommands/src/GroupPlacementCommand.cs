/*
 * Moves and rotates a group of room elements onto a target transformable, can rebind the group and
 * its direct children to a new connector, and returns an undo command. DoCommand first detaches
 * every room object in the group hierarchy from the floor and records the old connector, location
 * and location type. It then rotates by the angle difference and translates so that the group's
 * connector, or a shower drain group's cut object connector, lands on the target point, and
 * reattaches the objects to the floor. The undo is a RestoreGroupPlacementCommand, combined with
 * the undo of a generated-parts rebuild when that rebuild does anything.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Команда размещения группы объектов по заданному положению
    /// </summary>
    public class GroupPlacementCommand : ElementCommandBase
    {
        /// <summary>
        /// Целевое положение группы
        /// </summary>
        private readonly AbstractTransformable _target;

        /// <summary>
        /// Коннектор, к которому подключается группа
        /// </summary>
        private readonly AbstractConnector _connector;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="description">Описание команды</param>
        /// <param name="group">Группа объектов</param>
        /// <param name="target">Целевое положение группы</param>
        /// <param name="connector">Коннектор, к которому подключается группа</param>
        public GroupPlacementCommand(string description, GroupObject group, AbstractTransformable target, AbstractConnector connector)
            : base(description, group)
        {
            _target = target;
            _connector = connector;
        }

        private GroupObject GroupElement
        {
            get { return (GroupObject) RoomElement; }
        }

        /// <summary>
        /// Выполняет команду
        /// </summary>
        /// <returns>Команда, выполняющая обратное действие</returns>
        protected override Command DoCommand()
        {
            GroupObject group = GroupElement;
            // Room objects are detached from the floor before anything is read or moved;
            // ConnectObjects reattaches them after the translation.
            DisconnectObjects(group);
            AbstractConnector oldConnector = group.Connector;
            // Snapshot of the group's transform before any change; oldState copies it so its user
            // location type can be handed to the undo command.
            XYTransformable oldTransformable = new XYTransformable(group, group.Shape);
            Point3D oldLocation = group.GlobalConnector.Location;
            Transformed2DObject oldState = new Transformed2DObject(new Area());
            oldState.Set(oldTransformable);
            ShowerDrainGroup drainGroup = group as ShowerDrainGroup;

            // When a connector is supplied, the group and each direct child are rebound. Each
            // child gets its own copy, aligned with that child's current location and angle.
            // Children of nested subgroups are not rebound here.
            if (_connector != null)
            {
                group.Connector = _connector;
                foreach (RoomElement child in group.Children)
                {
                    child.Connector = _connector.Copy();
                    child.Connector.Location = child.Location;
                    child.Connector.RotationZ = child.Angle;
                }
            }

            // Reapplies the location type captured before the connector was swapped.
            group.SetUserLocationType(oldTransformable.UserLocationType);
            // Default target point: the X and Y of the target shape's bounds, at the target's
            // mounting height.
            Rectangle2D bounds = _target.ShapeOnPlane.GetBounds();
            Point3D newLocation = new Point3D(bounds.X, bounds.Y, _target.MountingHeight);
            // A drain group uses the target's matrix origin instead, and keeps its old height
            // corrected by the change in connector origin Z. For example, old origin Z 10, new
            // origin Z 4 and old location Z 100 give a height of 94.
            if (drainGroup != null)
            {
                Point2D origin = _target.Matrix.Transform(Point2D.Zero);
                double heightShift = oldConnector.Origin.Z - group.Connector.Origin.Z;
                double height = oldLocation.Z - heightShift;
                newLocation = new Point3D(origin, height);
            }

            // The rotation is relative: a target angle of 90 and a current angle of 30 rotate by
            // 60, and the undo later rotates by -60.
            double currentAngle = drainGroup == null ? group.Angle : drainGroup.CutObject.Angle;
            double angle = _target.Angle - currentAngle;
            group.RotateBy(angle);
            // The connector location is read after RotateBy, so the shift is measured from where
            // the connector sits once the rotation is done.
            Point3D currentLocation = drainGroup == null
                ? group.GlobalConnector.Location
                : drainGroup.CutObject.GlobalConnector.Location;
            Vector3D shift = new Vector3D(currentLocation, newLocation);
            group.TranslateBy(shift);
            EffectiveRoom.SetParentFaceAsCurrent(group);
            ChangeManager.Invalidate(group, ChangeAspect.Location);

            // Only when a new connector was given, the old one was a top-face connector and the
            // group is a drain group. The cut object is then disconnected from the old face's
            // construction.
            if (_connector != null && oldConnector is TopFaceConnector && drainGroup != null)
            {
                ConstructionFace face = ((TopFaceConnector) oldConnector).Face;
                RoomObjectConnectionRegion.Disconnect(face.Construction, drainGroup.CutObject);
                ChangeManager.Invalidate(face, ChangeAspect.Name);
            }

            ConnectObjects(group);
            // Surface tiling is re-optimized only for drain groups, and only when the user setting
            // is on.
            if (Get.PritezaSettings.CurrentUserSettings.AutoOptimizeTiling && drainGroup != null)
            {
                foreach (Surface surface in drainGroup.GetSurfaces())
                    TileOptimizer.Instance.OptimizeSurface(surface);
            }

            // The undo gets the old location, the negated rotation, the old connector and the old
            // location type.
            RestoreGroupPlacementCommand undoCommand = new RestoreGroupPlacementCommand(this, group, oldLocation, -angle,
                oldConnector, oldState.UserLocationType);
            // The rebuild runs with undo. When it yields null or DoNothing, only the restore
            // command is returned; otherwise both undos are returned together.
            Command rebuildCommand = new RebuildGeneratedPartsCommand(GroupElement).InvokeWithUndo(true);
            if (rebuildCommand == null || rebuildCommand == DoNothing)
                return undoCommand;
            CumulativeCommand cumulativeCommand = new CumulativeCommand(Description);
            cumulativeCommand.Add(undoCommand);
            cumulativeCommand.Insert(rebuildCommand);
            return cumulativeCommand;
        }

        /// <summary>
        /// Отключает объекты группы от пола
        /// </summary>
        /// <param name="group">Группа объектов</param>
        private void DisconnectObjects(GroupObject group)
        {
            // Only elements that are RoomObjects are detached; murals and groups returned by
            // GetAllSubgroupsChildren are skipped.
            foreach (RoomElement element in group.GetAllSubgroupsChildren())
            {
                RoomObject roomObject = element as RoomObject;
                if (roomObject != null)
                    ApplyTransformableCommand.DisconnectFromFloor(roomObject);
            }
        }

        /// <summary>
        /// Подключает объекты группы к полу
        /// </summary>
        /// <param name="group">Группа объектов</param>
        private void ConnectObjects(GroupObject group)
        {
            // Counterpart of DisconnectObjects, applied to the same RoomObject elements after the
            // group has moved.
            foreach (RoomElement element in group.GetAllSubgroupsChildren())
            {
                RoomObject roomObject = element as RoomObject;
                if (roomObject != null)
                    ApplyTransformableCommand.ConnectToFloor(roomObject);
            }
        }
    }
}
