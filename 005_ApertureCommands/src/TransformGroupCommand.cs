/*
 * Moves and rotates a group to match a new connector as an undoable command. When no angle or
 * position is given, DoCommand works them out from the old and new connectors. Children attached
 * through the same parent connector as the group get copies of the new connector. The undo is
 * another TransformGroupCommand that turns the group back by the negated angle to its former
 * location. Shower drain groups also have their tile murals rebuilt.
 */
using System;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;

namespace ApertureCommands
{
    class TransformGroupCommand : PlacementCommand
    {
        /// <summary>
        /// NaN in _angle or _rootPosition means "compute in DoCommand". The computed values are
        /// stored, so a repeated run reuses them.
        /// </summary>
        private readonly bool _needRevertRootPosition = false;
        private double _angle = double.NaN;
        private Point3D _rootPosition = Point3D.NaN;

        /// <summary>
        /// Creates a new instance of the command.
        /// </summary>
        /// <param name="group">The group to be transformed.</param>
        /// <param name="newConnector">Connector of new object.</param>
        /// <param name="angle">The angle to rotate group by(if not defined it will be calculated)</param>
        /// <param name="position">The position to move group to(if not defined it will be calculated)</param>
        /// <param name="needRevertRootPosition">Need to revert position of the root</param>
        public TransformGroupCommand(GroupObject group, AbstractConnector newConnector, double angle, Point3D position, bool needRevertRootPosition = false)
            : this(group, newConnector)
        {
            _angle = angle;
            _rootPosition = position;
            _needRevertRootPosition = needRevertRootPosition;
        }

        public TransformGroupCommand(GroupObject group, AbstractConnector newConnector)
            : base(CommandsStrings.TRANSFORM_ROOM_OBJECT)
        {
            if (group == null)
            {
                throw new ArgumentNullException("groupObject");
            }
            if (newConnector == null)
            {
                throw new ArgumentNullException("newConnector");
            }
            GroupObject = group;
            Connector = newConnector;
        }

        private GroupObject GroupObject { get; set; }
        private AbstractConnector Connector { get; set; }

        /// <summary>
        /// Performs the command.
        /// </summary>
        protected override Command DoCommand()
        {
            //save connector for undoing
            var prevConnector = GroupObject.Connector.Copy();
            var prevLocation = GroupObject.GlobalConnector.Location;

            var translationVector = Vector3D.NaN;
            if (_rootPosition.IsNaN())
            {
                Connector.SupportLocation = true;
                Connector.SupportRotation = true;

                _rootPosition = Connector.Matrix.Transform(Point3D.Zero);

                // For shower drain groups, Z follows the change in connector origin height,
                // measured from the old location. For example, an origin Z going from 2 to 0.5
                // gives a shift of 1.5, so a previous location Z of 10 becomes 8.5.
                if (GroupObject is ShowerDrainGroup)
                {
                    var shift = prevConnector.Origin.Z - Connector.Origin.Z;
                    _rootPosition = new Point3D(_rootPosition.ToPointXY(), prevLocation.Z - shift);
                }

                translationVector = _rootPosition - prevLocation;
            }

            if (double.IsNaN(_angle))
            {
                var prevAngle = GroupObject.CalculateGlobalAngle(prevConnector);
                var newAngle = GroupObject.CalculateGlobalAngle(Connector);
                // The rotation is the difference of global angles, for example 75 − 30 = 45.
                _angle = newAngle - prevAngle;
            }

            //set new connector
            GroupObject.Connector = Connector;

            //set connector to all children
            foreach (RoomElement child in GroupObject.Children)
            {
                // Only children sharing the group's previous connector parent follow the new
                // connector; others keep their own.
                if (child.Connector.Parent == prevConnector.Parent)
                {
                    child.Connector = Connector.Copy();
                }
            }

            // Rotation happens before translation, because the revert path measures the offset
            // from the location left after rotating.
            GroupObject.RotateBy(_angle);
            if (Vector3D.IsNaN(translationVector))
            {
                if (_needRevertRootPosition)
                {
                    // When undoing, the group is moved from wherever rotation left its root back
                    // to the stored position.
                    translationVector = _rootPosition - GroupObject.GlobalConnector.Location;
                }
                else
                {
                    translationVector = _rootPosition - prevLocation;
                }
            }

            GroupObject.TranslateBy(translationVector);

            ChangeManager.Invalidate(GroupObject, ChangeAspect.Similarity);

            if (GroupObject is ShowerDrainGroup shower)
            {
                ShowerDrainGroupCommand.CreateTileMuralCommand(shower);
            }

            GroupObject.Visible = true;

            // The undo turns by the negated angle to the saved location, with the revert flag set.
            var backRotateCommand = new TransformGroupCommand(GroupObject, prevConnector, -_angle, prevLocation, true);

            var undoCommand = new RebuildGeneratedPartsCommand(GroupObject).InvokeWithUndo(true);
            // If the rebuild of generated parts returns nothing to undo, the back-rotation is
            // returned on its own. Otherwise it is wrapped in a cumulative command that carries
            // this command's description.
            if(undoCommand == null || undoCommand == DoNothing)
                return backRotateCommand;
            var result = new CumulativeCommand(this.Description);
            result.Add(backRotateCommand);
            return result;
        }
    }
}
