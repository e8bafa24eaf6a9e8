/*
 * Moves a room object onto a new connector and keeps its dependents consistent. Depending on the
 * constructor, it applies an explicit angle with a rotation point, a list of rotate-flip steps, or
 * neither. DoCommand records the old connector, angle and global location, swaps in the new
 * connector, and sets visibility from the ceiling when on a ceiling connector. It adjusts murals,
 * removes the object's light from a line-shaped light container when the light leaves that line,
 * and rebuilds the backsplash from faces collected before the move. The returned undo is another
 * instance of this class built from the recorded state, with saveUndo false, so it skips mural
 * adjustment.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
    /// <summary>
    /// Transforms room object
    /// </summary>
    internal sealed class TransformRoomObjectCommand : PlacementCommand
    {
        #region -- Private fields --

        private double? angle;
        private Point3D rotationPoint;
        private List<RotateFlipStep> rotateFlipSteps;
        /// <summary>
        /// Set by every constructor. Undo instances pass false.
        /// </summary>
        private readonly bool saveUndo = true;
        /// <summary>
        /// Set only on undo instances, at the end of DoCommand. It names the container the light
        /// was taken out of, so undoing adds the light back to it.
        /// </summary>
        private LightContainer targetLightContainer;

        #endregion

        #region -- Public constructors --

        /// <summary>
        /// Creates a transform command without a rotation angle.
        /// </summary>
        public TransformRoomObjectCommand(RoomObject roomObject, AbstractConnector newConnector, bool saveUndo = true)
            : base(CommandsStrings.TRANSFORM_ROOM_OBJECT)
        {
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }

            if (newConnector == null)
            {
                throw new ArgumentNullException("newConnector");
            }

            this.RoomObject = roomObject;
            this.Connector = newConnector;
            this.saveUndo = saveUndo;
        }

        /// <summary>
        /// Creates a transform command
        /// </summary>
        /// <param name="roomObject">The room object that should be transformed.</param>
        /// <param name="newConnector">The new connector that should be used.</param>
        /// <param name="angle">The rotation angle.</param>
        /// <param name="rotationPoint">The rotation origin</param>
        /// <param name="saveUndo">Save undo commands for rotate flip operations?</param>
        public TransformRoomObjectCommand(RoomObject roomObject, AbstractConnector newConnector, double angle, Point3D rotationPoint, bool saveUndo = true)
            : base(CommandsStrings.TRANSFORM_ROOM_OBJECT)
        {
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }

            if (newConnector == null)
            {
                throw new ArgumentNullException("newConnector");
            }

            this.RoomObject = roomObject;
            this.Connector = newConnector;
            this.saveUndo = saveUndo;
            this.angle = angle;
            this.rotationPoint = rotationPoint;
        }

        public TransformRoomObjectCommand(RoomObject roomObject, AbstractConnector newConnector, List<RotateFlipStep> rotateFlipSteps, bool saveUndo = true, double? angle = null)
            : base(CommandsStrings.TRANSFORM_ROOM_OBJECT)
        {
            if (roomObject == null)
            {
                throw new ArgumentNullException("roomObject");
            }

            if (newConnector == null)
            {
                throw new ArgumentNullException("newConnector");
            }

            this.RoomObject = roomObject;
            this.Connector = newConnector;
            this.saveUndo = saveUndo;
            this.rotateFlipSteps = rotateFlipSteps;
            this.angle = angle;
            if (this.angle.HasValue)
            {
                // With an angle but no explicit point, the rotation point is the connector's
                // origin mapped through its matrix.
                this.rotationPoint = newConnector.Matrix.Transform(Point3D.Zero);
            }
        }

        #endregion

        #region -- Private properties --

        /// <summary>
        /// Gets the room object
        /// </summary>
        private RoomObject RoomObject { get; set; }

        /// <summary>
        /// Gets the new connector
        /// </summary>
        private AbstractConnector Connector { get; set; }

        #endregion

        #region -- Protected methods --

        protected override Command DoCommand()
        {
            // Faces are collected before the move and passed to BacksplashCommand at the end, so
            // the backsplash is rebuilt for the faces the object touched in its old place.
            List<ConstructionFace> backsplashFaces = BacksplashCommand.GetBacksplashFaces(this.RoomObject);
            // A copy, because the object's connector is replaced below and the undo needs the old
            // one.
            AbstractConnector oldConnector = this.RoomObject.Connector.Copy();
            // The pre-move global location. It becomes the undo's rotation point when an angle is
            // involved.
            Point3D location = this.RoomObject.GlobalConnector.Location;
            bool canModifyRotationZ = this.Connector.CanModifyRotationZ;
            // When the new connector cannot rotate around Z, the old angle is recorded as 0, so
            // the undo restores 0.
            double oldAngle = canModifyRotationZ ? this.RoomObject.Angle : 0.0;
            RoomObjectLight roomObjectLight = this.RoomObject.GetRoomObjectLight();
            Segment2D lightLine = null;
            // The line through the first and last light is captured only when there are more than
            // two lights, and only on a forward run, before anything moves.
            if (this.targetLightContainer == null && roomObjectLight?.Container != null && roomObjectLight.Container.LightsCount > 2)
            {
                List<Light> lights = roomObjectLight.Container.GetLights();
                lightLine = new Segment2D(lights[0].Location2D, lights[lights.Count - 1].Location2D);
            }

            // Global properties are derived from the new connector before it is assigned as the
            // object's own connector.
            this.RoomObject.SetGlobalProperties(this.Connector);
            this.RoomObject.Connector = this.Connector;
            if (canModifyRotationZ)
            {
                if (this.angle.HasValue)
                {
                    this.RoomObject.Angle = this.angle.Value;
                    // The global location goes to the rotation point. The local connector location
                    // is then synced from the object's Location, and the matrix is invalidated so
                    // it is rebuilt from the new values.
                    this.RoomObject.GlobalConnector.Location = this.rotationPoint;
                    this.RoomObject.Connector.Location = this.RoomObject.Location;
                    this.RoomObject.GlobalConnector.InvalidateMatrix();
                }
                else
                {
                    // Replacing the connector does not keep the angle on its own, so the old angle
                    // is written back.
                    this.RoomObject.Angle = oldAngle;
                }
            }

            if (this.rotateFlipSteps != null)
            {
                this.RoomObject.SetRotateFlip(this.rotateFlipSteps);
            }

            ChangeManager.Invalidate(this.RoomObject, ChangeAspect.Position);
            ChangeManager.Invalidate(this.RoomObject, ChangeAspect.Others);
            if (this.Connector is CeilingConnector && EffectiveRoom.Ceil != null)
            {
                // On a ceiling connector, the object follows the ceiling's visibility when a
                // ceiling exists. In all other cases it is shown.
                this.RoomObject.Visible = EffectiveRoom.Ceil.Visible;
            }
            else
            {
                this.RoomObject.Visible = true;
            }

            UndoCumulativeCommand undoCumulativeCommand = new UndoCumulativeCommand(this);
            if (this.saveUndo)
            {
                undoCumulativeCommand.Insert(MuralSizing.AdjustMurals(this.RoomObject));
            }

            LightContainer lightContainer = null;
            if (this.targetLightContainer != null)
            {
                if (roomObjectLight != null)
                {
                    this.targetLightContainer.AddLight(roomObjectLight);
                }
            }
            else if (lightLine != null)
            {
                // The light is always removed and re-added only if it stays within 0.1 of the old
                // line. For example, 0.05 re-adds it, while 0.3 leaves it out. In both cases the
                // container is handed to the undo command.
                double distance = lightLine.Distance(roomObjectLight.Location2D);
                lightContainer = roomObjectLight.Container;
                lightContainer.RemoveLight(roomObjectLight);
                if (distance < 0.1)
                {
                    lightContainer.AddLight(roomObjectLight);
                }
            }

            TransformRoomObjectCommand undoCommand;
            if (this.rotateFlipSteps != null)
            {
                // The steps are reversed and each angle is negated, so [rotate 90, flip 0] is
                // undone by [flip 0, rotate -90].
                List<RotateFlipStep> reversedSteps = new List<RotateFlipStep>(this.rotateFlipSteps);
                reversedSteps.Reverse();
                List<RotateFlipStep> undoSteps = new List<RotateFlipStep>();
                foreach (RotateFlipStep step in reversedSteps)
                {
                    undoSteps.Add(new RotateFlipStep(step.StepType, step.Vector, step.Angle * (-1.0)));
                }

                // The old angle goes with the steps only when this command had an angle. Otherwise
                // the undo leaves the angle as the steps set it.
                undoCommand = new TransformRoomObjectCommand(this.RoomObject, oldConnector, undoSteps, false, this.angle.HasValue ? oldAngle : (double?)null);
            }
            else if (this.angle.HasValue)
            {
                // Rotates back to the old angle around the pre-move global location.
                undoCommand = new TransformRoomObjectCommand(this.RoomObject, oldConnector, oldAngle, location, false);
            }
            else
            {
                undoCommand = new TransformRoomObjectCommand(this.RoomObject, oldConnector, false);
            }

            undoCommand.targetLightContainer = lightContainer;
            undoCumulativeCommand.Insert(undoCommand);
            // The backsplash is rebuilt without undo. Its result is not inserted into the
            // cumulative command.
            new BacksplashCommand(CommandsStrings.CREATE_REGION, backsplashFaces, this.RoomObject).BlankInvoke();
            return undoCumulativeCommand;
        }

        #endregion
    }
}
