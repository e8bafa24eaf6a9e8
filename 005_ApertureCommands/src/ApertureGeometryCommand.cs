/*
 * Repositions and resizes an aperture and returns a command that restores the earlier state. It
 * runs in one of two modes, chosen by whether the explicit x and mounting height are both set.
 * Explicit values move a given aperture and shift a window's sill by the change in mounting
 * height. Otherwise the distance, width, height and mounting height are copied from a
 * transformable shape onto the given or current aperture. A window's dependent sill follows the
 * aperture in both modes, and both the sill and the aperture are invalidated.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureCommands
{
    internal class ApertureGeometryCommand : ApertureCommand
    {
        private readonly Priteza.Datamodel.Architect.Apertures.Aperture _aperture;
        /// <summary>
        /// NaN means no explicit value; together with _newX it selects the shape-placement path in
        /// DoCommand.
        /// </summary>
        private readonly double _newMountingHeight = double.NaN;
        private readonly AbstractTransformable _apertureShape;
        private readonly double _newX = double.NaN;

        public ApertureGeometryCommand(string description, AbstractTransformable apertureShape)
            : base(description)
        {
            _apertureShape = apertureShape;
        }

        public ApertureGeometryCommand(string description, 
            Priteza.Datamodel.Architect.Apertures.Aperture aperture, double newX, double newMountingHeight)
            : base(description)
        {
            _aperture = aperture;
            _newX = newX;
            _newMountingHeight = newMountingHeight;
        }

        protected override Command DoCommand()
        {
            // If either explicit value is missing, the shape path runs, including for commands
            // built from a shape, which leave both at NaN.
            if (double.IsNaN(_newX) || double.IsNaN(_newMountingHeight))
            {
                return DoAperturePlacement();
            }

            // Both old values are captured before any change so the returned command can put them
            // back.
            var oldDistX = _aperture.Distance;
            var oldMountingY = _aperture.MountingHeight;

            WindowSillMural wallSill = null;
            if (ApertureTypeHelper.IsWindow(_aperture.Type))
            {
                wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(_aperture);

                if (wallSill != null)
                {
                    // The sill moves by the same delta as the aperture, computed before
                    // MountingHeight is overwritten. For example, going from 0.9 to 1.1 lifts the
                    // sill by 0.2.
                    wallSill.MountingHeight += _newMountingHeight - oldMountingY;
                }
            }

            _aperture.Distance = _newX;

            // update sill's position
            if (wallSill != null)
            {
                // The distance is already assigned at this point, so the sill repositions against
                // the new horizontal position.
                wallSill.UpdatePosition(_aperture);
            }

            _aperture.MountingHeight = _newMountingHeight;
            if (wallSill != null)
            {
                ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            }
            ChangeManager.Invalidate(_aperture, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            // Undo is the same command type in explicit mode, holding the old distance and
            // mounting height for this aperture.
            return new ApertureGeometryCommand(Description, _aperture, oldDistX, oldMountingY);
        }

        private Command DoAperturePlacement()
        {
            // Uses the aperture given at construction if there is one; otherwise the level's
            // current aperture.
            var aperture = _aperture ?? CurrentLevel.CurrentAperture;

            if (aperture == null)
            {
                return DoNothing;
            }

            // Built before any property is changed and later passed to the undo command as its
            // shape.
            var apertureOnFloor = new ApertureOnFloor(aperture);
            WindowSillMural wallSill = null;

            // for windows: set also the sill elevation
            if (ApertureTypeHelper.IsWindow(aperture.Type))
            {
                wallSill = Priteza.Framework.ObjectShells.ConstructionShell.GetDependentWidowSill(aperture);
                if (wallSill != null)
                {
                    // Shifts the sill by the difference between the shape's mounting height and
                    // the aperture's mounting height, which has not yet been overwritten.
                    wallSill.MountingHeight += _apertureShape.MountingHeight - aperture.MountingHeight;
                }
            }

            // For an aperture owned by a ceiling, the shape's origin is added to the distance, and
            // the mounting height is taken from the shape's location Y. Other owners use a zero
            // offset and the shape's own mounting height.
            var isSloped = aperture.Owner is RoomCeil;
            var atGLOffset = isSloped
                ? new Vector2D(_apertureShape.Origin.X, _apertureShape.Origin.Y)
                : Vector2D.Zero;
                
            aperture.Distance = _apertureShape.Location.X + atGLOffset.X;
            aperture.Width = _apertureShape.Width;
            aperture.Height = _apertureShape.Height;
            aperture.MountingHeight = isSloped 
                    ? (_apertureShape.Location.Y + atGLOffset.Y) 
                    : (_apertureShape.MountingHeight + atGLOffset.Y);

            if (wallSill != null)
            {
                wallSill.UpdatePosition(aperture);
                ChangeManager.Invalidate(wallSill, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);
            }

            // Change invalidate
            ChangeManager.Invalidate(aperture, ChangeAspect.Geometry | ChangeAspect.ConstructionGeometry);

            // When the aperture has a room-object host, the undo combines the result of invoking a
            // removal of that host with the geometry restore.
            var apertureHost = ToRoomObject(aperture);
            if (apertureHost != null)
            {
                var cm = new UndoCumulativeCommand(this);
                cm.Add(new RemoveRoomObjectCommand(apertureHost).InvokeWithUndo(true));
                // This undo carries no aperture reference, so when it runs it applies to whichever
                // aperture is current at that time.
                cm.Add(new ApertureGeometryCommand("", apertureOnFloor));

                return cm;
            }

            return new ApertureGeometryCommand("", apertureOnFloor);
        }
    }
}
