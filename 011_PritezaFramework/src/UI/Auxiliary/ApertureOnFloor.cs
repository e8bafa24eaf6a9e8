/*
 * Places an aperture's ground shape in a 2D frame by working out an origin, an X axis and an axis
 * length from the kind of element that owns the aperture. The constructor first sets these per
 * owner: wall, roof bevel, mural, room floor or room ceiling. A second step then either overwrites
 * the origin and Location for flat faces that are not roof or ceiling surfaces, or, for all other
 * faces, derives them from the aperture's inner end point. Origin and OrtX are overridden to
 * return the stored values.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Auxiliary {
    [Serializable]
    public class ApertureOnFloor: Transformed2DObject {
        private Aperture _aperture;
        private Point2D _origin;
        private Vector2D _ortX;
        public ApertureOnFloor(Aperture aperture) : base(NormalizeShape(aperture.LocalShapeOnGround)) {
            this._aperture = aperture;
            ConstructionFace frontFace = aperture.FrontAperturableFace;
            ConstructionFace backFace = aperture.BackAperturableFace;
            // The back face is preferred, and the front face is used only when there is no back
            // face; its length is the default axis length.
            ConstructionFace face = ((backFace != null) ? backFace : frontFace);
            base.OrtXLength = face.Length;
            if(aperture.Owner is Wall) {
                this._origin = face.StartPoint;
                this._ortX = face.Direction;
            }
            // A bevel aperture takes its axis and length from the parent wall's back face; its
            // origin is left to the step below.
            if(aperture.Owner is RoofBevel) {
                Wall parentWall = (aperture.Owner as RoofBevel).Wall;
                this._ortX = parentWall.BackFace.Direction;
                base.OrtXLength = parentWall.BackFace.Length;
            }
            if(aperture.Owner is Mural) {
                // A mural's axis is the face direction mapped through the owner's XY transform
                // matrix.
                AffineTransform transform = new XYTransformable(aperture.Owner as IConnectable, new Area()).Matrix;
                this._ortX = transform.Transform(face.Direction);

            }
            if (aperture.Owner is RoomFloor) {
                var floor = (RoomFloor)aperture.Owner;
                var lw = floor.GetInnerBounds();
                this._origin = new Point2D(lw.X, lw.Y);
                AffineTransform transform = new XYTransformable(floor, new Area()).Matrix;
                this._ortX = transform.Transform(face.Direction);
                base.OrtXLength = lw.Width;
                // Location is measured from the inner bounds corner: bounds at (2, 1) with
                // Distance 5 and MountingHeight 3 give Location (3, 2).
                Location = new Point2D(aperture.Distance - _origin.X, aperture.MountingHeight - _origin.Y);
            }

            if(aperture.Owner is RoomCeil) {
                var ceil = (RoomCeil)aperture.Owner;
                var lw = ceil.GetInnerBounds();
                this._origin = new Point2D(lw.X, lw.Y);

                AffineTransform transform = new XYTransformable(ceil, new Area()).Matrix;
                this._ortX = transform.Transform(face.Direction);
                base.OrtXLength = lw.Width;
                Location = new Point2D(aperture.Distance - _origin.X, aperture.MountingHeight - _origin.Y);
            }

            // Here the front face is preferred, the reverse of the choice made above; if both
            // faces are missing, the else branch runs.
            ConstructionFace faceSurface = frontFace ?? backFace;
                if (faceSurface != null && faceSurface.Surface.GetOrientationType() == SurfaceOrientationType.Flat) {
                    if (faceSurface.Surface.Type != SurfaceType.Roof && !(faceSurface.Surface.Construction is RoomCeil)) {
                        // For flat faces that are not roof or ceiling surfaces, the origin becomes
                        // the owner's global connector position and Location the raw distance and
                        // mounting height, replacing any values set above.
                        _origin = ((RoomElement)aperture.Owner).GlobalConnector.Location.ToPointXY();
                       this.Location = new Point2D(aperture.Distance, aperture.MountingHeight);
                    }
                } else {
                    // Otherwise the origin is stepped back from the inner end point along the axis
                    // by Distance, and Location is zero for a left-corner aperture or (Distance,
                    // 0) otherwise.
                    this._origin = aperture.InnerEndPoint - _ortX * aperture.Distance;
                    this.Location = (aperture.EnabledLeftCorner) ? Point2D.Zero : new Point2D(aperture.Distance, 0); 
                    if(aperture.EnabledLeftCorner) {
                        var proj = new Line2D(face.StartPoint, _ortX).GetProjection(_origin);
                        var vect = new Vector2D(face.StartPoint, proj);
                        // With a left corner, the axis length is corrected by the distance from
                        // the face start to the origin's projection on the axis line, and
                        // subtracted when vect*_ortX is positive: an offset of 0.5 with a positive
                        // product turns a length of 4 into 3.5.
                        base.OrtXLength += -vect.Length() * Math.Sign(vect*_ortX);
                    }
                }
                this.Height = aperture.Height;
                this.MountingHeight = aperture.MountingHeight;
            
        
        }

        public Aperture Aperture {
            get {
                return this._aperture;
            }
        }

        public override Point2D Origin {
            get {
                return _origin;
            }
        }

        public override Vector2D OrtX {
            get {
                return _ortX;
            }
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict) {
            return new ApertureOnFloor(this, mapDict);
        }

        /// <summary>
        /// The base state is copied, and the aperture, origin and axis are taken from the source.
        /// </summary>
        protected ApertureOnFloor(ApertureOnFloor a, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(a, mapDict) {
            // The aperture reference is assigned directly rather than passed through mapDict.
            this._aperture = a._aperture;
            this._origin = a._origin;
            this._ortX = a._ortX;
        }
    }
}
