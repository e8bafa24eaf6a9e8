/*
 * A mural whose base plane is the XZ plane, so its Area lies upright and its thickness runs along
 * the plane normal. Height is read from the area's bounds and changed by scaling, and thickness is
 * changed by moving the bottom plane. The XY ground projection and the local shape are cached and
 * built on first use. InvalidateLocation drops both caches, and Update rebuilds them after the
 * base update. Face surface types are classified from each face's direction, and bevels are turned
 * off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Util;

namespace  Priteza.Datamodel.Architect.Murals
{
   /// <summary>
   /// This class represents the vertical murals.
   /// These murals can have vertical shape and arbitrary thickness.
   /// </summary>
    [Serializable]
    public class VerticalMural : Mural
    {
        /// <summary>
        /// Not serialized; rebuilt lazily from the faces after loading or invalidation.
        /// </summary>
        [NonSerialized]
        private Area m_shape;

        [NonSerialized]
        private Area m_shapeOnGround;

        #region Constructors

        public VerticalMural(Area shape)
            : base(shape)
        {
            InitializeMural();
        }

        public VerticalMural(List<Shape> facesShapes, bool inverted)
            : base(facesShapes, inverted)
        {
            InitializeMural();
        }

        /// <summary>
        /// The top plane is a copy of the XZ base plane; the bottom plane is shifted 300 from it
        /// and reversed, which gives a starting thickness of 300.
        /// </summary>
        private void InitializeMural()
        {
            double thickness = 300;
            base.BasePlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ);
            BottomPlane = BasePlane.Clone();
            TopPlane = BasePlane.Clone();
            BottomPlane.Shift(-thickness);
            BottomPlane.Reverse();
            UpdateSurfacesType();
        }
        #endregion

        #region Public Members

        /// <summary>
        /// The setter scales the Y axis by the ratio of new to old height, so 2000 to 2500 scales
        /// by 1.25, and returns early when the value is unchanged.
        /// </summary>
        public override double Height
        {
            get
            {
                return BasePlaneArea.GetBounds().Height;
            }
            set
            {
                if (value == Height)
                {
                    return;
                }
                AffineTransform transformation = new AffineTransform();
                transformation.Scale(1, value / Height);
                Transform(transformation, true);
            }
        }

        /// <summary>
        /// The getter takes the centre of the area's bounds, maps it onto the bottom and top
        /// planes, and measures the gap along the base normal. The setter moves the bottom plane by
        /// the difference (300 to 350 moves it by 50), then rebuilds the sides and then the caps.
        /// </summary>
        public override double Thickness
        {
            get
            {
                Point2D center = BasePlaneArea.GetBounds().Center;
                Point3D basePoint = BottomPlane.TransformTo3D(center);
                Point3D topPoint = TopPlane.TransformTo3D(center);
                return BasePlane.Normal * (topPoint - basePoint);
            }
            set
            {
                if (value == Thickness)
                {
                    return;
                }
                double delta = value - Thickness;
                if (delta != 0)
                {
                    BottomPlane.Shift(delta);
                    UpdateSideSurfaces(true);
                    UpdateCapSurfaces(true);
                }
            }
        }
        public override Area Shape
        {
            get
            {
                if (m_shape == null)
                {
                    UpdateShape();
                }
                return m_shape;
            }
        }

        public override bool EnabledCoveringlayer
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the cached instance itself, not a copy.
        /// </summary>
        public override Area GetShapeOnGround()
        {
            if (m_shapeOnGround == null)
            {
                UpdateShape();
            }
            return m_shapeOnGround;
        }


        /// <summary>
        /// Base surfaces are rebuilt first, so the shapes and types computed next reflect them.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateShape();
            UpdateSurfacesType();
        }

        /// <summary>
        /// Joins the XY projections of every side face's area. A clone is kept as the ground shape
        /// before the other instance is moved into local coordinates by the inverse of the XY
        /// transform.
        /// </summary>
        public void UpdateShape()
        {
            Area shapeOnGround = new Area();
            Plane horizontalPlane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY);
            foreach (ConstructionFace face in Faces)
            {
                shapeOnGround.Add(horizontalPlane.Project2(face.CalculateFaceArea(false), face.Surface));
            }

            m_shapeOnGround = shapeOnGround.Clone();
            m_shape = shapeOnGround;
            XYTransformable transformable = new XYTransformable(this, (Area)null);
            m_shape.Transform(transformable.Matrix.Inverse);
        }

        /// <summary>
        /// A face whose direction is within 1e-3 rad of the X axis, in either direction, is
        /// horizontal; one near the Y axis is vertical; anything else is diagonal. The top and
        /// bottom faces are always vertical, and the code requires both to exist.
        /// </summary>
        internal void UpdateSurfacesType()
        {
            foreach (ConstructionFace face in Faces)
            {
                double xAngle = Math.Abs(Vector2D.OrtX.GetAngle(face.Direction));
                double yAngle = Math.Abs(Vector2D.OrtY.GetAngle(face.Direction));

                const double epsilon = 1e-3;
                if (Math.Abs(xAngle) < epsilon || Math.Abs(xAngle - Math.PI) < epsilon)
                {
                    face.Surface.Type = SurfaceType.MuralHorizontal;
                }
                else if (Math.Abs(yAngle) < epsilon || Math.Abs(yAngle - Math.PI) < epsilon)
                {
                    face.Surface.Type = SurfaceType.MuralVertical;
                }
                else // aribrary position
                {
                    face.Surface.Type = SurfaceType.MuralDiagonal;
                }
            }
            TopFace.Surface.Type = SurfaceType.MuralVertical;
            BottomFace.Surface.Type = SurfaceType.MuralVertical;
        }

        /// <summary>
        /// Bevel angles are reported as NaN and assignments are ignored, matching EnableBevel being
        /// false.
        /// </summary>
        public override double TopBevelAngle
        {
            get
            {
                return double.NaN;
            }
            set
            {
            }
        }

        public override double BottomBevelAngle
        {
            get
            {
                return double.NaN;
            }
            set
            {
            }
        }

        public override bool EnableBevel
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region Internals

        /// <summary>
        /// Dropping both caches makes the next Shape or GetShapeOnGround call rebuild them.
        /// </summary>
        public override void InvalidateLocation()
        {
            base.InvalidateLocation();
            m_shape = null;
            m_shapeOnGround = null;
        }

        #endregion

        #region Supporting Serialization
        protected VerticalMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        #endregion

        #region API Overrides
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            DisconnectMural();
            return new VerticalMural(this, mapDict);
        }
        /// <summary>
        /// Takes separate clones of the source's cached shapes, so later changes to one mural do
        /// not reach the other.
        /// </summary>
        protected VerticalMural(VerticalMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            m_shape = srcObj.m_shape != null ? srcObj.m_shape.Clone() : null;
            m_shapeOnGround = srcObj.m_shapeOnGround != null ? srcObj.m_shapeOnGround.Clone() : null;
            srcObj.RestoreMuralConnections();
        }
        #endregion
    }
}
