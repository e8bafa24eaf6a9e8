/*
 * Resizes and moves the current mural from a 2D transform measured on a construction face, and
 * returns an undo that puts back the old dimensions. DoCommand builds a mural-on-face view for the
 * visible face, or for the current wall face in zoom view when the visible face is not a wall
 * face. It records the old size as a Transformed2DObject, then applies the new values. Standard
 * and free murals move through their connector by a movement converted from face space to
 * connector space, and standard murals are also scaled per axis. Other non-vertical murals get
 * height, mounting height and, for corner murals, width and thickness set directly.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
    /// <summary>
    /// Mural transform command
    /// </summary>
    public class ResizeMuralCommand : MuralCommandBase2
    {
        #region Private members
        /// <summary>
        /// New size and location on the face, applied to the mural-on-face with SetTo.
        /// </summary>
        private AbstractTransformable transformable;
        /// <summary>
        /// Optional mural-on-face the resize is bound to. When it is set, the command acts only if
        /// it refers to the current mural, and the undo is built from individual property commands.
        /// </summary>
        private MuralOnFace muralOnFace;
        #endregion
        #region Constructors

        /// <summary>
        /// Create mural transform command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="transformInfo">mural transform params</param>
        /// <param name="prompt">wall item transform params</param>
        public ResizeMuralCommand(string description, MuralOnFace transformInfo, AbstractTransformable prompt) : base(description)
        {
            transformable = prompt;
            muralOnFace = transformInfo;
        }

        /// <summary>
        /// Create mural transform command
        /// </summary>
        /// <param name="description">description</param>
        /// <param name="transformInfo">wall item transform params</param>
        public ResizeMuralCommand(string description, AbstractTransformable transformInfo) : base(description)
        {
            transformable = transformInfo;
        }
        #endregion

        #region UndoCommand implementation

        /// <summary>
        /// Execute the command. Called by Undo()/Do()/Redo()
        /// </summary>
        /// <returns>Undo command</returns>
        protected override Command DoCommand()
        {
            Mural mural = EffectiveRoom.CurrentMural;
            if (mural == null)
            {
                return DoNothing;
            }
            // A transform made for a different mural is ignored.
            if (muralOnFace != null && muralOnFace.Mural != mural)
            {
                return DoNothing;
            }

            ConstructionFace constFace = EffectiveRoom.CurrentVisibleFace;
            if (Get.UIManager.ViewMode == ViewModes.Zoom && !(constFace is WallFace))
            {
                constFace = EffectiveRoom.CurrentWallFace;
            }

            Point3D oldLocation = mural.Location;
            double oldWidth = mural.Width;
            double oldHeight = mural.Height;
            double oldThickness = mural.Thickness;

            MuralOnFace mof = null;
            if (muralOnFace != null)
            {
                // A copy with a cloned shape is used, so SetTo below does not change the stored
                // mural-on-face; its location is carried over.
                mof = new MuralOnFace(
                    muralOnFace.Mural, muralOnFace.Surface, muralOnFace.Shape.Clone(),
                    constFace) {Location = muralOnFace.Location};
            }
            else
            {
                mof = MuralOnFace.CreateMuralOnFace(mural, constFace);
            }
            if (mof == null)
            {
                return DoNothing;
            }
            // Old transform kept for the undo. Front and back plinth faces show the mural's
            // thickness as height, left and right plinth faces show its width, and other faces use
            // the mural-on-face height.
            Transformed2DObject oldTransformInfo = new Transformed2DObject(new Priteza.Geom2D.Shapes.Area());
            oldTransformInfo.Set(mof);
            switch (mof.GetConnectableType(constFace))
            {
                case ConstructionFaceType.FrontPlinthFace:
                case ConstructionFaceType.BackPlinthFace:
                    oldTransformInfo.Height = mural.Thickness;
                    break;
                case ConstructionFaceType.LeftPlinthFace:
                case ConstructionFaceType.RightPlinthFace:
                    oldTransformInfo.Height = mural.Width;
                    break;
                default:
                    oldTransformInfo.Height = mof.Height;
                    break;
            }

            bool isFreeMural = mural is FreeMural;
            if (mural is StandardMural || isFreeMural)
            {
                // Old face values are saved here because SetTo below overwrites them on mof.
                Point2D oldMuralOnFaceMatrixLocationFromWall = mof.Location;
                double oldMuralOnFaceWidth = mof.Width;
                double oldMuralOnFaceThicknees = mof.Thickness;
                double oldMuralOnFaceHeight = oldTransformInfo.Height;

                // Rotation from wall direction to face direction, by the negative angle between
                // the face's global direction and the X axis.
                Matrix4D matFromWallToFace = new Matrix4D();
                matFromWallToFace.RotateZ(-constFace.GlobalDirection.GetAngle(Vector2D.OrtX));

                Matrix4D muralMatrixWithoutShift =
                    mural.GlobalMatrix.Clone();
                // The mural's angle is in degrees and is converted to radians; for example, 90
                // becomes PI/2.
                muralMatrixWithoutShift.RotateZ(mural.Angle * System.Math.PI / 180);

                Matrix4D matrixfromMuralInLocalSapce = muralMatrixWithoutShift.Inverse.Clone() * matFromWallToFace;
                Plane faceGlobalPlane = ((PlaneSurface) constFace.Surface).GlobalPlane.Clone();
                // The face plane is brought into mural space, so projecting the origin gives the
                // mural origin's position on the face.
                faceGlobalPlane.Transform(muralMatrixWithoutShift.Inverse);

                // Distance from the mural-on-face corner to the mural origin, in mural-on-face
                // coordinates.
                Point2D distMurCornerToOrg = mof.Matrix.CreateInverse().Transform(
                    faceGlobalPlane.Project(Point3D.Zero));

                this.transformable.SetTo(mof);

                // The origin distance is scaled with the size change. For example, an X distance
                // of 20 with width going from 100 to 150 becomes 30, giving a correction of 10.
                Point2D distMurCornerToNewOrg =
                    new Point2D(
                        distMurCornerToOrg.X * this.transformable.Width / oldMuralOnFaceWidth,
                        distMurCornerToOrg.Y * this.transformable.Thickness / oldMuralOnFaceThicknees);
                // The total face movement is the location change plus that correction. Face Y maps
                // to the 3D Z axis below.
                Vector2D vMovementInMuralOnFace = this.transformable.Location - oldMuralOnFaceMatrixLocationFromWall;
                Vector2D resizeCorrection = distMurCornerToNewOrg - distMurCornerToOrg;

                vMovementInMuralOnFace += resizeCorrection;
                Vector3D vMovementInMuralMatrixSapce = new Vector3D(vMovementInMuralOnFace.X, 0,
                    vMovementInMuralOnFace.Y);


                // The movement passes from mural-on-face space through mural local space into
                // connector space before it shifts the connector.
                Vector3D v3 = matrixfromMuralInLocalSapce.Transform(vMovementInMuralMatrixSapce);
                Vector3D vMovementInLocalConnectorSpace = mural.LocalConnectorMatrix.Transform(v3);

                mural.GlobalConnector.Location += vMovementInLocalConnectorSpace;

                //convert scaling coeficients
                if (!isFreeMural)
                {
                    // Scale factors are ratios of new to old face dimensions. An old dimension of
                    // zero gives an infinite or NaN factor.
                    Vector3D scale = new Vector3D(
                        this.transformable.Width / oldMuralOnFaceWidth,
                        this.transformable.Height / oldMuralOnFaceHeight,
                        this.transformable.Thickness / oldMuralOnFaceThicknees);

                    // The mural's height follows the ratio in scale.Z. On front and back plinth
                    // faces, face width maps to mural width and the Y ratio to thickness; on left
                    // and right plinth faces these are swapped. Any other face type changes only
                    // the height.
                    mural.Height *= scale.Z;
                    if (mof.GetConnectableType(constFace) == ConstructionFaceType.BackPlinthFace ||
                        mof.GetConnectableType(constFace) == ConstructionFaceType.FrontPlinthFace)
                    {
                        mural.Width *= scale.X;
                        mural.Thickness *= scale.Y;
                    }
                    else if (mof.GetConnectableType(constFace) == ConstructionFaceType.LeftPlinthFace ||
                             mof.GetConnectableType(constFace) == ConstructionFaceType.RightPlinthFace)
                    {
                        mural.Thickness *= scale.X;
                        mural.Width *= scale.Y;
                    }
                }
            }
            else if (!mof.IsVerticalMural(constFace))
            {
                // Other non-vertical murals take their mounting height from the face Y location
                // and their height from the face thickness.
                mural.GlobalMountingHeight = transformable.Location.Y;
                mural.Height = transformable.Thickness;
                if (mural is CornerMural)
                {
                    // For corner murals, width comes from the face width only on a front plinth
                    // face, and thickness only on a left plinth face; otherwise both use the face
                    // height.
                    mural.Width = mof.GetConnectableType(constFace) == ConstructionFaceType.FrontPlinthFace
                        ? transformable.Width
                        : transformable.Height;
                    mural.Thickness = mof.GetConnectableType(constFace) == ConstructionFaceType.LeftPlinthFace
                        ? transformable.Width
                        : transformable.Height;
                }
            }
            ChangeManager.Invalidate(mural, ChangeAspect.Size);

            // The property-based undo restores the location, thickness, width and height captured
            // before the change. Thickness is restored through the murals work mode rather than
            // the mural instance.
            if (muralOnFace != null)
            {
                UndoCumulativeCommand cmd;
                cmd = new UndoCumulativeCommand(this);
                cmd.Insert(new SetElementLocationCommand("!", mural, oldLocation));
                cmd.Insert(new SetThicknessCommand("!", WorkModes.Murals, oldThickness));
                cmd.Insert(new SetWidthCommand("!", mural, oldWidth));
                cmd.Insert(new SetHeightCommand("!", mural, oldHeight));
                return cmd;
            }
            // Otherwise the undo is a resize to the old transform without a MuralOnFace, so its
            // own undo again takes this form.
            return new ResizeMuralCommand("",oldTransformInfo);
        }
        #endregion
    }
}
