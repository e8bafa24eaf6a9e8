/*
 * Defines three triangular window apertures. Each builds its outline as a 2D area from a width and
 * height and hands it to the WindowAperture base. The isosceles form puts the apex at mid-width,
 * while the left and right variants put it above the left or right base corner. Only the isosceles
 * form builds cross beams: it shrinks the outline by the enabled frame widths and passes it to
 * RadialBeams on a plane shifted along the normal. The two variants return null instead, and each
 * class has its own serialization and deep-clone constructors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class TriangularWindow : WindowAperture, IWindow
    {
        public TriangularWindow(double width, double height)
            : base(GetShape(width, height))
        {
            ConnectorsEnabled = false;
        }

        /// <summary>
        /// Traces three vertices from the base-left corner; for width 2 and height 1 they are
        /// (0,0), (1,1) and (2,0).
        /// </summary>
        private static Area GetShape(double width, double height)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(0, 0);
            path.LineTo(width / 2, height);
            path.LineTo(width, 0);
            return new Area(path);
        }

        /// <summary>
        /// The variants reach the base through this constructor, so they also start with connectors
        /// disabled.
        /// </summary>
        protected TriangularWindow(Area shape)
            : base(shape)
        {
            ConnectorsEnabled = false;
        }

        public override ApertureTypes Type
        {
            get { return ApertureTypes.TriangularWindow; }
        }

        /// <summary>
        /// Left empty, so no handles are added for this shape.
        /// </summary>
        protected override void ConstructHandlesGeometry()
        {
        }

        protected override void ConstructConnectors()
        {
        }

        public override Object3D GetCrossBeamsGeometry()
        {
            // Runs before BasePlane is read below.
            CalculateCenterPlane();
            // Inside-opening windows shift against the normal and others along it; an outer frame
            // thickness of 6 gives -3 or +3.
            double offset = OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2;
            // The shift is applied to this clone rather than to BasePlane itself.
            Plane basePlane = BasePlane.Clone();
            basePlane.BasePoint += BasePlane.Normal * offset;
            // Sums the widths of the enabled frames; with outer 5 and inner 3 both on it is 8, and
            // with neither on it is 0.
            double offsetT = 0;
            if (OuterFrameEnable)
            {
                offsetT += OuterFrameWidth;
            }
            if (InnerFrameEnable)
            {
                offsetT += InnerFrameWidth;
            }

            // The outline is passed with -offsetT, so the beams sit inside the frames. The beams
            // are 0.1 thinner than the outer frame, and the circle is switched off even though its
            // thickness is set.
            RadialBeams f = new RadialBeams(ShapeScaler.ScaleShapeProtected(Shape, -offsetT, false), basePlane, Location) { TextureName = InnerFrameTextureName, BeamsThickness = OuterFrameThickness - 0.1, CircleThickness = InnerFrameThickness, PlaceCircle = false };
            return f.ConstructGeometry();
        }

        #region Serialization
        protected TriangularWindow(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
        #endregion Serialization

        #region Cloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            // mapDict travels down the copy-constructor chain to the base.
            return new TriangularWindow(this, mapDict);
        }

        protected TriangularWindow(TriangularWindow s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }

        #endregion Cloning
    }

    [Serializable]
    public class TriangularWindowLeft : TriangularWindow
    {
        public TriangularWindowLeft(double width, double height)
            : base(GetShape(width, height))
        {
        }

        /// <summary>
        /// Puts the right angle at the origin; for width 2 and height 1 the vertices are (0,0),
        /// (0,1) and (2,0).
        /// </summary>
        private static Area GetShape(double width, double height)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(0, 0);
            path.LineTo(0, height);
            path.LineTo(width, 0);
            return new Area(path);
        }

        /// <summary>
        /// This variant has no cross beams, so the isosceles beam layout is never used for it.
        /// </summary>
        public override Object3D GetCrossBeamsGeometry()
        {
            return null;
        }

        public override ApertureTypes Type
        {
            get { return ApertureTypes.TriangularWindowLeft; }
        }

        protected TriangularWindowLeft(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TriangularWindowLeft(this, mapDict);
        }

        private TriangularWindowLeft(TriangularWindowLeft s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
    }

    [Serializable]
    public class TriangularWindowRight : TriangularWindow
    {
        public TriangularWindowRight(double width, double height)
            : base(GetShape(width, height))
        {
        }

        /// <summary>
        /// Puts the right angle under the apex at x = width; for width 2 and height 1 the vertices
        /// are (0,0), (2,1) and (2,0).
        /// </summary>
        private static Area GetShape(double width, double height)
        {
            GeneralPath path = new GeneralPath();
            path.MoveTo(0, 0);
            path.LineTo(width, height);
            path.LineTo(width, 0);
            return new Area(path);
        }

        public override Object3D GetCrossBeamsGeometry()
        {
            return null;
        }

        public override ApertureTypes Type
        {
            get { return ApertureTypes.TriangularWindowRight; }
        }

        protected TriangularWindowRight(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TriangularWindowRight(this, mapDict);
        }

        private TriangularWindowRight(TriangularWindowRight s, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
        }
    }
}
