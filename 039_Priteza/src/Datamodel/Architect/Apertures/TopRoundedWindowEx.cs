/*
 * Models a top-rounded window whose 3D geometry is split into a fixed arched top and a rotatable
 * rectangular sash under the straight part. ConstructGeometry puts the outer frame, top inner
 * frame, connectors and top filling into a static group. When no transformable parts exist yet, it
 * hands the first connector point and a NaN angle to UpdateTransformableParts.
 * GetTransformableParts builds the moving group (bottom frame, cross beams, handles, bottom
 * filling) as a RotatableGeometry. The arch is held as an absolute height and a ratio, but here
 * the height getter never derives itself. Constructors and copies set the height directly and mark
 * the ratio NaN for recomputation, and GetTopFrameShape writes the height back from the ratio on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class TopRoundedWindowEx : WindowAperture, IWindow, ITopRoundedWindow
    {
        /// <summary>
        /// Arch height as a fraction of Height. Deserialization and CopyParameters set it to NaN,
        /// so the getter rebuilds it from m_roundedPartHeight against this window's own Height.
        /// </summary>
        private double m_roundedPartValue = TopRoundedWindow.DefaultRoundedPart;
        /// <summary>
        /// Часть заокруглённого прямоугольника, выраженная в процентах от высоты (от 0 до 1).
        /// </summary>
        private double RoundedPart
        {
            get
            {
                if (Double.IsNaN(m_roundedPartValue))
                {
                    m_roundedPartValue = (m_roundedPartHeight * 100 / Height) / 100;
                }
                return m_roundedPartValue;
            }
            set
            {
                m_roundedPartValue = value;
            }
        }

        private double m_roundedPartHeight = Double.NaN;
        /// <summary>
        /// The getter returns the stored value with no fallback to the ratio.
        /// </summary>
        public double RoundedPartHeight {
            get
            {
                return m_roundedPartHeight;
            }
            set
            {
                // The height is stored first and the ratio is taken from it: 450 on a 1500-high
                // window gives 0.3. The outline is then rebuilt at y = 0 and lifted by
                // MountingHeight.
                m_roundedPartHeight = value;
                RoundedPart = (m_roundedPartHeight * 100 / Height) / 100;
                Area newShape = GetShape(Width, Height, RoundedPartHeight);
                newShape.Transform(AffineTransform.GetTranslateInstance(0, MountingHeight));
                SetShape(newShape);
                InvalidateGeometry();
            }
        }
        /// <summary>
        /// Builds the 2D schematic from two frame bands and optional cross beams. The arch band is
        /// the top shape without the outer-frame inset, grown by 5, minus a copy scaled by
        /// -InnerFrameWidth. The lower band is the straight-part rectangle minus its copy scaled by
        /// -InnerFrameWidth; that inner copy is where the cross beams are laid.
        /// </summary>
        protected override List<ApertureSchematicPresentation> GetInnerFrameSchematic(Area shape)
        {
            List<ApertureSchematicPresentation> r = new List<ApertureSchematicPresentation>();
            Material material = new Material(TextureSourceFactory.Application(InnerFrameTextureName));
            var bounds = shape.GetBounds();
            Area frameShapeTopPart = GetTopFrameShape(shape, bounds, false);
            frameShapeTopPart = ShapeScaler.ScaleShapeProtected(frameShapeTopPart, 5.0, false);
            Area tempA = ShapeScaler.ScaleShapeProtected(frameShapeTopPart, -InnerFrameWidth, false);
            frameShapeTopPart.Subtract(tempA);
            r.Add(new ApertureSchematicPresentation(ElementType.Frame, frameShapeTopPart, material, false));
            Rectangle2D temp = new Rectangle2D(bounds.MinX, bounds.MinY, bounds.Width, bounds.Height - RoundedPartHeight);
            Area frameShapeBottom = ShapeScaler.ScaleShapeProtected(new Area(temp),-InnerFrameWidth, true);
            Area aa1 = new Area(temp);
            aa1.Subtract(frameShapeBottom);
            r.Add(new ApertureSchematicPresentation(ElementType.Frame, aa1, material, false));

            if (CrossBeamsEnable)
            {
                // The cross beams get a default plane and zero location, and only their on-wall
                // schematic is used.
                CrossBeams s = new CrossBeams(frameShapeBottom, new global::Priteza.Geom3D.Plane(), Geom3D.Point3D.Zero, 0.0);
                s.TextureName = InnerFrameTextureName;
                s.HorizontalBeamCount = HorizontalBeamCount;
                s.HorizontalBeamThickness = HorizontalBeamThickness;
                s.HorizontalBeamWidth = HorizontalBeamWidth;
                s.VerticalBeamCount = VerticalBeamCount;
                s.VerticalBeamThickness = VerticalBeamThickness;
                s.VerticalBeamWidth = VerticalBeamWidth;
                r.AddRange(s.GetSchematicPresentationOnWall());
            }
            return r;
        }
        /// <summary>
        /// Height below the arch, e.g. 1500 - 600 = 900.
        /// </summary>
        private double StreightPart { get { return Height - RoundedPartHeight; } }
        /// <summary>
        /// The field is set explicitly because the getter does not derive it from the ratio.
        /// </summary>
        public TopRoundedWindowEx(double width, double height) : base(GetShape(width, height, TopRoundedWindow.DefaultRoundedPart * height)) { m_roundedPartHeight = TopRoundedWindow.DefaultRoundedPart * height; }

        /// <summary>
        /// Keeps the ratio and rescales the arch, e.g. ratio 0.4 and a new Height of 2000 give 800,
        /// then rebuilds the outline in place; nothing happens until a shape exists.
        /// </summary>
        protected override void OnSetWidth()
        {
            if (Shape != null)
            {
                m_roundedPartHeight = RoundedPart * Height;
                Shape.Set(GetShape(Width, Height, RoundedPartHeight));
            }
        }
        protected override void OnSetHeight()
        {
            if (Shape != null)
            {
                m_roundedPartHeight = RoundedPart * Height;
                Shape.Set(GetShape(Width, Height, RoundedPartHeight));
            }
        }
        /// <summary>
        /// Same construction as TopRoundedWindow.GetShape: an ellipse of height 2 ×
        /// roundedPartHeight topped at height, joined with the rectangle below its centre and
        /// clipped to width × height.
        /// </summary>
        private static Area GetShape(double width, double height, double roundedPartHeight)
        {
            Area answAres = new Area();
            Area top = new Area(new Ellipse2D(0, height - (roundedPartHeight * 2), width, roundedPartHeight * 2));
            Area bottom = new Area(new Rectangle2D(0, 0, width, height - roundedPartHeight));
            answAres.Add(top);
            answAres.Add(bottom);
            answAres.Intersect(new Area(new Rectangle2D(0, 0, width, height)));
            return answAres;
        }
        public override ApertureTypes Type { get { return ApertureTypes.TopRoundedWindowEx; } }

        /// <summary>
        /// Nothing is built without a base plane. The bounds are read once and shared by the top
        /// frame and the top filling, so both use the same straight-part cut.
        /// </summary>
        public override void ConstructGeometry()
        {
            if (BasePlane == null)
            {
                return;
            }
            ConstructsElements();
            var bounds = Shape.GetBounds();
            var ans = new Object3DGroup();
            if (OuterFrameEnable) { ans.Children.Add(GetOuterFrameGeometry()); }
            if (InnerFrameEnable)
            {
                ans.Children.Add(GetTopInnerFrame(bounds));
                // Connectors need both frames; CreateConnectors refills Connectors before their
                // geometry is added.
                if (ConnectorsEnabled && OuterFrameEnable)
                {
                    CreateConnectors();
                    foreach (var connector in Connectors)
                    {
                        ans.Children.Add(connector.ConstructGeometry());
                    }
                }
            }
            if (FillingEnable)
            {
                // Filling is added only when at least one frame is there to hold it.
                if (InnerFrameEnable || OuterFrameEnable)
                {
                    ans.Children.Add(GetTopFilling(bounds));
                }
            }
            // Transformable parts are built only while the list is empty. The connector point
            // stays NaN when there are no connectors, and the NaN angle is read as 0 by
            // GetTransformableParts.
            if (TransformableParts.Count == 0)
            {
                var connectorPoint = Geom3D.Point3D.NaN;
                if (Connectors != null && Connectors.Count > 0)
                {
                    connectorPoint = Connectors[0].GetBasePoint();
                }
                List<double> angles = new List<double> { Double.NaN };
                UpdateTransformableParts(connectorPoint, angles);
            }
            SetGeometry(ans);
        }
        /// <summary>
        /// Builds the moving sash group. Bottom frame, cross beams and handles come only with the
        /// inner frame; the bottom filling comes when any frame exists. Returns null without a base
        /// plane, otherwise a one-element list.
        /// </summary>
        protected override List<TransformableGeometry> GetTransformableParts(Geom3D.Point3D connectorPoint, List<double> previousAngles)
        {
            if (BasePlane == null)
            {
                return null;
            }
            var bounds = Shape.GetBounds();
            var ans = new Object3DGroup();
            if (InnerFrameEnable)
            {
                ans.Children.Add(GetBottomFrameGeometry(bounds));
                if (CrossBeamsEnable)
                {
                    ans.Children.Add(GetCrossBeams(bounds));
                }
                if (WindowHandleEnabled && OuterFrameEnable)
                {
                    ConstructHandlesGeometry();
                    if (WindowHandle1 != null) { ans.Children.Add(WindowHandle1.ConstructGeometry()); }
                    if (WindowHandle2 != null) { ans.Children.Add(WindowHandle2.ConstructGeometry()); }
                }
            }
            if (FillingEnable)
            {
                if (InnerFrameEnable || OuterFrameEnable)
                {
                    ans.Children.Add(GetBottomFilling(bounds));
                }
            }
            // The first previous angle is used when present and not NaN; an empty list or NaN
            // gives 0.
            var angle = 0.0;
            if (previousAngles.Count > 0)
            {
                angle = Double.IsNaN(previousAngles[0]) ? 0.0 : previousAngles[0];
            }
            double minAngle, maxAngle;
            GetMinMaxAngle(out minAngle, out maxAngle);
            Vector3D initNormal = Vector3D.NaN;
            // Connectors is replaced here: set to null, then rebuilt by the inherited
            // ConstructConnectors only when the outer frame is on.
            Connectors = null;
            if (OuterFrameEnable)
            {
                ConstructConnectors();
            }
            // With at least two connectors, the rotation axis runs from the second connector's
            // base point to the first's; otherwise it stays NaN.
            if (Connectors != null && Connectors.Count >= 2)
            {
                initNormal = Connectors[0].GetBasePoint() - Connectors[1].GetBasePoint();
                initNormal.Normalize();
            }
            var ansGeom = new List<TransformableGeometry>();
            // Angle limits apply only with a handle and both frames.
            var enableBoundaryAngle = WindowHandleEnabled && InnerFrameEnable && OuterFrameEnable;
            ansGeom.Add(new RotatableGeometry(this, ans, minAngle, maxAngle, angle, connectorPoint, initNormal, enableBoundaryAngle, Width, HingesDirection));
            ansGeom[0].Visible = Visible;
            return ansGeom;
        }
        /// <summary>
        /// The top inner frame follows the arch with the outer-frame inset. It sits half the outer
        /// frame thickness toward the opening side and is 0.1 thinner than InnerFrameThickness.
        /// </summary>
        private Object3D GetTopInnerFrame(RectangularShape bbox)
        {
            var shape = GetTopFrameShape(Shape, bbox, true);
            var basePlane = BasePlane.Clone();
            basePlane.BasePoint += BasePlane.Normal * (OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2);
            Frame frame = new Frame(shape, basePlane, Location);
            frame.TextureName = InnerFrameTextureName;
            frame.FrameThickness = InnerFrameThickness - 0.1;
            frame.FrameWidth = InnerFrameWidth;
            return frame.ConstructGeometry();
        }
        private Object3D GetTopFilling(RectangularShape bbox)
        {
            // The arch opening is scaled by -0.5 and cleaned, then placed on the same shifted
            // plane as the top frame.
            var shape = AreaTools.CleanShape(ShapeScaler.ScaleShapeProtected(GetTopFrameShape(Shape, bbox, true), -0.5, false));
            var basePlane = BasePlane.Clone();
            basePlane.BasePoint += BasePlane.Normal * (OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2);
            FrameFilling frame = new FrameFilling(shape, basePlane, Location);
            frame.FillingThickness = FillingThickness;
            frame.FillingTransparency = FillingTransparency;
            frame.TextureName = FillingTextureName;
            return frame.ConstructGeometry();
        }
        /// <summary>
        /// The sash frame rectangle is inset by the outer frame width at the left, right and
        /// bottom. Its height is the straight part less two thirds of InnerFrameWidth and 1, with
        /// OuterFrameWidth added back when the outer frame is off. With bbox height 1500, arch 600,
        /// inner width 60 and an enabled outer width of 50, the height is 900 - 40 - 1 = 859,
        /// starting at MinY + 50.
        /// </summary>
        private Object3D GetBottomFrameGeometry(RectangularShape bbox)
        {
            var ofw = OuterFrameEnable ? OuterFrameWidth : 0;
            var toRect = new Rectangle2D(bbox.MinX + ofw, bbox.MinY + ofw, bbox.Width - 2 * ofw, (bbox.Height - RoundedPartHeight) - 2*(InnerFrameWidth/3) - 1 + (OuterFrameEnable ? 0 : OuterFrameWidth));
            var basePlane = BasePlane.Clone();
            basePlane.BasePoint += BasePlane.Normal * (OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2);
            Frame frame = new Frame(new Area(toRect), basePlane, Location);
            frame.TextureName = InnerFrameTextureName;
            frame.FrameThickness = InnerFrameThickness;
            frame.FrameWidth = InnerFrameWidth;
            return frame.ConstructGeometry();
        }
        private Object3D GetBottomFilling(RectangularShape bbox)
        {
            var ofw = OuterFrameEnable ? OuterFrameWidth : 0;
            // Sits 0.1 inside the sash frame rectangle on each side and is 1.2 shorter; the same
            // example gives 858.8. Unlike the frame, no OuterFrameWidth is added back.
            var toRect = new Rectangle2D(bbox.MinX + ofw + 0.1, bbox.MinY + ofw + 0.1, bbox.Width - 2 * ofw - 0.2, (bbox.Height - RoundedPartHeight) -2 * (InnerFrameWidth / 3) - 1.2);
            var basePlane = BasePlane.Clone();
            basePlane.BasePoint += BasePlane.Normal * (OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2);
            FrameFilling frame = new FrameFilling(new Area(toRect), basePlane, Location);
            frame.FillingThickness = FillingThickness;
            frame.FillingTransparency = FillingTransparency;
            frame.TextureName = FillingTextureName;
            return frame.ConstructGeometry();
        }
        /// <summary>
        /// Cuts from the window outline a rectangle from its bottom up to the straight part less
        /// 1.5 × the applied outer frame width, leaving the arch plus a strip below it. The rest is
        /// then scaled by -ofw when that width applies, and linearized at 0.5. With straight part
        /// 900 and ofw 50, the cut ends 825 above MinY. The schematic passes false, so ofw is 0 and
        /// the cut ends at 900.
        /// </summary>
        private Area GetTopFrameShape(Area shapeWindow, RectangularShape bbox, Boolean considerOuterFrame)
        {
            // Side effect: the arch height is resynced from the ratio, so callers afterwards see a
            // height matching the current Height.
            m_roundedPartHeight = RoundedPart * Height;
            var ofw = OuterFrameEnable & considerOuterFrame ? OuterFrameWidth : 0;
            Area bboxArea = shapeWindow.Clone();
            bboxArea.Subtract(new Area(bbox.MinX, bbox.MinY, bbox.Width, (bbox.Height - RoundedPartHeight) - ofw - ofw / 2));
            if (ofw > 0)
            {
                bboxArea = ShapeScaler.ScaleShapeProtected(bboxArea, -ofw, true, ofw);
            }
            bboxArea.Linearize(0.5);
            return bboxArea;
        }
        /// <summary>
        /// Cross beams fill the sash opening: inset by both enabled frame widths at the left, right
        /// and bottom, with height equal to the straight part less each enabled frame width.
        /// Straight part 900, outer 50 and inner 60 move x and y by 110, shrink the width by 220
        /// and give height 790.
        /// </summary>
        private Object3D GetCrossBeams(Rectangle2D bbox)
        {
            var ofw = OuterFrameWidth * (OuterFrameEnable ? 1 : 0);
            var ifw = InnerFrameWidth * (InnerFrameEnable ? 1 : 0);
            var delta = ofw + ifw;
            var toRect = bbox.Clone();
            toRect.X += delta;
            toRect.Y += delta;
            toRect.Width -= 2 * delta;
            toRect.Height = StreightPart;
            if (InnerFrameEnable)
            {
                toRect.Height -= InnerFrameWidth;
            }
            if (OuterFrameEnable)
            {
                toRect.Height -= OuterFrameWidth;
            }
            CrossBeams cb = new CrossBeams(new Area(toRect), BasePlane.Clone(), Location, 0.0);
            cb.BasePlane.BasePoint += cb.BasePlane.Normal*(OpeningDirection == OpeningDirections.Inside ? -OuterFrameThickness / 2 : OuterFrameThickness / 2);
            cb.HorizontalBeamCount = HorizontalBeamCount;
            cb.HorizontalBeamThickness = HorizontalBeamThickness;
            cb.HorizontalBeamWidth = HorizontalBeamWidth;
            cb.TextureName = InnerFrameTextureName;
            cb.VerticalBeamCount = VerticalBeamCount;
            cb.VerticalBeamThickness = VerticalBeamThickness;
            cb.VerticalBeamWidth = VerticalBeamWidth;
            return cb.ConstructGeometry();
        }
        /// <summary>
        /// The outer frame covers the whole outline on the unshifted base plane.
        /// </summary>
        public override Object3D GetOuterFrameGeometry()
        {
            Frame frame = new Frame(Shape, BasePlane, Location);
            frame.FrameThickness = OuterFrameThickness;
            frame.FrameWidth = OuterFrameWidth;
            frame.TextureName = OuterFrameTextureName;
            return frame.ConstructGeometry();
        }

        /// <summary>
        /// Builds the static hinge connectors. With bounds 0 to 1000 and outer frame width 50, they
        /// sit at x = 45, or at 955 when hinges are Left. They go at 3/4 and 1/4 of the straight
        /// part, and the list stays empty when that part is under 10% of Height or under 160.
        /// </summary>
        private void CreateConnectors()
        {
            Connectors = new List<ApertureConnector>();
            if (BasePlane == null)
            {
                return;
            }
            var plane = new global::Priteza.Geom3D.Plane(BasePlane.BasePoint, BasePlane.OrtY);
            var dy = OuterFrameThickness / 2 + 5.0;
            if (OpeningDirection == OpeningDirections.Inside) { dy = -dy; }
            plane.BasePoint += BasePlane.Normal*dy;
            var bounds = Shape.GetBounds();
            double dx = bounds.MinX + OuterFrameWidth - 5.0;
            if(HingesDirection == HingesDirections.Left)
            {
                dx = bounds.MaxX - OuterFrameWidth + 5.0;
            }
            plane.BasePoint += BasePlane.OrtX*dx;
            var height = bounds.Height - RoundedPartHeight;
            var localDz1 = bounds.MinY + 3.0 * height / 4.0;
            var localDz2 = bounds.MinY + 1.0 * height / 4.0;
            const double percentViewable = 10;
            if ((height*100)/Height < percentViewable)
            {
                return;
            }
            if (height < 160.0)
            {
                return;
            }
            plane.BasePoint += plane.Normal*localDz1;
            Connectors.Add(new ApertureConnector(plane, 10.0, 40.0));
            var plane2 = plane.Clone();
            // plane2 starts at the upper connector, so localDz1 is undone before localDz2 is
            // applied.
            plane2.BasePoint -= plane2.Normal*localDz1;
            plane2.BasePoint += plane2.Normal*localDz2;
            Connectors.Add(new ApertureConnector(plane2, 10.0, 40.0));
            foreach (var connector in Connectors)
            {
                connector.TextureName = HandlesTexture;
            }
        }
        /// <summary>
        /// Copies the arch height field directly and marks the target's ratio NaN, so the ratio is
        /// recomputed from that height against the target's own Height. The target's shape is not
        /// rebuilt here, and a NaN height leaves the target's ratio as it was.
        /// </summary>
        public override void CopyParameters(Aperture aperture)
        {
            base.CopyParameters(aperture);
            TopRoundedWindowEx additionalTopRoundedWindow = aperture as TopRoundedWindowEx;
            //определяем, соответствует ли полученный объект требуемому классу
            if (additionalTopRoundedWindow == null)
            {
                return;
            }
            additionalTopRoundedWindow.m_roundedPartHeight = m_roundedPartHeight;
            if (!Double.IsNaN(m_roundedPartHeight))
                additionalTopRoundedWindow.RoundedPart = Double.NaN;
        }
        /// <summary>
        /// The handle sits two thirds up the straight part for every handle position: MinY 0 and
        /// straight part 900 give 600.
        /// </summary>
        protected override double GetHandleHeight()
        {
            Rectangle2D r = Shape.GetBounds();
            double h = StreightPart;
            return r.MinY + 2 * h / 3;
        }
        /// <summary>
        /// Handles are removed when the straight part is under 10% of the height.
        /// </summary>
        protected override void ConstructHandlesGeometry()
        {
            var bounds = Shape.GetBounds();
            const double percentViewable = 10;
            if ((bounds.Height - RoundedPartHeight) * 100 / Height < percentViewable)
            {
                WindowHandle1 = null;
                WindowHandle2 = null;
                return;
            }
            base.ConstructHandlesGeometry();
        }
        public override Object3D GetInnerFrameGeometry()
        {
            var bbox = Shape.GetBounds();
            var ans = new Object3DGroup()
            {
                Children =
                    {
                        GetTopInnerFrame(bbox),
                        GetBottomFrameGeometry(bbox)
                    }
            };
            return ans;
        }
        public override Geom3D.Objects3d.Object3D GetCrossBeamsGeometry()
        {
            return GetCrossBeams(Shape.GetBounds());
        }
        public override Geom3D.Objects3d.Object3D GetFillingGeometry()
        {
            var box = Shape.GetBounds();
            var ans = new Object3DGroup
            {
                Children =
                {
                    GetTopFilling(box),
                    GetBottomFilling(box)
                }
            };
            return ans;
        }
        /// <summary>
        /// The glass has two parts. The lower pane is the straight part inset by both frame widths,
        /// split by the cross beams. The upper part is an inset ellipse, keeping only what lies
        /// above the straight part plus half the inner frame width. For bbox 1000 × 1500, arch 600,
        /// outer 50 and inner 60: delta is 110 and the lower pane is 780 × 730 from y 110. The
        /// ellipse spans y 410 to 1390, and the part above 930 remains.
        /// </summary>
        public override List<Shape> GetTransparentShapes()
        {
            Rectangle2D bbox = Shape.GetBounds();
            var delta = OuterFrameEnable ? OuterFrameWidth : 0;
            delta += InnerFrameEnable ? InnerFrameWidth : 0;
            var width = bbox.Width - 2 * delta;
            var height = bbox.Height - RoundedPartHeight - delta - (InnerFrameEnable ? InnerFrameWidth : 0);
            Rectangle2D fil1 = new Rectangle2D(bbox.MinX + delta, bbox.MinY + delta, width, height);
            Area fil2 = new Area(new Ellipse2D(bbox.MinX + delta, bbox.MaxY - (2 *RoundedPartHeight) +  delta, bbox.Width - 2*delta, 2*RoundedPartHeight - 2*delta));
            fil2.Subtract(new Area(new Rectangle2D(bbox.MinX,bbox.MinY, bbox.Width, bbox.Height - RoundedPartHeight + (InnerFrameEnable ? InnerFrameWidth/2 : 0 ))));
            List<Shape> ans = new List<Shape>();
            ans.AddRange(GetShapeWithCrossBeams(fil1));
            ans.Add(fil2);
            return ans;
        }

        public override Aperture Copy()
        {
            var a = (TopRoundedWindowEx)base.Copy();
            // The setter rebuilds the copy's ratio and outline from this arch height, using the
            // copy's Width, Height and MountingHeight.
            a.RoundedPartHeight = m_roundedPartHeight;
            return a;
        }

        #region Serialization
        protected TopRoundedWindowEx(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            m_roundedPartHeight = info.GetDouble("m_roundedPartHeight");
            // The ratio is left NaN, so its first read recomputes it from the stored height and
            // the deserialized Height.
            RoundedPart = Double.NaN;
        }
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_roundedPartHeight", m_roundedPartHeight);
        }
        #endregion

        #region Cloning
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new TopRoundedWindowEx(this, mapDict);
        }
        private TopRoundedWindowEx(TopRoundedWindowEx s, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(s, mapDict)
        {
            // Both fields are copied verbatim, with no outline rebuild.
            m_roundedPartHeight = s.m_roundedPartHeight;
            m_roundedPartValue = s.m_roundedPartValue;
        }
        #endregion
    }
}
